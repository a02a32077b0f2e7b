using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Console;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// The documenter's command line run as a user runs it (the program in the output folder, its page templates beside
	/// it): an HTML run over a database snapshot, a run that meets an error, and a compiled-help run, which needs the
	/// Windows help compiler.
	/// </summary>
	public class HtmlRunTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public HtmlRunTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "out"));
			Directory.CreateDirectory(Path.Combine(m_folder, "work"));
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.Description.Owner = "sa";
			scripting.Description.Collation = "Latin1_General_CI_AS";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "InvoiceTotal", ColumnId = 1, NativeTypeName = "decimal", Precision = 18, Scale = 2 });
			scripting.Tables.Add(table.Id, table);
			using (Stream stream = File.Create(Path.Combine(m_folder, "Sales.axsnp")))
				scripting.CreateSnapshot2(stream);

			// the user's project: tables documented with their columns
			ProductInfo.Instance.Initialize(SelsaRenProductId.Doc, new Version(2020, 1));
			var project = new DocProject();
			project.Options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Table] = true;
			project.Options.DbOptions.TableOptions.Columns = true;
			project.ExportFiltersFlag = false;
			project.Save(Path.Combine(m_folder, "Sales.axdoc"));
		}

		public void Dispose()
		{
			Directory.Delete(m_folder, true);
		}

		private int Run(out string output, string type = "Html", string snapshot = "Sales.axsnp", string more = "")
		{
			return Start(out output, string.Format("\"/pr:{3}\" \"/dbsnp:{0}\" /ot:{4} /on:Sales \"/od:{1}\" \"/ifl:{2}\"{5}",
				Path.Combine(m_folder, snapshot), Path.Combine(m_folder, "out"), Path.Combine(m_folder, "work"), Path.Combine(m_folder, "Sales.axdoc"), type, more));
		}

		/// <summary>
		/// Runs the console program, as its README start runs it, with the given switches.
		/// </summary>
		internal static int Start(out string output, string arguments)
		{
			string program = Path.Combine(Path.GetDirectoryName(typeof(DocConsole).Assembly.Location), "SelsaRen.Common.DocumenterConsole.exe");
			var start = new ProcessStartInfo("mono", "\"" + program + "\" " + arguments)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			start.EnvironmentVariables.Remove("DISPLAY"); // a command line, run without a display as its README start
			using (Process process = Process.Start(start))
			{
				Task<string> read = process.StandardOutput.ReadToEndAsync();
				bool ended = process.WaitForExit(120000);
				if (!ended)
					process.Kill();
				output = read.Result;
				Assert.True(ended, output);
				return process.ExitCode;
			}
		}

		[Fact]
		public void ASnapshotIsDocumentedIntoHtmlPages()
		{
			Assert.True(Run(out string output) == 0, output);

			string[] pages = Directory.GetFiles(Path.Combine(m_folder, "out"), "*.htm", SearchOption.AllDirectories);
			Assert.True(pages.Length > 0, output);
			Assert.Contains(pages, p => Path.GetFileName(p) == "snp_index.htm");
			string tables = File.ReadAllText(Assert.Single(pages, p => Path.GetFileName(p) == "tables.htm"));
			Assert.Contains("Invoices", tables);
			Assert.Contains(pages, p => File.ReadAllText(p).Contains("InvoiceTotal"));
		}

		/// <summary>
		/// The files a page's links and images lead to, as a browser finds them (a backslash taken as a slash).
		/// </summary>
		private static IEnumerable<string> Targets(string page)
		{
			return Regex.Matches(File.ReadAllText(page), "(?:HREF|SRC)=\"([^\"#]+)\"", RegexOptions.IgnoreCase).Cast<Match>()
				.Select(m => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(page), m.Groups[1].Value.Replace('\\', '/'))));
		}

		[Fact]
		public void TheDatabasesPagesReachEachOtherAndTheirImagesAndTheIndexReachesATable()
		{
			// a snapshot file named apart from its database
			File.Copy(Path.Combine(m_folder, "Sales.axsnp"), Path.Combine(m_folder, "Sales-2026.axsnp"));
			// balanced: with each table's data model page and picture
			Assert.True(Run(out string output, snapshot: "Sales-2026.axsnp", more: " /op:balanced") == 0, output);

			string root = Path.Combine(m_folder, "out", "Sales");
			string database = Path.Combine(root, "DbEngine", "localhost", "Sales");
			foreach (string page in Directory.GetFiles(database, "*.htm", SearchOption.AllDirectories))
				foreach (string target in Targets(page))
					Assert.True(File.Exists(target), page + " leads to " + target);
			Assert.Contains(Targets(Path.Combine(database, "Tables", "dbo.Invoices.htm")), t => t.Contains("/Images/"));
			Assert.Contains(Targets(Path.Combine(database, "Tables", "dbo.Invoices_dm.htm")), t => t.EndsWith("dbo.Invoices_dm.png"));

			string objectIndex = Assert.Single(Targets(Path.Combine(root, "snp_index.htm")), t => Path.GetFileName(t) == "db_object_index.htm");
			string tables = Assert.Single(Targets(objectIndex), t => Path.GetFileName(t) == "tables.htm");
			Assert.Equal(Path.Combine(database, "Tables", "dbo.Invoices.htm"), Assert.Single(Targets(tables), t => t.Contains("Invoices")));
		}

		[Fact]
		public void PagesAtEveryDepthLoadTheUsersStyleSheetAndTheScriptFromTheOutputRoot()
		{
			File.WriteAllText(Path.Combine(m_folder, "mine.css"), "body { color: teal; }");
			string report = Path.Combine(m_folder, "Invoices.rdl");
			File.WriteAllText(report, string.Format(SsrsRunTests.Rdl, "Invoices", "Total"));
			Assert.True(Run(out string output, more: string.Format(" \"/sf:{0}\" \"/rsff:{1}\"", Path.Combine(m_folder, "mine.css"), report)) == 0, output);

			string root = Path.Combine(m_folder, "out", "Sales");
			Assert.Equal("body { color: teal; }", File.ReadAllText(Path.Combine(root, "style.css")));
			foreach (string page in new[] { Path.Combine(root, "snp_index.htm"), Path.Combine(root, "DbEngine", "localhost", "Sales", "Tables", "dbo.Invoices.htm"),
				Path.Combine(root, "SSRS", "0.Invoices.rdl.htm") })
			{
				Assert.Contains(Path.Combine(root, "style.css"), Targets(page));
				Assert.Contains(Path.Combine(root, "script.js"), Targets(page));
			}
		}

		[Fact]
		public void CollapsibleSectionsOfATablePageAreCollapsedByTheRootScript()
		{
			Assert.True(Run(out string output, more: " /cs:Default /sc:Default") == 0, output);

			string root = Path.Combine(m_folder, "out", "Sales");
			string table = Path.Combine(root, "DbEngine", "localhost", "Sales", "Tables", "dbo.Invoices.htm");
			string page = File.ReadAllText(table);
			Assert.Contains("<a href=\"#\" onclick=\"return ExpandCollapse(this, 'columns');\">", page);
			Assert.Contains("<div class=\"Section\" id=\"columns\">\n<div class=\"section\"><table class=\"Table\">", page);
			Assert.Contains("<img id=\"collapseImage\"", page);
			Assert.Contains(Path.Combine(root, "script.js"), Targets(table));
			Assert.Contains("ExpandCollapseAll(collapseImage.src);", File.ReadAllText(Path.Combine(root, "script.js")));
		}

		[Fact]
		public void TheDataModelPageCarriesThePageFrameAndTheCopyright()
		{
			Assert.True(Run(out string output, more: " /op:balanced \"/ct:Written by the stock office\"") == 0, output);

			string page = File.ReadAllText(Path.Combine(m_folder, "out", "Sales", "DbEngine", "localhost", "Sales", "Tables", "dbo.Invoices_dm.htm"));
			Assert.Contains("Written by the stock office", page);
			Assert.DoesNotContain("<!--COPYRIGHT-->", page);
			Assert.DoesNotContain("<!--TOPCONTENT-->", page);
		}

		[Fact]
		public void TheDatabaseOverviewHoldsTheSnapshotsProperties()
		{
			Assert.True(Run(out string output) == 0, output);

			string overview = File.ReadAllText(Path.Combine(m_folder, "out", "Sales", "DbEngine", "localhost", "Sales", "dboverview.htm"));
			Assert.Contains("<TD>Owner</TD>\n  <TD>sa</TD>", overview);
			Assert.Contains("<TD>Collation</TD>\n  <TD>Latin1_General_CI_AS</TD>", overview);
			Assert.Contains("<TD>Server</TD>\n  <TD>localhost</TD>", overview);
		}

		[Fact]
		public void TheHelpProjectListsItsPagesAndItsContentsNameTheTablesPage()
		{
			Run(out string output, "Chm");

			string work = Path.Combine(m_folder, "work", "Temp");
			string[] files = File.ReadAllText(Path.Combine(work, "apexdoc.hhp")).Split(new[] { "[FILES]" }, StringSplitOptions.None)[1]
				.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Contains("DbEngine/localhost/Sales/tables.htm", files);
			Assert.Contains("DbEngine/localhost/Sales/db_object_index.htm", files);
			Assert.All(files, f => Assert.True(File.Exists(Path.Combine(work, f)), f));
			string contents = File.ReadAllText(Path.Combine(work, "apexdoc.hhc"));
			Assert.Contains("<param name=\"Local\" value=\"DbEngine/localhost/Sales/tables.htm\">", contents);
			Assert.Contains("<param name=\"Name\" value=\"Invoices\">", contents);
		}

		[Fact]
		public void ASnapshotIsDocumentedIntoMarkdownPagesWhoseLinksResolve()
		{
			Assert.True(Run(out string output, "Markdown") == 0, output);

			string root = Path.Combine(m_folder, "out", "Sales");
			Assert.Empty(Directory.GetFiles(root, "*.htm", SearchOption.AllDirectories));
			string table = Path.Combine(root, "DbEngine", "localhost", "Sales", "Tables", "dbo.Invoices.md");
			string page = File.ReadAllText(table);
			Assert.StartsWith("## Invoices", page);
			Assert.Contains("|InvoiceTotal|", page);
			List<string> links = Regex.Matches(page, @"\]\(([^)]+\.md)\)").Cast<Match>()
				.Select(m => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(table), m.Groups[1].Value))).ToList();
			Assert.Contains(Path.Combine(root, "index.md"), links);
			Assert.Contains(Path.Combine(root, "DbEngine", "localhost", "Sales", "tables.md"), links);
			Assert.All(links, link => Assert.True(File.Exists(link), link));
			Assert.Contains("[Invoices](../../../DbEngine/localhost/Sales/Tables/dbo.Invoices.md)", File.ReadAllText(Path.Combine(root, "DbEngine", "localhost", "Sales", "tables.md")));
		}

		[Fact]
		public void AReportFileNamedByARootedPathIsDocumentedIntoAWordFile()
		{
			string report = Path.Combine(m_folder, "reports", "Invoices.rdl");
			Directory.CreateDirectory(Path.GetDirectoryName(report));
			File.WriteAllText(report, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
				"<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition\"><Description>Invoices by month</Description>" +
				"<ReportSections><ReportSection><Body><ReportItems /><Height>2in</Height></Body><Width>6.5in</Width><Page /></ReportSection></ReportSections></Report>");

			Assert.True(Start(out string output, string.Format("\"/rsff:{0}\" /ot:Docx /on:Reports \"/od:{1}\"", report, Path.Combine(m_folder, "out"))) == 0, output);

			using (var archive = System.IO.Compression.ZipFile.OpenRead(Path.Combine(m_folder, "out", "Reports.docx")))
			using (var page = new StreamReader(archive.GetEntry("word/afchunk.htm").Open()))
				Assert.Contains("Invoices by month", page.ReadToEnd());
		}

		// the Word and PDF runs keep their progress without the progress window (it made a WinForms control, which needs a
		// display under Mono)
		[Fact]
		public void ASnapshotIsDocumentedIntoAPdfFile()
		{
			Assert.True(Run(out string output, "Pdf") == 0, output);

			byte[] pdf = File.ReadAllBytes(Path.Combine(m_folder, "out", "Sales.pdf"));
			Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
			Assert.Contains("(Invoices) Tj", System.Text.Encoding.ASCII.GetString(pdf));
		}

		[Fact]
		public void ARunThatMeetsAnErrorEndsWithItsExitCode()
		{
			// the intermediary output folder is a file
			File.WriteAllText(Path.Combine(m_folder, "work", "Temp"), string.Empty);

			Assert.Equal((int) ReturnValues.GENERAL_ERROR, Run(out string output));
			Assert.Contains("Error.", output);
		}

		[Fact]
		public void ACompiledHelpRunStopsWithoutTheHelpCompiler()
		{
			Assert.Equal((int) ReturnValues.GENERAL_ERROR, Run(out string output, "Chm"));
			Assert.Contains("Prereq file hha.dll not found", output);
		}

		[Fact]
		public void AWordRunThatWritesNoDocumentEndsWithAnErrorCode()
		{
			// Word 97 documents are refused here (no served package writes them)
			Assert.Equal((int) ReturnValues.GENERAL_ERROR, Run(out string output, "Doc"));
			Assert.False(File.Exists(Path.Combine(m_folder, "out", "Sales.doc")), output);
		}
	}
}
