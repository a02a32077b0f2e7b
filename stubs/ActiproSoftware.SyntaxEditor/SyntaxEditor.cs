// Stand-in for the Actipro SyntaxEditor control (not served on NuGet): a multi-line WinForms TextBox that shows and edits its Document's text.
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	public class SyntaxEditor : TextBox
	{
		private Document m_document;
		private bool m_defaultContextMenuEnabled = true;
		private ScrollBarType m_scrollBarType = ScrollBarType.Both;
		private Trigger m_pendingTrigger;

		public SyntaxEditor()
		{
			Multiline = true;
			AcceptsReturn = true;
			AcceptsTab = true;
			base.WordWrap = false;
			ScrollBars = ScrollBars.Both;
			SelectedView = new EditorView(this);
			Caret = new Caret(this);
			IntelliPrompt = new IntelliPrompt(this);
			Document = new Document();
		}

		public Document Document
		{
			get { return m_document; }
			set
			{
				if (m_document != null)
					m_document.Detach();
				m_document = value ?? new Document();
				m_document.Attach(this);
			}
		}

		public EditorView SelectedView { get; private set; }

		public Caret Caret { get; private set; }

		public bool DefaultContextMenuEnabled
		{
			get { return m_defaultContextMenuEnabled; }
			set
			{
				m_defaultContextMenuEnabled = value;
				ContextMenu = value ? null : new ContextMenu();
			}
		}

		public ScrollBarType ScrollBarType
		{
			get { return m_scrollBarType; }
			set
			{
				m_scrollBarType = value;
				ScrollBars = (ScrollBars)(int)value;
			}
		}

		public bool DragDropTextReselectEnabled { get; set; }

		public bool IndicatorMarginVisible { get; set; }

		public int IndicatorMarginWidth { get; set; }

		public bool LineNumberMarginVisible { get; set; }

		public System.Drawing.Font LineNumberMarginFont { get; set; }

		/// <summary>
		/// Any wrapping mode wraps the text box's lines; None leaves them unwrapped
		/// </summary>
		public new WordWrapType WordWrap
		{
			get { return base.WordWrap ? WordWrapType.Word : WordWrapType.None; }
			set { base.WordWrap = value != WordWrapType.None; }
		}

		public int LineNumberMarginWidth { get; set; }

		public VisualStudio2005SyntaxEditorRenderer Renderer { get; set; }

		public SyntaxEditorSplitType SplitType { get; set; }

		public IntelliPrompt IntelliPrompt { get; private set; }

		public event DocumentModificationEventHandler DocumentTextChanged;

		public event SelectionEventHandler SelectionChanged;

		public event System.EventHandler DocumentModifiedChanged;

		public event ContextMenuRequestEventHandler ContextMenuRequested;

		public static ImageList ReflectionImageList { get; } = new ImageList();

		/// <summary>
		/// Raised for the key-press triggers of the document's dynamic language; none are read from a language definition
		/// </summary>
		public event TriggerEventHandler TriggerActivated;

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			DocumentTextChanged?.Invoke(this, new DocumentModificationEventArgs());
			OnSelectionChanged();
			if (m_document != null && !m_document.Modified)
			{
				m_document.Modified = true;
				DocumentModifiedChanged?.Invoke(this, System.EventArgs.Empty);
			}
			if (m_pendingTrigger != null)
			{
				Trigger trigger = m_pendingTrigger;
				m_pendingTrigger = null;
				OnTriggerActivated(trigger);
			}
		}

		// a key-press trigger of the document's dynamic language is raised once the typed character stands in the text
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			var language = m_document.Language as Addons.Dynamic.DynamicSyntaxLanguage;
			if (!e.Handled && !ReadOnly && language != null)
				m_pendingTrigger = language.Triggers.Find(x => x is KeyPressTrigger && ((KeyPressTrigger)x).Character == e.KeyChar);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			OnSelectionChanged();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			OnSelectionChanged();
			if (e.Button == MouseButtons.Right)
				ContextMenuRequested?.Invoke(this, new ContextMenuRequestEventArgs(e.Location));
		}

		private void OnSelectionChanged()
		{
			SelectionChanged?.Invoke(this, new SelectionEventArgs(Caret.DisplayDocumentPosition));
		}

		internal void OnTriggerActivated(Trigger trigger)
		{
			TriggerActivated?.Invoke(this, new TriggerEventArgs(trigger));
		}
	}

	public enum ScrollBarType
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
		Both = 3
	}

	public enum SyntaxEditorSplitType
	{
		None,
		DualHorizontal,
		DualVertical,
		FourWay
	}

	public class EditorView
	{
		private readonly SyntaxEditor m_editor;

		internal EditorView(SyntaxEditor editor)
		{
			m_editor = editor;
			FindReplace = new EditorViewFindReplace(editor);
		}

		public EditorViewFindReplace FindReplace { get; private set; }

		public string SelectedText
		{
			get { return m_editor.SelectedText; }
			set { m_editor.SelectedText = value; }
		}

		public Selection Selection
		{
			get { return new Selection(m_editor); }
		}
	}

	public class Caret
	{
		private readonly SyntaxEditor m_editor;

		internal Caret(SyntaxEditor editor)
		{
			m_editor = editor;
		}

		public int Offset
		{
			get { return m_editor.SelectionStart; }
		}

		public DocumentPosition DisplayDocumentPosition
		{
			get
			{
				// counted in the text: Mono's GetLineFromCharIndex starts at 1, .NET's at 0
				string before = m_editor.Text.Substring(0, m_editor.SelectionStart);
				return new DocumentPosition(new DocumentLineCollection(before).Count - 1);
			}
		}
	}

	public struct DocumentPosition
	{
		public DocumentPosition(int line) : this(line, 0)
		{
		}

		public DocumentPosition(int line, int character)
		{
			Line = line;
			Character = character;
		}

		public int Line { get; private set; }

		public int Character { get; private set; }

		// the line and column of a character offset in the text, counted in the text as the caret does
		internal static DocumentPosition FromOffset(string text, int offset)
		{
			string before = text.Substring(0, offset);
			int lineStart = before.LastIndexOf('\n') + 1;
			return new DocumentPosition(new DocumentLineCollection(before).Count - 1, offset - lineStart);
		}
	}
}
