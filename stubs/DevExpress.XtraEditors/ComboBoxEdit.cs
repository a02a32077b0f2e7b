// Stand-in for the DevExpress combo box editors: a WinForms ComboBox whose drop-down list is mirrored by a list box that reports item clicks.
using System;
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

        public new int Add(object item) { base.Add(item); return Count - 1; }
        /// <summary>The image item that holds the value, else the item equal to it.</summary>
        /// <summary>One image item per value of the enum, in declaration order, described by its name.</summary>
        public void AddEnum(Type enumType) { foreach (object value in Enum.GetValues(enumType)) Add(new ImageComboBoxItem(Enum.GetName(enumType, value), value, Count)); }
        public int Add(string description, object value, int imageIndex) { return Add(new ImageComboBoxItem(description, value, imageIndex)); }
        public object GetItem(object value) { return this.FirstOrDefault(i => Equals((i as ImageComboBoxItem)?.Value, value)) ?? this.FirstOrDefault(i => Equals(i, value)); }
        public void AddRange(object[] items) { foreach (object item in items) Add(item); }
        public void AddRange(System.Collections.ICollection items) { foreach (object item in items) Add(item); }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); m_owner.Items.Insert(index, item); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_owner.Items.RemoveAt(index); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); m_owner.Items[index] = item; }
        protected override void ClearItems() { base.ClearItems(); m_owner.Items.Clear(); }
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
        public TextEditStyles TextEditStyle { get { return m_textEditStyle; } set { m_textEditStyle = value; Changed?.Invoke(); } }
        public int DropDownRows { get { return m_owner.MaxDropDownItems; } set { m_owner.MaxDropDownItems = Math.Max(1, value); } }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        internal RepositoryItemImageComboBox(ComboBox owner) : base(owner) { }
        public RepositoryItemImageComboBox() : this(new ComboBox()) { }

        public HorzAlignment GlyphAlignment { get; set; }

        public ImageCollection SmallImages { get; set; }

        /// <summary>Kept as set.</summary>
        public bool Sorted { get; set; }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>How a text editor is drawn in a cell: the image shown before its text.</summary>
    public class TextEditViewInfo
    {
        public System.Drawing.Image ContextImage { get; set; }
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
        public Control PopupWindow => m_popupWindow;
        public event EventHandler Popup;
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
            ImageCollection images = Properties.SmallImages;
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
