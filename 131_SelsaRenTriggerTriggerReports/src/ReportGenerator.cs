/*
 * Writes a Reporting Services 2005 report definition (RDL) to memory that lays out one table with
 * a column for each column of the given DataTable, and returns it as a new stream. CreateReport
 * first sets the three static styles. It then picks A4 portrait, or landscape for more than eight
 * columns, and writes the data source, dataset fields, margins, page header, body and page sizes
 * in that order. The definition carries no data or query. Fields are named Field0, Field1 and so
 * on by column position, and the detail cells refer to those names. The styles are static fields
 * rewritten on every call, so all callers share them.
 */
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System;
using System.Globalization;

namespace SelsaRen.Trigger.TriggerReports
{
	public class ReportGenerator
	{
		#region Public methods

		public static Stream CreateReport(DataTable table, string header)
		{
			TableHeaderStyle.FontFamily = "Segoe UI";
			TableHeaderStyle.FontWeight = "Bold";
			TableHeaderStyle.PaddingBottom = "0.5mm";
			TableHeaderStyle.PaddingTop = "0.5mm";
			TableHeaderStyle.PaddingLeft = "0.5mm";
			TableHeaderStyle.PaddingRight = "0.5mm";
			TableHeaderStyle.TextAlign = "Left";
			TableHeaderStyle.BorderWidth = "0.1mm";
			TableHeaderStyle.FontSize = "3mm";

			TableDataStyle.BorderWidth = "0.1mm";
			TableDataStyle.PaddingBottom = "0.5mm";
			TableDataStyle.PaddingTop = "0.5mm";
			TableDataStyle.PaddingLeft = "0.5mm";
			TableDataStyle.PaddingRight = "0.5mm";
			TableDataStyle.TextAlign = "Left";
			TableDataStyle.FontFamily = "Segoe UI";
			TableDataStyle.FontSize = "11pt";
			// Only this second FontSize assignment takes effect, so data cells use 3mm.
			TableDataStyle.FontSize = "3mm";

			PageHeaderStyle.FontFamily = "Segoe UI";
			PageHeaderStyle.FontWeight = "Bold";
			PageHeaderStyle.FontSize = "12pt";
			PageHeaderStyle.TextAlign = "Center";
			PageHeaderStyle.PaddingBottom = "0.5mm";
			PageHeaderStyle.PaddingTop = "0.5mm";
			PageHeaderStyle.PaddingLeft = "0.5mm";
			PageHeaderStyle.PaddingRight = "0.5mm";


			// Determine page size
			int pheight = 297; // mm
			int pwidth = 210; // mm

			// Nine or more columns swap the dimensions, giving a 297 mm wide by 210 mm high page.
			if (table.Columns.Count > 8)
			{
				int swap = pwidth;
				pwidth = pheight;
				pheight = swap;
			}

			MemoryStream reportTemplate = new MemoryStream();
			// The StreamWriter uses its default UTF-8 encoding.
			XmlTextWriter xml = new XmlTextWriter(new StreamWriter(reportTemplate));
			xml.Formatting = Formatting.Indented;

			xml.WriteStartElement("Report", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
			DataSourceSection(xml);
			DataSetSection(xml, table);
			WriteMargins(xml);
			WriteHeader(xml, header);
			// The body is 5 mm smaller than the page in each direction; in portrait that is 292 by
			// 205 mm.
			WriteBody(xml, table, pheight - 5 , pwidth - 5 );
			WriteSizes(xml, pheight, pwidth);

			xml.WriteEndElement();

			xml.Flush();
			xml.Close();

			// Closing the writer also closes reportTemplate. ToArray still works on a closed
			// MemoryStream, so a fresh readable stream positioned at zero is returned.
			return new MemoryStream(reportTemplate.ToArray());
		}

		#endregion

		#region Private methods

		/// <summary>
		/// An empty property makes WriteStyle leave out the matching element.
		/// </summary>
		public class Style
		{
			public string PaddingLeft = string.Empty;
			public string PaddingRight = string.Empty;
			public string PaddingTop = string.Empty;
			public string PaddingBottom = string.Empty;
			public string FontFamily = string.Empty;
			public string FontSize = string.Empty;
			public string FontWeight = string.Empty;
			public string TextAlign = string.Empty;
			public string BorderStyle = string.Empty;
			public string BorderWidth = string.Empty;
		}

		/// <summary>
		/// The empty connection string only satisfies the schema. The name "DummyDataSource" must
		/// match the one DataSetSection references.
		/// </summary>
		public static void DataSourceSection(XmlWriter xml)
		{
			xml.WriteStartElement("DataSources");
			xml.WriteStartElement("DataSource");
			xml.WriteAttributeString("Name", "DummyDataSource");
			xml.WriteStartElement("ConnectionProperties");
			xml.WriteStartElement("ConnectString");
			xml.WriteEndElement();
			xml.WriteElementString("DataProvider", "SQL");
			xml.WriteEndElement();
			xml.WriteEndElement();
			xml.WriteEndElement();
		}

		/// <summary>
		/// Each field is named after its column index. WriteBody's =Fields!FieldN.Value expressions
		/// rely on this numbering matching the column order.
		/// </summary>
		public static void DataSetSection(XmlWriter xml, DataTable table)
		{
			xml.WriteStartElement("DataSets");
			xml.WriteStartElement("DataSet");
			xml.WriteAttributeString("Name", "Report");
			xml.WriteStartElement("Query");
			xml.WriteStartElement("CommandText");
			xml.WriteEndElement();
			xml.WriteElementString("DataSourceName", "DummyDataSource");
			xml.WriteEndElement();
			xml.WriteStartElement("Fields");
			int fieldNum = 0;
			foreach (DataColumn col in table.Columns)
			{
				xml.WriteStartElement("Field");
				xml.WriteAttributeString("Name", "Field" + fieldNum.ToString());
				xml.WriteElementString("DataField", col.ColumnName);
				xml.WriteEndElement();
				fieldNum++;
			}
			xml.WriteEndElement();
			xml.WriteEndElement();
			xml.WriteEndElement();
		}

		public static void WriteMargins(XmlWriter xml)
		{
			xml.WriteElementString("TopMargin", "0.25cm");
			xml.WriteElementString("BottomMargin", "0.25cm");
			xml.WriteElementString("RightMargin", "0.25cm");
			xml.WriteElementString("LeftMargin", "0.25cm");
		}

		/// <summary>
		/// Page sizes are in millimetres; the report Width is the page width minus 5 mm, so 205 mm
		/// in portrait.
		/// </summary>
		public static void WriteSizes(XmlWriter xml, int height, int width)
		{
			xml.WriteElementString("PageHeight", height.ToString() + "mm");
			xml.WriteElementString("PageWidth", width.ToString() + "mm");
			xml.WriteElementString("Width", (width - 5).ToString() + "mm");
		}

		/// <summary>
		/// Each column gets (width − 7) / cols millimetres. For a 205 mm body with 4 columns that
		/// is 49.5 mm, and the last column gets 205 − 5 − 3 × 49.5 = 51.5 mm. A column whose
		/// trimmed, lower-cased name is "modified date" is fixed at 45 mm unless it is the last
		/// one.
		/// </summary>
		public static void WriteBody(XmlWriter xml, DataTable table, int height, int width)
		{
			xml.WriteStartElement("Body");
			xml.WriteElementString("Height", height.ToString() + "mm");
			xml.WriteStartElement("ReportItems");
			xml.WriteStartElement("Table");
			xml.WriteAttributeString("Name", "table1");
			xml.WriteElementString("Top", "0cm");
			xml.WriteElementString("Left", "0cm");

			int cols = table.Columns.Count;
			float colWidth = (width - 7f) / cols;
			float dateColumnWidth = 45;

			xml.WriteStartElement("TableColumns");
			for (int i = 0; i < table.Columns.Count - 1; i++)
			{
				xml.WriteStartElement("TableColumn");
				if (table.Columns[i].ColumnName.Trim().ToLower() == "modified date")
				{
					// Widths are formatted with en-US so the decimal separator is always a dot,
					// whatever the current culture.
					xml.WriteElementString("Width", ((dateColumnWidth).ToString("N2", CultureInfo.GetCultureInfo("en-US")) + "mm"));
				}
				else
				{

					xml.WriteElementString("Width", (colWidth).ToString("N2", CultureInfo.GetCultureInfo("en-US")) + "mm");
				}
				xml.WriteEndElement();
			}
			xml.WriteStartElement("TableColumn");
			// The last column takes the remaining width, computed as if every earlier column had
			// the standard width.
			xml.WriteElementString("Width", (width - 5 - colWidth * (cols - 1)).ToString("N2", CultureInfo.GetCultureInfo("en-US")) + "mm");

			xml.WriteEndElement();
			xml.WriteEndElement();

			xml.WriteStartElement("Header");
			xml.WriteStartElement("TableRows");
			xml.WriteStartElement("TableRow");
			xml.WriteStartElement("TableCells");
			// Column headers
			for (int i = 0; i < table.Columns.Count; i++)
			{
				xml.WriteStartElement("TableCell");
				xml.WriteStartElement("ReportItems");
				// Header cells show the column Caption, while fields are bound by ColumnName.
				WriteTextBox(xml, "header" + i.ToString(), table.Columns[i].Caption, TableHeaderStyle);
				xml.WriteEndElement();
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
			xml.WriteElementString("Height", "1cm");
			xml.WriteEndElement();
			xml.WriteEndElement();
			// Repeats the column header row on each printed page.
			xml.WriteElementString("RepeatOnNewPage", "true");
			xml.WriteEndElement();
			
			// Footer
			xml.WriteStartElement("Footer");
			xml.WriteStartElement("TableRows");
			xml.WriteStartElement("TableRow");
			xml.WriteStartElement("TableCells");
			for (int i = 0; i < table.Columns.Count; i++)
			{
				xml.WriteStartElement("TableCell");
				xml.WriteStartElement("ReportItems");
				// Empty bool for centered table 
				WriteTextBox(xml, "footer" + i.ToString(), string.Empty, new Style());
				xml.WriteEndElement();
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
			xml.WriteElementString("Height", "1cm");
			xml.WriteEndElement();
			xml.WriteEndElement();
			xml.WriteEndElement();

			xml.WriteStartElement("Details");
			xml.WriteStartElement("TableRows");
			xml.WriteStartElement("TableRow");
			xml.WriteStartElement("TableCells");
			for (int i = 0; i < table.Columns.Count; i++)
			{
				xml.WriteStartElement("TableCell");
				xml.WriteStartElement("ReportItems");
				// Each detail cell shows the field with the same position as its column.
				WriteTextBox(xml, "detail" + i.ToString(), "=Fields!Field" + i.ToString() + ".Value", TableDataStyle);
				xml.WriteEndElement();
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
			xml.WriteElementString("Height", "1cm");
			xml.WriteEndElement();
			xml.WriteEndElement();
			xml.WriteEndElement();

			xml.WriteEndElement();
			xml.WriteEndElement();
			xml.WriteEndElement();
		}

		public static void WriteTextBox(XmlWriter xml, string name, string value, ReportGenerator.Style style)
		{
			xml.WriteStartElement("Textbox");
			xml.WriteAttributeString("Name", name);
			WriteStyle(xml, style);
			// Int32.MaxValue puts every textbox at the top of the drawing order.
			xml.WriteElementString("ZIndex", "2147483647");
			xml.WriteElementString("CanGrow", "true");
			xml.WriteElementString("Value", value);
			xml.WriteEndElement();
		}

		/// <summary>
		/// Border settings are wrapped in a Default child element; the other properties are written
		/// directly, always in this fixed order.
		/// </summary>
		public static void WriteStyle(XmlWriter xml, ReportGenerator.Style style)
		{
			xml.WriteStartElement("Style");
			if (style.BorderWidth.HasLength())
			{
				xml.WriteStartElement("BorderWidth");
				xml.WriteElementString("Default", style.BorderWidth);
				xml.WriteEndElement();
			}
			if (style.BorderStyle.HasLength())
			{
				xml.WriteStartElement("BorderStyle");
				xml.WriteElementString("Default", style.BorderStyle);
				xml.WriteEndElement();
			}
			if (style.PaddingLeft.HasLength())
			{
				xml.WriteElementString("PaddingLeft", style.PaddingLeft);
			}
			if (style.PaddingRight.HasLength())
			{
				xml.WriteElementString("PaddingRight", style.PaddingRight);
			}
			if (style.PaddingTop.HasLength())
			{
				xml.WriteElementString("PaddingTop", style.PaddingTop);
			}
			if (style.PaddingBottom.HasLength())
			{
				xml.WriteElementString("PaddingBottom", style.PaddingBottom);
			}
			if (style.FontFamily.HasLength())
			{
				xml.WriteElementString("FontFamily", style.FontFamily);
			}
			if (style.FontWeight.HasLength())
			{
				xml.WriteElementString("FontWeight", style.FontWeight);
			}
			if (style.FontSize.HasLength())
			{
				xml.WriteElementString("FontSize", style.FontSize);
			}
			if (style.TextAlign.HasLength())
			{
				xml.WriteElementString("TextAlign", style.TextAlign);
			}
			xml.WriteEndElement();
		}

		/// <summary>
		/// The header is 18pt high and printed on the first and last pages too. Its textbox name,
		/// "header", differs from the "header0", "header1"… names used by the table header cells.
		/// </summary>
		public static void WriteHeader(XmlWriter xml, string name)
		{
			xml.WriteStartElement("PageHeader");
			xml.WriteElementString("Height", "18pt");
			xml.WriteElementString("PrintOnLastPage", "true");
			xml.WriteElementString("PrintOnFirstPage", "true");
			xml.WriteStartElement("ReportItems");
			WriteTextBox(xml, "header", name, PageHeaderStyle);
			xml.WriteEndElement();
			xml.WriteEndElement();
		}

		/// <summary>
		/// These stay empty until the first CreateReport call fills them.
		/// </summary>
		public static ReportGenerator.Style PageHeaderStyle = new Style();
		public static ReportGenerator.Style TableHeaderStyle = new Style();
		public static ReportGenerator.Style TableDataStyle = new Style();

		#endregion
	}
}
