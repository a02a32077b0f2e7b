// Stand-in for the Janus tab control (not served on NuGet): a WinForms TabControl whose pages can be hidden and shown again.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	public class UITab : TabControl, System.ComponentModel.ISupportInitialize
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

		public Color FlatBorderColor { get; set; }

		public PageBorder PageBorder { get; set; }

		public Janus.Windows.EditControls.FormatStyle PanelFormatStyle { get; } = new Janus.Windows.EditControls.FormatStyle();

		public bool ShowFocusRectangle { get; set; }

		public Janus.Windows.EditControls.StateStyles TabsStateStyles { get; } = new Janus.Windows.EditControls.StateStyles();

		public Janus.Windows.EditControls.FormatStyle TabStripFormatStyle { get; } = new Janus.Windows.EditControls.FormatStyle();

		public bool UseThemes { get; set; }

		public TabVisualStyle VisualStyle { get; set; }

		public event TabEventHandler SelectedTabChanged;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			SelectedTabChanged?.Invoke(this, new TabEventArgs(SelectedPage));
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

		public string Key { get; set; }

		public Janus.Windows.EditControls.FormatStyle PanelFormatStyle { get; } = new Janus.Windows.EditControls.FormatStyle();

		public Janus.Windows.EditControls.StateStyles StateStyles { get; } = new Janus.Windows.EditControls.StateStyles();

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

	public enum PageBorder
	{
		None,
		Standard
	}

	public enum TabVisualStyle
	{
		Standard,
		Office2003,
		Office2007
	}

	public class TabEventArgs : System.EventArgs
	{
		public TabEventArgs(UITabPage page)
		{
			Page = page;
		}

		public UITabPage Page { get; private set; }
	}

	public delegate void TabEventHandler(object sender, TabEventArgs e);
}
