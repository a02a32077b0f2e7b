// Used by new and renamed folders, the folder of an added server: asks for a folder name, offering
// the existing folders when given; OK only with a name.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.UI.Forms
{
    public class EditFolderNameForm : XtraForm
    {
        private readonly ComboBox m_name = new ComboBox();
        private readonly Button m_ok = new Button();

        public EditFolderNameForm(string title, string name = "", string[] folders = null, string defaultFolder = null)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 80);
            m_name.SetBounds(12, 12, 336, 21);
            m_name.DropDownStyle = folders == null ? ComboBoxStyle.Simple : ComboBoxStyle.DropDown;
            if (folders != null)
                m_name.Items.AddRange(folders);
            m_name.Text = string.IsNullOrEmpty(name) ? defaultFolder ?? string.Empty : name;
            m_ok.SetBounds(192, 46, 75, 23);
            m_ok.Text = "OK";
            m_ok.DialogResult = DialogResult.OK;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(273, 46, 75, 23);
            m_name.TextChanged += (s, e) => m_ok.Enabled = FolderName.Length > 0;
            m_ok.Enabled = FolderName.Length > 0;
            Controls.AddRange(new Control[] { m_name, m_ok, cancel });
            AcceptButton = m_ok;
            CancelButton = cancel;
        }

        public string FolderName { get { return m_name.Text.Trim(); } }

        public string SelectedFolder { get { return FolderName; } }
    }
}
