using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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

        [Fact]
        public void ServerMetadataIsLoadedDownToTheTablesAndColumnsOfEachDataSource()
        {
            var port = ((IPEndPoint)StartAndStop()).Port;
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
                    string answer = Answer(context.Request);
                    context.Response.StatusCode = answer == null ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(answer ?? string.Empty);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true };
            server.Start();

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
