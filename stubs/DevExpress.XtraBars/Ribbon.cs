// Stand-in for the DevExpress ribbon: the ribbon is a panel holding one ToolStrip (its groups in order, split by separators), the status bar a StatusStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonItemStyles { Default, Large, SmallWithText, SmallWithoutText, All }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, OfficeUniversal, MacOffice }
    public enum RibbonPageGroupState { Auto, Expanded, Collapsed }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonVisibility { Auto, Visible, Hidden }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public bool ShowCustomizationMenu { get; set; } = true;
    }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    public class RibbonBarItems : IEnumerable<BarItem>
    {
        private readonly List<BarItem> m_items = new List<BarItem>();
        public void Add(BarItem item) { m_items.Add(item); }
        public void AddRange(BarItem[] items) { m_items.AddRange(items); }
        public IEnumerator<BarItem> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RibbonPageChangingEventArgs : CancelEventArgs
    {
        public RibbonPageChangingEventArgs(RibbonPage page) { Page = page; }
        public RibbonPage Page { get; }
    }

    public delegate void RibbonPageChangingEventHandler(object sender, RibbonPageChangingEventArgs e);

    public class RibbonPageCollection : System.Collections.ObjectModel.Collection<RibbonPage>
    {
        private readonly RibbonControl m_ribbon;
        internal RibbonPageCollection(RibbonControl ribbon) { m_ribbon = ribbon; }

        public void AddRange(RibbonPage[] pages) { foreach (RibbonPage page in pages) Add(page); }

        protected override void InsertItem(int index, RibbonPage item)
        {
            base.InsertItem(index, item);
            item.Ribbon = m_ribbon;
            m_ribbon.Rebuild();
        }
    }

    public class RibbonMergeEventArgs : EventArgs
    {
        public RibbonMergeEventArgs(RibbonControl mergeOwner, RibbonControl mergedChild) { MergeOwner = mergeOwner; MergedChild = mergedChild; }
        public RibbonControl MergeOwner { get; }
        public RibbonControl MergedChild { get; }
    }
    public delegate void RibbonMergeEventHandler(object sender, RibbonMergeEventArgs e);

    /// <summary>A group of contextual pages (the stand-in shows its pages with the others).</summary>
    public class RibbonPageCategory : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public Color Color { get; set; }
        public List<RibbonPage> Pages { get; } = new List<RibbonPage>();
    }

    /// <summary>The floating mini toolbar shown over a selection; the stand-in keeps its item links.</summary>
    public class RibbonMiniToolbar : Component
    {
        public RibbonMiniToolbar() { }
        public RibbonMiniToolbar(IContainer container) { container?.Add(this); }
        public bool AllowToolTips { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public Control ParentControl { get; set; }
    }

    public class RibbonControl : Panel, ISupportInitialize
    {
        public void SelectPage(RibbonPage page) { SelectedPage = page; }
        private readonly ToolStrip m_strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32) };
        private readonly ToolStrip m_pageHeaders = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
        private bool m_initializing;
        private RibbonPage m_selectedPage;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 60;
            Controls.Add(m_strip);
            Controls.Add(m_pageHeaders);
            Pages = new RibbonPageCollection(this);
        }

        /// <summary>The page whose groups show; changing it raises SelectedPageChanging (which may refuse) and SelectedPageChanged.</summary>
        public RibbonPage SelectedPage
        {
            get { return m_selectedPage ?? (Pages.Count > 0 ? Pages[0] : null); }
            set
            {
                if (ReferenceEquals(value, SelectedPage))
                    return;
                var changing = new RibbonPageChangingEventArgs(value);
                SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel)
                    return;
                m_selectedPage = value;
                Rebuild();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event RibbonPageChangingEventHandler SelectedPageChanging;
        public event RibbonMergeEventHandler Merge;
        public event RibbonMergeEventHandler UnMerge;
        public List<RibbonPageCategory> PageCategories { get; } = new List<RibbonPageCategory>();
        public List<RibbonMiniToolbar> MiniToolbars { get; } = new List<RibbonMiniToolbar>();

        /// <summary>The child ribbon whose pages show with this ribbon's, or null.</summary>
        public RibbonControl MergedRibbon { get; private set; }

        public void MergeRibbon(RibbonControl child)
        {
            UnMergeRibbon();
            if (child == null)
                return;
            MergedRibbon = child;
            foreach (RibbonPage page in child.Pages)
                Pages.Add(page);
            child.Merge?.Invoke(child, new RibbonMergeEventArgs(this, child));
        }

        public void UnMergeRibbon()
        {
            RibbonControl child = MergedRibbon;
            if (child == null)
                return;
            MergedRibbon = null;
            foreach (RibbonPage page in child.Pages)
            {
                Pages.Remove(page);
                page.Ribbon = child;
            }
            if (!Pages.Contains(m_selectedPage))
                m_selectedPage = null;
            Rebuild();
            child.UnMerge?.Invoke(child, new RibbonMergeEventArgs(this, child));
        }
        public event EventHandler SelectedPageChanged;

        public BarAndDockingController Controller { get; set; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem { Visibility = BarItemVisibility.Never };
        public BarButtonItem SearchEditItem { get; } = new BarButtonItem { Visibility = BarItemVisibility.Never };
        public RibbonBarItems Items { get; } = new RibbonBarItems();
        public RibbonPageCollection Pages { get; }
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public int MaxItemId { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public RibbonApplicationButtonImageOptions ApplicationButtonImageOptions { get; } = new RibbonApplicationButtonImageOptions();
        /// <summary>The image list the items' image indexes refer to.</summary>
        public object Images { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public bool ShowQatLocationSelector { get; set; } = true;
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public bool AutoSizeItems { get; set; }
        public bool AllowKeyTips { get; set; } = true;
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool ShowCategoryInCaption { get; set; } = true;
        public BarManager Manager { get; } = new BarManager();

        /// <summary>The ToolStrip that shows the groups' items.</summary>
        public ToolStrip Strip { get { return m_strip; } }

        public void BeginInit() { m_initializing = true; }

        public void EndInit()
        {
            m_initializing = false;
            foreach (RibbonPage page in Pages)
                page.Ribbon = this;
            Rebuild();
        }

        internal void Rebuild()
        {
            if (m_initializing)
                return;
            m_strip.SuspendLayout();
            m_strip.Items.Clear();
            m_pageHeaders.Items.Clear();
            foreach (RibbonPage page in Pages)
            {
                if (!page.Visible)
                    continue;
                var header = new ToolStripButton(page.Text) { Checked = ReferenceEquals(page, SelectedPage), CheckOnClick = false };
                RibbonPage headerPage = page;
                header.Click += (sender, e) => SelectedPage = headerPage;
                m_pageHeaders.Items.Add(header);
            }
            m_pageHeaders.Visible = Pages.Count > 1;
            Height = m_pageHeaders.Visible ? 85 : 60;
            foreach (RibbonPage page in Pages)
            {
                if (!page.Visible || (Pages.Count > 1 && !ReferenceEquals(page, SelectedPage)))
                    continue;
                foreach (RibbonPageGroup group in page.Groups)
                {
                    if (!group.Visible || group.ItemLinks.Count == 0)
                        continue;
                    if (m_strip.Items.Count > 0)
                        m_strip.Items.Add(new ToolStripSeparator());
                    foreach (BarItemLink link in group.ItemLinks)
                    {
                        ToolStripItem item = link.Item.CreateStripItem();
                        if (!group.Enabled)
                            item.Enabled = false;
                        m_strip.Items.Add(item);
                    }
                }
            }
            m_strip.ResumeLayout();
        }

    }

    public class RibbonApplicationButtonImageOptions
    {
        public Image Image { get; set; }
    }

    public class RibbonPage : Component
    {
        private bool m_visible = true;
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public string Name { get; set; }
        public string Text { get; set; }
        /// <summary>A hidden page shows no header.</summary>
        public bool Visible { get { return m_visible; } set { m_visible = value; Ribbon?.Rebuild(); } }
        public RibbonPageGroupCollection Groups { get; }
        internal RibbonControl Ribbon { get; set; }
    }

    public class RibbonPageGroupCollection : IEnumerable<RibbonPageGroup>
    {
        private readonly RibbonPage m_page;
        private readonly List<RibbonPageGroup> m_groups = new List<RibbonPageGroup>();
        internal RibbonPageGroupCollection(RibbonPage page) { m_page = page; }

        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (RibbonPageGroup group in groups)
            {
                group.Page = m_page;
                m_groups.Add(group);
            }
        }

        public IEnumerator<RibbonPageGroup> GetEnumerator() { return m_groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RibbonPageGroup : Component
    {
        private bool m_visible = true;
        public string Name { get; set; }
        public string Text { get; set; }
        public DefaultBoolean CaptionButtonVisible { get; set; }
        public bool AllowTextClipping { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
        public bool AllowMinimize { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        internal RibbonPage Page { get; set; }
        public RibbonPageGroupState State { get; set; }
        private bool m_enabled = true;
        /// <summary>A disabled group shows its items disabled.</summary>
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; Page?.Ribbon?.Rebuild(); } }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                Page?.Ribbon?.Rebuild();
            }
        }
    }

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
            SizingGrip = false;
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.Added += link => Items.Add(link.Item.CreateStripItem());
        }

        public BarItemLinkCollection ItemLinks { get; }
        public RibbonControl Ribbon { get; set; }
        public ToolTipController ToolTipController { get; set; }

        public DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitInfo CalcHitInfo(Point point)
        {
            var item = GetItemAt(point)?.Tag as BarItem;
            return new DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitInfo
            {
                Item = item != null ? BarItemLink.For(item) : null,
                HitTest = item != null ? DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitTest.Item : DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitTest.StatusBar
            };
        }
    }

    /// <summary>A form that shows a ribbon at its top and a status bar at its bottom.</summary>
    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public DefaultBoolean AllowFormGlass { get; set; }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
        public RibbonVisibility RibbonVisibility { get; set; }
        public DefaultBoolean AllowDraggingByPageCategory { get; set; }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Ribbon != null)
            {
                foreach (BarItem item in Ribbon.Items)
                {
                    if (item.ItemShortcut != null && item.ItemShortcut.Key == keyData && item.Enabled && item.Visibility != BarItemVisibility.Never)
                    {
                        item.PerformClick();
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public class FormIconOptions
        {
            public bool ShowIcon { get; set; } = true;
            public Image Image { get; set; }
            public Icon Icon { get; set; }
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public enum RibbonHitTest { None, Item, PageHeader, PageGroup, StatusBar }

    /// <summary>What is under a point of the ribbon or its status bar: the item there, if any.</summary>
    public class RibbonHitInfo
    {
        public RibbonHitTest HitTest { get; set; }
        public BarItemLink Item { get; set; }
        public bool InItem => Item != null;
    }
}
