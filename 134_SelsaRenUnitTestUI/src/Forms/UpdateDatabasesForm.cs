using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Updates the framework of the checked databases to the chosen version
    /// </summary>
    public class UpdateDatabasesForm : Form
    {
        private readonly IWebDataProvider m_dataProvider;
        private readonly ITestsController m_testsController;
        private readonly IUIDialogsProvider m_dialogsProvider;
        private readonly CheckedListBox m_lstDatabases = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly ComboBox m_cmbVersion = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly List<DatabaseObjectWithVersion> m_databases;

        public UpdateDatabasesForm(IWebDataProvider dataProvider, ITestsController testsController, IUIDialogsProvider dialogsProvider,
            List<DatabaseObjectWithVersion> databasesToUpdate, string[] frameworkVersions)
        {
            m_dataProvider = dataProvider;
            m_testsController = testsController;
            m_dialogsProvider = dialogsProvider;
            m_databases = databasesToUpdate;

            foreach (DatabaseObjectWithVersion database in databasesToUpdate)
                m_lstDatabases.Items.Add(string.Format("{0}.{1} ({2})", database.Server.Name, database.Name, database.Version), true);
            m_cmbVersion.Items.AddRange(frameworkVersions);
            if (frameworkVersions.Length > 0)
                m_cmbVersion.SelectedIndex = 0;

            var btnDetails = new Button { Text = "Details", Dock = DockStyle.Top };
            btnDetails.Click += DetailsOnClick;
            var btnUpdate = new Button { Text = "Update", Dock = DockStyle.Bottom };
            btnUpdate.Click += UpdateOnClick;
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };

            Controls.Add(m_lstDatabases);
            Controls.Add(btnDetails);
            Controls.Add(m_cmbVersion);
            Controls.Add(new Label { Text = "Framework version:", Dock = DockStyle.Top });
            Controls.Add(btnUpdate);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            Text = "Update tSQLt framework";
            ClientSize = new Size(420, 320);
        }

        private string Version
        {
            get { return m_cmbVersion.SelectedItem as string; }
        }

        private void DetailsOnClick(object sender, EventArgs e)
        {
            if (Version == null)
                return;
            FrameworkVersion details = m_dataProvider.GetVersionDetails(Version);
            if (details == null)
                MetroMessagesUnitTest.Warning(this, string.Format("Failed to get '{0}' version details", Version), MessageBoxButtons.OK);
            else
                m_dialogsProvider.ShowUpdateDetails(details);
        }

        private void UpdateOnClick(object sender, EventArgs e)
        {
            if (Version == null)
                return;
            FrameworkData data = m_dataProvider.GetVersionData(Version);
            if (data == null)
            {
                MetroMessagesUnitTest.Warning(this, "Failed to download framework data", MessageBoxButtons.OK);
                return;
            }

            var frameworks = new Dictionary<string, FrameworkData> { { Version, data } };
            var selected = m_lstDatabases.CheckedIndices.Cast<int>().Select(i => new DatabaseObjectWithVersion(m_databases[i], Version));
            int updated = 0, total = 0;
            foreach (IGrouping<ServerObject, DatabaseObjectWithVersion> server in selected.GroupBy(d => d.Server))
            {
                DatabaseObjectWithVersion[] databases = server.ToArray();
                total += databases.Length;
                updated += m_testsController.UpdateFramework(server.Key, databases, frameworks).Length;
            }
            MetroMessagesUnitTest.Info(this, string.Format("{0} of {1} database(s) updated to tSQLt {2}", updated, total, Version));
            if (updated == total)
                DialogResult = DialogResult.OK;
        }
    }
}
