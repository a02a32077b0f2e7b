// Stand-in for the Actipro SyntaxEditor selection (not served on NuGet): the start and end of the editor's selected text.
namespace ActiproSoftware.SyntaxEditor
{
	public class Selection
	{
		private readonly SyntaxEditor m_editor;

		internal Selection(SyntaxEditor editor)
		{
			m_editor = editor;
		}

		public DocumentPosition StartDocumentPosition
		{
			get { return DocumentPosition.FromOffset(m_editor.Text, m_editor.SelectionStart); }
		}

		public void SelectAll()
		{
			m_editor.SelectAll();
		}

		public int EndOffset
		{
			get { return m_editor.SelectionStart + m_editor.SelectionLength; }
		}

		public DocumentPosition EndDocumentPosition
		{
			get { return DocumentPosition.FromOffset(m_editor.Text, m_editor.SelectionStart + m_editor.SelectionLength); }
		}
	}
}
