using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using Xunit;

namespace Documenter.Tests
{
	public class ProjectTests
	{
		[Fact]
		public void AProjectSavedAndLoadedBackKeepsItsOptions()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".axdoc");
			try
			{
				var project = new DocProject();
				project.Options.DocTitleTemplate = "Documentation of %server%";
				project.Options.OutputOptions.Options = OutputFormatEnum.Chm;
				project.Options.DbOptions.TableOptions.Triggers = true;
				project.Options.DbOptions.TableOptions.Indexes = true;
				project.Options.DbOptions.RuleOptions.Columns = true;
				project.Options.DbOptions.RuleOptions.Properties = false;
				project.Options.ShowEmptySections = true;
				project.Save(file);

				var loaded = new DocProject();
				Assert.True(loaded.LoadFromFile(file));

				Assert.Equal("Documentation of %server%", loaded.Options.DocTitleTemplate);
				Assert.Equal(OutputFormatEnum.Chm, loaded.Options.OutputOptions.Options);
				Assert.True(loaded.Options.DbOptions.TableOptions.Triggers);
				Assert.True(loaded.Options.DbOptions.TableOptions.Indexes);
				Assert.True(loaded.Options.DbOptions.RuleOptions.Columns);
				Assert.False(loaded.Options.DbOptions.RuleOptions.Properties);
				Assert.True(loaded.Options.ShowEmptySections);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void AProjectOfThisVersionIsReadInItsOwnFormat()
		{
			// a file of a version before 2015 stores the page size by name; a newer one by its number
			ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(2020, 1));
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".axdoc");
			try
			{
				var project = new DocProject();
				project.Options.PageSize = SelsaRen.Common.Documenter.PageSize.Letter;
				project.Save(file);

				var loaded = new DocProject();
				Assert.True(loaded.LoadFromFile(file));
				Assert.Equal(SelsaRen.Common.Documenter.PageSize.Letter, loaded.Options.PageSize);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void AProfileKeepsItsServerObjectsBesideItsServerEngineObjects()
		{
			var xml = new XmlDocument();
			xml.LoadXml("<Project><SelsaRenDocOptions>" +
				"<Options id=\"SelectedServerLevelObjects\"><TreatAsExclude val=\"0\" /><Server id=\"Srv1\"><Object type=\"Logins\" id=\"sa\" val=\"1\" /></Server></Options>" +
				"<Options id=\"SelectedServerEngineLevelObjects\"><TreatAsExclude val=\"0\" /></Options>" +
				"</SelsaRenDocOptions></Project>");
			var project = new DocProject();

			Assert.Equal(string.Empty, project.ImportProfileFromXml(xml, PartForLoad.All, ObjectType.Assembly, 2020));
			// the loaded selection waits in a private template until servers are loaded from a live connection
			var template = (IDictionary)typeof(DocProject).GetField("m_srvSelectedTemplateColl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(project);
			Assert.True(template.Contains("srv1"));
		}
	}
}
