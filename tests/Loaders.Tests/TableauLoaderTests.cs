using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauLoader.AppLogic;
using Xunit;

namespace Loaders.Tests
{
    public class TableauLoaderTests
    {
        private const string Ns = "xmlns=\"http://tableau.com/api\"";

        private const string DatasourceFile =
            "<?xml version='1.0' encoding='utf-8' ?>" +
            "<datasource formatted-name='Orders' version='18.1'><connection class='federated'>" +
            "<relation join='inner' type='join'>" +
            "<clause type='join'><expression op='='><expression op='[Orders].[CustomerId]' /><expression op='[Customers].[Id]' /></expression></clause>" +
            "<relation name='Orders' table='[dbo].[Orders]' type='table' />" +
            "<relation name='Customers' table='[sales].[Customers]' type='table' />" +
            "</relation>" +
            "<metadata-records>" +
            "<metadata-record class='column'><remote-name>OrderId</remote-name><parent-name>[Orders]</parent-name><local-type>integer</local-type></metadata-record>" +
            "<metadata-record class='column'><remote-name>CustomerId</remote-name><parent-name>[Orders]</parent-name><local-type>integer</local-type></metadata-record>" +
            "<metadata-record class='column'><remote-name>Id</remote-name><parent-name>[Customers]</parent-name><local-type>integer</local-type></metadata-record>" +
            "<metadata-record class='column'><remote-name>Name</remote-name><parent-name>[Customers]</parent-name><local-type>string</local-type></metadata-record>" +
            "</metadata-records></connection></datasource>";

        private static string Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (path.EndsWith("/auth/signin"))
            {
                string body = new StreamReader(request.InputStream).ReadToEnd();
                string site = body.Contains("contentUrl=\"sales\"") ? "site-1" : "site-0";
                return "<tsResponse " + Ns + "><credentials token=\"token-" + site + "\"><site id=\"" + site + "\" /><user id=\"u1\" /></credentials></tsResponse>";
            }
            if (request.Headers["X-Tableau-Auth"] == null)
                return null;
            if (path.EndsWith("/sites"))
                return "<tsResponse " + Ns + "><pagination pageNumber=\"1\" pageSize=\"1000\" totalAvailable=\"1\" /><sites><site id=\"site-1\" name=\"Sales\" contentUrl=\"sales\" /></sites></tsResponse>";
            if (path.EndsWith("/sites/site-1"))
                return "<tsResponse " + Ns + "><site id=\"site-1\" name=\"Sales\" contentUrl=\"sales\" adminMode=\"ContentAndUsers\" state=\"Active\" storageQuota=\"100000\"><usage numUsers=\"3\" storage=\"2500\" /></site></tsResponse>";
            if (path.EndsWith("/sites/site-1/projects"))
                return "<tsResponse " + Ns + "><pagination pageNumber=\"1\" pageSize=\"1000\" totalAvailable=\"1\" /><projects><project id=\"p1\" name=\"Finance\" description=\"Money\" /></projects></tsResponse>";
            if (path.EndsWith("/sites/site-1/datasources"))
                return "<tsResponse " + Ns + "><pagination pageNumber=\"1\" pageSize=\"1000\" totalAvailable=\"1\" /><datasources><datasource id=\"ds1\" name=\"Orders\" type=\"sqlserver\" createdAt=\"2020-01-02T03:04:05Z\" updatedAt=\"2020-01-02T03:04:05Z\"><project id=\"p1\" name=\"Finance\" /><owner id=\"u1\" /><tags><tag label=\"core\" /></tags></datasource></datasources></tsResponse>";
            if (path.EndsWith("/sites/site-1/datasources/ds1/content"))
                return DatasourceFile;
            return null;
        }

        private static HttpListener Serve(Func<HttpListenerRequest, string> answer, out int port)
        {
            port = ((IPEndPoint)StartAndStop()).Port;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            var server = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    string text = answer(context.Request);
                    context.Response.StatusCode = text == null ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true };
            server.Start();
            return listener;
        }

        [Fact]
        public void ServerMetadataIsLoadedDownToTheTablesAndColumnsOfEachDataSource()
        {
            int port;
            var listener = Serve(Answer, out port);
            try
            {
                TableauMetadataFilters.USERS = false;
                TableauMetadataFilters.GROUPS = false;
                TableauMetadataFilters.SCHEDULES = false;
                TableauMetadataFilters.SUBSCRIPTIONS = false;
                TableauMetadataFilters.WORKBOOKS = false;
                TableauMetadataFilters.PERMISSIONS = false;
                TableauMetadataFilters.FilterCheck();
                TableauLoaderSignIn.CONTENTURL = string.Empty;

                var loader = new TableauMetadataLoader("admin", "secret", "http://localhost:" + port);
                loader.ReloadAllMetadata();

                var site = Assert.Single(loader.Sites);
                Assert.Equal("Sales", site.Name);
                Assert.Equal("Content And Users", site.AdminMode);
                var project = Assert.Single(site.Projects);
                Assert.Equal("Finance", project.Name);
                var dataSource = Assert.Single(project.DataSources);
                Assert.Equal("Orders", dataSource.Name);
                Assert.Equal(new[] { "Orders", "Customers" }, dataSource.Tables.Select(t => t.Name));
                Assert.Equal("sales", dataSource.Tables[1].SchemaName);
                Assert.Equal(new[] { "Id", "Name" }, dataSource.Tables[1].Columns.Select(c => c.Name));
                Assert.Equal("string", dataSource.Tables[1].Columns[1].DataType);
                Assert.Equal(new[] { "[Orders].[CustomerId] = [Customers].[Id]" }, dataSource.Tables[0].RelationsList);
            }
            finally
            {
                listener.Stop();
            }
        }

        private static string EnterpriseAnswer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (path.EndsWith("/schedules"))
                return "<tsResponse " + Ns + "><pagination pageNumber=\"1\" pageSize=\"1000\" totalAvailable=\"1\" /><schedules><schedule id=\"s1\" name=\"Nightly\" state=\"Active\" createdAt=\"2023-12-01T00:00:00Z\" nextRunAt=\"2024-01-02T01:00:00Z\" updatedAt=\"2024-01-01T00:00:00Z\" /></schedules></tsResponse>";
            if (path.EndsWith("/sites/site-1/subscriptions"))
                return "<tsResponse " + Ns + "><pagination pageNumber=\"1\" pageSize=\"1000\" totalAvailable=\"2\" /><subscriptions>" +
                    "<subscription id=\"sub1\" subject=\"Sales daily\"><content id=\"wb1\" type=\"workbook\" /><schedule id=\"s1\" name=\"Nightly\" /><user id=\"u1\" name=\"ann\" /></subscription>" +
                    "<subscription id=\"sub2\" subject=\"Other\"><content id=\"wb2\" type=\"workbook\" /><schedule id=\"s1\" name=\"Nightly\" /><user id=\"u1\" name=\"ann\" /></subscription>" +
                    "</subscriptions></tsResponse>";
            if (path.EndsWith("/sites/site-1/users"))
                return "<tsResponse " + Ns + "><pagination pageNumber=\"1\" pageSize=\"1000\" totalAvailable=\"1\" /><users><user id=\"u1\" name=\"ann\" fullName=\"Ann Shop\" /></users></tsResponse>";
            if (path.EndsWith("/sites/site-1/workbooks"))
                return "<tsResponse " + Ns + "><pagination pageNumber=\"1\" pageSize=\"1000\" totalAvailable=\"1\" /><workbooks><workbook id=\"wb1\" name=\"Sales\"><project id=\"p1\" name=\"Finance\" /><owner id=\"u1\" /></workbook></workbooks></tsResponse>";
            if (path.EndsWith("/workbooks/wb1/connections") || path.EndsWith("/workbooks/wb1/revisions"))
                return "<tsResponse " + Ns + " />";
            return Answer(request);
        }

        [Fact]
        public void SubscriptionsOfAWorkbookOnAnEnterpriseServerAreLoaded()
        {
            int port;
            var listener = Serve(EnterpriseAnswer, out port);
            try
            {
                TableauMetadataFilters.SITES = TableauMetadataFilters.PROJECTS = TableauMetadataFilters.WORKBOOKS = true;
                TableauMetadataFilters.SCHEDULES = TableauMetadataFilters.SUBSCRIPTIONS = true;
                TableauMetadataFilters.USERS = false;
                TableauMetadataFilters.GROUPS = false;
                TableauMetadataFilters.DATASOURCES = false;
                TableauMetadataFilters.VIEWS = false;
                TableauMetadataFilters.PERMISSIONS = false;
                TableauMetadataFilters.FilterCheck();
                TableauLoaderSignIn.CONTENTURL = string.Empty;
                TableauLoaderSignIn.VERSION = ServerVersion.Enterprise;

                var loader = new TableauMetadataLoader("admin", "secret", "http://localhost:" + port);
                loader.ReloadAllMetadata();

                var workbook = Assert.Single(Assert.Single(Assert.Single(loader.Sites).Projects).Workbooks);
                var subscription = Assert.Single(workbook.Subscriptions);
                Assert.Equal("Sales daily", subscription.Subject);
                Assert.Equal("Ann Shop", subscription.UserDisplayName);
                Assert.Equal("Jan 02, 2024, 1:00 AM", subscription.ScheduleNextUpdate);
            }
            finally
            {
                TableauLoaderSignIn.VERSION = ServerVersion.V9;
                TableauMetadataFilters.USERS = TableauMetadataFilters.GROUPS = TableauMetadataFilters.DATASOURCES = TableauMetadataFilters.TABLES = true;
                TableauMetadataFilters.COLUMNS = TableauMetadataFilters.VIEWS = TableauMetadataFilters.PERMISSIONS = true;
                listener.Stop();
            }
        }

        [Fact]
        public void AScheduleWithNoNextRunIsLoaded()
        {
            int port;
            var listener = Serve(r => r.Url.AbsolutePath.EndsWith("/schedules")
                ? "<tsResponse " + Ns + "><schedules><schedule id=\"s2\" name=\"Paused\" state=\"Suspended\" createdAt=\"2023-12-01T00:00:00Z\" updatedAt=\"2024-01-01T00:00:00Z\" /></schedules></tsResponse>"
                : EnterpriseAnswer(r), out port);
            try
            {
                TableauMetadataFilters.SITES = TableauMetadataFilters.PROJECTS = TableauMetadataFilters.SCHEDULES = TableauMetadataFilters.SUBSCRIPTIONS = true;
                TableauMetadataFilters.USERS = TableauMetadataFilters.GROUPS = TableauMetadataFilters.DATASOURCES = TableauMetadataFilters.WORKBOOKS = false;
                TableauMetadataFilters.FilterCheck();
                TableauLoaderSignIn.CONTENTURL = string.Empty;
                TableauLoaderSignIn.VERSION = ServerVersion.Enterprise;

                var loader = new TableauMetadataLoader("admin", "secret", "http://localhost:" + port);
                loader.ReloadAllMetadata();

                var schedule = Assert.Single(Assert.Single(loader.Sites).Schedules);
                Assert.Equal("Disabled", schedule.State);
                Assert.Null(schedule.NextRunAt);
            }
            finally
            {
                TableauLoaderSignIn.VERSION = ServerVersion.V9;
                TableauMetadataFilters.USERS = TableauMetadataFilters.GROUPS = TableauMetadataFilters.DATASOURCES = TableauMetadataFilters.TABLES = true;
                TableauMetadataFilters.COLUMNS = TableauMetadataFilters.WORKBOOKS = TableauMetadataFilters.VIEWS = TableauMetadataFilters.PERMISSIONS = true;
                listener.Stop();
            }
        }

        private static EndPoint StartAndStop()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            EndPoint endPoint = probe.LocalEndpoint;
            probe.Stop();
            return endPoint;
        }
    }
}
