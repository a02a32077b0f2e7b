/*
 * Edits one startup-check flag through a single check box backed by ManageOptions.Instance.
 * LoadSettings and SaveSettings use CheckAtStartupSQLVersionList, while LoadMySettings and
 * SaveMySettings use MyCheckAtStartupSQLVersionList, so each pair round-trips its own property.
 * The button calls UpdateXmlFile.CheckXmlVersion immediately.
 */
using System;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.UI.Classes.Helpers;

namespace SelsaRen.Manage.UI.Controls.Options
{
    public partial class InventoryOptionsControl : axBaseControl
    {
        public InventoryOptionsControl()
        {
            InitializeComponent();
        }

        private void btnCheckNow_Click(object sender, EventArgs e)
        {
            UpdateXmlFile.CheckXmlVersion(null);
        }

        public void LoadDefaultSettings()
        {
            // Defaults to checked without touching ManageOptions; nothing is stored until a Save
            // method runs.
            ceCheckForUpdatesAt.Checked = true;
        }

        public void LoadMySettings()
        {
            ceCheckForUpdatesAt.Checked = ManageOptions.Instance.MyCheckAtStartupSQLVersionList;
        }

        public void LoadSettings()
        {
            ceCheckForUpdatesAt.Checked = ManageOptions.Instance.CheckAtStartupSQLVersionList;
        }

        public void SaveMySettings()
        {
            ManageOptions.Instance.MyCheckAtStartupSQLVersionList = ceCheckForUpdatesAt.Checked;
        }

        public void SaveSettings()
        {
            ManageOptions.Instance.CheckAtStartupSQLVersionList = ceCheckForUpdatesAt.Checked;
        }
    }
}
