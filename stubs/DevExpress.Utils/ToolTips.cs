// Stand-in for DevExpress.Utils tooltip hints (not served by NuGet): a hint shown at the pointer, and the object-info request a controller makes for a hovered control
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public partial class SuperToolTip
    {
        public bool FixedTooltipWidth { get; set; }

        /// <summary>Fills the tooltip with the title and contents of the arguments.</summary>
        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title.Text))
                Items.Add(args.Title);
            if (!string.IsNullOrEmpty(args.Contents.Text))
                Items.Add(args.Contents);
            if (!string.IsNullOrEmpty(args.Footer.Text))
                Items.Add(args.Footer);
        }
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipTitleItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipType ToolTipType { get; set; }
        public SuperToolTip SuperTip { get; set; } = new SuperToolTip();
        public string ToolTip { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public Rectangle ObjectBounds { get; set; }
    }

    public partial class ToolTipItemCollection
    {
        public ToolTipTitleItem AddTitle(string text)
        {
            var item = new ToolTipTitleItem { Text = text };
            Add(item);
            return item;
        }
    }

    public class ToolTipControlInfo
    {
        public ToolTipType ToolTipType { get; set; }
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public object Object { get; set; }
        public string Text { get; set; }
        public SuperToolTip SuperTip { get; set; }
    }

    public partial class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position) { SelectedControl = control; ControlMousePosition = position; }
        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
        /// <summary>The item under the pointer in the control, where the control tells it.</summary>
        public object SelectedObject { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public partial class ToolTipController
    {
        private Control m_hintControl;

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Asks the handlers what the control shows at the point, and shows that as the control's tooltip.</summary>
        public void ShowHintFor(Control control, Point position)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, position);
            GetActiveObjectInfo?.Invoke(this, e);
            m_hintControl = control;
            m_toolTip.SetToolTip(control, e.Info == null ? null : e.Info.SuperTip?.ToString() ?? e.Info.Text);
        }

        /// <summary>Shows the arguments' tooltip (its super tip's text, else its text) at the screen point.</summary>
        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPosition)
        {
            var control = m_hintControl ?? Form.ActiveForm;
            string text = args.ToolTipType == ToolTipType.SuperTip && args.SuperTip != null ? args.SuperTip.ToString() : args.ToolTip;
            if (control != null && !string.IsNullOrEmpty(text))
                m_toolTip.Show(text, control, control.PointToClient(screenPosition));
        }

        public void ShowHint(string text)
        {
            var control = m_hintControl ?? Form.ActiveForm;
            if (control != null && !string.IsNullOrEmpty(text))
                m_toolTip.Show(text, control, control.PointToClient(Cursor.Position));
        }

        public void HideHint()
        {
            if (toolWindow != null && !toolWindow.IsDisposed)
                toolWindow.Hide();
            var control = m_hintControl ?? Form.ActiveForm;
            if (control != null)
                m_toolTip.Hide(control);
        }
    }
}

namespace DevExpress.Utils.Win
{
    /// <summary>The window of a hint shown beside a control: a small borderless window holding the text.</summary>
    public class ToolTipControllerBaseWindow : Form
    {
        private readonly Label m_text = new Label { AutoSize = true, Padding = new Padding(4), BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText };

        public ToolTipControllerBaseWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = SystemColors.Info;
            Controls.Add(m_text);
        }

        protected override bool ShowWithoutActivation => true;

        public void SetText(string text)
        {
            m_text.Text = text;
        }
    }
}
