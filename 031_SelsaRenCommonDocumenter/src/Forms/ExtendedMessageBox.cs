using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.Documenter.Forms
{
    /// <summary>
    /// A message box whose text may hold links: the message is shown in a link label,
    /// a clicked link is opened, the icon is one of the system's message icons.
    /// </summary>
    public class ExtendedMessageBox : Form
    {
        private readonly LinkLabel m_message = new LinkLabel();
        private readonly PictureBox m_icon = new PictureBox();

        public ExtendedMessageBox()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(440, 160);

            m_icon.SetBounds(12, 12, 32, 32);
            m_message.SetBounds(56, 12, 372, 100);
            m_message.LinkClicked += (s, e) => Process.Start(e.Link.LinkData as string);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(352, 124, 76, 24);
            AcceptButton = ok;

            Controls.AddRange(new Control[] { m_icon, m_message, ok });
        }

        public LinkLabel.LinkCollection Links => m_message.Links;

        public string Message
        {
            get { return m_message.Text; }
            set { m_message.Text = value; }
        }

        public void SetMessageIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    m_icon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    m_icon.Image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageBoxIcon.Exclamation:
                    m_icon.Image = SystemIcons.Exclamation.ToBitmap();
                    break;
                default:
                    m_icon.Image = SystemIcons.Information.ToBitmap();
                    break;
            }
        }
    }
}
