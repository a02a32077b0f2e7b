// Stand-in for the DevExpress XtraBars toolbars (not served by NuGet): a bar is a ToolStrip shown in its standalone dock control, or in the manager's dock control on its side
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags]
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    [Flags]
    public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16 }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarAutoPopupMode { Default, All, OnlyMenu, None }
    public enum BarStaticItemSize { None, Content, Spring }

    public partial class BarManager
    {
        public BarManager(IContainer container, bool unused) : this(container) { }
        public BarCollection Bars { get; } = new BarCollection();
        public BarManagerItems Items { get; } = new BarManagerItems();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public object DockManager { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public object Images { get; set; }
        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged;
        /// <summary>Raised for a click on any item of the manager.</summary>
        public event ItemClickEventHandler ItemClick;
        internal void RaiseItemClick(BarItem item) { ItemClick?.Invoke(this, new ItemClickEventArgs(item)); }

        internal void RaiseHighlightedLinkChanged(BarItemLink link) => HighlightedLinkChanged?.Invoke(this, new HighlightedLinkChangedEventArgs(link));

        internal BarDockControl DockControlFor(DockStyle dock) => DockControls.FirstOrDefault(c => c.Dock == dock);
    }

    public class BarManagerItems : Collection<BarItem>
    {
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
    }

    public class BarCollection : Collection<Bar>
    {
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
    }

    public class BarOptions
    {
        public bool DrawDragBorder { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool DrawBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public BarAutoPopupMode AutoPopupMode { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle) : this(item) { PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption) : this(userDefines, item, caption, false) { }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup) : this(item, beginGroup) { item.Caption = caption; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string keyTip, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { PaintStyle = paintStyle; Visible = visible; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string keyTip, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle, string caption, string description)
            : this(userDefines, item, keyTip, beginGroup, visible, mostRecentlyUsed, width, glyph, paintStyle) { }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public bool Visible { get; } = true;
        public BarItemPaintStyle PaintStyle { get; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        internal event Action Changed;
        public void AddRange(LinkPersistInfo[] links) { foreach (var l in links) Add(l); Changed?.Invoke(); }
    }

    /// <summary>A toolbar: its links become the items of one ToolStrip.</summary>
    public class Bar : Component
    {
        public int Offset { get; set; }
        private StandaloneBarDockControl m_standalone;
        private BarDockStyle m_dockStyle = BarDockStyle.Top;
        private Control m_host;

        public Bar()
        {
            LinksPersistInfo.Changed += Build;
            Strip.Dock = System.Windows.Forms.DockStyle.Fill;
            Strip.GripStyle = ToolStripGripStyle.Hidden;
            Strip.CanOverflow = true;
        }

        public Bar(BarManager manager, string name) : this() { Manager = manager; BarName = name; }

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public bool Visible { get => Strip.Visible; set => Strip.Visible = value; }
        public bool IsVertical { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarAppearance Appearance => m_appearance ?? (m_appearance = new BarAppearance(Strip));
        private BarAppearance m_appearance;
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarManager Manager { get; set; }
        internal ToolStrip Strip { get; } = new ToolStrip();

        public BarDockStyle DockStyle
        {
            get => m_dockStyle;
            set { m_dockStyle = value; Place(); }
        }

        public StandaloneBarDockControl StandaloneBarDockControl
        {
            get => m_standalone;
            set { m_standalone = value; Place(); }
        }

        public BarItemLinkCollection ItemLinks
        {
            get
            {
                var links = new BarItemLinkCollection();
                foreach (var info in LinksPersistInfo)
                    links.Add(info.Item);
                return links;
            }
        }

        public void AddItem(BarItem item) { LinksPersistInfo.Add(new LinkPersistInfo(item)); Build(); }

        private void Build()
        {
            Strip.Items.Clear();
            foreach (var info in LinksPersistInfo)
            {
                if (info.Item == null)
                    continue;
                if (info.BeginGroup && Strip.Items.Count > 0)
                    Strip.Items.Add(new ToolStripSeparator());
                var item = info.Item.CreateStripItem();
                item.DisplayStyle = info.PaintStyle == BarItemPaintStyle.CaptionInMenu ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
                if (item.Image == null)
                    item.DisplayStyle = ToolStripItemDisplayStyle.Text;
                if (info.Item.Alignment == BarItemLinkAlignment.Right)
                    item.Alignment = ToolStripItemAlignment.Right;
                var link = BarItemLink.For(info.Item);
                item.MouseEnter += (s, e) => Manager?.RaiseHighlightedLinkChanged(link);
                item.MouseLeave += (s, e) => Manager?.RaiseHighlightedLinkChanged(null);
                Strip.Items.Add(item);
            }
            Place();
        }

        private void Place()
        {
            Control host = m_dockStyle == BarDockStyle.Standalone ? (Control)m_standalone : Manager?.DockControlFor(ToDock(m_dockStyle));
            if (host == null || ReferenceEquals(host, m_host))
                return;
            m_host?.Controls.Remove(Strip);
            m_host = host;
            host.Controls.Add(Strip);
            if (!(host is StandaloneBarDockControl) && host.Height < Strip.PreferredSize.Height)
                host.Height = Strip.PreferredSize.Height;
        }

        private static DockStyle ToDock(BarDockStyle style)
        {
            switch (style)
            {
                case BarDockStyle.Left: return System.Windows.Forms.DockStyle.Left;
                case BarDockStyle.Right: return System.Windows.Forms.DockStyle.Right;
                case BarDockStyle.Bottom: return System.Windows.Forms.DockStyle.Bottom;
                default: return System.Windows.Forms.DockStyle.Top;
            }
        }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        public bool IsVertical { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class BarSubItem : BarItem
    {
        public bool CausesValidation { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public PopupMenuDrawMode MenuDrawMode { get; set; }
        public bool AllowRightClickInMenu { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        /// <summary>Removes the sub-menu's links.</summary>
        public void Reset()
        {
            ItemLinks.Clear();
            LinksPersistInfo.Clear();
        }

        protected override ToolStripItem CreateStripItemCore()
        {
            var drop = new ToolStripDropDownButton();
            drop.DropDownOpening += (s, e) =>
            {
                drop.DropDownItems.Clear();
                foreach (var info in LinksPersistInfo)
                    drop.DropDownItems.Add(info.Item.CreateStripItem());
                foreach (var link in ItemLinks)
                    drop.DropDownItems.Add(link.Item.CreateStripItem());
            };
            drop.DropDownItems.Add(new ToolStripMenuItem());
            return drop;
        }
    }

    public enum PopupMenuDrawMode { Default, SmallImagesText, LargeImagesText }

    public enum CheckBoxVisibility { None, BeforeCaption, AfterCaption, BeforeText = BeforeCaption, AfterText = AfterCaption }
    public enum BarCheckStyles { Standard, Radio }

    public class BarCheckItem : BarItem
    {
        public bool AllowRightClickInMenu { get; set; } = true;
        private bool m_checked;
        public bool Checked { get => m_checked; set { m_checked = value; Apply(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this)); } }
        public bool BindableChecked { get => Checked; set => Checked = value; }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public BarCheckStyles CheckStyle { get; set; }
        /// <summary>Items of one group index above zero are exclusive where they are shown together; the stand-in keeps the index.</summary>
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler CheckedChanged;

        protected override void OnClick()
        {
            if (Enabled)
                Checked = !Checked;
            base.OnClick();
        }

        protected override void ApplyTo(ToolStripItem item)
        {
            if (item is ToolStripButton button)
                button.Checked = m_checked;
        }
    }

    public class PopupControlContainer : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private readonly ContainerPopup m_popup;

        public PopupControlContainer() { m_popup = new ContainerPopup(this); }
        public PopupControlContainer(System.ComponentModel.IContainer container) : this() { container?.Add(m_popup); }

        public BarManager Manager { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; }
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public event EventHandler CloseUp;
        public event EventHandler Popup;
        public void ShowPopup(Point location) { Location = location; Visible = true; BringToFront(); Popup?.Invoke(this, EventArgs.Empty); }
        public void HidePopup() { m_popup.HidePopup(); Visible = false; }

        internal void RaiseCloseUp() => CloseUp?.Invoke(this, EventArgs.Empty);

        /// <summary>The container as the drop-down of a bar button, which shows it in its drop-down.</summary>
        public static implicit operator PopupControl(PopupControlContainer container) => container?.m_popup;

        private class ContainerPopup : PopupControl
        {
            private readonly PopupControlContainer m_container;
            public ContainerPopup(PopupControlContainer container) { m_container = container; }
            internal override Control ContentControl => m_container;
            internal override void OnClosed() => m_container.RaiseCloseUp();
        }
    }

    public class HighlightedLinkChangedEventArgs : EventArgs
    {
        public HighlightedLinkChangedEventArgs(BarItemLink link) { Link = link; }
        public BarItemLink Link { get; }
        public BarItemLink PrevLink { get; set; }
    }
    public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);
}
