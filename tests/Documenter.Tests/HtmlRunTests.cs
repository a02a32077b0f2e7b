using System;
using System.Diagnostics;
using System.IO;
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

		private int Run(out string output, string type = "Html")
		{
			string program = Path.Combine(Path.GetDirectoryName(typeof(DocConsole).Assembly.Location), "SelsaRen.Common.DocumenterConsole.exe");
			var start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"/pr:{4}\" \"/dbsnp:{1}\" /ot:{5} /on:Sales \"/od:{2}\" \"/ifl:{3}\"", program,
				Path.Combine(m_folder, "Sales.axsnp"), Path.Combine(m_folder, "out"), Path.Combine(m_folder, "work"), Path.Combine(m_folder, "Sales.axdoc"), type))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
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
	}
}
