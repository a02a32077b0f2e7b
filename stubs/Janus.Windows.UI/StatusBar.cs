// Stand-in for the Janus status bar (not served on NuGet): a WinForms StatusStrip; its panels are status labels.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.StatusBar
{
	public class UIStatusBar : StatusStrip
	{
		public UIStatusBar()
		{
			Panels = new UIStatusBarPanelCollection(this);
		}

		public UIStatusBarPanelCollection Panels { get; private set; }
	}

	public class UIStatusBarPanel : ToolStripStatusLabel
	{
	}

	public class UIStatusBarPanelCollection : Collection<UIStatusBarPanel>
	{
		private readonly UIStatusBar m_bar;

		internal UIStatusBarPanelCollection(UIStatusBar bar)
		{
			m_bar = bar;
		}

		protected override void InsertItem(int index, UIStatusBarPanel item)
		{
			base.InsertItem(index, item);
			m_bar.Items.Insert(index, item);
		}

		protected override void RemoveItem(int index)
		{
			m_bar.Items.Remove(this[index]);
			base.RemoveItem(index);
		}
	}
}
