// Stand-in for the xsp4 web server, whose Debian build stops at start on this Mono: serves one ASP.NET site
// folder on a loopback port, handing each request to the framework's own ASP.NET runtime.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    internal static class Program
    {
        // Usage: WebHost.exe <site folder> <port>
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: WebHost.exe <site folder> <port>");
                return 1;
            }

            string root = Path.GetFullPath(args[0]);
            string self = typeof(Program).Assembly.Location;
            // ASP.NET loads the host type from the site's own bin folder.
            File.Copy(self, Path.Combine(root, "bin", Path.GetFileName(self)), true);

            var host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", root);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[1]) + "/");
            listener.Start();
            Console.WriteLine("Serving {0} on http://127.0.0.1:{1}/", root, args[1]);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string page = context.Request.Url.AbsolutePath.TrimStart('/');
                string query = context.Request.Url.Query.TrimStart('?');
                int status;
                string contentType;
                byte[] body = host.Process(page, query, out status, out contentType);
                context.Response.StatusCode = status;
                if (contentType != null)
                {
                    context.Response.ContentType = contentType;
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }

    public class SiteHost : MarshalByRefObject
    {
        public byte[] Process(string page, string query, out int status, out string contentType)
        {
            using (var writer = new StringWriter())
            {
                var request = new Request(page, query, writer);
                HttpRuntime.ProcessRequest(request);
                request.Ended.WaitOne(30000);
                status = request.Status;
                contentType = request.ContentType;
                return Encoding.UTF8.GetBytes(writer.ToString());
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private class Request : SimpleWorkerRequest
        {
            private readonly string m_path;

            public Request(string page, string query, TextWriter output)
                : base(page, query, output)
            {
                m_path = "/" + page;
            }

            // pages in sub-folders: the whole path names the file (the base class would take what follows the first folder as path info)
            public override string GetUriPath() => m_path;

            public override string GetFilePath() => m_path;

            public override string GetPathInfo() => string.Empty;

            public ManualResetEvent Ended { get; } = new ManualResetEvent(false);

            public int Status { get; private set; } = 200;

            public string ContentType { get; private set; }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
                base.SendStatus(statusCode, statusDescription);
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                if (index == HeaderContentType)
                {
                    ContentType = value;
                }
                base.SendKnownResponseHeader(index, value);
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Ended.Set();
            }
        }
    }
}
