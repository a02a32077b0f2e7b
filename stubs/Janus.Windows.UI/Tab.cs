// Stand-in for the Janus tab control (not served on NuGet): a WinForms TabControl whose pages can be hidden and shown again.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	public class UITab : TabControl
	{
		private bool m_showTabs = true;

		public bool ShowTabs
		{
			get { return m_showTabs; }
			set
			{
				m_showTabs = value;
				if (value)
				{
					Appearance = TabAppearance.Normal;
					SizeMode = TabSizeMode.Normal;
					ItemSize = Size.Empty;
				}
				else
				{
					Appearance = TabAppearance.FlatButtons;
					SizeMode = TabSizeMode.Fixed;
					ItemSize = new Size(0, 1);
				}
			}
		}

		public int SelectedPageIndex
		{
			get { return SelectedIndex; }
			set { SelectedIndex = value; }
		}

		public UITabPage SelectedPage
		{
			get { return SelectedTab as UITabPage; }
			set { SelectedTab = value; }
		}

		// a hidden page is taken out of the tab strip and put back at its place when shown again
		internal void SetPageVisible(UITabPage page, bool visible)
		{
			if (visible == TabPages.Contains(page))
				return;

			if (!visible)
			{
				page.Position = TabPages.IndexOf(page);
				TabPages.Remove(page);
			}
			else
			{
				TabPages.Insert(System.Math.Min(page.Position, TabPages.Count), page);
			}
		}
	}

	public class UITabPage : TabPage
	{
		private bool m_tabVisible = true;
		private UITab m_owner;

		public UITabPage()
		{
			UseVisualStyleBackColor = true;
		}

		internal int Position { get; set; }

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public Image Image { get; set; }

		public Padding BackgroundPadding { get; set; }

		public bool TabVisible
		{
			get { return m_tabVisible; }
			set
			{
				m_tabVisible = value;
				if (m_owner == null)
					m_owner = Parent as UITab;
				if (m_owner != null)
					m_owner.SetPageVisible(this, value);
			}
		}

		public bool PageVisible
		{
			get { return TabVisible; }
			set { TabVisible = value; }
		}
	}
}
