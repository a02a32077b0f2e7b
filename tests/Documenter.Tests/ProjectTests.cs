using System;
using System.IO;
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
	}
}
