// Stand-in for the DevExpress XtraEditors controls: each one is the WinForms control that does the same work.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Something that hands one look to several editors (a layout control does).</summary>
    public interface IStyleController { }

    public class SimpleButton : Button
    {
        public SimpleButton() { Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; }
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public new Image Image { get { return base.Image; } set { base.Image = value; ImageOptions.Image = value; } }
        public ImageLocation ImageLocation { get; set; }
        public int ImageToTextIndent { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public IStyleController StyleController { get; set; }
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
        public bool AutoWidthInLayoutControl { get; set; }
        public bool AllowHtmlDraw { get; set; }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode m_autoSizeMode = LabelAutoSizeMode.Default;
        private string m_text = string.Empty;

        public LabelControl()
        {
            Appearance = new AppearanceObject(this);
            Appearance.Changed += (s, e) => { base.Image = Appearance.Image; if (Appearance.ImageAlign != 0) base.ImageAlign = Appearance.ImageAlign; ApplyTextOptions(); };
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public bool AllowHtmlString { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public int IndentBetweenImageAndText { get; set; }
        public bool LineVisible { get; set; }
        public IStyleController StyleController { get; set; }
        public bool ShowLineShadow { get; set; }
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; }

        /// <summary>Raised when the label is clicked and its text holds a &lt;href=link&gt;text&lt;/href&gt; part.</summary>
        public event HyperlinkClickEventHandler HyperlinkClick;

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Match link = Regex.Match(Text ?? string.Empty, "<href(?:=([^>]*))?>(.*?)</href>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!link.Success)
                return;
            string target = link.Groups[1].Success ? link.Groups[1].Value.Trim('"', '\'') : link.Groups[2].Value;
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = target, Text = link.Groups[2].Value, MouseArgs = e });
        }
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return m_autoSizeMode; }
            set
            {
                m_autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                if (value == LabelAutoSizeMode.Vertical)
                    MaximumSize = new Size(Width, 0);
            }
        }

        /// <summary>The text as set; what is shown drops the HTML-like tags when AllowHtmlString is on.</summary>
        public new string Text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? string.Empty;
                base.Text = AllowHtmlString || this is HyperlinkLabelControl ? StripTags(m_text) : m_text;
            }
        }

        internal static string StripTags(string text)
        {
            return Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty);
        }

        private void ApplyTextOptions()
        {
            if (Appearance.TextOptions.WordWrap == WordWrap.Wrap && AutoSize && Parent != null)
                MaximumSize = new Size(Math.Max(Parent.ClientSize.Width - Left, 50), 0);
        }
    }

    /// <summary>A label whose &lt;href=link&gt;text&lt;/href&gt; parts raise HyperlinkClick when the label is clicked.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl()
        {
            Cursor = Cursors.Hand;
            ForeColor = Color.RoyalBlue;
        }

    }

    public class TextEdit : TextBox, BaseEdit
    {
        public object MenuManager { get; set; }
        private RepositoryItemTextEdit m_properties;

        public TextEdit() : this(new RepositoryItemTextEdit()) { }

        protected TextEdit(RepositoryItemTextEdit properties)
        {
            m_properties = properties;
            m_properties.Changed = ApplyProperties;
        }

        public RepositoryItemTextEdit Properties { get { return m_properties; } }
        public string EditorTypeName { get { return GetType().Name; } }
        public AppearanceObject Appearance { get { return m_properties.Appearance; } }
        public IStyleController StyleController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        /// <summary>Whether the user has changed the text since it was last set by code.</summary>
        public bool IsModified { get { return Modified; } set { Modified = value; } }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        public virtual object EditValue
        {
            get { return Text; }
            set { Text = value?.ToString() ?? string.Empty; }
        }

        private string m_lastText = string.Empty;

        protected override void OnTextChanged(EventArgs e)
        {
            // The text box has already taken the text: the change is reported as it lands.
            EditValueChanging?.Invoke(this, new ChangingEventArgs(m_lastText, Text));
            m_lastText = Text;
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            m_properties.RaiseEditValueChanged(this);
        }

        protected virtual void ApplyProperties()
        {
            ReadOnly = m_properties.ReadOnly;
            MaxLength = m_properties.MaxLength > 0 ? m_properties.MaxLength : 32767;
            PasswordChar = m_properties.PasswordChar;
        }
    }

    /// <summary>A text box with its buttons docked at the right edge.</summary>
    public class ButtonEdit : TextEdit
    {
        public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }

        protected ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
            properties.Buttons.CollectionChanged += (s, e) => CreateButtons();
        }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }

        public void PerformClick(EditorButton button)
        {
            Properties.RaiseButtonClick(this, button);
        }

        private void CreateButtons()
        {
            foreach (Control c in Controls.OfType<Button>().ToArray())
                Controls.Remove(c);
            foreach (EditorButton editorButton in Properties.Buttons.Where(b => b.Visible))
            {
                EditorButton current = editorButton;
                var button = new Button
                {
                    Dock = current.IsLeft ? DockStyle.Left : DockStyle.Right,
                    Width = current.Width > 0 ? current.Width : 22,
                    Text = current.Caption ?? (current.Kind == ButtonPredefines.Ellipsis ? "..." : string.Empty),
                    Image = current.Image ?? current.ImageOptions.Image,
                    Enabled = current.Enabled,
                    Cursor = Cursors.Default,
                    TabStop = false
                };
                button.Click += (s, e) => PerformClick(current);
                Controls.Add(button);
            }
        }
    }

    public class CheckEdit : CheckBox, BaseEdit
    {
        public object MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        private bool m_settingGroup;

        public CheckEdit()
        {
            Properties.Changed = () => Text = Properties.Caption;
            Appearance = new AppearanceObject(this);
            AutoSize = true;
        }

        public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();
        public AppearanceObject Appearance { get; }
        public IStyleController StyleController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public string ToolTip { get; set; }
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return Checked; }
            set { Checked = value is bool && (bool)value; }
        }

        /// <summary>Radio-style check edits with one RadioGroupIndex in one parent clear each other.</summary>
        private object m_oldEditValue;

        /// <summary>The value before the latest change (the current value before any).</summary>
        public object OldEditValue => m_oldEditValue ?? Checked;

        protected override void OnCheckedChanged(EventArgs e)
        {
            m_oldEditValue = !Checked;
            if (Checked && !m_settingGroup && Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                foreach (CheckEdit other in Parent.Controls.OfType<CheckEdit>())
                {
                    if (other != this && other.Checked && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                    {
                        other.m_settingGroup = true;
                        other.Checked = false;
                        other.m_settingGroup = false;
                    }
                }
            }
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseCheckedChanged(this);
        }

        public event ChangingEventHandler EditValueChanging;

        protected override void OnClick(EventArgs e)
        {
            if (Properties.CheckStyle == CheckStyles.Radio && Checked)
                return;
            if (EditValueChanging != null)
            {
                var args = new ChangingEventArgs(Checked, !Checked);
                EditValueChanging(this, args);
                if (args.Cancel)
                    return;
            }
            base.OnClick(e);
        }
    }

    public class PictureEdit : PictureBox
    {
        public ToolTipController ToolTipController { get; set; }
        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();
        public IStyleController StyleController { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public object EditValue { get { return Image; } set { Image = value as Image; } }
        public SuperToolTip SuperTip { get; set; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();
        public IStyleController StyleController { get; set; }
        public bool ShowToolTips { get; set; }
        public bool ShowProgressInTaskBar { get; set; }

        public int Position
        {
            get { return Value; }
            set { Sync(); Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public object EditValue { get { return Position; } set { Position = Convert.ToInt32(value ?? 0); } }

        public new void PerformStep()
        {
            Sync();
            Position = Position + Properties.Step;
        }

        private void Sync()
        {
            Minimum = Properties.Minimum;
            Maximum = Properties.Maximum;
            Step = Properties.Step;
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A scroll bar of an editor; only its Enabled state is read.</summary>
    public class ScrollBarBase : System.Windows.Forms.Control
    {
        public int Maximum { get; set; }
    }
}
