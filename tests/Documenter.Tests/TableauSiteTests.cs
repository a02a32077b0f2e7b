using System.Collections.Generic;
using System.IO;
using System.Xml;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Documenter.TableauGenerators;
using SelsaRen.Common.TableauLoader.DataModels;
using Xunit;
using DataSource = SelsaRen.Common.TableauLoader.DataModels.DataSource;

namespace Documenter.Tests
{
	public class TableauSiteTests
	{
		[Fact]
		public void SiteSectionNamesTheSiteAndItsUsersWhenTheUserOptionIsOn()
		{
			var site = new Site
			{
				Name = "Sales & Marketing",
				Projects = new List<Project>(),
				Groups = new List<Group>(),
				Schedules = new List<Schedule>(),
				Subscriptions = new List<Subscription>(),
				Users = new List<User>(),
			};
			var user = new User(site) { Username = "alice", DisplayName = "Alice A", Groups = new List<Group>() };
			user.SiteRole = "SiteAdministrator";
			user.LastLogin = "Never Logged In";
			site.Users.Add(user);

			var options = new DocOptions();
			var xml = new XmlDocument();
			xml.LoadXml("<TableauOptions><Option id=\"Users\" val=\"1\"/></TableauOptions>");
			options.TableauOptions.ImportFromXml(xml.DocumentElement);
			var generator = new DocumentGenerator(options);
			using (var siteDatasource = new TableauSiteDatasource(site))
			{
				new SiteGenerator(new TableauServerContex(new TableauServerDatasource(), siteDatasource)).Generate(generator);
			}

			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".html");
			generator.Save(file);
			string html = File.ReadAllText(file);
			File.Delete(file);
			Assert.Contains("<h2>Sales &amp; Marketing</h2>", html);
			Assert.Contains("alice", html);
			Assert.Contains("Site Administrator", html);
		}

		[Fact]
		public void EachRevisionsTableEndsWhenTwoDataSourcesShareAName()
		{
			var site = new Site { Projects = new List<Project>() };
			var project = new Project(site) { Name = "Sales", DataSources = new List<DataSource>(), Workbooks = new List<Workbook>() };
			site.Projects.Add(project);
			for (int i = 0; i < 2; i++)
			{
				var datasource = new DataSource(site) { Name = "Orders", Tables = new List<Table>(), Revisions = new List<DataSourceRevision>() };
				datasource.Revisions.Add(new DataSourceRevision { RevisionNumber = "1" });
				project.DataSources.Add(datasource);
			}
			var options = new DocOptions();
			var xml = new XmlDocument();
			xml.LoadXml("<TableauOptions><Option id=\"Projects\" val=\"1\"/><Option id=\"DataSources\" val=\"1\"/></TableauOptions>");
			options.TableauOptions.ImportFromXml(xml.DocumentElement);
			var generator = new DocumentGenerator(options);
			using (var siteDatasource = new TableauSiteDatasource(site))
				new ProjectGenerator(new TableauServerContex(new TableauServerDatasource(), siteDatasource)).Generate(generator);

			// no table is started inside another one
			int depth = 0;
			foreach (System.Text.RegularExpressions.Match tag in System.Text.RegularExpressions.Regex.Matches(generator.ToHtml(), "</?table"))
				Assert.InRange(depth += tag.Value == "<table" ? 1 : -1, 0, 1);
		}

		[Fact]
		public void CheckingAServerThatDoesNotAnswerFails()
		{
			var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			var connection = new DocConnectionInfo { ServerName = "http://127.0.0.1:" + port, Login = "admin", Password = "secret" };
			var source = new DataSourceTableau { Server = new TableauInstance(connection, null) };

			Assert.Equal(ConnectionResult.Failed, source.CheckConnection());
		}
	}
}
