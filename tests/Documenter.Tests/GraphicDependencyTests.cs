using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DependencyExplorer.Model.Database_Model;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.Integration;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// The graphical dependencies of a documented object: the server data source has the dependency explorer's console
	/// draw the object's graph to an image in the writer's intermediary folder.
	/// </summary>
	public class GraphicDependencyTests
	{
		static ObjectModel Table(string name, params string[] references)
		{
			var table = new TableViewModel { ServerName = "(local)", DatabaseName = "Sales", SchemaName = "dbo", ObjectName = name, ObjectClass = ItemClass.Table };
			table.ObjectType = "Table";
			table.Dependencies = references.Select(r => new DependencyModel
			{
				ServerName = "(local)", DatabaseName = "Sales", SchemaName = "dbo", ObjectName = r, DependencyType = DependencyType.Foreign
			}).ToList();
			return table;
		}

		[Fact]
		public void ServerDataSourceGetsTheObjectsGraphImageFromTheExplorerConsole()
		{
			string folder = Path.Combine(Path.GetTempPath(), "docgd_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// The wrapper and its console share the temp folder under the user's local application data.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
			string intermediary = DocumentGenerator.IntermediaryFolder;
			try
			{
				// The database's objects as the explorer saves them (a live database would be parsed through 145,
				// whose grammar tables are missing).
				DeContext.Instance.Objects = new List<ObjectModel> { Table("Customers"), Table("Orders", "Customers") };
				string objects = Path.Combine(folder, "Sales.axde");
				DeContext.Instance.SaveProject(objects);

				var scripting = new Scripting();
				scripting.Description.Name = "Sales";
				scripting.Description.ServerName = "(local)";
				var orders = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Orders", SchemaName = "dbo", Id = 7 };
				var missing = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Missing", SchemaName = "dbo", Id = 8 };
				var server = new ServerDataSource { Server = "(local)" };
				DocumentGenerator.IntermediaryFolder = folder;

				var run = Task.Run(() =>
				{
					DependencyExplorerWrapper.Initialize("(local)", "Sales", string.Empty, 100, 2, LayoutType.Hierarchical,
						DependencyDisplayType.All, false, objects);
					return new[] { server.GetGraphicDependencies(scripting, orders), server.GetGraphicDependencies(scripting, missing) };
				});
				Assert.True(run.Wait(TimeSpan.FromMinutes(3)), "the console did not answer");

				string image = run.Result[0];
				Assert.NotNull(image);
				Assert.StartsWith(folder, image);
				using (var picture = Image.FromFile(image))
					Assert.True(picture.Width > 100 && picture.Height > 50, picture.Width + " x " + picture.Height);
				// An object the console's database does not hold gets no graph.
				Assert.Null(run.Result[1]);
			}
			finally
			{
				DependencyExplorerWrapper.StopDependencyConsole();
				DocumentGenerator.IntermediaryFolder = intermediary;
				Directory.Delete(folder, true);
			}
		}
	}
}
