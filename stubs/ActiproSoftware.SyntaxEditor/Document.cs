// Stand-in for the Actipro SyntaxEditor document (not served on NuGet): the text an editor shows, its lines and the language definition loaded for it.
using System.IO;

namespace ActiproSoftware.SyntaxEditor
{
	public class Document
	{
		private SyntaxEditor m_editor;
		private string m_text = string.Empty;
		private bool m_readOnly;

		public string Text
		{
			get { return m_editor != null ? m_editor.Text : m_text; }
			set
			{
				if (m_editor != null)
					m_editor.Text = value ?? string.Empty;
				else
					m_text = value ?? string.Empty;
			}
		}

		public DocumentLineCollection Lines
		{
			get { return new DocumentLineCollection(Text); }
		}

		public bool ReadOnly
		{
			get { return m_readOnly; }
			set
			{
				m_readOnly = value;
				if (m_editor != null)
					m_editor.ReadOnly = value;
			}
		}

		public string LanguageDefinition { get; private set; }

		public void LoadLanguageFromXml(Stream stream, int encryptionKey)
		{
			using (var reader = new StreamReader(stream))
				LanguageDefinition = reader.ReadToEnd();
		}

		public string GetTextAsHtml(HtmlExportType exportType, LineTerminator lineTerminator, string title)
		{
			string terminator = lineTerminator == LineTerminator.Html ? "<br/>\r\n" : lineTerminator == LineTerminator.Newline ? "\n" : "\r\n";
			string[] lines = Text.Split(new[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
			var html = new System.Text.StringBuilder();
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
					html.Append(terminator);
				html.Append(System.Net.WebUtility.HtmlEncode(lines[i]).Replace("\t", "    ").Replace("  ", "&nbsp; "));
			}
			return html.ToString();
		}

		public void SaveFileAsHtml(string path, HtmlExportType exportType, LineTerminator lineTerminator, string title)
		{
			File.WriteAllText(path, "<html><head><title>" + System.Net.WebUtility.HtmlEncode(title ?? string.Empty) + "</title></head><body>" + GetTextAsHtml(exportType, lineTerminator, title) + "</body></html>");
		}

		internal void Attach(SyntaxEditor editor)
		{
			m_editor = editor;
			editor.Text = m_text;
			editor.ReadOnly = m_readOnly;
		}

		internal void Detach()
		{
			m_text = m_editor.Text;
			m_editor = null;
		}
	}

	public class DocumentLineCollection
	{
		private readonly string[] m_lines;

		internal DocumentLineCollection(string text)
		{
			m_lines = text.Split(new[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
		}

		public int Count
		{
			get { return m_lines.Length; }
		}
	}
}
