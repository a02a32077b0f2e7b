// Stand-in for DevExpress.XtraEditors forms, user controls and the message box: plain WinForms Form/UserControl.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() { Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = UserLookAndFeel.Default;
        public bool AllowFormSkin { get; set; }
        public Color InactiveGlowColor { get; set; }
        public FormIconOptions IconOptions => new FormIconOptions(this);
        protected virtual DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter() { return new DevExpress.Skins.XtraForm.FormPainter(this, LookAndFeel); }
    }

    /// <summary>The form's icon, set through the form's own Icon.</summary>
    public class FormIconOptions
    {
        private readonly Form m_form;
        public FormIconOptions(Form form) { m_form = form; }
        public Icon Icon { get { return m_form.Icon; } set { m_form.Icon = value; } }
        public bool ShowIcon { get { return m_form.ShowIcon; } set { m_form.ShowIcon = value; } }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = UserLookAndFeel.Default;
    }

    /// <summary>A message box form: the text, an optional icon and one button per result; returns the button pressed.</summary>
    public static class XtraMessageBox
    {
        public static bool SmartTextWrap { get; set; }
        public static bool AllowHtmlText { get; set; }

        public static DialogResult[] MessageBoxButtonsToDialogResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new[] { DialogResult.OK };
            }
        }

        public static DialogResult Show(string text)
        {
            return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, MessageBoxButtonsToDialogResults(buttons), null, 0, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButton, MessageBoxIcon messageBeepSound)
        {
            using (var form = new MessageBoxForm(text, caption, buttons, icon, defaultButton))
            {
                form.ShowDialog(owner);
                return form.DialogResult;
            }
        }

        /// <summary>The form that the message box shows; public so that tests and owners can find its buttons.</summary>
        public class MessageBoxForm : XtraForm
        {
            public MessageBoxForm(string text, string caption, DialogResult[] buttons, Icon icon, int defaultButton)
            {
                Text = caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = MaximizeBox = ShowInTaskbar = false;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
                if (icon != null)
                    layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
                MessageLabel = new Label { Text = text, AutoSize = true, MaximumSize = new Size(SmartTextWrap ? 500 : 0, 0), Name = "lblMessage" };
                layout.Controls.Add(MessageLabel, 1, 0);
                var buttonPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
                foreach (DialogResult result in buttons.Reverse())
                {
                    var button = new Button { Text = result.ToString(), DialogResult = result, Name = "btn" + result };
                    buttonPanel.Controls.Add(button);
                }
                layout.Controls.Add(buttonPanel, 0, 1);
                layout.SetColumnSpan(buttonPanel, 2);
                Controls.Add(layout);
                Button[] created = buttonPanel.Controls.OfType<Button>().Reverse().ToArray();
                if (created.Length > 0)
                {
                    AcceptButton = created[Math.Min(Math.Max(defaultButton, 0), created.Length - 1)];
                    Button cancel = created.FirstOrDefault(b => b.DialogResult == DialogResult.Cancel || b.DialogResult == DialogResult.No) ?? created.Last();
                    CancelButton = cancel;
                }
                Buttons = created;
            }

            public Label MessageLabel { get; }
            public Button[] Buttons { get; }
        }
    }
}
