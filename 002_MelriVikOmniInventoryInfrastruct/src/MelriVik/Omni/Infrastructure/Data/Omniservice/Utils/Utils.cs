using System;
using System.IO;
using System.Net;
using System.Text;
using MelriVik.Omni.Domain.DataModel.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Utils
{
    /// <summary>
    /// Keeps the back-office service settings for every client class and makes the calls: a POST
    /// to {url}/{operation} with the named arguments as JSON, answered with the JSON of the result.
    /// </summary>
    public class Utils
    {
        public enum AppType { IV_Inventory }

        public static string DeviceId { get; private set; }
        public static AppType Application { get; private set; }
        public static string Url { get; private set; }
        public static int TimeoutSec { get; private set; }
        public static string Language { get; private set; }

        public static void InitWebService(string deviceId, AppType appType, string url, int timeoutSec, string language)
        {
            DeviceId = deviceId;
            Application = appType;
            Url = url;
            TimeoutSec = timeoutSec;
            Language = language;
        }

        /// <summary>
        /// Calls the operation and returns its result. A reply with an error status is thrown as
        /// LSOmniException with the StatusCode the service sent; a timeout of 0 or less keeps the
        /// default.
        /// </summary>
        internal static T Post<T>(string operation, object arguments)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url.TrimEnd('/') + "/" + operation);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            request.Accept = "application/json";
            request.KeepAlive = false;
            if (TimeoutSec > 0)
            {
                request.Timeout = TimeoutSec * 1000;
                request.ReadWriteTimeout = TimeoutSec * 1000;
            }

            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(arguments));
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return JsonConvert.DeserializeObject<T>(ReadAll(response));
                }
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response == null)
                    throw;

                string name = null;
                string message = null;
                using (response)
                {
                    try
                    {
                        JObject error = JObject.Parse(ReadAll(response));
                        name = (string)error["StatusCode"];
                        message = (string)error["Message"];
                    }
                    catch (JsonException)
                    {
                    }
                }
                // A reply without a known status is a transport failure, not the service's answer.
                if (name == null || !Enum.IsDefined(typeof(StatusCode), name))
                    throw;
                throw new LSOmniException((StatusCode)Enum.Parse(typeof(StatusCode), name), message);
            }
        }

        static string ReadAll(HttpWebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
