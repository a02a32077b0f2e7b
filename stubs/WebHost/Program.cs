// Stand-in for the xsp4 web server, whose Debian build stops at start on this Mono: serves one ASP.NET site
// folder on a loopback port, handing each request to the framework's own ASP.NET runtime.
using System;
using System.Collections.Generic;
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
                var headers = new List<string>();
                foreach (string name in context.Request.Headers.AllKeys)
                {
                    foreach (string value in context.Request.Headers.GetValues(name))
                    {
                        headers.Add(name);
                        headers.Add(value);
                    }
                }
                byte[] entity;
                using (var content = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(content);
                    entity = content.ToArray();
                }
                int status;
                string[] responseHeaders;
                byte[] body = host.Process(context.Request.HttpMethod, page, query, headers.ToArray(), entity, out status, out responseHeaders);
                context.Response.StatusCode = status;
                for (int i = 0; i < responseHeaders.Length; i += 2)
                {
                    if (responseHeaders[i] == "Content-Type")
                    {
                        context.Response.ContentType = responseHeaders[i + 1];
                    }
                    else if (responseHeaders[i] == "Location")
                    {
                        context.Response.RedirectLocation = responseHeaders[i + 1];
                    }
                    else
                    {
                        context.Response.Headers.Add(responseHeaders[i], responseHeaders[i + 1]);
                    }
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }

    public class SiteHost : MarshalByRefObject
    {
        // headers: name, value pairs in; responseHeaders: the Content-Type, Location and Set-Cookie pairs the page sent back
        public byte[] Process(string verb, string page, string query, string[] headers, byte[] body, out int status, out string[] responseHeaders)
        {
            using (var writer = new StringWriter())
            {
                var request = new Request(verb, page, query, headers, body, writer);
                HttpRuntime.ProcessRequest(request);
                request.Ended.WaitOne(30000);
                status = request.Status;
                responseHeaders = request.ResponseHeaders.ToArray();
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
            private readonly string m_verb;
            private readonly string[] m_headers;
            private readonly byte[] m_body;

            public Request(string verb, string page, string query, string[] headers, byte[] body, TextWriter output)
                : base(page, query, output)
            {
                m_path = "/" + page;
                m_verb = verb;
                m_headers = headers;
                m_body = body;
            }

            public override string GetHttpVerbName() => m_verb;

            private string GetHeader(string name)
            {
                for (int i = 0; i < m_headers.Length; i += 2)
                {
                    if (string.Equals(m_headers[i], name, StringComparison.OrdinalIgnoreCase))
                    {
                        return m_headers[i + 1];
                    }
                }
                return null;
            }

            public override string GetKnownRequestHeader(int index) => GetHeader(GetKnownRequestHeaderName(index));

            public override string GetUnknownRequestHeader(string name) => GetHeader(name);

            public override string[][] GetUnknownRequestHeaders()
            {
                var unknown = new List<string[]>();
                for (int i = 0; i < m_headers.Length; i += 2)
                {
                    if (GetKnownRequestHeaderIndex(m_headers[i]) < 0)
                    {
                        unknown.Add(new[] { m_headers[i], m_headers[i + 1] });
                    }
                }
                return unknown.ToArray();
            }

            public override byte[] GetPreloadedEntityBody() => m_body;

            public override int GetPreloadedEntityBodyLength() => m_body.Length;

            public override int GetTotalEntityBodyLength() => m_body.Length;

            public override bool IsEntireEntityBodyIsPreloaded() => true;

            public override int ReadEntityBody(byte[] buffer, int size) => 0;

            public List<string> ResponseHeaders { get; } = new List<string>();

            // pages in sub-folders: the whole path names the file (the base class would take what follows the first folder as path info)
            public override string GetUriPath() => m_path;

            public override string GetFilePath() => m_path;

            public override string GetPathInfo() => string.Empty;

            public ManualResetEvent Ended { get; } = new ManualResetEvent(false);

            public int Status { get; private set; } = 200;

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
                base.SendStatus(statusCode, statusDescription);
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                KeepResponseHeader(index, value);
                base.SendKnownResponseHeader(index, value);
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                KeepResponseHeader(GetKnownResponseHeaderIndex(name), value);
                base.SendUnknownResponseHeader(name, value);
            }

            private void KeepResponseHeader(int index, string value)
            {
                if (index == HeaderContentType || index == HeaderLocation || index == HeaderSetCookie)
                {
                    ResponseHeaders.Add(GetKnownResponseHeaderName(index));
                    ResponseHeaders.Add(value);
                }
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Ended.Set();
            }
        }
    }
}
