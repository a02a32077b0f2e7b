using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dependencies;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.BusinessLayer.Managers;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Api
{
    /// <summary>
    /// The service's web host: an HttpListener on the configured port hands each request to the Web API pipeline
    /// that holds the api controllers, whose managers come from the business layer.
    /// </summary>
    public static class WebServer
    {
        private static HttpListener s_listener;
        private static HttpMessageInvoker s_invoker;

        /// <summary>
        /// The saved web settings: http on the web host and each saved host name ("machinename" is this machine's name,
        /// "ip" its IPv4 addresses), https on the site name (the web host when none is saved).
        /// </summary>
        public static string[] BaseAddresses
        {
            get
            {
                var info = ExternalInfo.Instance;
                var addresses = new List<string>();
                if (info.UseHttpServer)
                {
                    addresses.AddRange(new[] { info.WebHost }.Concat(info.HttpHostNames ?? new List<string>()).SelectMany(HostNames).Select(host => $"http://{host}:{info.WebPort}/"));
                }
                if (info.UseHttpsServer)
                {
                    addresses.Add($"https://{(string.IsNullOrEmpty(info.HttpsSiteName) ? info.WebHost : info.HttpsSiteName)}:{info.WebHttpsPort}/");
                }
                return addresses.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            }
        }

        private static IEnumerable<string> HostNames(string name)
        {
            switch (name)
            {
                case "machinename":
                    return new[] { Environment.MachineName };
                case "ip":
                    return Dns.GetHostAddresses(Environment.MachineName).Where(a => a.AddressFamily == AddressFamily.InterNetwork).Select(a => a.ToString());
                default:
                    return new[] { name };
            }
        }

        public static void StartWebServer()
        {
            StartWebServer(BaseAddresses);
        }

        public static void StartWebServer(params string[] baseAddresses)
        {
            var config = new HttpConfiguration();
            config.MapHttpAttributeRoutes();
            config.DependencyResolver = new ManagersResolver();
            config.EnsureInitialized();
            s_invoker = new HttpMessageInvoker(new HttpServer(config));

            s_listener = new HttpListener();
            foreach (var baseAddress in baseAddresses)
            {
                s_listener.Prefixes.Add(baseAddress);
            }
            // The API's users sign in with the name and password the repository holds for them.
            s_listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
            s_listener.Start();
            Logger.Info("Web server listening on {0}", string.Join(", ", baseAddresses));
            Task.Run(() => Listen(s_listener));
        }

        public static void StopWebServer()
        {
            s_listener?.Close();
            s_listener = null;
        }

        private static void Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() => Serve(context));
            }
        }

        private static async Task Serve(HttpListenerContext context)
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url);
                if (context.Request.HasEntityBody)
                {
                    request.Content = new StreamContent(context.Request.InputStream);
                    if (context.Request.ContentType != null)
                    {
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
                    }
                }
                foreach (string name in context.Request.Headers)
                {
                    request.Headers.TryAddWithoutValidation(name, context.Request.Headers.GetValues(name));
                }
                // Set on every request: a pool thread keeps the principal of the request it served before.
                Thread.CurrentPrincipal = SignIn(context.User?.Identity as HttpListenerBasicIdentity);

                using (var response = await s_invoker.SendAsync(request, CancellationToken.None))
                {
                    context.Response.StatusCode = (int)response.StatusCode;
                    foreach (var header in response.Headers)
                    {
                        context.Response.Headers.Add(header.Key, string.Join(",", header.Value));
                    }
                    if (response.Content != null)
                    {
                        var body = await response.Content.ReadAsByteArrayAsync();
                        if (response.Content.Headers.ContentType != null)
                        {
                            context.Response.ContentType = response.Content.Headers.ContentType.ToString();
                        }
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
            }
            finally
            {
                context.Response.Close();
            }
        }

        /// <summary>
        /// The user the business layer's user manager finds for the credentials, in the role it holds; anonymous when none.
        /// </summary>
        private static IPrincipal SignIn(HttpListenerBasicIdentity credentials)
        {
            var user = credentials == null ? null : new MonitorUserManager().LogIn(credentials.Name, credentials.Password);
            return user == null
                ? new GenericPrincipal(new GenericIdentity(string.Empty), null)
                : new GenericPrincipal(new GenericIdentity(user.Username, "Basic"), new[] { user.Role.ToString() });
        }

        /// <summary>
        /// Builds a controller through its constructor, giving each I...Manager parameter the business layer's ...Manager.
        /// </summary>
        private sealed class ManagersResolver : IDependencyResolver
        {
            public object GetService(Type serviceType)
            {
                if (!typeof(ApiController).IsAssignableFrom(serviceType) || serviceType.IsAbstract)
                {
                    return null;
                }
                var constructor = serviceType.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
                var arguments = constructor.GetParameters().Select(p => CreateManager(p.ParameterType)).ToArray();
                return constructor.Invoke(arguments);
            }

            private static object CreateManager(Type managerInterface)
            {
                var implementation = typeof(IServersManager).Assembly.GetTypes()
                    .First(t => t.IsClass && !t.IsAbstract && managerInterface.IsAssignableFrom(t));
                return Activator.CreateInstance(implementation);
            }

            public IEnumerable<object> GetServices(Type serviceType)
            {
                return Enumerable.Empty<object>();
            }

            public IDependencyScope BeginScope()
            {
                return this;
            }

            public void Dispose()
            {
            }
        }
    }
}
