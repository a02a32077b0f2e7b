using System;
using System.IO;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// The procedures page of an HTML run over a database snapshot, as the command line writes it.
	/// </summary>
	public class ProcedureListTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void TheProceduresPageCountsAProceduresInputAndOutputParameters()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "out"));
			Directory.CreateDirectory(Path.Combine(m_folder, "work"));
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.Description.Owner = "sa";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var procedure = new Sql2016Procedure { Formater = scripting.FormatProvider, Name = "GetInvoiceTotal", SchemaName = "dbo", Id = 301 };
			procedure.AddParameter(new Sql2005Parameter { Formater = scripting.FormatProvider, Parent = procedure, Name = "@InvoiceId", ColumnId = 1, NativeTypeName = "int" });
			procedure.AddParameter(new Sql2005Parameter { Formater = scripting.FormatProvider, Parent = procedure, Name = "@Total", ColumnId = 2, NativeTypeName = "int", IsOutput = true });
			scripting.Procedures.Add(procedure.Id, procedure);
			using (Stream stream = File.Create(Path.Combine(m_folder, "Sales.axsnp")))
				scripting.CreateSnapshot2(stream);
			ProductInfo.Instance.Initialize(SelsaRenProductId.Doc, new Version(2020, 1));
			var project = new DocProject();
			project.Options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Procedure] = true;
			project.ExportFiltersFlag = false;
			project.Save(Path.Combine(m_folder, "Sales.axdoc"));

			int code = HtmlRunTests.Start(out string output, string.Format("\"/pr:{0}\" \"/dbsnp:{1}\" /ot:Html /on:Sales \"/od:{2}\" \"/ifl:{3}\"",
				Path.Combine(m_folder, "Sales.axdoc"), Path.Combine(m_folder, "Sales.axsnp"), Path.Combine(m_folder, "out"), Path.Combine(m_folder, "work")));

			Assert.True(code == 0, output);
			string page = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(m_folder, "out"), "procedures.htm", SearchOption.AllDirectories)));
			Assert.Contains("GetInvoiceTotal", page);
			// one input parameter, then one output parameter
			Assert.Contains("<TD>1</TD>\n  <TD>1</TD>", page);
		}
	}
}
