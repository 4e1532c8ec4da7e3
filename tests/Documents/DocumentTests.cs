using System;
using System.IO;
using Tests.Menu;
using Xunit;

namespace Tests.Documents
{
    [Collection("Database")]
    public class DocumentTests
    {
        static string Log(AppOnDevice app, string line)
        {
            string screen = app.Send(line);
            File.AppendAllText("/tmp/i7/try.txt", "> " + line + "\n" + screen + "\n");
            return screen;
        }

        [Fact]
        public void Try()
        {
            if (Environment.GetEnvironmentVariable("TRY") == null) return;
            File.WriteAllText("/tmp/i7/try.txt", "");
            using (var app = new AppOnDevice())
            {
                app.LogIn("1001", "1001");
                foreach (string line in Environment.GetEnvironmentVariable("TRY").Split('|'))
                {
                    Log(app, line);
                }
                File.AppendAllText("/tmp/i7/try.txt", app.Service.Data.Find("Documents", "Id", Environment.GetEnvironmentVariable("DOC") ?? "PO-1001").ToString());
            }
        }
    }
}
