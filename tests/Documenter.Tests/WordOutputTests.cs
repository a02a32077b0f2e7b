using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Documenter.Tests
{
	/// <summary>
	/// The Word run as the command line drives it: a project file over an offline snapshot is documented by the engine
	/// and saved as a .docx.
	/// </summary>
	public class WordOutputTests
	{
		[Fact]
		public void ASnapshotProjectIsDocumentedIntoAWordFile()
		{
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "InvoiceTotal", ColumnId = 1, NativeTypeName = "decimal", Precision = 18, Scale = 2 });
			scripting.Tables.Add(table.Id, table);

			string snapshot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snp");
			string projectFile = Path.ChangeExtension(snapshot, ".axdoc");
			string wordFile = Path.ChangeExtension(snapshot, ".docx");
			try
			{
				using (Stream stream = File.Create(snapshot))
					scripting.CreateSnapshot2(stream);
				// The project as it is saved: the snapshot source (type 8192) and the options with the object selection.
				File.WriteAllText(projectFile,
					"<?xml version=\"1.0\" encoding=\"utf-8\"?><Project><DataSources FromVersion=\"2020.1\">" +
					"<DataSource Type=\"8192\" Version=\"1\"><Properties UseChecked=\"True\" />" +
					"<Database SnapshotName=\"Sales\" FilePath=\"" + snapshot + "\" DatabaseName=\"Sales\" DatabaseVersion=\"13\" IsSystem=\"False\" " +
					"ServerName=\"localhost\" ServerVersion=\"13\" Checked=\"True\" /></DataSource></DataSources>" +
					"<SelsaRenDocOptions><Options id=\"SelectedObjects\"><SelectedTypes id=\"Table\" SelectedForAnalyze=\"1\" SelectedAll=\"1\" /></Options>" +
					"</SelsaRenDocOptions></Project>");

				var generator = new DocumentGenerator(wordFile) { FullProgressInfo = new DocProgress(), PageSize = SelsaRen.Common.Documenter.PageSize.A4 };
				Assert.True(generator.GenerateDocumentation(projectFile));
				Assert.Empty(DocumentGenerator.Errors);
				generator.SaveAsDocX();

				using (WordprocessingDocument document = WordprocessingDocument.Open(wordFile, false))
				{
					MainDocumentPart main = document.MainDocumentPart;
					W.AltChunk chunk = Assert.Single(main.Document.Body.Elements<W.AltChunk>());
					using (var reader = new StreamReader(main.GetPartById(chunk.Id).GetStream()))
					{
						string page = reader.ReadToEnd();
						Assert.Contains("Database snapshots", page);
						Assert.Contains("Invoices", page);
						Assert.Contains("InvoiceTotal", page);
					}
				}
			}
			finally
			{
				DocumentGenerator.Errors.Clear();
				File.Delete(snapshot);
				File.Delete(projectFile);
				File.Delete(wordFile);
			}
		}
	}
}
