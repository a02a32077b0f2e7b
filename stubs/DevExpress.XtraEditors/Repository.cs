// Stand-in for DevExpress.XtraEditors.Repository and .Controls: editor settings objects that hand their values to the WinForms control they belong to.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Glyph, Close, Delete, OK, Plus, Minus, Redo, Undo, Down, Up, Left, Right, Search, Clear, Combo, DropDown }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum CheckStyles { Standard, Radio, UserDefined, Style1, Style2, Style16 }
    public enum CameraMenuItemVisibility { Auto, Always, Never }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    public class EditorButton
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions)
        {
            Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; Image = imageOptions?.Image;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
        {
            Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; Image = image;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image)
        {
            ToolTip = toolTip; Tag = tag; SuperTip = superTip;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, string shortcutText, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image)
        {
            ToolTip = toolTip; Tag = tag; SuperTip = superTip;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : this(kind, caption, width, enabled, visible, isLeft, imageOptions)
        {
            ToolTip = toolTip; Tag = tag; SuperTip = superTip;
        }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public event EventHandler CollectionChanged;
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ContextImageAlignment { Near, Far, BeforeText, AfterText }

    public class ImageOptions
    {
        public Image Image { get; set; }
        public ImageLocation Location { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : System.ComponentModel.ISupportInitialize
    {
        internal Action Changed;
        private bool m_readOnly;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public bool ReadOnly { get { return m_readOnly; } set { m_readOnly = value; Changed?.Invoke(); } }
        public bool AllowFocused { get; set; } = true;
        public bool AutoHeight { get; set; } = true;
        public string NullText { get; set; }
        public object Tag { get; set; }
        public bool UseReadOnlyAppearance { get; set; } = true;
        public virtual string EditorTypeName => GetType().Name;
        public virtual string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue) { return editValue == null || editValue == DBNull.Value ? NullText : Convert.ToString(editValue); }
        public virtual string GetDisplayText(object editValue) { return GetDisplayText(null, editValue); }
        public string Name { get; set; }
        public event EventHandler EditValueChanged;
        public event DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler CustomDisplayText;
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { Changed?.Invoke(); }
        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Enter;
        public event EventHandler Click;

        /// <summary>Raises this item's editor events from an editor built for it in a bar (the editor is the sender).</summary>
        public void Attach(TextEdit editor)
        {
            editor.KeyDown += (s, e) => KeyDown?.Invoke(s, e);
            editor.KeyPress += (s, e) => KeyPress?.Invoke(s, e);
            editor.EditValueChanging += (s, e) => EditValueChanging?.Invoke(s, e);
            editor.Enter += (s, e) => Enter?.Invoke(s, e);
            editor.Click += (s, e) => Click?.Invoke(s, e);
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
        public bool StartLinkOnClickingEmptySpace { get; set; } = true;
        public bool SingleClick { get; set; }
        public string Caption { get; set; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int m_maxLength;
        private char m_passwordChar;
        public string NullValuePrompt { get; set; }
        public bool UseReadOnlyAppearance { get; set; } = true;
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public int MaxLength { get { return m_maxLength; } set { m_maxLength = value; Changed?.Invoke(); } }
        public char PasswordChar { get { return m_passwordChar; } set { m_passwordChar = value; Changed?.Invoke(); } }
        public bool UseSystemPasswordChar { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.Utils.FormatInfo EditFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; } = new DevExpress.XtraEditors.Mask.MaskProperties();
        public Image ContextImage { get; set; }
        public ContextImageAlignment ContextImageAlignment { get; set; }
        public System.Windows.Forms.ContextMenu ContextMenu { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public BorderStyles ButtonsStyle { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            var args = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(sender, args);
            ButtonClick?.Invoke(sender, args);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string m_caption = string.Empty;
        public string Caption { get { return m_caption; } set { m_caption = value; Changed?.Invoke(); } }
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public DevExpress.XtraEditors.Controls.CheckBoxOptions CheckBoxOptions { get { return m_checkBoxOptions ?? (m_checkBoxOptions = new DevExpress.XtraEditors.Controls.CheckBoxOptions(this)); } }
        private DevExpress.XtraEditors.Controls.CheckBoxOptions m_checkBoxOptions;
        public bool IsRadioButton { get { return CheckStyle == CheckStyles.Radio; } }
        public bool AutoWidth { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public VertAlignment GlyphVAlignment { get; set; }
        public bool FullFocusRect { get; set; }
        public bool AllowGrayed { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public event EventHandler CheckedChanged;
        internal void RaiseCheckedChanged(object sender) { CheckedChanged?.Invoke(sender, EventArgs.Empty); }

        public DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo CreateViewInfo() { return new DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo(this); }
        public DevExpress.XtraEditors.Drawing.CheckEditPainter CreatePainter() { return new DevExpress.XtraEditors.Drawing.CheckEditPainter(); }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public bool ShowMenu { get; set; } = true;
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public PictureSizeMode SizeMode { get; set; }
        public System.Drawing.ContentAlignment PictureAlignment { get; set; } = System.Drawing.ContentAlignment.MiddleCenter;
        public bool ShowZoomSubMenu { get; set; }
        public double ZoomAccelerationFactor { get; set; } = 1D;
        public System.Windows.Forms.ContextMenuStrip ContextMenuStrip { get; set; }
        public Image InitialImage { get; set; }
        public event MouseEventHandler MouseDown;
        internal void RaiseMouseDown(object sender, MouseEventArgs e) { MouseDown?.Invoke(sender, e); }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum CryptoServiceProvider { MD5, SHA1, MD5CryptoServiceProvider = MD5, SHA1CryptoServiceProvider = SHA1, Managed }

    /// <summary>How editors compare images: the hash they use.</summary>
    public static class ImagesComparer
    {
        public static CryptoServiceProvider CryptoServiceProvider { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an image drop-down editor.</summary>
    public class RepositoryItemImageEdit : RepositoryItemButtonEdit
    {
        public System.Drawing.ContentAlignment PictureAlignment { get; set; }
    }
}
