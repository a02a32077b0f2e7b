// Stand-in for DevExpress.XtraLayout: a Panel that places each item's control at the item's designed bounds (stretched to the panel's width), with a caption label where the item shows text.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum InsertType { Left, Right, Top, Bottom }
    public enum LayoutMode { Regular, Flow, Table }

    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get { return Left; } set { Left = Right = Top = Bottom = value; } }
        public static Padding Empty { get { return new Padding(0); } }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class OptionsView { public bool RightToLeftMirroringApplied { get; set; } public bool UseParentAutoScaleFactor { get; set; } public bool AlwaysScrollActiveControlIntoView { get; set; } public bool UseDefaultDragAndDropRendering { get; set; } = true; public bool EnableIndentsInGroupsWithoutBorders { get; set; } public Color ItemBorderColor { get; set; } }
    public class OptionsCustomizationForm { public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } }
    public class OptionsTableLayoutItem { public int ColumnIndex { get; set; } public int RowIndex { get; set; } public int ColumnSpan { get; set; } = 1; public int RowSpan { get; set; } = 1; }

    public class ColumnDefinition
    {
        public ColumnDefinition() { }
        public ColumnDefinition(double width, SizeType sizeType) { Width = width; SizeType = sizeType; }
        public ColumnDefinition(LayoutControlGroup owner, double width, SizeType sizeType) : this(width, sizeType) { }
        public double Width { get; set; }
        public SizeType SizeType { get; set; }
    }

    public class RowDefinition
    {
        public RowDefinition() { }
        public RowDefinition(double height, SizeType sizeType) { Height = height; SizeType = sizeType; }
        public RowDefinition(LayoutControlGroup owner, double height, SizeType sizeType) : this(height, sizeType) { }
        public double Height { get; set; }
        public SizeType SizeType { get; set; }
    }

    public class ColumnDefinitions : Collection<ColumnDefinition> { public void AddRange(ColumnDefinition[] items) { foreach (var i in items) Add(i); } }
    public class RowDefinitions : Collection<RowDefinition> { public void AddRange(RowDefinition[] items) { foreach (var i in items) Add(i); } }

    public class OptionsTableLayoutGroup
    {
        public ColumnDefinitions ColumnDefinitions { get; } = new ColumnDefinitions();
        public RowDefinitions RowDefinitions { get; } = new RowDefinitions();
    }

    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }

    /// <summary>The tooltip of a layout item: kept as set (the stand-in shows no item icons).</summary>
    public class BaseLayoutItemOptionsToolTip
    {
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public bool ImmediateToolTip { get; set; }
        public bool IconImmediateToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public ToolTipIconType IconToolTipIconType { get; set; }
    }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        /// <summary>Places the item beside another; the stand-in keeps items in the order added.</summary>
        public void Move(BaseLayoutItem baseItem, DevExpress.XtraLayout.Utils.InsertType insertType) { }
        private LayoutVisibility m_visibility;
        private string m_text = string.Empty;

        internal LayoutControlGroup ParentGroup;
        public bool ShowInCustomizationForm { get; set; } = true;

        public string Name { get; set; }
        public string Text { get { return m_text; } set { m_text = value ?? string.Empty; Owner?.PerformLayout(); } }
        public string CustomizationFormText { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Padding Padding { get; set; } = new Padding(2);
        public Padding Spacing { get; set; }
        public bool AllowHotTrack { get; set; }
        public Image Image { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public BaseLayoutItemOptionsPrint OptionsPrint { get; } = new BaseLayoutItemOptionsPrint();
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
        public bool Enabled { get; set; } = true;
        public BaseLayoutItemOptionsToolTip OptionsToolTip { get; } = new BaseLayoutItemOptionsToolTip();
        public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
        public int Height { get { return Size.Height; } set { Size = new Size(Size.Width, value); } }

        public LayoutVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; ApplyVisibility(); Owner?.PerformLayout(); }
        }

        public bool IsHidden { get { return m_visibility == LayoutVisibility.Never || (ParentGroup != null && ParentGroup.IsHidden); } }
        public bool Visible { get { return !IsHidden; } }

        internal virtual LayoutControl Owner { get { return ParentGroup?.Owner; } }

        internal virtual void ApplyVisibility() { }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The caption appearance used when the layout is printed; nothing is printed here.</summary>
    public class BaseLayoutItemOptionsPrint
    {
        public int TextToControlDistance { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
    }

    public class LayoutControlItem : BaseLayoutItem, IBindableComponent
    {
        public LayoutControlItem() { }
        /// <summary>Bindings of the item's own properties (e.g. ContentVisible), as a control's.</summary>
        public ControlBindingsCollection DataBindings => m_dataBindings ?? (m_dataBindings = new ControlBindingsCollection(this));
        private ControlBindingsCollection m_dataBindings;
        public BindingContext BindingContext { get; set; } = new BindingContext();
        /// <summary>Kept as set: the control keeps its own place in the item.</summary>
        public DevExpress.Utils.VertAlignment ContentVertAlignment { get; set; }
        /// <summary>An item added to the group.</summary>
        public LayoutControlItem(LayoutControlGroup parent) { parent?.Items.Add(this); }
        public int BestFitWeight { get; set; } = 100;
        private bool m_contentVisible = true;

        /// <summary>Whether the item's control is shown; a hidden item hides it regardless.</summary>
        public bool ContentVisible
        {
            get { return m_contentVisible; }
            set { m_contentVisible = value; ApplyVisibility(); }
        }

        public System.Drawing.ContentAlignment ImageAlignment { get; set; }
        /// <summary>The caption's image and its alignment (the same alignment as ImageAlignment).</summary>
        public LayoutItemImageOptions ImageOptions => m_imageOptions ?? (m_imageOptions = new LayoutItemImageOptions(this));
        private LayoutItemImageOptions m_imageOptions;
        private Control m_control;

        public Control Control
        {
            get { return m_control; }
            set { m_control = value; ApplyVisibility(); }
        }

        public ContentAlignment ControlAlignment { get; set; }
        public bool TrimClientAreaToControl { get; set; }
        public bool FillControlToClientArea { get; set; } = true;

        internal Label CaptionLabel;

        internal override void ApplyVisibility()
        {
            if (m_control != null)
                m_control.Visible = !IsHidden && m_contentVisible;
            if (CaptionLabel != null)
                CaptionLabel.Visible = !IsHidden;
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
        /// <summary>An empty space added to the group.</summary>
        public EmptySpaceItem(LayoutControlGroup parent) : this() { parent?.Items.Add(this); }
    }

    public class LayoutItemImageOptions
    {
        private readonly LayoutControlItem m_item;
        internal LayoutItemImageOptions(LayoutControlItem item) { m_item = item; }
        /// <summary>The caption's image; kept as set.</summary>
        public System.Drawing.Image Image { get; set; }
        public int ImageToTextDistance { get; set; }
        public System.Drawing.ContentAlignment Alignment { get { return m_item.ImageAlignment; } set { m_item.ImageAlignment = value; } }
    }

    public class SimpleLabelItem : BaseLayoutItem
    {
        internal Label CaptionLabel;
        /// <summary>Raised when the item is first laid out, and for the mouse on its label.</summary>
        public event EventHandler Shown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseDown;

        internal Label CreateCaptionLabel()
        {
            CaptionLabel = new Label { AutoSize = false };
            CaptionLabel.MouseUp += (s, e) => MouseUp?.Invoke(this, e);
            CaptionLabel.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
            CaptionLabel.HandleCreated += (s, e) => Shown?.Invoke(this, EventArgs.Empty);
            return CaptionLabel;
        }
        internal override void ApplyVisibility()
        {
            if (CaptionLabel != null)
                CaptionLabel.Visible = !IsHidden;
        }
    }

    public class LayoutItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutControlGroup m_group;
        internal LayoutItemCollection(LayoutControlGroup group) { m_group = group; }
        public void AddRange(BaseLayoutItem[] items) { foreach (var item in items) Add(item); }
        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            item.ParentGroup = m_group;
            base.InsertItem(index, item);
            item.ApplyVisibility();
        }
    }

    /// <summary>Items kept off the layout: they are not shown until the code makes them visible.</summary>
    public class HiddenItemCollection : Collection<BaseLayoutItem>
    {
        public void AddRange(BaseLayoutItem[] items) { foreach (var item in items) { item.Visibility = LayoutVisibility.Never; Add(item); } }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        internal LayoutControl RootOwner;
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();

        public LayoutControlGroup() { Items = new LayoutItemCollection(this); }

        public LayoutItemCollection Items { get; }
        public bool AllowCustomizeChildren { get; set; } = true;
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
        public bool ExpandButtonVisible { get; set; }
        public bool AllowDrawBackground { get; set; } = true;
        public bool Expanded { get; set; } = true;

        internal override LayoutControl Owner { get { return RootOwner ?? base.Owner; } }

        /// <summary>Adds an empty item (its control set later).</summary>
        public LayoutControlItem AddItem()
        {
            var item = new LayoutControlItem();
            Items.Add(item);
            return item;
        }

        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = new LayoutControlItem { Text = text, Control = control };
            Items.Add(item);
            return item;
        }

        /// <summary>Adds the control's item; the stand-in places items in the order added, whatever the neighbour and side.</summary>
        public LayoutControlItem AddItem(string text, Control control, BaseLayoutItem baseItem, InsertType insertType)
        {
            return AddItem(text, control);
        }

        internal override void ApplyVisibility()
        {
            foreach (BaseLayoutItem item in Items)
                item.ApplyVisibility();
        }
    }

    /// <summary>A group of tab pages: only the selected page's items are shown.</summary>
    public class TabbedControlGroup : LayoutControlGroup
    {
        private BaseLayoutItem m_selectedTabPage;

        public TabbedControlGroup() { TabPages = new LayoutItemCollection(this); }

        public LayoutItemCollection TabPages { get; }

        public BaseLayoutItem SelectedTabPage
        {
            get { return m_selectedTabPage ?? (TabPages.Count > 0 ? TabPages[0] : null); }
            set
            {
                m_selectedTabPage = value;
                foreach (BaseLayoutItem page in TabPages)
                    page.Visibility = page == SelectedTabPage ? LayoutVisibility.Always : LayoutVisibility.Never;
            }
        }

        public int SelectedTabPageIndex
        {
            get { return TabPages.IndexOf(SelectedTabPage); }
            set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; }
        }

        internal override void ApplyVisibility()
        {
            base.ApplyVisibility();
            foreach (BaseLayoutItem page in TabPages)
                page.ApplyVisibility();
        }
    }

    public interface ILayoutControl
    {
        BaseLayoutItem GetItemByControl(Control control);
    }

    /// <summary>The appearances of a layout control's parts.</summary>
    public class LayoutAppearanceCollection
    {
        public AppearanceObject Control { get; } = new AppearanceObject();
    }

    public class LayoutControl : Panel, ISupportInitialize, IStyleController, ILayoutControl
    {
        /// <summary>Kept only: the panel scales with its form.</summary>
        public AutoScaleMode AutoScaleMode { get; set; }
        public LayoutAppearanceCollection Appearance { get; } = new LayoutAppearanceCollection();

        /// <summary>The layout item that holds the control, or null.</summary>
        public LayoutControlItem GetItemByControl(Control control)
        {
            return m_root == null ? null : Find(m_root, control) as LayoutControlItem;
        }

        BaseLayoutItem ILayoutControl.GetItemByControl(Control control) => GetItemByControl(control);

        private static BaseLayoutItem Find(LayoutControlGroup group, Control control)
        {
            foreach (BaseLayoutItem item in group.Items)
            {
                if (item is LayoutControlItem controlItem && controlItem.Control == control)
                    return item;
                if (item is LayoutControlGroup subGroup && Find(subGroup, control) is BaseLayoutItem found)
                    return found;
            }
            return null;
        }

        private LayoutControlGroup m_root;

        public LayoutControlGroup Root
        {
            get { return m_root; }
            set
            {
                m_root = value;
                if (value != null)
                    value.RootOwner = this;
                PerformLayout();
            }
        }

        public bool AllowCustomization { get; set; }
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public LayoutControlGroup LayoutControlGroup { get { return Root; } }
        /// <summary>Items kept off the layout (their controls are shown only when an item is moved into a group).</summary>
        public HiddenItemCollection HiddenItems { get; } = new HiddenItemCollection();

        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(true); }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_root == null || m_root.Size.Width <= 0)
                return;
            double scale = ClientSize.Width > 0 ? (double)ClientSize.Width / m_root.Size.Width : 1.0;
            Place(m_root, Point.Empty, scale);
        }

        private void Place(LayoutControlGroup group, Point origin, double scale)
        {
            foreach (BaseLayoutItem item in group.Items)
            {
                var at = new Point(origin.X + item.Location.X, origin.Y + item.Location.Y);
                int left = (int)Math.Round(at.X * scale);
                int width = Math.Max(0, (int)Math.Round((at.X + item.Size.Width) * scale) - left);
                var bounds = new Rectangle(left + item.Padding.Left, at.Y + item.Padding.Top,
                    Math.Max(0, width - item.Padding.Left - item.Padding.Right), Math.Max(0, item.Size.Height - item.Padding.Top - item.Padding.Bottom));

                var subGroup = item as LayoutControlGroup;
                if (subGroup != null)
                {
                    Place(subGroup, at, scale);
                    if (subGroup is TabbedControlGroup tabbed && tabbed.SelectedTabPage is LayoutControlGroup page)
                        Place(page, at, scale);
                    continue;
                }

                var label = item as SimpleLabelItem;
                if (label != null)
                {
                    if (label.CaptionLabel == null)
                        Controls.Add(label.CreateCaptionLabel());
                    label.CaptionLabel.Text = LabelControl_Strip(label.Text);
                    label.CaptionLabel.Bounds = bounds;
                    label.CaptionLabel.Visible = !label.IsHidden;
                    continue;
                }

                var controlItem = item as LayoutControlItem;
                if (controlItem == null || controlItem.Control == null)
                    continue;
                if (controlItem.TextVisible && !string.IsNullOrEmpty(controlItem.Text))
                {
                    int textWidth = controlItem.TextSize.Width > 0 ? controlItem.TextSize.Width : TextRenderer.MeasureText(controlItem.Text, Font).Width;
                    if (controlItem.CaptionLabel == null)
                        Controls.Add(controlItem.CaptionLabel = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft });
                    controlItem.CaptionLabel.Text = LabelControl_Strip(controlItem.Text);
                    controlItem.CaptionLabel.Bounds = new Rectangle(bounds.Left, bounds.Top, textWidth, Math.Min(bounds.Height, controlItem.Control.Height));
                    controlItem.CaptionLabel.Visible = !controlItem.IsHidden;
                    bounds = new Rectangle(bounds.Left + textWidth + 5, bounds.Top, Math.Max(0, bounds.Width - textWidth - 5), bounds.Height);
                }
                if (controlItem.Control.Parent != this)
                    Controls.Add(controlItem.Control);
                controlItem.Control.Bounds = bounds;
                controlItem.Control.Visible = !controlItem.IsHidden;
            }
        }

        private static string LabelControl_Strip(string text)
        {
            return System.Text.RegularExpressions.Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty);
        }
    }
}
