using System;
using System.IO;
using System.Text.RegularExpressions;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// The sections the page writers fill reach the pages of an HTML run over a snapshot (the console program, as a
	/// user starts it): the table's description and its data model link, the database's creation date.
	/// </summary>
	public class HtmlPageSectionTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public HtmlPageSectionTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "out"));
		}

		public void Dispose()
		{
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void TheTablePageShowsItsDescriptionAndDataModelAndTheOverviewTheCreationDate()
		{
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.Description.DateCreated = new DateTime(2019, 3, 14, 9, 26, 53);
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "InvoiceTotal", ColumnId = 1, NativeTypeName = "decimal", Precision = 18, Scale = 2 });
			table.AddExtendedProperty(new SqlExProperty { Formater = scripting.FormatProvider, Name = "MS_Description", Value = "Invoices sent to customers" });
			scripting.Tables.Add(table.Id, table);
			using (Stream stream = File.Create(Path.Combine(m_folder, "Sales.axsnp")))
				scripting.CreateSnapshot2(stream);
			ProductInfo.Instance.Initialize(SelsaRenProductId.Doc, new Version(2020, 1));
			var project = new DocProject();
			project.Options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Table] = true;
			project.Options.DbOptions.ExtPropName = "MS_Description";
			project.Options.DbOptions.TableOptions.ExtendedProperties = true;
			project.ExportFiltersFlag = false;
			project.Save(Path.Combine(m_folder, "Sales.axdoc"));

			// balanced: with extended properties and data models
			int code = HtmlRunTests.Start(out string output, string.Format("\"/pr:{0}\" \"/dbsnp:{1}\" /ot:Html /on:Sales \"/od:{2}\" /op:balanced",
				Path.Combine(m_folder, "Sales.axdoc"), Path.Combine(m_folder, "Sales.axsnp"), Path.Combine(m_folder, "out")));
			Assert.True(code == 0, output);

			string database = Path.Combine(m_folder, "out", "Sales", "DbEngine", "localhost", "Sales");
			string page = File.ReadAllText(Path.Combine(database, "Tables", "dbo.Invoices.htm"));
			Assert.Contains("<span>Description</span>", page);
			Assert.Contains("Invoices sent to customers</p>", page);
			Assert.Contains(">MS_Description</TD>", page);
			string dataModel = Regex.Match(page, "<a href=\"([^\"]+)\">Data model</a>").Groups[1].Value;
			Assert.Equal(Path.Combine(database, "Tables", "dbo.Invoices_dm.htm"), Path.GetFullPath(Path.Combine(database, "Tables", dataModel)));
			Assert.Contains("<TD>Created</TD>\n  <TD>" + DocAppOptions.Instance.FormatDate(new DateTime(2019, 3, 14, 9, 26, 53)) + "</TD>",
				File.ReadAllText(Path.Combine(database, "dboverview.htm")));
		}
	}
}
