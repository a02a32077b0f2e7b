using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dependencies;
using SelsaRen.BusinessLayer.IManagers;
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

        public static string BaseAddress => $"http://{ExternalInfo.Instance.WebHost}:{ExternalInfo.Instance.WebPort}/";

        public static void StartWebServer()
        {
            StartWebServer(BaseAddress);
        }

        public static void StartWebServer(string baseAddress)
        {
            var config = new HttpConfiguration();
            config.MapHttpAttributeRoutes();
            config.DependencyResolver = new ManagersResolver();
            config.EnsureInitialized();
            s_invoker = new HttpMessageInvoker(new HttpServer(config));

            s_listener = new HttpListener();
            s_listener.Prefixes.Add(baseAddress);
            // Windows sign-in where the platform has it; elsewhere requests stay anonymous and [Authorize] refuses them.
            s_listener.AuthenticationSchemes = Environment.OSVersion.Platform == PlatformID.Win32NT
                ? AuthenticationSchemes.IntegratedWindowsAuthentication
                : AuthenticationSchemes.Anonymous;
            s_listener.Start();
            Logger.Info("Web server listening on {0}", baseAddress);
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
                if (context.User != null)
                {
                    request.GetRequestContext().Principal = context.User;
                    Thread.CurrentPrincipal = context.User;
                }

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
