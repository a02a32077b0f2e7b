using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.SourceControlTool.Options
{
    /// <summary>
    /// The options dialog's handlers that its designer files wire.
    /// </summary>
    public partial class OptionsDialogForm
    {
        /// <summary>
        /// The linked connection of a server combo's selection and a database.
        /// </summary>
        private ScInfoWrapper FindConnection(ComboBoxEdit serverCombo, string database)
        {
            if (serverCombo.SelectedItem == null || database == null)
                return null;
            return ApplicationOptions.Instance.ScConnections.FirstOrDefault(c =>
                FormatServerName(c.Server).Equals(serverCombo.SelectedItem) && c.Database.Equals(database));
        }

        /// <summary>
        /// Shows the database's object filter (its type-to-file map) on the local filtering page.
        /// </summary>
        private void RefreshLocalFiltering(string databaseName, bool global)
        {
            var serverCombo = global ? connectionGlobal.ServerComboBox : connectionLocal.ServerComboBox;
            ScInfoWrapper connection = FindConnection(serverCombo, databaseName);
            if (connection == null)
                return;

            objectFilterOptions.SetServerAndDatabase(serverCombo.SelectedItem.ToString(), databaseName);
            objectFilterOptions.Map = connection.SCInfo.DbTypeToFileNameMap;
            objectFilterOptions.SetImportExportButtonEnabledState(true);
        }

        /// <summary>
        /// Keeps the local filter's changes in the selected database's connection.
        /// </summary>
        private void ObjectFilterOptionsModifiedChanged(object sender, EventArgs e)
        {
            if (!objectFilterOptions.Modified)
                return;

            ScInfoWrapper connection = FindConnection(connectionLocal.ServerComboBox, m_selectedDatabaseName);
            if (connection == null)
                return;

            connection.SCInfo.DbTypeToFileNameMap = objectFilterOptions.Map;
            m_refreshAc = true;
        }

        private void CbGlobalDatabasesSelectedIndexChanged(object sender, EventArgs e)
        {
            m_selectedDatabaseName = connectionGlobal.DatabseComboBox.SelectedItem?.ToString();
            globalObjectFilterOptions.SetDatabaseName(m_selectedDatabaseName ?? string.Empty);
        }

        private void CmbServersCustomScriptsSelectedIndexChanged(object sender, EventArgs e)
        {
            CmbServersCustomScripts();
        }

        private void CmbServersGlobalFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            CmbServersGlobalFilter();
        }

        /// <summary>
        /// Shows the selected database's custom scripts folder.
        /// </summary>
        private void CbDatabasesCustomScriptsSelectedIndexChanged(object sender, EventArgs e)
        {
            ScInfoWrapper connection = FindConnection(cmbServersCustomScripts, cbDatabasesCustomScripts.SelectedItem?.ToString());
            txtFolderLocation.Text = connection?.SCInfo.ScConnectionInfo.CustomScriptsFolderLocation ?? string.Empty;
        }

        /// <summary>
        /// Linking without credentials needs no user name and password.
        /// </summary>
        private void CbWithoutCredentialsCheckedChanged(object sender, EventArgs e)
        {
            txtUsername.Enabled = !cbWithoutCreds.Checked;
            txtPassword.Enabled = !cbWithoutCreds.Checked;
        }

        /// <summary>
        /// One of the optional, permissive and restrictive policies holds at a time; any change marks the database's policies to be written.
        /// </summary>
        private void CbPoliciesCheckedChanged(object sender, EventArgs e)
        {
            var checkEdit = sender as CheckEdit;
            if (checkEdit != null && checkEdit.Checked)
            {
                if (checkEdit == cbOptional)
                {
                    cbPermissive.Checked = false;
                    cbRestrictive.Checked = false;
                }
                else if (checkEdit == cbPermissive)
                {
                    cbOptional.Checked = false;
                    cbRestrictive.Checked = false;
                }
                else if (checkEdit == cbRestrictive)
                {
                    cbOptional.Checked = false;
                    cbPermissive.Checked = false;
                }
            }
            m_updateDatabase = true;
        }

        /// <summary>
        /// The wheel scrolls the comparison options while their page is shown.
        /// </summary>
        private void ComparisonPageMouseWheel(object sender, MouseEventArgs e)
        {
            if (navigationFrame.SelectedPage == npComparison)
                comparisonOptions.DoMouseWheel(e);
        }
    }
}
