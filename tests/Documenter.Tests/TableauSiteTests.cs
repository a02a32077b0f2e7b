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
