// Stand-in for the DevExpress tab control (XtraEditors, not served by NuGet): XtraTabControl on TabControl, its pages TabPages.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public class XtraTabPage : TabPage
    {
        /// <summary>The page's header image (WinForms shows none of its own on a tab).</summary>
        public System.Drawing.Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public DevExpress.XtraTab.TabPageImageOptions ImageOptions { get; } = new DevExpress.XtraTab.TabPageImageOptions();
        public bool PageVisible { get; set; } = true;
        public bool PageEnabled { get => Enabled; set => Enabled = value; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class TabPageCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        public TabPageCancelEventArgs(XtraTabPage page, int pageIndex) { Page = page; PageIndex = pageIndex; }
        public XtraTabPage Page { get; }
        public int PageIndex { get; }
    }
    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabPageCollection : TabControl.TabPageCollection
    {
        public XtraTabPageCollection(TabControl owner) : base(owner) { }
        public new XtraTabPage this[int index] => base[index] as XtraTabPage;
    }

    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        /// <summary>Right-to-left page order; Default leaves the control's own.</summary>
        public new DevExpress.Utils.DefaultBoolean RightToLeftLayout
        {
            get => base.RightToLeftLayout ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            set { if (value != DevExpress.Utils.DefaultBoolean.Default) base.RightToLeftLayout = value == DevExpress.Utils.DefaultBoolean.True; }
        }
        private XtraTabPage m_previous;

        public TabButtonShowMode HeaderButtonsShowMode { get; set; }

        /// <summary>The pages, indexed as XtraTabPage.</summary>
        public new XtraTabPageCollection TabPages => m_pages ?? (m_pages = new XtraTabPageCollection(this));
        private XtraTabPageCollection m_pages;

        public XtraTabControl()
        {
            base.Selecting += (s, e) =>
            {
                var args = new TabPageCancelEventArgs(e.TabPage as XtraTabPage, e.TabPageIndex);
                Selecting?.Invoke(this, args);
                e.Cancel = args.Cancel;
            };
            base.SelectedIndexChanged += (s, e) =>
            {
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(m_previous, SelectedTabPage));
                m_previous = SelectedTabPage;
            };
        }

        public new event TabPageCancelEventHandler Selecting;
        public event TabPageChangedEventHandler SelectedPageChanged;
        public TabHeaderLocation HeaderLocation
        {
            get => Alignment == TabAlignment.Bottom ? TabHeaderLocation.Bottom : Alignment == TabAlignment.Left ? TabHeaderLocation.Left : Alignment == TabAlignment.Right ? TabHeaderLocation.Right : TabHeaderLocation.Top;
            set => Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top;
        }
        public DevExpress.Utils.DefaultBoolean ShowTabHeader { get; set; }
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
        public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
