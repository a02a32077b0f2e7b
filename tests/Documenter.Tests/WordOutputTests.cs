using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Documenter.Tests
{
	/// <summary>
	/// The Word/PDF run as the command line drives it: a project over an offline snapshot is saved to a file, which the
	/// engine documents; the document is saved as a .docx or a .pdf.
	/// </summary>
	public class WordOutputTests : IDisposable
	{
		private readonly string m_snapshot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snp");
		private readonly string m_projectFile;
		private readonly string m_outputFile;

		private readonly DataSourceDatabaseSnapshot m_source;

		public WordOutputTests()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
			m_projectFile = Path.ChangeExtension(m_snapshot, ".axdoc");
			m_outputFile = Path.ChangeExtension(m_snapshot, ".out");
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "InvoiceTotal", ColumnId = 1, NativeTypeName = "decimal", Precision = 18, Scale = 2 });
			scripting.Tables.Add(table.Id, table);
			// a rule whose definition has a comment line before its AS
			var rule = (Sql2005Rule) Activator.CreateInstance(typeof(Sql2005Rule), true);
			rule.Formater = scripting.FormatProvider;
			rule.Name = "PositiveAmount";
			rule.SchemaName = "dbo";
			rule.Id = 301;
			rule.Bodies.Add(0, new SqlBody { Body = "CREATE RULE dbo.PositiveAmount -- amounts above zero\nAS @amount > 0" });
			scripting.Rules.Add(rule.Id, rule);
			using (Stream stream = File.Create(m_snapshot))
				scripting.CreateSnapshot2(stream);

			// A project over the snapshot with its tables chosen, saved to a file as the command line saves it before the run.
			var project = new DocProject();
			var snapshot = new DbSnapshot(m_snapshot, project.Options);
			DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Add(m_snapshot, snapshot);
			m_source = new DataSourceDatabaseSnapshot(new List<DbSnapshot> { snapshot }, new DocConnectionInfo());
			m_source.RefreshSelection();
			DataSourceManager.Instance.AddDataSource(m_source);
			project.Options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Table] = true;
			project.Options.DbObjectTypeSelection.IsSelectAllType[ObjectType.Table] = true;
			project.Options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Rule] = true;
			project.Options.DbObjectTypeSelection.IsSelectAllType[ObjectType.Rule] = true;
			project.ExportFiltersFlag = false;
			project.Save(m_projectFile);
			project.ExportFiltersFlag = true;
		}

		public void Dispose()
		{
			DataSourceManager.Instance.RemoveDataSource(m_source);
			DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Remove(m_snapshot);
			DocumentGenerator.Errors.Clear();
			File.Delete(m_snapshot);
			File.Delete(m_projectFile);
			File.Delete(m_outputFile);
		}

		private DocumentGenerator Document()
		{
			// as the command line sets it up
			var generator = new DocumentGenerator(m_outputFile)
			{
				FullProgressInfo = new DocProgress(),
				PageSize = SelsaRen.Common.Documenter.PageSize.A4,
				PageOrientation = SelsaRen.Common.Documenter.PageOrientation.Portrait,
				LeftMargin = 10d, RightMargin = 10d, TopMargin = 10d, BottomMargin = 10d,
			};
			Assert.True(generator.GenerateDocumentation(m_projectFile));
			Assert.Empty(DocumentGenerator.Errors);
			return generator;
		}

		[Fact]
		public void ASnapshotProjectIsDocumentedIntoAWordFile()
		{
			Document().SaveAsDocX();

			using (WordprocessingDocument document = WordprocessingDocument.Open(m_outputFile, false))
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

		[Fact]
		public void ARulesExpressionAfterACommentLineIsDocumented()
		{
			Document().SaveAsDocX();

			using (WordprocessingDocument document = WordprocessingDocument.Open(m_outputFile, false))
			{
				MainDocumentPart main = document.MainDocumentPart;
				W.AltChunk chunk = Assert.Single(main.Document.Body.Elements<W.AltChunk>());
				using (var reader = new StreamReader(main.GetPartById(chunk.Id).GetStream()))
					Assert.Contains("<td class=\"Table\">@amount &gt; 0</td>", reader.ReadToEnd());
			}
		}

		[Fact]
		public void ASnapshotProjectIsDocumentedIntoAPdfFile()
		{
			Document().SaveAsPdf();

			using (PdfDocument document = PdfReader.Open(m_outputFile, PdfDocumentOpenMode.Import))
			{
				var texts = new List<string>();
				foreach (PdfPage page in document.Pages)
					Strings(ContentReader.ReadContent(page), texts);
				Assert.Contains("Database snapshots", texts);
				Assert.Contains(texts, t => t.Contains("Invoices"));
				Assert.Contains(texts, t => t.Contains("InvoiceTotal"));
			}
		}

		private static void Strings(CObject content, List<string> texts)
		{
			if (content is CString text)
				texts.Add(text.Value);
			else if (content is CSequence sequence)
				foreach (CObject item in sequence)
					Strings(item, texts);
			else if (content is COperator op)
				foreach (CObject operand in op.Operands)
					Strings(operand, texts);
		}
	}
}
