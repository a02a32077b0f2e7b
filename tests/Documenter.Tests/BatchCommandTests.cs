using System;
using System.IO;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Batch;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// The batch-file model writes a project's sources and graphical dependency settings as the console's switches.
	/// </summary>
	public class BatchCommandTests
	{
		[Fact]
		public void BatchCommandNamesTheSnapshotAndTheGraphLayoutAndTypeByTheConsoleAliases()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snp");
			using (Stream stream = File.Create(path))
				scripting.CreateSnapshot2(stream);
			var checkedSnapshots = DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases;
			try
			{
				var project = new DocProject();
				checkedSnapshots.Add(path, new DbSnapshot(path, project.Options));
				project.Options.DbOptions.PerformanceIntensive.GrDeps = true;
				project.Options.DbOptions.GdDependencyLayout = LayoutType.Circular;
				project.Options.DbOptions.GdDependencyType = DependencyDisplayType.ParentsAndChildrenOnly;

				string command = new ProjectAsBatchModel(project).BatchCommand;

				Assert.Contains("/dbsnp:\"" + path + "\"", command);
				Assert.Contains(" /gdl:c ", command);
				Assert.Contains(" /gdt:pc ", command);
			}
			finally
			{
				checkedSnapshots.Remove(path);
				File.Delete(path);
			}
		}
	}
}
