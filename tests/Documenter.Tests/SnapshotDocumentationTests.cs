using System;
using System.IO;
using System.Xml;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// A database snapshot documented by the output writer's generators (the snapshot container, the database and
	/// its tables), as a documentation run over offline sources writes it.
	/// </summary>
	public class SnapshotDocumentationTests
	{
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SnapshotContainerRunWritesTheDatabaseAndItsTablePages(bool highlighting)
		{
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "InvoiceTotal", ColumnId = 1, NativeTypeName = "decimal", Precision = 18, Scale = 2 });
			scripting.Tables.Add(table.Id, table);

			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snp");
			string output = Path.ChangeExtension(path, ".htm");
			try
			{
				using (Stream stream = File.Create(path))
					scripting.CreateSnapshot2(stream);

				var container = new DbSnapshotContainerDataSource();
				container.SnapshotSelection.Add(path, new DbSnapshotInfo { FilePath = path, DbName = "Sales" });
				var filter = new Filter();
				var types = new XmlDocument();
				types.LoadXml("<Objects><SelectedTypes id=\"Table\" SelectedForAnalyze=\"1\" SelectedAll=\"1\"/></Objects>");
				filter.LoadSelectedObjects(types.DocumentElement);
				var options = new DocOptions();
				options.DbOptions.PerfomanceIntensive.Ddl = true;
				options.DbOptions.PerfomanceIntensive.SyntaxHighlighting = highlighting;
				var generator = new DocumentGenerator(options) { Filter = filter };
				StatusReporting.Progress = new DocProgress();

				new DbSnapshotContainerGenerator { SnapshotContainer = container }.Generate(generator);
				generator.Save(output);

				string html = File.ReadAllText(output);
				Assert.Contains("Database snapshots", html);
				Assert.Contains("Invoices", html);
				Assert.Contains("InvoiceTotal", html);
				Assert.Contains(highlighting ? "<span style=\"color: Blue;\">CREATE</span> <span style=\"color: Blue;\">TABLE</span> [dbo].[Invoices]" : "CREATE TABLE", html);
			}
			finally
			{
				StatusReporting.Progress = null;
				File.Delete(path);
				File.Delete(output);
			}
		}

		[Fact]
		public void ASequencePageShowsItsCacheSize()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(folder, "out"));
			try
			{
				var scripting = new Scripting();
				scripting.Description.Name = "Sales";
				scripting.Description.ServerName = "localhost";
				scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
				// a sequence is only ever loaded from a server: its constructor is internal
				var sequence = (Sql2012Sequence)Activator.CreateInstance(typeof(Sql2012Sequence), true);
				sequence.Formater = scripting.FormatProvider;
				sequence.Name = "OrderNumbers";
				sequence.SchemaName = "dbo";
				sequence.Id = 301;
				sequence.NativeTypeName = "bigint";
				sequence.MaximumValue = "999999";
				sequence.IsCached = true;
				sequence.CacheSize = 25;
				scripting.Sequences.Add(sequence.Id, sequence);
				using (Stream stream = File.Create(Path.Combine(folder, "Sales.axsnp")))
					scripting.CreateSnapshot2(stream);
				ProductInfo.Instance.Initialize(SelsaRenProductId.Doc, new Version(2020, 1));
				var project = new DocProject();
				project.Options.DbObjectTypeSelection.IsAnalyzableType[SelsaRen.Common.Documenter.Classes.ObjectType.Sequence] = true;
				project.Options.DbOptions.SequenceOptions.Properties = true;
				project.ExportFiltersFlag = false;
				project.Save(Path.Combine(folder, "Sales.axdoc"));

				Assert.True(HtmlRunTests.Start(out string output, string.Format("\"/pr:{0}\" \"/dbsnp:{1}\" /ot:Html /on:Sales \"/od:{2}\"",
					Path.Combine(folder, "Sales.axdoc"), Path.Combine(folder, "Sales.axsnp"), Path.Combine(folder, "out"))) == 0, output);

				string page = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(folder, "out"), "*.htm", SearchOption.AllDirectories),
					p => File.ReadAllText(p).Contains("&nbsp;Cache size&nbsp;")));
				string row = page.Substring(page.IndexOf("&nbsp;Cache size&nbsp;"));
				Assert.Contains(">25<", row.Substring(0, row.IndexOf("</tr>", StringComparison.OrdinalIgnoreCase)));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
