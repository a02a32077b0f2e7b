// Stand-in for the DevExpress combo box editors: a WinForms ComboBox whose drop-down list is mirrored by a list box that reports item clicks.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Controls
{
    public enum ResizeMode { Default, FrameResize, LiveResize }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    /// <summary>A drop-down entry's value.</summary>
    public class ComboBoxItem
    {
        public object Value { get; set; }
    }

    /// <summary>A drop-down entry: the description is shown, the value is kept, the image is drawn by index.</summary>
    public class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description) { Description = description; Value = description; }
        public ImageComboBoxItem(string description, int imageIndex) { Description = description; Value = description; ImageIndex = imageIndex; }
        public string Description { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() { return Description ?? Value?.ToString() ?? string.Empty; }
    }

    /// <summary>The items of a combo editor; every change is handed to the ComboBox that shows them.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        private readonly ComboBox m_owner;

        internal ComboBoxItemCollection(ComboBox owner) { m_owner = owner; }
        /// <summary>A list of items shown by no editor of its own (a filter drop-down's values).</summary>
        public ComboBoxItemCollection() { }
        /// <summary>Raised when an item is added or removed, or the list cleared.</summary>
        public event System.ComponentModel.CollectionChangeEventHandler CollectionChanged;

        public new int Add(object item) { base.Add(item); return Count - 1; }
        /// <summary>Holds the owner combo's redraw until EndUpdate.</summary>
        public void BeginUpdate() { m_owner?.BeginUpdate(); }
        public void EndUpdate() { m_owner?.EndUpdate(); }
        /// <summary>The image item that holds the value, else the item equal to it.</summary>
        /// <summary>One image item per value of the enum, in declaration order, described by its name.</summary>
        public void AddEnum(Type enumType) { foreach (object value in Enum.GetValues(enumType)) Add(new ImageComboBoxItem(Enum.GetName(enumType, value), value, Count)); }
        public int Add(string description, object value, int imageIndex) { return Add(new ImageComboBoxItem(description, value, imageIndex)); }
        public object GetItem(object value) { return this.FirstOrDefault(i => Equals((i as ImageComboBoxItem)?.Value, value)) ?? this.FirstOrDefault(i => Equals(i, value)); }
        public void AddRange(object[] items) { foreach (object item in items) Add(item); }
        public void AddRange(System.Collections.ICollection items) { foreach (object item in items) Add(item); }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); m_owner?.Items.Insert(index, item); CollectionChanged?.Invoke(this, new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Add, item)); }
        protected override void RemoveItem(int index) { object item = this[index]; base.RemoveItem(index); m_owner?.Items.RemoveAt(index); CollectionChanged?.Invoke(this, new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Remove, item)); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); if (m_owner != null) m_owner.Items[index] = item; }
        protected override void ClearItems() { base.ClearItems(); m_owner?.Items.Clear(); CollectionChanged?.Invoke(this, new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Refresh, null)); }
    }
}

namespace DevExpress.XtraEditors
{
    public class CustomItemDisplayTextEventArgs : EventArgs
    {
        public CustomItemDisplayTextEventArgs(object item, string displayText) { Item = item; DisplayText = displayText; }
        public object Item { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomItemDisplayTextEventHandler(object sender, CustomItemDisplayTextEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public DevExpress.Utils.DefaultBoolean AllowNullInput { get; set; }
        public bool CaseSensitiveSearch { get; set; }
        /// <summary>When the edit value's change is announced (kept; the stand-in announces each change at once).</summary>
        public DevExpress.XtraEditors.Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public bool AutoComplete { get; set; } = true;
        private TextEditStyles m_textEditStyle;

        private ComboBox m_owner;

        internal RepositoryItemComboBox(ComboBox owner) { Bind(owner); }
        /// <summary>Moves a registered item made on its own onto the editor that shows it.</summary>
        internal void Bind(ComboBox owner)
        {
            m_owner = owner;
            Items = new ComboBoxItemCollection(owner);
            // each item is shown through the handlers that may change its text
            owner.FormattingEnabled = true;
            owner.Format += (s, e) =>
            {
                if (CustomItemDisplayText == null)
                    return;
                var args = new CustomItemDisplayTextEventArgs(e.ListItem, e.Value?.ToString());
                CustomItemDisplayText(owner, args);
                e.Value = args.DisplayText;
            };
        }

        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;
        public Size PopupFormMinSize { get; set; }
        public DevExpress.XtraEditors.Controls.ResizeMode PopupResizeMode { get; set; }
        /// <summary>An item for the cells of a grid or tree: it keeps its items in a combo box of its own.</summary>
        public RepositoryItemComboBox() : this(new ComboBox()) { }

        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();

        public ComboBoxItemCollection Items { get; private set; }
        public bool Sorted { get { return m_owner.Sorted; } set { m_owner.Sorted = value; } }
        public TextEditStyles TextEditStyle { get { return m_textEditStyle; } set { m_textEditStyle = value; Changed?.Invoke(); } }
        public int DropDownRows { get { return m_owner.MaxDropDownItems; } set { m_owner.MaxDropDownItems = Math.Max(1, value); } }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        internal RepositoryItemImageComboBox(ComboBox owner) : base(owner) { }
        public RepositoryItemImageComboBox() : this(new ComboBox()) { }

        public HorzAlignment GlyphAlignment { get; set; }

        /// <summary>The images of the items: an ImageCollection (other image lists draw no glyph).</summary>
        public object SmallImages { get; set; }

        /// <summary>The items read as image items (the editor's item list underneath).</summary>
        public new ImageComboBoxItemCollection Items => new ImageComboBoxItemCollection(base.Items);
    }

    /// <summary>The items of an image combo editor, each read as an image item; changes go to the editor's item list.</summary>
    public class ImageComboBoxItemCollection : System.Collections.Generic.IEnumerable<ImageComboBoxItem>
    {
        private readonly ComboBoxItemCollection m_items;

        internal ImageComboBoxItemCollection(ComboBoxItemCollection items) { m_items = items; }

        public int Count => m_items.Count;
        public ImageComboBoxItem this[int index] { get { return m_items[index] as ImageComboBoxItem; } set { m_items[index] = value; } }
        public int Add(object item) { return m_items.Add(item); }
        public int Add(string description, object value, int imageIndex) { return m_items.Add(description, value, imageIndex); }
        public void AddEnum(Type enumType) { m_items.AddEnum(enumType); }
        public object GetItem(object value) { return m_items.GetItem(value); }
        public void AddRange(object[] items) { m_items.AddRange(items); }
        public void AddRange(System.Collections.ICollection items) { m_items.AddRange(items); }
        public void Insert(int index, object item) { m_items.Insert(index, item); }
        public bool Remove(object item) { return m_items.Remove(item); }
        public void RemoveAt(int index) { m_items.RemoveAt(index); }
        public bool Contains(object item) { return m_items.Contains(item); }
        public int IndexOf(object item) { return m_items.IndexOf(item); }
        public void Clear() { m_items.Clear(); }
        public System.Collections.Generic.IEnumerator<ImageComboBoxItem> GetEnumerator() { return m_items.Select(i => i as ImageComboBoxItem).GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>How a text editor is drawn in a cell: the image shown before its text.</summary>
    public class TextEditViewInfo
    {
        public System.Drawing.Image ContextImage { get; set; }
        /// <summary>Lays the text out around the image (the stand-in's cells lay themselves out).</summary>
        public void CalcViewInfo(System.Drawing.Graphics g) { }
    }

    /// <summary>Maps a point of a list box to the item shown there.</summary>
    public class BaseListBoxViewInfo
    {
        private readonly ListBox m_listBox;

        internal BaseListBoxViewInfo(ListBox listBox) { m_listBox = listBox; }

        public class ItemInfo
        {
            internal ItemInfo(int index, object item) { Index = index; Item = item; }
            public int Index { get; }
            public object Item { get; }
        }

        public ItemInfo GetItemInfoByPoint(Point pt)
        {
            int index = m_listBox.TopIndex + pt.Y / Math.Max(1, m_listBox.ItemHeight);
            return index >= 0 && index < m_listBox.Items.Count ? new ItemInfo(index, m_listBox.Items[index]) : null;
        }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The list of a drop-down; the combo editor raises its MouseClick on the item the user picks.</summary>
    public class PopupListBox : ListBox
    {
        public object GetViewInfo() { return new BaseListBoxViewInfo(this); }

        internal void ClickItem(int index)
        {
            OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 1, index * Math.Max(1, ItemHeight) + 1, 0));
        }
    }

    public class PopupListBoxForm : Control
    {
        public PopupListBoxForm() { ListBox = new PopupListBox(); }
        public PopupListBox ListBox { get; }
    }
}

namespace DevExpress.XtraEditors
{
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(object item, int index, AppearanceObject appearance) { Item = item; Index = index; Appearance = appearance; }
        public ListBoxDrawItemEventArgs(object item, int index, AppearanceObject appearance, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds) : this(item, index, appearance) { Graphics = graphics; Bounds = bounds; }
        public System.Drawing.Graphics Graphics { get; }
        public System.Drawing.Rectangle Bounds { get; }
        /// <summary>Set by a handler that drew the item itself.</summary>
        public bool Handled { get; set; }
        public object Item { get; }
        public int Index { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    public class ComboBoxEdit : ComboBox, IPopupControl, BaseEdit
    {
        private readonly PopupListBoxForm m_popupWindow = new PopupListBoxForm();
        private bool m_droppingDown;

        public ComboBoxEdit() { Properties = CreateProperties(); Properties.Changed = ApplyProperties; }
        /// <summary>The value of the chosen item (an image item's value), else the typed text when it matches none.</summary>
        public object EditValue
        {
            get { return SelectedItem is ImageComboBoxItem item ? item.Value : (object)SelectedItem ?? (DropDownStyle == ComboBoxStyle.DropDownList ? null : Text); }
            set
            {
                object match = value == null ? null : Properties.Items.GetItem(value);
                if (match != null)
                    SelectedItem = match;
                else if (DropDownStyle != ComboBoxStyle.DropDownList)
                    Text = Convert.ToString(value);
                else
                    SelectedIndex = -1;
            }
        }

        protected virtual RepositoryItemComboBox CreateProperties() { return new RepositoryItemComboBox(this); }

        public RepositoryItemComboBox Properties { get; }
        public IStyleController StyleController { get; set; }
        public object MenuManager { get; set; }
        /// <summary>Raised when the list closes.</summary>
        public event ClosedEventHandler Closed;

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            Closed?.Invoke(this, new ClosedEventArgs());
        }
        public Control PopupWindow => m_popupWindow;
        public event EventHandler Popup;
        /// <summary>Raised before the list opens.</summary>
        public event EventHandler BeforePopup;
        /// <summary>Raised before the selected item changes; a cancelled change puts the previous item back.</summary>
        public event ChangingEventHandler EditValueChanging;
        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }

        public void ShowPopup()
        {
            if (!m_droppingDown)
                DroppedDown = true;
        }

        public void ClosePopup()
        {
            DroppedDown = false;
        }

        /// <summary>Opening the list is a press of the combo button, then the popup shows the items.</summary>
        protected override void OnDropDown(EventArgs e)
        {
            m_droppingDown = true;
            try
            {
                BeforePopup?.Invoke(this, EventArgs.Empty);
                base.OnDropDown(e);
                EditorButton button = Properties.Buttons.FirstOrDefault(b => b.Kind == ButtonPredefines.Combo);
                if (button != null)
                    Properties.RaiseButtonClick(this, button);
                m_popupWindow.ListBox.Items.Clear();
                m_popupWindow.ListBox.Items.AddRange(Items.Cast<object>().ToArray());
                Popup?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                m_droppingDown = false;
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (CloseUp != null)
            {
                var args = new CloseUpEventArgs(SelectedItem);
                CloseUp(this, args);
                if (!args.AcceptValue)
                {
                    SelectedIndex = m_lastIndex;
                    return;
                }
            }
            base.OnSelectionChangeCommitted(e);
            if (SelectedIndex >= 0 && SelectedIndex < m_popupWindow.ListBox.Items.Count)
                m_popupWindow.ListBox.ClickItem(SelectedIndex);
        }

        private int m_lastIndex = -1;
        private bool m_reverting;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (m_reverting)
                return;
            if (EditValueChanging != null)
            {
                object oldValue = m_lastIndex >= 0 && m_lastIndex < Items.Count ? Items[m_lastIndex] : null;
                var args = new ChangingEventArgs(oldValue, SelectedItem);
                EditValueChanging(this, args);
                if (args.Cancel)
                {
                    m_reverting = true;
                    SelectedIndex = m_lastIndex;
                    m_reverting = false;
                    return;
                }
            }
            m_lastIndex = SelectedIndex;
            base.OnSelectedIndexChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler EditValueChanged;
        /// <summary>Raised when the user picks an item in the list; a refused value puts the previous item back.</summary>
        public event CloseUpEventHandler CloseUp;

        private void ApplyProperties()
        {
            DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }
    }

    /// <summary>A combo editor that draws each item's image and lets the owner change the font an item is drawn with.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() { DrawMode = DrawMode.OwnerDrawFixed; }

        protected override RepositoryItemComboBox CreateProperties()
        {
            DevExpress.XtraEditors.Registrator.EditorClassInfo info = DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.FirstOrDefault(e => e.Name == EditorTypeName);
            if (info == null || info.PropertiesType == null)
                return new RepositoryItemImageComboBox(this);
            var item = (RepositoryItemComboBox)Activator.CreateInstance(info.PropertiesType);
            item.Bind(this);
            return item;
        }

        public virtual string EditorTypeName => "ImageComboBoxEdit";

        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        public new event ListBoxDrawItemEventHandler DrawItem;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            object item = Items[e.Index];
            var appearance = new AppearanceObject { Font = e.Font, ForeColor = e.ForeColor };
            DrawItem?.Invoke(this, new ListBoxDrawItemEventArgs(item, e.Index, appearance));
            int x = e.Bounds.X;
            var imageItem = item as ImageComboBoxItem;
            ImageCollection images = Properties.SmallImages as ImageCollection;
            if (imageItem != null && images != null && imageItem.ImageIndex >= 0 && imageItem.ImageIndex < images.Images.Count)
            {
                e.Graphics.DrawImage(images.Images[imageItem.ImageIndex], x, e.Bounds.Y, Math.Min(images.ImageSize.Width, e.Bounds.Height), Math.Min(images.ImageSize.Height, e.Bounds.Height));
                x += images.ImageSize.Width + 2;
            }
            TextRenderer.DrawText(e.Graphics, GetItemText(item), appearance.Font, new Point(x, e.Bounds.Y), appearance.ForeColor);
            e.DrawFocusRectangle();
        }
    }
}
