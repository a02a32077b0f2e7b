using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Linq;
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

        // The execution-plan routes answer without a sign-in: the sample deadlock diagram from the embedded resource, and a plan request
        // whose plan cannot be read (no repository here) answers "NoData".
        [Fact]
        public void ExecutionPlanRoutesAnswer()
        {
            using (var client = new HttpClient { BaseAddress = new Uri(m_baseAddress), Timeout = TimeSpan.FromSeconds(60) })
            {
                var deadlock = client.GetAsync("api/executionplan/getDeadlockGraphJSON").Result;
                Assert.Equal(HttpStatusCode.OK, deadlock.StatusCode);
                var graph = Newtonsoft.Json.Linq.JObject.Parse(deadlock.Content.ReadAsStringAsync().Result);
                Assert.Equal(4, graph["objects"].Count());
                Assert.Equal("ellipse", (string)graph["objects"][0]["type"]);

                var plan = client.PostAsync("api/executionplan/getExecPlanJSON",
                    new StringContent("{\"LayoutMode\":\"Alternate\",\"Rotation\":0}", System.Text.Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.OK, plan.StatusCode);
                Assert.Equal("\"NoData\"", plan.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
