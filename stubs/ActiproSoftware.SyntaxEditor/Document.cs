// Stand-in for the Actipro SyntaxEditor document (not served on NuGet): the text an editor shows, its lines and the language definition loaded for it, which colours the HTML export.
using System.IO;
using System.Linq;

namespace ActiproSoftware.SyntaxEditor
{
	public partial class Document
	{
		private SyntaxEditor m_editor;
		private string m_text = string.Empty;
		private bool m_readOnly;
		private SyntaxLanguage m_language;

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

		/// <summary>
		/// Set once the text changes in the editor
		/// </summary>
		public bool Modified { get; set; }

		public string HeaderText { get; set; }

		public string FooterText { get; set; }

		public void InsertText(DocumentModificationType type, int offset, string text)
		{
			Text = Text.Insert(offset, text);
		}

		public SyntaxLanguage Language
		{
			get { return m_language != null && m_language.Definition == LanguageDefinition ? m_language : LanguageDefinition == null ? null : new SyntaxLanguage { Definition = LanguageDefinition }; }
			set
			{
				m_language = value;
				LanguageDefinition = value?.Definition;
			}
		}

		public void LoadLanguageFromXml(Stream stream, int encryptionKey)
		{
			using (var reader = new StreamReader(stream))
				LanguageDefinition = reader.ReadToEnd();
		}

		public string GetTextAsHtml(HtmlExportType exportType, LineTerminator lineTerminator)
		{
			return GetTextAsHtml(exportType, lineTerminator, null);
		}

		public string GetTextAsHtml(HtmlExportType exportType, LineTerminator lineTerminator, string title)
		{
			if (exportType == HtmlExportType.FlatFile)
				return "<html><head><title>" + System.Net.WebUtility.HtmlEncode(title ?? string.Empty) + "</title></head><body>" + GetTextAsHtml(HtmlExportType.InlineStyles, lineTerminator, title) + "</body></html>";
			string terminator = lineTerminator == LineTerminator.Html ? "<br/>\r\n" : lineTerminator == LineTerminator.Newline ? "\n" : "\r\n";
			var html = new System.Text.StringBuilder();
			foreach (var segment in Highlight(Text))
			{
				string[] lines = segment.Key.Split(new[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
				for (int i = 0; i < lines.Length; i++)
				{
					if (i > 0)
						html.Append(terminator);
					string encoded = System.Net.WebUtility.HtmlEncode(lines[i]).Replace("\t", "    ").Replace("  ", "&nbsp; ");
					if (segment.Value == null || encoded.Length == 0)
						html.Append(encoded);
					else if (exportType == HtmlExportType.Css)
						html.Append("<span class=\"" + segment.Value.Key + "\">" + encoded + "</span>");
					else
						html.Append("<span style=\"color: " + segment.Value.ForeColor + ";\">" + encoded + "</span>");
				}
			}
			return html.ToString();
		}

		private class Style
		{
			public string Key;
			public string ForeColor;
		}

		private class Scope
		{
			public string Start;
			public string End;
			public Style Style;
		}

		// Splits the text into runs, each with the style the loaded language definition gives it (null: none):
		// the scopes of the default state's child states (comments, strings) and its explicit word lists.
		private System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, Style>> Highlight(string text)
		{
			if (LanguageDefinition == null)
			{
				yield return new System.Collections.Generic.KeyValuePair<string, Style>(text, null);
				yield break;
			}
			var words = new System.Collections.Generic.Dictionary<string, Style>(System.StringComparer.OrdinalIgnoreCase);
			var scopes = new System.Collections.Generic.List<Scope>();
			if (!ReadLanguage(words, scopes))
			{
				yield return new System.Collections.Generic.KeyValuePair<string, Style>(text, null);
				yield break;
			}
			var plain = new System.Text.StringBuilder();
			int pos = 0;
			while (pos < text.Length)
			{
				Scope scope = scopes.FirstOrDefault(x => string.CompareOrdinal(text, pos, x.Start, 0, x.Start.Length) == 0);
				if (scope != null)
				{
					int end = scope.End == "\n" ? text.IndexOfAny(new[] { '\r', '\n' }, pos + scope.Start.Length) : text.IndexOf(scope.End, pos + scope.Start.Length, System.StringComparison.Ordinal);
					end = end < 0 ? text.Length : scope.End == "\n" ? end : end + scope.End.Length;
					if (plain.Length > 0) { yield return new System.Collections.Generic.KeyValuePair<string, Style>(plain.ToString(), null); plain.Clear(); }
					yield return new System.Collections.Generic.KeyValuePair<string, Style>(text.Substring(pos, end - pos), scope.Style);
					pos = end;
					continue;
				}
				if (char.IsLetter(text[pos]) || text[pos] == '_' || text[pos] == '@')
				{
					int end = pos;
					while (end < text.Length && (char.IsLetterOrDigit(text[end]) || "_@#$".IndexOf(text[end]) >= 0))
						end++;
					string word = text.Substring(pos, end - pos);
					Style style;
					if (words.TryGetValue(word, out style))
					{
						if (plain.Length > 0) { yield return new System.Collections.Generic.KeyValuePair<string, Style>(plain.ToString(), null); plain.Clear(); }
						yield return new System.Collections.Generic.KeyValuePair<string, Style>(word, style);
					}
					else
						plain.Append(word);
					pos = end;
					continue;
				}
				plain.Append(text[pos]);
				pos++;
			}
			if (plain.Length > 0)
				yield return new System.Collections.Generic.KeyValuePair<string, Style>(plain.ToString(), null);
		}

		// Reads the word lists and scopes of the loaded definition; false when it is not a language definition of this form.
		private bool ReadLanguage(System.Collections.Generic.Dictionary<string, Style> words, System.Collections.Generic.List<Scope> scopes)
		{
			try
			{
				System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Parse(LanguageDefinition);
				var styles = new System.Collections.Generic.Dictionary<string, Style>();
				foreach (var e in root.Descendants().Where(x => x.Name.LocalName == "Style"))
					styles[(string)e.Attribute("Key")] = new Style { Key = (string)e.Attribute("Key"), ForeColor = (string)e.Attribute("ForeColor") };
				var states = root.Descendants().Where(x => x.Name.LocalName == "State").ToDictionary(x => (string)x.Attribute("Key"));
				System.Xml.Linq.XElement defaultState = states.Values.First();
				foreach (var group in defaultState.Descendants().Where(x => x.Name.LocalName == "ExplicitPatternGroup"))
				{
					var patterns = group.Elements().FirstOrDefault(x => x.Name.LocalName == "ExplicitPatterns");
					if (patterns != null)
						foreach (string word in patterns.Value.Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
							words[word] = styles[(string)group.Attribute("Style")];
				}
				foreach (var child in defaultState.Descendants().Where(x => x.Name.LocalName == "ChildState"))
				{
					System.Xml.Linq.XElement state = states[(string)child.Attribute("Key")];
					var groups = state.Descendants().Where(x => x.Name.LocalName.EndsWith("PatternGroup")).ToList();
					string start = (string)groups.First(x => (string)x.Attribute("Type") == "StartScope").Attribute("PatternValue");
					string end = (string)groups.First(x => (string)x.Attribute("Type") == "EndScope").Attribute("PatternValue");
					scopes.Add(new Scope { Start = start, End = end == "{LineTerminatorMacro}" ? "\n" : end, Style = styles[(string)state.Attribute("Style")] });
				}
				return true;
			}
			catch (System.Exception e) when (e is System.Xml.XmlException || e is System.InvalidOperationException || e is System.Collections.Generic.KeyNotFoundException || e is System.NullReferenceException || e is System.ArgumentException)
			{
				return false;
			}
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
