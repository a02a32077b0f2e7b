// Stand-in for the Actipro SyntaxEditor IntelliPrompt (not served on NuGet): the member list, shown as a list box at the editor's caret; a chosen item's text (or its auto-complete text) is inserted at the caret.
using System.Collections.Generic;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	public class IntelliPrompt
	{
		internal IntelliPrompt(SyntaxEditor editor)
		{
			MemberList = new IntelliPromptMemberList(editor);
		}

		public IntelliPromptMemberList MemberList { get; private set; }
	}

	public class IntelliPromptMemberListItem
	{
		public IntelliPromptMemberListItem(string text, int imageIndex)
		{
			Text = text;
			ImageIndex = imageIndex;
		}

		public string Text { get; private set; }

		public int ImageIndex { get; private set; }

		public string AutoCompletePreText { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}

	public class IntelliPromptMemberList
	{
		private readonly SyntaxEditor m_editor;
		private readonly List<IntelliPromptMemberListItem> m_items = new List<IntelliPromptMemberListItem>();
		private ListBox m_listBox;

		internal IntelliPromptMemberList(SyntaxEditor editor)
		{
			m_editor = editor;
		}

		public ImageList ImageList { get; set; }

		public bool HideOnParentFormDeactivate { get; set; }

		public bool MatchBasedOnItemPreText { get; set; }

		public int Count
		{
			get { return m_items.Count; }
		}

		public IntelliPromptMemberListItem this[int index]
		{
			get { return m_items[index]; }
		}

		public bool Visible
		{
			get { return m_listBox != null && m_listBox.Visible; }
		}

		public void Add(IntelliPromptMemberListItem item)
		{
			m_items.Add(item);
		}

		public void Clear()
		{
			m_items.Clear();
		}

		public void Show()
		{
			if (m_listBox == null)
			{
				m_listBox = new ListBox { IntegralHeight = false, Width = 200, Height = 120 };
				m_listBox.DoubleClick += (s, e) => Complete();
				m_listBox.KeyDown += (s, e) =>
				{
					if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
						Complete();
					else if (e.KeyCode == Keys.Escape)
						m_listBox.Hide();
				};
				m_editor.Controls.Add(m_listBox);
			}
			m_listBox.Items.Clear();
			m_listBox.Items.AddRange(m_items.ToArray());
			m_listBox.SelectedIndex = 0;
			m_listBox.Location = m_editor.GetPositionFromCharIndex(System.Math.Max(0, System.Math.Min(m_editor.SelectionStart, m_editor.TextLength - 1)));
			m_listBox.Show();
			m_listBox.Focus();
		}

		private void Complete()
		{
			var item = m_listBox.SelectedItem as IntelliPromptMemberListItem;
			m_listBox.Hide();
			m_editor.Focus();
			if (item != null)
				m_editor.SelectedText = item.AutoCompletePreText ?? item.Text;
		}
	}
}
