using System.IO;
using System.Linq;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// A database snapshot file, as the scripting model writes it, is read back as the documenter's offline database.
	/// </summary>
	public class OfflineSnapshotTests
	{
		[Fact]
		public void SnapshotFileIsReadBackAsTheOfflineDatabase()
		{
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Total", ColumnId = 1, NativeTypeName = "decimal", Precision = 18, Scale = 2 });
			scripting.Tables.Add(table.Id, table);

			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snp");
			try
			{
				using (Stream stream = File.Create(path))
					scripting.CreateSnapshot2(stream);

				var database = new OfflineDatabaseDataSource(null, new DbSnapshotInfo { FilePath = path, DbName = "Sales" });

				Assert.Equal("Sales", database.Scripting.Description.Name);
				Assert.Equal(new[] { "Invoices" }, database.Tables.Select(t => t.Name).ToArray());
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
