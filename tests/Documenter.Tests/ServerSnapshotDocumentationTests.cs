using System;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Documenter.ServerLoaderGenerators;
using SSASLoader.MetadataModels.Server.Database;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// A SQL Server instance documented from a server snapshot (as the server loader saves it) by the server engine
	/// generator: the server overview and the languages the filter selects.
	/// </summary>
	public class ServerSnapshotDocumentationTests
	{
		static string B(string s)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
		}

		[Fact]
		public void ServerSnapshotIsDocumentedWithTheSelectedLanguages()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snap");
			File.WriteAllLines(file, new[]
			{
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>",
				"<SnapRoot>",
				"<Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B("SRV1") + "\" ConnectionString=\"" + B("Data Source=SRV1") + "\" State=\"" + B("Existing") + "\" />",
				"<Information UniqId=\"10\" ParentId=\"1\" NetName=\"" + B("SRV1") + "\" ServiceName=\"" + B("MSSQLSERVER") + "\" Product=\"" + B("Microsoft SQL Server") + "\" VersionString=\"" + B("15.0.2000.5") + "\" Edition=\"" + B("Developer Edition") + "\" ProductLevel=\"" + B("RTM") + "\" />",
				"<LanguageCollection UniqId=\"2\" ParentId=\"1\" State=\"" + B("Existing") + "\" />",
				"<Language UniqId=\"3\" ParentId=\"2\" Name=\"" + B("Deutsch") + "\" Alias=\"" + B("German") + "\" DateFormat=\"" + B("dmy") + "\" LangID=\"" + B("1") + "\" State=\"" + B("Existing") + "\" />",
				"<Language UniqId=\"4\" ParentId=\"2\" Name=\"" + B("Italiano") + "\" Alias=\"" + B("Italian") + "\" DateFormat=\"" + B("dmy") + "\" LangID=\"" + B("6") + "\" State=\"" + B("Existing") + "\" />",
				"</SnapRoot>"
			});
			try
			{
				var filter = new Filter();
				var selection = new XmlDocument();
				selection.LoadXml("<ServerObjects><SelectedTypes id=\"Language\" SelectedForAnalyze=\"1\" SelectedAll=\"0\"/>" +
					"<SqlServer id=\"SRV1\"><Item type=\"Languages\" id=\"Language..Deutsch\" val=\"1\"/></SqlServer></ServerObjects>");
				filter.LoadSelectedServerEngineLevelObjects(selection.DocumentElement);
				filter.Prepare();
				var generator = new DocumentGenerator(new DocOptions()) { Filter = filter };
				StatusReporting.Progress = new DocProgress();

				new SqlServerGenerator { Server = new ServerLoaderDatasource { Server = "SRV1", SnapshotFileName = file } }.Generate(generator);

				string html = generator.ToHtml();
				Assert.Contains("Server: SRV1", html);
				Assert.Contains("Microsoft SQL Server 15.0.2000.5", html);
				Assert.Contains("Deutsch", html);
				Assert.Contains("German", html);
				// Italiano is not among the selected languages.
				Assert.DoesNotContain("Italiano", html);
			}
			finally
			{
				StatusReporting.Progress = null;
				File.Delete(file);
			}
		}

		[Fact]
		public void AServerSnapshotWithoutInformationIsDocumented()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snap");
			File.WriteAllLines(file, new[]
			{
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>",
				"<SnapRoot>",
				"<Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B("SRV2") + "\" ConnectionString=\"" + B("Data Source=SRV2") + "\" State=\"" + B("Existing") + "\" />",
				"</SnapRoot>"
			});
			try
			{
				var generator = new DocumentGenerator(new DocOptions()) { Filter = new Filter() };
				StatusReporting.Progress = new DocProgress();

				new SqlServerGenerator { Server = new ServerLoaderDatasource { Server = "SRV2", SnapshotFileName = file } }.Generate(generator);

				Assert.Contains("Server: SRV2", generator.ToHtml());
			}
			finally
			{
				StatusReporting.Progress = null;
				File.Delete(file);
			}
		}

		[Fact]
		public void EachAnalysisDatabaseKeepsItsOwnMetadata()
		{
			var sales = new SsasDatabaseDatasource(new DatabaseMetadata { Name = "Sales" }, "Data Source=SRV1;Catalog=Sales");
			var stock = new SsasDatabaseDatasource(new DatabaseMetadata { Name = "Stock" }, "Data Source=SRV1;Catalog=Stock");

			Assert.Equal("Sales", sales.Name);
			Assert.Equal("Stock", stock.Name);
		}
	}
}
