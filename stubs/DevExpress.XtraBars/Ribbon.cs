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
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, OfficeUniversal }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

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

    public class RibbonControl : Panel, ISupportInitialize
    {
        private readonly ToolStrip m_strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32) };
        private bool m_initializing;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 60;
            Controls.Add(m_strip);
            Pages = new List<RibbonPage>();
        }

        public BarAndDockingController Controller { get; set; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem { Visibility = BarItemVisibility.Never };
        public BarButtonItem SearchEditItem { get; } = new BarButtonItem { Visibility = BarItemVisibility.Never };
        public RibbonBarItems Items { get; } = new RibbonBarItems();
        public List<RibbonPage> Pages { get; }
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public int MaxItemId { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;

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
            foreach (RibbonPage page in Pages)
            {
                foreach (RibbonPageGroup group in page.Groups)
                {
                    if (!group.Visible || group.ItemLinks.Count == 0)
                        continue;
                    if (m_strip.Items.Count > 0)
                        m_strip.Items.Add(new ToolStripSeparator());
                    foreach (BarItemLink link in group.ItemLinks)
                        m_strip.Items.Add(link.Item.CreateStripItem());
                }
            }
            m_strip.ResumeLayout();
        }

    }

    public class RibbonPage : Component
    {
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public string Name { get; set; }
        public string Text { get; set; }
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
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        internal RibbonPage Page { get; set; }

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
    }

    /// <summary>A form that shows a ribbon at its top and a status bar at its bottom.</summary>
    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public DefaultBoolean AllowFormGlass { get; set; }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();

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
        }
    }
}
