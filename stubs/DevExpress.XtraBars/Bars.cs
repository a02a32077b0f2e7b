// Stand-in for the DevExpress XtraBars bar items and popup menu: each item shows as a ToolStrip item in every place it is linked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum MenuDrawMode { Default, LargeImagesText, SmallImagesText, LargeImagesTextDescription }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public string Caption => Item.Caption;
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>The link of the item's kind.</summary>
        internal static BarItemLink For(BarItem item)
        {
            if (item is BarSubItem sub)
                return new BarSubItemLink(sub);
            if (item is BarCheckItem check)
                return new BarCheckItemLink(check);
            if (item is BarButtonItem button)
                return new BarBaseButtonItemLink(button);
            if (item is BarStaticItem label)
                return new BarStaticItemLink(label);
            return new BarItemLink(item);
        }
    }

    public class BarSubItemLink : BarItemLink
    {
        internal BarSubItemLink(BarSubItem item) : base(item) { }
    }

    public class BarBaseButtonItemLink : BarItemLink
    {
        internal BarBaseButtonItemLink(BarItem item) : base(item) { }
    }

    public class BarCheckItemLink : BarBaseButtonItemLink
    {
        internal BarCheckItemLink(BarCheckItem item) : base(item) { }
    }

    public class BarStaticItemLink : BarItemLink
    {
        internal BarStaticItemLink(BarStaticItem item) : base(item) { }
        internal ToolStripItem ShownItem { get; set; }

        /// <summary>Where the shown label stands on the screen (empty when it is not shown).</summary>
        public Rectangle ScreenBounds
        {
            get
            {
                var owner = ShownItem?.Owner;
                if (owner == null || !owner.IsHandleCreated)
                    return Rectangle.Empty;
                return owner.RectangleToScreen(ShownItem.Bounds);
            }
        }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> m_links = new List<BarItemLink>();
        internal event Action<BarItemLink> Added;

        public BarItemLink Add(BarItem item)
        {
            return Insert(m_links.Count, item);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = Add(item);
            link.BeginGroup = beginGroup;
            return link;
        }

        public BarItemLink Insert(int index, BarItem item)
        {
            BarItemLink link = BarItemLink.For(item);
            m_links.Insert(index, link);
            Added?.Invoke(link);
            return link;
        }

        public void AddRange(BarItem[] items) { foreach (BarItem item in items) Add(item); }
        public void Remove(BarItemLink link) { m_links.Remove(link); }
        public void Clear() { m_links.Clear(); }
        public BarItemLink this[int index] => m_links[index];
        public int Count { get { return m_links.Count; } }
        public IEnumerator<BarItemLink> GetEnumerator() { return m_links.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A command: its caption, image, state and click event reach each ToolStrip item made for it.</summary>
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> m_shown = new List<ToolStripItem>();
        private string m_caption = string.Empty;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility = BarItemVisibility.Always;
        private Image m_glyph;
        private int m_width;

        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>The manager whose ItemClick the item's clicks also raise.</summary>
        public BarManager Manager { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public SuperToolTip SuperTip { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public string Hint { get; set; } = string.Empty;
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public event ItemClickEventHandler ItemClick;

        public string Caption { get { return m_caption; } set { m_caption = value ?? string.Empty; Apply(); } }
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; Apply(); } }
        public BarItemVisibility Visibility { get { return m_visibility; } set { m_visibility = value; Apply(); } }
        public Image Glyph { get { return m_glyph; } set { m_glyph = value; Apply(); } }
        public Image LargeGlyph { get; set; }
        public BarItemImageOptions ImageOptions => new BarItemImageOptions(this);
        public BarItemPaintStyle PaintStyle { get; set; }
        public int Width { get { return m_width; } set { m_width = value; Apply(); } }

        public void PerformClick() { OnClick(); }

        protected virtual void OnClick()
        {
            if (m_enabled)
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs(this));
                Manager?.RaiseItemClick(this);
            }
        }

        internal ToolStripItem CreateStripItem()
        {
            ToolStripItem item = CreateStripItemCore();
            item.Name = Name;
            item.Tag = this;
            m_shown.Add(item);
            Apply();
            return item;
        }

        internal IEnumerable<ToolStripItem> Shown { get { return m_shown; } }

        /// <summary>A menu item for this command (a context menu entry).</summary>
        internal ToolStripItem CreateMenuItem()
        {
            var item = new ToolStripMenuItem(m_caption, m_glyph) { Enabled = m_enabled, Name = Name };
            item.Click += (s, e) => OnClick();
            return item;
        }

        protected virtual ToolStripItem CreateStripItemCore()
        {
            var button = new ToolStripButton();
            button.Click += (s, e) => OnClick();
            return button;
        }

        protected virtual void Apply()
        {
            foreach (ToolStripItem item in m_shown)
            {
                item.Text = m_caption;
                item.Image = m_glyph;
                item.Enabled = m_enabled;
                item.Visible = m_visibility != BarItemVisibility.Never && m_visibility != BarItemVisibility.OnlyInCustomizing;
                if (m_width > 0)
                    item.AutoSize = false;
                if (m_width > 0)
                    item.Width = m_width;
                item.ToolTipText = Hint;
                if (ItemAppearance.Normal.Options.UseForeColor)
                    item.ForeColor = ItemAppearance.Normal.ForeColor;
                if (ItemAppearance.Normal.Options.UseFont)
                    item.Font = ItemAppearance.Normal.Font;
                ApplyTo(item);
            }
        }

        protected virtual void ApplyTo(ToolStripItem item) { }
    }

    /// <summary>The image of a bar item (its glyph).</summary>
    public class BarItemImageOptions
    {
        private readonly BarItem m_item;
        public BarItemImageOptions(BarItem item) { m_item = item; }
        public Image Image { get { return m_item.Glyph; } set { m_item.Glyph = value; } }
        /// <summary>The large image; the stand-in shows the glyph when the item has no image of its own.</summary>
        public Image LargeImage { get { return m_item.LargeGlyph; } set { m_item.LargeGlyph = value; if (m_item.Glyph == null) m_item.Glyph = value; } }
        public int ImageIndex { get { return m_item.ImageIndex; } set { m_item.ImageIndex = value; } }
    }

    /// <summary>Buttons shown together; the stand-in shows its links in a drop-down.</summary>
    public class BarButtonGroup : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public bool ButtonGroupsLayout { get; set; }
    }

    public class BarButtonItem : BarBaseButtonItem
    {
        /// <summary>Declared for the designers; a WinForms tool strip item raises no double click here.</summary>
        public event ItemClickEventHandler ItemDoubleClick { add { } remove { } }
        private bool m_down;

        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; }

        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        /// <summary>Whether the shortcut shows beside the caption; the stand-in's items show none.</summary>
        public DevExpress.Utils.DefaultBoolean ShowItemShortcut { get; set; }
        public PopupControl DropDownControl { get; set; }
        public Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public bool Down { get { return m_down; } set { bool changed = m_down != value; m_down = value; Apply(); if (changed) DownChanged?.Invoke(this, new ItemClickEventArgs(this)); } }
        public event ItemClickEventHandler DownChanged;

        protected override void OnClick()
        {
            if (Enabled && (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown))
                Down = !Down;
            base.OnClick();
        }

        protected override ToolStripItem CreateStripItemCore()
        {
            if (ButtonStyle != BarButtonStyle.DropDown || DropDownControl == null)
                return base.CreateStripItemCore();
            var split = new ToolStripSplitButton();
            split.ButtonClick += (s, e) => OnClick();
            split.DropDownOpening += (s, e) =>
            {
                split.DropDownItems.Clear();
                var content = DropDownControl.ContentControl;
                if (content != null)
                {
                    content.Visible = true;
                    split.DropDownItems.Add(new ToolStripControlHost(content) { AutoSize = true });
                    DropDownControl.OpenDropDown = split.DropDown;
                    return;
                }
                foreach (BarItemLink link in DropDownControl.ItemLinks)
                    split.DropDownItems.Add(link.Item.CreateStripItem());
            };
            split.DropDownClosed += (s, e) => DropDownControl?.OnClosed();
            split.DropDownItems.Add(new ToolStripMenuItem());
            return split;
        }

        protected override void ApplyTo(ToolStripItem item)
        {
            var button = item as ToolStripButton;
            if (button != null)
                button.Checked = m_down;
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public BarStaticItemSize AutoSize { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
        public StringAlignment TextAlignment { get; set; }
        protected override ToolStripItem CreateStripItemCore() { return new ToolStripStatusLabel(); }
        /// <summary>Repaints the shown labels now.</summary>
        public void Refresh() { foreach (ToolStripItem item in Shown) item.Invalidate(); }
        /// <summary>One link per shown label, with its place on the screen.</summary>
        public List<BarStaticItemLink> Links => Shown.Select(item => new BarStaticItemLink(this) { ShownItem = item }).ToList();
    }

    /// <summary>An editor in a bar: a caption label and a TextEdit built from the repository item, whose events it raises.</summary>
    public class BarEditItem : BarItem
    {
        private object m_editValue;
        private readonly List<TextEdit> m_editors = new List<TextEdit>();

        public RepositoryItem Edit { get; set; }
        public HorzAlignment CaptionAlignment { get; set; }
        public int EditWidth { get; set; } = 50;
        public int EditHeight { get; set; }
        /// <summary>Repaints the shown editors now.</summary>
        public void Refresh() { foreach (TextEdit editor in m_editors) editor.Refresh(); }
        public event EventHandler EditValueChanged;
        public Font Font { get; set; } = Control.DefaultFont;

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                bool changed = !Equals(m_editValue, value);
                m_editValue = value;
                foreach (TextEdit editor in m_editors)
                    editor.EditValue = value;
                if (changed)
                    EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override ToolStripItem CreateStripItemCore()
        {
            var editor = new TextEdit { Width = EditWidth, Text = m_editValue?.ToString() ?? string.Empty };
            m_editors.Add(editor);
            var edit = Edit as RepositoryItemTextEdit;
            if (edit != null)
                edit.Attach(editor);
            editor.TextChanged += (s, e) => { m_editValue = editor.Text; EditValueChanged?.Invoke(this, EventArgs.Empty); };
            return new EditHost(editor);
        }

        protected override void ApplyTo(ToolStripItem item)
        {
            var host = item as EditHost;
            if (host != null)
                host.Caption.Text = Caption;
        }

        private class EditHost : ToolStripControlHost
        {
            public EditHost(TextEdit editor) : base(new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty })
            {
                Caption = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
                var panel = (FlowLayoutPanel)Control;
                panel.Controls.Add(editor);
                panel.Controls.Add(Caption);
            }

            public Label Caption { get; }

            public override string Text
            {
                get { return Caption?.Text; }
                set { if (Caption != null) Caption.Text = value; }
            }
        }
    }

    public class PopupControl : Component
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        /// <summary>A control shown whole as the drop-down (a popup container), or null for a list of links.</summary>
        internal virtual Control ContentControl => null;

        internal ToolStripDropDown OpenDropDown { get; set; }

        internal virtual void OnClosed() { }

        /// <summary>Closes the drop-down this popup is shown in.</summary>
        public void HidePopup()
        {
            OpenDropDown?.Close();
        }
    }

    /// <summary>A context menu: its links become the items of a ContextMenuStrip shown at a point.</summary>
    public class PopupMenu : PopupControl, ISupportInitialize, DevExpress.Utils.IDXDropDownControl
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }
        public PopupMenu(BarManager manager) { Manager = manager; }
        public string Name { get; set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public Ribbon.RibbonControl Ribbon { get; set; }
        public BarManager Manager { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public event CancelEventHandler BeforePopup;
        public event EventHandler CloseUp;
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        public void ShowPopup(Point position)
        {
            var cancel = new CancelEventArgs();
            BeforePopup?.Invoke(this, cancel);
            if (cancel.Cancel)
                return;
            var menu = new ContextMenuStrip();
            foreach (LinkPersistInfo info in LinksPersistInfo)
                ItemLinks.Add(info.Item, info.BeginGroup);
            LinksPersistInfo.Clear();
            foreach (BarItemLink link in ItemLinks)
            {
                if (!link.Visible || link.Item.Visibility == BarItemVisibility.Never)
                    continue;
                if (link.BeginGroup && menu.Items.Count > 0)
                    menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(link.Item.CreateMenuItem());
            }
            menu.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            menu.Show(position);
        }

        public void ShowPopup(BarManager manager, Point position) { Manager = manager; ShowPopup(position); }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        /// <summary>Puts the item before the given link (at the end when the link is not in the menu).</summary>
        public BarItemLink InsertItem(BarItemLink before, BarItem item)
        {
            int index = 0;
            foreach (BarItemLink link in ItemLinks)
            {
                if (link == before)
                    return ItemLinks.Insert(index, item);
                index++;
            }
            return ItemLinks.Add(item);
        }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void HidePopup() { }
    }

    public class DefaultBarAndDockingController : Component
    {
        public DefaultBarAndDockingController() { }
        public DefaultBarAndDockingController(IContainer container) { container?.Add(this); }
        public BarAndDockingController Controller { get; } = new BarAndDockingController();
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingControllerRibbonProperties PropertiesRibbon { get; } = new BarAndDockingControllerRibbonProperties();
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
        public DockingProperties PropertiesDocking { get; } = new DockingProperties();
        public void BeginInit() { }
        public void EndInit() { }

        public class BarManagerProperties { public bool ScaleIcons { get; set; } public bool AllowLinkLighting { get; set; } = true; public Size DefaultGlyphSize { get; set; } = new Size(16, 16); public Size DefaultLargeGlyphSize { get; set; } = new Size(32, 32); }
        public class DockingProperties { public Docking2010.Views.DockingViewStyle ViewStyle { get; set; } }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public enum DockingViewStyle { Default, Classic, Light }
}
