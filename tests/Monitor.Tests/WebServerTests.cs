using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using SelsaRen.Api;
using Xunit;

namespace Monitor.Tests
{
    public class WebServerTests : IDisposable
    {
        private readonly string m_baseAddress;

        public WebServerTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_baseAddress = "http://localhost:" + port + "/";
            WebServer.StartWebServer(m_baseAddress);
        }

        public void Dispose()
        {
            WebServer.StopWebServer();
        }

        // The API routes answer through the host: a known route refuses a caller who has not signed in, an unknown one is not found.
        [Fact]
        public void ApiRoutesAnswerOnTheLocalPort()
        {
            using (var client = new HttpClient { BaseAddress = new Uri(m_baseAddress), Timeout = TimeSpan.FromSeconds(30) })
            {
                var known = client.GetAsync("api/metrics/getAllMetrics").Result;
                var unknown = client.GetAsync("api/nothing/here").Result;

                Assert.Equal(HttpStatusCode.Unauthorized, known.StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
            }
        }
    }
}
