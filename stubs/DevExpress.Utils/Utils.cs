// Stand-in for DevExpress.Utils (appearance, enums, tooltips, hyperlink events): plain WinForms underneath.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum Locations { Default, Top, Bottom, Left, Right }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
        public bool UseImageAlign { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
    }

    /// <summary>Look of a control; changes are handed to the owning control when there is one.</summary>
    public class AppearanceObject
    {
        private readonly Control m_owner;
        private Color m_backColor, m_foreColor, m_borderColor;
        private Font m_font;
        private int m_fontSizeDelta;
        private FontStyle m_fontStyleDelta;

        public AppearanceObject() { }
        public AppearanceObject(Control owner) { m_owner = owner; }

        /// <summary>Back to no colours, font or image of its own.</summary>
        public void Reset()
        {
            m_backColor = m_foreColor = m_borderColor = Color.Empty;
            m_font = null;
            Image = null;
            OnChanged();
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Brush GetBackBrush(DevExpress.Utils.Drawing.GraphicsCache cache) { return new SolidBrush(BackColor.IsEmpty ? SystemColors.Window : BackColor); }
        public Brush GetForeBrush(DevExpress.Utils.Drawing.GraphicsCache cache) { return new SolidBrush(ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor); }
        public Font GetFont() { return Font ?? Control.DefaultFont; }
        /// <summary>The string format text of this appearance is drawn with (word wrap, no trimming).</summary>
        public StringFormat GetStringFormat() { return new StringFormat(StringFormat.GenericDefault); }
        public TextOptions TextOptions { get; } = new TextOptions();
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public event EventHandler Changed;

        public Color BackColor { get { return m_backColor; } set { m_backColor = value; if (m_owner != null && !value.IsEmpty && (value.A == 255 || m_owner is Label)) m_owner.BackColor = value; OnChanged(); } }
        public Color ForeColor { get { return m_foreColor; } set { m_foreColor = value; if (m_owner != null && !value.IsEmpty) m_owner.ForeColor = value; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get { return m_borderColor; } set { m_borderColor = value; OnChanged(); } }
        public Font Font { get { return m_font ?? m_owner?.Font ?? Control.DefaultFont; } set { m_font = value; if (m_owner != null && value != null) m_owner.Font = value; OnChanged(); } }
        public int FontSizeDelta { get { return m_fontSizeDelta; } set { m_fontSizeDelta = value; ApplyFont(); } }
        public FontStyle FontStyleDelta { get { return m_fontStyleDelta; } set { m_fontStyleDelta = value; ApplyFont(); } }

        private void ApplyFont()
        {
            if (m_owner != null)
            {
                Font baseFont = m_font ?? m_owner.Font;
                m_owner.Font = new Font(baseFont.FontFamily, Math.Max(1f, baseFont.Size + m_fontSizeDelta), baseFont.Style | m_fontStyleDelta);
            }
            OnChanged();
        }

        private void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public abstract class BaseToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public Font Font { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int LeftIndent { get; set; }
    }

    public class ToolTipItem : BaseToolTipItem { }
    public class ToolTipTitleItem : BaseToolTipItem { }

    /// <summary>A tooltip made of items; shown as their joined text.</summary>
    public partial class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public override string ToString()
        {
            return string.Join(Environment.NewLine, System.Linq.Enumerable.Select(Items, i => i.Text));
        }
    }

    public partial class ToolTipItemCollection : System.Collections.ObjectModel.Collection<BaseToolTipItem>
    {
        public ToolTipItem Add(string text)
        {
            var item = new ToolTipItem { Text = text };
            Add(item);
            return item;
        }
    }

    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipIconSize { Small, Large }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }

    /// <summary>Tooltip component over the WinForms ToolTip.</summary>
    public partial class ToolTipController : Component
    {
        private readonly ToolTip m_toolTip = new ToolTip();
        // the window of a hint shown at a control's edge (ShowHint with a location); callers read it by this name
        private Win.ToolTipControllerBaseWindow toolWindow;

        public ToolTipIconSize IconSize { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int ImageIndex { get; set; } = -1;
        public object ImageList { get; set; }
        public bool KeepWhileHovered { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }

        /// <summary>Shows the text in a small window beside the control, on the side the location names.</summary>
        public void ShowHint(string text, Control control, ToolTipLocation location)
        {
            if (control == null || string.IsNullOrEmpty(text))
                return;
            if (toolWindow == null || toolWindow.IsDisposed)
                toolWindow = new Win.ToolTipControllerBaseWindow();
            toolWindow.SetText(text);
            Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);
            Point at;
            switch (location)
            {
                case ToolTipLocation.TopLeft: case ToolTipLocation.TopCenter: case ToolTipLocation.TopRight:
                    at = new Point(bounds.Left, bounds.Top - toolWindow.Height); break;
                case ToolTipLocation.LeftTop: case ToolTipLocation.LeftCenter: case ToolTipLocation.LeftBottom:
                    at = new Point(bounds.Left - toolWindow.Width, bounds.Top); break;
                case ToolTipLocation.RightTop: case ToolTipLocation.RightCenter: case ToolTipLocation.RightBottom:
                    at = new Point(bounds.Right, bounds.Bottom - toolWindow.Height / 2); break;
                default:
                    at = new Point(bounds.Left, bounds.Bottom); break;
            }
            toolWindow.Location = at;
            toolWindow.Show();
        }

        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }

        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public int InitialDelay { get { return m_toolTip.InitialDelay; } set { m_toolTip.InitialDelay = value; } }
        public int AutoPopDelay { get { return m_toolTip.AutoPopDelay; } set { m_toolTip.AutoPopDelay = value; } }

        public void SetSuperTip(Control control, SuperToolTip superTip)
        {
            m_toolTip.SetToolTip(control, superTip?.ToString());
        }

        public void SetTitle(Control control, string title)
        {
            m_toolTip.ToolTipTitle = title;
        }

        public void SetToolTip(Control control, string text)
        {
            m_toolTip.SetToolTip(control, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_toolTip.Dispose();
                toolWindow?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal, Hot, Pressed, Disabled, Selected }
    public enum ImageLayoutMode { Default, Stretch, ZoomInside, ZoomOutside, Squeeze, MiddleCenter }

    public class ObjectInfoArgs
    {
        public System.Drawing.Rectangle Bounds { get; set; }
    }
}
