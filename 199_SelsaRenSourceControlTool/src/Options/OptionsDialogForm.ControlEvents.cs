/*
 * Event handlers for the options dialog. When the global object filter changes, the handler builds
 * SQL for objects, schemas and types against the selected database, runs it in one batch, and then
 * refreshes local filtering if the filter was modified. Other handlers only set the m_refreshAc
 * and m_updateRepoWorkingDatabases flags, pick a help topic for the current page, or pass updater
 * and TFS policy actions to other form methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;

using SelsaRen.SourceControlTool.Options.Controls;
using SelsaRen.SourceControlTool.Properties;

using SelsaRen.SourceControl.SC;

using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.UI;

namespace SelsaRen.SourceControlTool.Options
{
    public partial class OptionsDialogForm : XtraForm, IUpdaterOptions
    {
        #region Control events

        private void GlobalObjectFilterOptionsModifiedChanged(object sender, EventArgs e)
        {
            // With no selected database there is no key for the lookups below, so nothing is
            // written or refreshed.
            if(m_selectedDatabaseName == null)
            {
                return;
            }

            // If the database has no entry, TryGetValue leaves this null, and the null is still
            // passed to the three query builders.
            string dbForSystemObjects;
            m_databasesForSystemObjects.TryGetValue(m_selectedDatabaseName, out dbForSystemObjects);

            string connectionString;
            // When no connection string is stored, the batch is skipped, but the Modified check
            // below still runs.
            if(m_connectionStrings.TryGetValue(m_selectedDatabaseName, out connectionString))
            {
                try
                {
                    ISqlDataContext dataContext = new SqlDataContext(connectionString);

                    // The three Global*Modified calls append to this one list in order (objects,
                    // schemas, types), and it is executed in a single call.
                    List<string> queries = new List<string>();

                    GlobalObjectsModified(dbForSystemObjects, queries);
                    GlobalSchemasModified(dbForSystemObjects, queries);
                    GlobalTypesModified(dbForSystemObjects, queries);

                    dataContext.ExecuteNonQuery(queries, false);
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so a failed batch still reaches the refresh
                    // step.
                    LogHelper.LogException("Error in GlobalObjectFilterOptionsModifiedChanged {0}", ex);
                }
            }

            if(globalObjectFilterOptions.Modified)
            {
                m_refreshAc = true;
                // The refresh uses the database chosen in the global connection combo box, not
                // m_selectedDatabaseName, and it needs an item to be selected there.
                RefreshLocalFiltering(connectionGlobal.DatabseComboBox.SelectedItem.ToString(), true);
            }
        }

        private void SourceControlPublicPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            m_updateRepoWorkingDatabases = true;
        }

        private void RefreshAcNeeded(object sender, EventArgs e)
        {
            m_refreshAc = true;
        }

        private void OptionsDialogFormHelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Pages are tested in order, and any other page falls back to the product page URL.
            if (navigationFrame.SelectedPage == npFiltering)
            {
                Help.ShowHelp(this, HelpStrings.OBJECT_FILTERING);
            }

            else if (navigationFrame.SelectedPage == npAction)
            {
                Help.ShowHelp(this, HelpStrings.ACTION_CENTER);
            }

            else if (navigationFrame.SelectedPage == npAdmin)
            {
                Help.ShowHelp(this, HelpStrings.ADMIN_PAGE);
            }

            else
            {
                Help.ShowHelp(this, HelpStrings.PRODUCT_PAGE_URL);
            }
        }

        public void SaveUpdaterOptions()
        {
            SaveOptionsUpdater();
        }

        /// <summary>
        /// Reads and writes go straight to the shared ApplicationOptions instance, and no copy is
        /// held on the form.
        /// </summary>
        public bool DontShowRenewal
        {
            get { return ApplicationOptions.Instance.Public.SourceControlPublic.DontShowRenewal; }
            set { ApplicationOptions.Instance.Public.SourceControlPublic.DontShowRenewal = value; }
        }
        #endregion Control events

        #region TFS server policy checking

        private void CmbServersPolicySelectedItemChanged(object sender, EventArgs e)
        {
            UpdateTfsPolicyCheckingOptionVisibility(false);
        }

        private void CbPolicySelectedDatabaseChanged(object sender, EventArgs e)
        {
            // An item must be selected here, because ToString is called on it directly.
            string selectedDatabase = cbDatabasesPolicy.SelectedItem.ToString();

            SetPolicyForDB(selectedDatabase);
        }
        #endregion TFS server policy checking

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
