// The commit comment dialog (check in of one object; a required comment keeps OK off until one is typed).
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class InputCommentForm : Form
    {
        private readonly TextBox m_comment = new TextBox { Multiline = true };
        private readonly Button m_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private bool m_commentRequired;

        public InputCommentForm(string objectName, SqlObjClass objectType, int maxCommentLength)
        {
            Text = string.Format("Comment for {0} {1}", objectType, objectName);
            Size = new Size(420, 220);
            if (maxCommentLength > 0)
                m_comment.MaxLength = maxCommentLength;
            m_comment.TextChanged += (s, e) => UpdateOk();
            DialogLayout.Arrange(this, m_comment, m_ok, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
        }

        public bool CommentRequired
        {
            get => m_commentRequired;
            set
            {
                m_commentRequired = value;
                UpdateOk();
            }
        }

        public string Comment => m_comment.Text;

        private void UpdateOk()
        {
            m_ok.Enabled = !m_commentRequired || m_comment.Text.Trim().Length > 0;
        }
    }
}
