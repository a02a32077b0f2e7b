using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using SelsaRen.Api;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using Xunit;

namespace Monitor.Tests
{
    public class WebServerTests : IDisposable
    {
        private readonly int m_port;
        private readonly int m_savedPort;
        private readonly List<string> m_savedHosts;
        private readonly ConcurrentDictionary<Dirty, object> m_cacheCollections;

        // The host started as the service starts it, from the saved web settings (port and host names as --saveExternalInfo
        // writes them), with a reader among the users the cache would have read from the repository.
        public WebServerTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            m_port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var reader = new MonitorUser { Id = Guid.NewGuid(), Username = "reader", Password = "secret".EncryptPassword(), ParentUser = "admin", Role = UserRole.LimitedUser };
            reader.HashCode = reader.UserHashCode();
            var admin = new MonitorUser { Id = Guid.NewGuid(), Username = "admin", Password = "secret".EncryptPassword(), Role = UserRole.Administrator };
            admin.HashCode = admin.UserHashCode();
            var users = new ConcurrentDictionary<Guid, MonitorUser>();
            users[reader.Id] = reader;
            users[admin.Id] = admin;
            m_cacheCollections = (ConcurrentDictionary<Dirty, object>)typeof(MonitorCache).GetField("m_cacheCollections", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MonitorCache.Cache);
            m_cacheCollections[Dirty.User] = users;

            var info = ExternalInfo.Instance;
            m_savedPort = info.WebPort;
            m_savedHosts = info.HttpHostNames;
            info.WebPort = m_port;
            info.HttpHostNames = ExternalInfo.DEFULT_WEB_HTTP_HOSTS.Split(',').ToList();
            WebServer.StartWebServer();
            SelsaRen.Monitor.Communication.Communication.Invoke.Initialize(SelsaRen.Monitor.Scheduler.Scheduler.Instance);
        }

        public void Dispose()
        {
            WebServer.StopWebServer();
            ExternalInfo.Instance.WebPort = m_savedPort;
            ExternalInfo.Instance.HttpHostNames = m_savedHosts;
            m_cacheCollections.TryRemove(Dirty.User, out _);
        }

        private HttpClient Client(string host, string user = null, string password = null)
        {
            var client = new HttpClient { BaseAddress = new Uri("http://" + host + ":" + m_port + "/"), Timeout = TimeSpan.FromSeconds(30) };
            if (user != null)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            }
            return client;
        }

        // A signed-in request answers on each saved host name: a known route is served, an unknown one is not found.
        [Fact]
        public void ApiAnswersOnEachSavedHostName()
        {
            foreach (var host in new[] { "localhost", "127.0.0.1" })
            {
                using (var client = Client(host, "reader", "secret"))
                {
                    Assert.Equal(HttpStatusCode.OK, client.PostAsync("api/custom-metrics/updateCustomMetric", new StringContent("{}", Encoding.UTF8, "application/json")).Result.StatusCode);
                    Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("api/nothing/here").Result.StatusCode);
                }
            }
        }

        // A repository user signs in with its name (any case) and password and gets its role: a reader may not change
        // anything; a wrong password or none is not signed in.
        [Fact]
        public void RepositoryUserSignsInWithItsRole()
        {
            var body = new StringContent("{}", Encoding.UTF8, "application/json");
            using (var client = Client("localhost", "Reader", "secret"))
            {
                Assert.Contains("administrator rights", client.PostAsync("api/custom-metrics/updateCustomMetric", body).Result.Content.ReadAsStringAsync().Result);
            }
            using (var client = Client("localhost", "reader", "wrong"))
            {
                Assert.Equal(HttpStatusCode.Unauthorized, client.PostAsync("api/custom-metrics/updateCustomMetric", body).Result.StatusCode);
            }
            using (var client = Client("localhost"))
            {
                Assert.Equal(HttpStatusCode.Unauthorized, client.PostAsync("api/custom-metrics/updateCustomMetric", body).Result.StatusCode);
            }
        }

        // A reader may neither rename nor exclude a query of the query waits.
        [Fact]
        public void ReaderMayNotRenameOrExcludeQueries()
        {
            using (var client = Client("localhost", "reader", "secret"))
            {
                var rename = new StringContent("{\"QueryTextId\":\"" + Guid.NewGuid() + "\",\"LocalId\":\"q1\"}", Encoding.UTF8, "application/json");
                Assert.Contains("administrator rights", client.PostAsync("api/servers/renameQuery", rename).Result.Content.ReadAsStringAsync().Result);
                Assert.Contains("administrator rights", client.GetAsync("api/servers/excludeQuery/" + Guid.NewGuid()).Result.Content.ReadAsStringAsync().Result);
            }
        }

        // api/servers lists the monitored servers the service holds (read into its cache from the repository) to a
        // signed-in user.
        [Fact]
        public void ServersRouteListsTheMonitoredServers()
        {
            var server = new MonitorServer { Id = Guid.NewGuid(), ServerName = "SALES\\SQL2019", MachineName = "SALES", Enabled = true };
            var servers = new ConcurrentDictionary<Guid, MonitorServer>();
            servers[server.Id] = server;
            m_cacheCollections[Dirty.Server] = servers;
            try
            {
                using (var client = Client("localhost", "reader", "secret"))
                {
                    var listed = Newtonsoft.Json.Linq.JArray.Parse(client.GetAsync("api/servers").Result.Content.ReadAsStringAsync().Result);
                    Assert.Equal("SALES\\SQL2019", (string)listed.Single()["ServerName"]);
                    Assert.Equal(server.Id, (Guid)listed.Single()["Id"]);
                }
            }
            finally
            {
                m_cacheCollections.TryRemove(Dirty.Server, out _);
            }
        }

        // A custom metric tested on a server at a closed loopback port (the route runs the query through the scheduler)
        // answers the connection error.
        [Fact]
        public void CustomMetricTestAnswersTheConnectionError()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var server = new MonitorServer { Id = Guid.NewGuid(), UserEnteredServerFullName = "localhost," + port, ServerName = "localhost," + port, AuthenticationType = ServerAuthenticationType.SqlAuth, Username = "monitor", Password = "secret".EncryptPassword(), ConnectionTimeout = 2 };
            m_cacheCollections[Dirty.Server] = new ConcurrentDictionary<Guid, MonitorServer>(new[] { new KeyValuePair<Guid, MonitorServer>(server.Id, server) });
            m_cacheCollections[Dirty.Machine] = new ConcurrentDictionary<Guid, MonitorMachine>();
            try
            {
                using (var client = Client("localhost", "admin", "secret"))
                {
                    var body = new StringContent("{\"QueryText\":\"SELECT 1\",\"TestServerId\":\"" + server.Id + "\"}", Encoding.UTF8, "application/json");
                    Assert.Contains("localhost," + port + " could not be established", client.PostAsync("api/custom-metrics/testCustomMetric", body).Result.Content.ReadAsStringAsync().Result);
                }
            }
            finally
            {
                m_cacheCollections.TryRemove(Dirty.Server, out _);
                m_cacheCollections.TryRemove(Dirty.Machine, out _);
            }
        }

        // The execution-plan routes answer a signed-in user: the sample deadlock diagram from the embedded resource, and a plan request
        // whose plan cannot be read (no repository here) answers "NoData".
        [Fact]
        public void ExecutionPlanRoutesAnswer()
        {
            using (var client = Client("localhost", "reader", "secret"))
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
