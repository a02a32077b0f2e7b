using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Pages
{
    /// <summary>
    /// The body of the HTTP and file login pages (repository, user name, password, project, branch, test, label picker),
    /// filled from the first recent connection of the page's repository type.
    /// </summary>
    internal abstract class CredentialsLoginPage : BaseControl, ILoginPage
    {
        internal TextEdit edtRepository = new TextEdit();
        internal TextEdit edtUserName = new TextEdit();
        internal TextEdit edtPassword = new TextEdit();
        internal ButtonEdit edtProject = new ButtonEdit();
        internal CheckEdit chkStoreEncryptedPassword = new CheckEdit();
        internal ComboBoxEdit cmbBranch = new ComboBoxEdit();
        internal SimpleButton btnTest = new SimpleButton();
        internal SimpleButton btnRefreshBranches = new SimpleButton();
        internal GetVersion getVersion = new GetVersion();
        internal LayoutControlItem lciGetVersion = new LayoutControlItem();
        private readonly LayoutControl m_layout = new LayoutControl();

        protected CredentialsLoginPage(bool hasBranch)
        {
            edtPassword.Properties.PasswordChar = '*';
            chkStoreEncryptedPassword.Text = "Save password";
            btnTest.Text = "Test";
            btnRefreshBranches.Text = "Refresh";
            m_layout.Dock = DockStyle.Fill;
            int top = 0;
            foreach (var pair in new (string caption, Control control)[]
            {
                ("Repository:", edtRepository), ("User name:", edtUserName), ("Password:", edtPassword),
                (string.Empty, chkStoreEncryptedPassword), ("Project:", edtProject)
            })
                top = Add(pair.caption, pair.control, top);
            if (hasBranch)
            {
                top = Add("Branch:", cmbBranch, top);
                btnRefreshBranches.Location = new Point(440, top - 25);
                m_layout.Controls.Add(btnRefreshBranches);
            }
            getVersion.Location = new Point(0, top);
            getVersion.Size = new Size(487, 84);
            lciGetVersion.Control = getVersion;
            m_layout.Controls.Add(getVersion);
            btnTest.Location = new Point(0, top + 90);
            m_layout.Controls.Add(btnTest);
            Controls.Add(m_layout);
        }

        private int Add(string caption, Control control, int top)
        {
            m_layout.Controls.Add(new Label { Text = caption, Location = new Point(0, top + 3), AutoSize = true });
            control.Location = new Point(110, top);
            control.Width = 320;
            m_layout.Controls.Add(control);
            return top + 25;
        }

        public abstract RepositoryType RepoType { get; }

        internal override void LoadOptions(List<ScConnectionInfo> connectionInfoList)
        {
            ScConnectionInfo info = connectionInfoList.FirstOrDefault(item => item.RepositoryType == RepoType);
            if (info == null)
                return;
            cmbBranch.Text = info.Branch;
            edtUserName.Text = info.UserName;
            edtPassword.Text = info.Password;
            chkStoreEncryptedPassword.Checked = info.StoreEncryptedPassword;
            edtRepository.Text = string.IsNullOrEmpty(info.Server) ? info.Repository : $@"{info.Server}/{info.Repository}";
            edtProject.Text = info.ProjectPath;
        }
    }
}
