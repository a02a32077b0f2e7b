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
