// Stand-in for the back-office web service: HTTP on 127.0.0.1, POST {url}/{Operation} with the named arguments as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OmniService
{
    /// <summary>A failure answered with its HTTP status and the JSON {StatusCode, Message}.</summary>
    public class ServiceException : Exception
    {
        public readonly HttpStatusCode Status;
        public readonly string StatusCode;

        public ServiceException(HttpStatusCode status, string statusCode, string message) : base(message)
        {
            Status = status;
            StatusCode = statusCode;
        }
    }

    /// <summary>
    /// Listens on 127.0.0.1:port and answers each operation from the data it loaded. An operation is
    /// a handler from the call's named arguments to the object sent back as JSON; add one with Add.
    /// </summary>
    public class Service : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<JObject, object>> operations =
            new Dictionary<string, Func<JObject, object>>(StringComparer.OrdinalIgnoreCase);

        public DataStore Data { get; private set; }

        public Service(int port, string dataFile = null)
        {
            Data = new DataStore(dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            ReplicationOperations.Register(this);
            DocumentOperations.Register(this);
            LookupOperations.Register(this);
        }

        public void Add(string operation, Func<JObject, object> handler)
        {
            operations[operation] = handler;
        }

        public void Start()
        {
            listener.Start();
            var thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            if (listener.IsListening)
                listener.Close();
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            int status = 200;
            object result;
            try
            {
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                string operation = path.Substring(path.LastIndexOf('/') + 1);
                Func<JObject, object> handler;
                if (context.Request.HttpMethod != "POST" || !operations.TryGetValue(operation, out handler))
                    throw new ServiceException(HttpStatusCode.NotFound, "NotFound", "No operation " + context.Request.HttpMethod + " " + operation);

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                JObject args = body.Trim().Length == 0 ? new JObject() : JObject.Parse(body);
                lock (Data)
                {
                    Data.CheckStoreAndTerminal(args);
                    result = handler(args);
                }
            }
            catch (ServiceException e)
            {
                status = (int)e.Status;
                result = new { StatusCode = e.StatusCode, Message = e.Message };
            }
            catch (JsonException e)
            {
                status = 400;
                result = new { StatusCode = "BadRequest", Message = e.Message };
            }
            catch (Exception e)
            {
                status = 500;
                result = new { StatusCode = "Error", Message = e.Message };
            }

            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }
    }
}
