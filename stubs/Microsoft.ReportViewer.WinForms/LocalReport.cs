// Stand-in for the ReportViewer local report (WinForms and WebForms builds): no RDLC layout engine; Render writes the title, the parameters and the data sources given as plain CSV, HTML, text or PDF (the text's lines) tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

#if WEBFORMS
namespace Microsoft.Reporting.WebForms
#else
namespace Microsoft.Reporting.WinForms
#endif
{
	public enum ProcessingMode
	{
		Local,
		Remote
	}

	public enum PageCountMode
	{
		Estimate,
		Actual
	}

	public sealed class Warning
	{
		public string Message { get; private set; }

		internal Warning(string message)
		{
			Message = message;
		}
	}

	public class ReportParameter
	{
		public ReportParameter(string name, string value)
		{
			Name = name;
			Values = new StringCollection();
			Values.Add(value);
		}

		public string Name { get; set; }

		public StringCollection Values { get; private set; }
	}

	public class ReportDataSource
	{
		public ReportDataSource(string name, object dataSourceValue)
		{
			Name = name;
			Value = dataSourceValue;
		}

		public string Name { get; set; }

		public object Value { get; set; }
	}

	public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
	{
	}

	public class SubreportProcessingEventArgs : EventArgs
	{
		internal SubreportProcessingEventArgs(string reportPath)
		{
			ReportPath = reportPath;
			DataSources = new ReportDataSourceCollection();
		}

		public string ReportPath { get; private set; }

		public ReportDataSourceCollection DataSources { get; private set; }
	}

	public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

	public abstract class Report
	{
		const string RdlNamespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";

		readonly List<ReportParameter> m_parameters = new List<ReportParameter>();
		readonly Dictionary<string, XmlDocument> m_subreports = new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);
		XmlDocument m_definition;

		public string DisplayName { get; set; }

		public void LoadReportDefinition(TextReader reportDefinition)
		{
			m_definition = ReadDefinition(reportDefinition);
		}

		public void LoadSubreportDefinition(string reportName, TextReader report)
		{
			m_subreports[reportName] = ReadDefinition(report);
		}

		public void SetParameters(IEnumerable<ReportParameter> parameters)
		{
			foreach (var parameter in parameters)
			{
				m_parameters.RemoveAll(p => p.Name == parameter.Name);
				m_parameters.Add(parameter);
			}
		}

		internal void ClearDefinition()
		{
			m_parameters.Clear();
			m_subreports.Clear();
			m_definition = null;
		}

		/// <summary>The data sources the report shows: its own, then those each subreport it names asks for.</summary>
		internal abstract IEnumerable<ReportDataSource> GetDataSources(IEnumerable<string> subreportNames);

		public byte[] Render(string format, string deviceInfo, PageCountMode pageCountMode, out string mimeType, out string encoding,
			out string fileNameExtension, out string[] streams, out Warning[] warnings)
		{
			if (m_definition == null)
			{
				throw new InvalidOperationException("The report definition has not been specified");
			}
			string kind = (format ?? String.Empty).ToUpperInvariant();
			var sources = GetDataSources(SubreportNames()).Select(s => new KeyValuePair<string, DataTable>(s.Name, ToTable(s))).ToList();
			string text;
			if (kind == "CSV" || kind.StartsWith("EXCEL"))
			{
				text = RenderCsv(sources);
				mimeType = "text/csv";
				fileNameExtension = "csv";
			}
			else if (kind.StartsWith("HTML") || kind == "MHTML" || kind.StartsWith("WORD"))
			{
				text = RenderHtml(sources);
				mimeType = "text/html";
				fileNameExtension = "html";
			}
			else if (kind == "PDF")
			{
				encoding = "utf-8";
				streams = new string[0];
				warnings = new Warning[0];
				mimeType = "application/pdf";
				fileNameExtension = "pdf";
				return RenderPdf(RenderText(sources));
			}
			else
			{
				text = RenderText(sources);
				mimeType = "text/plain";
				fileNameExtension = "txt";
			}
			encoding = "utf-8";
			streams = new string[0];
			warnings = new Warning[0];
			return new UTF8Encoding(false).GetBytes(text);
		}

		/// <summary>The text rendering's lines on landscape letter pages (Courier 8pt, 60 lines a page), one PDF 1.4 file.</summary>
		static byte[] RenderPdf(string text)
		{
			var lines = text.Replace("\r", "").TrimEnd('\n').Split('\n');
			var pages = new List<string[]>();
			for (int i = 0; i < lines.Length; i += 60)
			{
				pages.Add(lines.Skip(i).Take(60).ToArray());
			}
			// objects: 1 catalog, 2 page tree, 3 font, then each page and its content stream
			var objects = new List<string>();
			objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
			objects.Add("<< /Type /Pages /Kids [" + String.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R").ToArray()) + "] /Count " + pages.Count + " >>");
			objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>");
			foreach (var page in pages)
			{
				var content = new StringBuilder("BT /F1 8 Tf 10 TL 36 576 Td");
				foreach (var line in page)
				{
					var escaped = new string(line.Select(c => c == '\t' ? ' ' : c < 32 || c > 126 ? '?' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
					content.Append(" (" + escaped + ") Tj T*");
				}
				content.Append(" ET");
				objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 792 612] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
				objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
			}
			var pdf = new StringBuilder("%PDF-1.4\n");
			var offsets = new List<int>();
			for (int i = 0; i < objects.Count; i++)
			{
				offsets.Add(pdf.Length);
				pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
			}
			int xref = pdf.Length;
			pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
			foreach (var offset in offsets)
			{
				pdf.Append(offset.ToString("D10") + " 00000 n \n");
			}
			pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			return Encoding.ASCII.GetBytes(pdf.ToString());
		}

		internal string RenderText()
		{
			if (m_definition == null)
			{
				return String.Empty;
			}
			return RenderText(GetDataSources(SubreportNames()).Select(s => new KeyValuePair<string, DataTable>(s.Name, ToTable(s))).ToList());
		}

		static XmlDocument ReadDefinition(TextReader reader)
		{
			var document = new XmlDocument();
			document.Load(reader);
			return document;
		}

		IEnumerable<string> SubreportNames()
		{
			return m_definition.GetElementsByTagName("ReportName", RdlNamespace).Cast<XmlNode>().Select(n => n.InnerText.Trim()).ToList();
		}

		/// <summary>The fields a data set of the definitions declares (name and data field), or null where none.</summary>
		List<KeyValuePair<string, string>> DeclaredFields(string dataSetName)
		{
			foreach (var document in new[] { m_definition }.Concat(m_subreports.Values))
			{
				foreach (XmlElement dataSet in document.GetElementsByTagName("DataSet", RdlNamespace))
				{
					if (dataSet.GetAttribute("Name") != dataSetName)
					{
						continue;
					}
					var fields = dataSet.GetElementsByTagName("Field", RdlNamespace).Cast<XmlElement>()
						.Select(f => new KeyValuePair<string, string>(f.GetAttribute("Name"), DataField(f))).ToList();
					if (fields.Count > 0)
					{
						return fields;
					}
				}
			}
			return null;
		}

		IEnumerable<string> ReferencedFields()
		{
			return new[] { m_definition }.Concat(m_subreports.Values)
				.SelectMany(d => Regex.Matches(d.OuterXml, @"Fields!(\w+)\.Value").Cast<Match>().Select(m => m.Groups[1].Value))
				.Distinct().ToList();
		}

		static string DataField(XmlElement field)
		{
			var dataField = field.GetElementsByTagName("DataField", RdlNamespace).Cast<XmlNode>().FirstOrDefault();
			return dataField != null ? dataField.InnerText.Trim() : field.GetAttribute("Name");
		}

		DataTable ToTable(ReportDataSource source)
		{
			var table = new DataTable(source.Name);
			var declared = DeclaredFields(source.Name);
			var items = source.Value as IEnumerable;
			if (items == null)
			{
				return table;
			}
			var rows = items.Cast<object>().ToList();
			if (rows.Count == 0 && declared == null)
			{
				return table;
			}
			var type = rows.Count > 0 ? rows[0].GetType() : typeof(object);
			var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
			var columns = declared ?? properties.Select(p => new KeyValuePair<string, string>(p.Name, p.Name)).ToList();
			// The report shows the fields its text boxes name (=Fields!Name.Value), in the order they first appear.
			var shown = ReferencedFields().Where(f => columns.Any(c => c.Key == f)).Select(f => columns.First(c => c.Key == f)).ToList();
			if (shown.Count > 0)
			{
				columns = shown;
			}
			foreach (var column in columns)
			{
				table.Columns.Add(column.Key);
			}
			foreach (var row in rows)
			{
				table.Rows.Add(columns.Select(c =>
				{
					var property = properties.FirstOrDefault(p => p.Name == c.Value);
					return (object)(property == null ? String.Empty : Format(property.GetValue(row, null)));
				}).ToArray());
			}
			return table;
		}

		static string Format(object value)
		{
			if (value == null || value is DBNull)
			{
				return String.Empty;
			}
			if (value is DateTime)
			{
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		string RenderCsv(List<KeyValuePair<string, DataTable>> sources)
		{
			var text = new StringBuilder();
			foreach (var source in sources)
			{
				if (text.Length > 0)
				{
					text.AppendLine();
				}
				text.AppendLine(String.Join(",", source.Value.Columns.Cast<DataColumn>().Select(c => CsvField(c.ColumnName)).ToArray()));
				foreach (DataRow row in source.Value.Rows)
				{
					text.AppendLine(String.Join(",", row.ItemArray.Select(v => CsvField((string)v)).ToArray()));
				}
			}
			return text.ToString();
		}

		static string CsvField(string value)
		{
			if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
			{
				return value;
			}
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		string RenderHtml(List<KeyValuePair<string, DataTable>> sources)
		{
			var text = new StringBuilder();
			text.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(DisplayName) + "</title></head><body>");
			text.AppendLine("<h1>" + WebUtility.HtmlEncode(DisplayName) + "</h1>");
			foreach (var parameter in m_parameters)
			{
				text.AppendLine("<p>" + WebUtility.HtmlEncode(parameter.Name) + ": " + WebUtility.HtmlEncode(String.Join(", ", parameter.Values.Cast<string>().ToArray())) + "</p>");
			}
			foreach (var source in sources)
			{
				text.AppendLine("<table border=\"1\"><caption>" + WebUtility.HtmlEncode(source.Key) + "</caption>");
				text.AppendLine("<tr>" + String.Concat(source.Value.Columns.Cast<DataColumn>().Select(c => "<th>" + WebUtility.HtmlEncode(c.ColumnName) + "</th>").ToArray()) + "</tr>");
				foreach (DataRow row in source.Value.Rows)
				{
					text.AppendLine("<tr>" + String.Concat(row.ItemArray.Select(v => "<td>" + WebUtility.HtmlEncode((string)v) + "</td>").ToArray()) + "</tr>");
				}
				text.AppendLine("</table>");
			}
			text.AppendLine("</body></html>");
			return text.ToString();
		}

		string RenderText(List<KeyValuePair<string, DataTable>> sources)
		{
			var text = new StringBuilder();
			text.AppendLine(DisplayName);
			foreach (var parameter in m_parameters)
			{
				text.AppendLine(parameter.Name + ": " + String.Join(", ", parameter.Values.Cast<string>().ToArray()));
			}
			foreach (var source in sources)
			{
				text.AppendLine();
				text.AppendLine(source.Key);
				text.AppendLine(String.Join("\t", source.Value.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray()));
				foreach (DataRow row in source.Value.Rows)
				{
					text.AppendLine(String.Join("\t", row.ItemArray.Cast<string>().ToArray()));
				}
			}
			return text.ToString();
		}
	}

	public sealed class LocalReport : Report
	{
		public LocalReport()
		{
			DataSources = new ReportDataSourceCollection();
		}

		public ReportDataSourceCollection DataSources { get; private set; }

		/// <summary>The definition embedded as a resource of the calling assembly; loaded when the resource is there.</summary>
		public string ReportEmbeddedResource
		{
			get { return m_embeddedResource; }
			set
			{
				m_embeddedResource = value;
				var stream = System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(value);
				if (stream != null)
					using (var reader = new StreamReader(stream))
						LoadReportDefinition(reader);
			}
		}

		private string m_embeddedResource;

		public event SubreportProcessingEventHandler SubreportProcessing;

		/// <summary>Rendering runs in the caller's domain here: nothing to release.</summary>
		public void ReleaseSandboxAppDomain()
		{
		}

		/// <summary>Each render reads the definition and data sources as they are then: nothing to redo.</summary>
		public void Refresh()
		{
		}

		internal override IEnumerable<ReportDataSource> GetDataSources(IEnumerable<string> subreportNames)
		{
			var sources = DataSources.ToList();
			foreach (var name in subreportNames)
			{
				var e = new SubreportProcessingEventArgs(name);
				if (SubreportProcessing != null)
				{
					SubreportProcessing(this, e);
				}
				sources.AddRange(e.DataSources.Where(s => !sources.Any(t => t.Name == s.Name)));
			}
			return sources;
		}
	}
}
