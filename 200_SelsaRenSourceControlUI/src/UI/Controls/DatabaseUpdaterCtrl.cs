// The view of the database update script in DatabaseUpdaterForm (the form hands it the script once loaded).
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    public class DatabaseUpdaterCtrl : XtraUserControl
    {
        private readonly TextBox m_script;

        public DatabaseUpdaterCtrl()
        {
            m_script = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9f)
            };
            Controls.Add(m_script);
        }

        public string Script => m_script.Text;

        public void Initialize(string syncScript)
        {
            m_script.Text = syncScript;
        }
    }
}
