/*
 * Sets up the source-control options dialog from the application-wide options object and writes
 * the user's edits back to it. OnLoad wires handlers and builds a working
 * SourceControlOptionsPublic. LoadValueOptions pushes that object into the controls, and the
 * server and database combos are filled from the current server sessions. SaveOptions copies the
 * controls back into the same object and assigns it to ApplicationOptions. Per-database edit
 * policies live in a shared SQL table: LoadDatabasePolicies reads them and WriteDownPoliciesValues
 * writes them, both through the connection string stored for m_dbName. The per-connection Tfs
 * policy flag is saved as soon as its checkbox changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlTool.Options.Internal;
using SelsaRen.SourceControlTool.Options.Public;
using SelsaRen.SourceControlTool.Properties;
using SelsaRen.Common.Db;
using SelsaRen.Common.SourceControl.UI.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Resource = SelsaRen.Common.SC.Properties.Resource;

namespace SelsaRen.SourceControlTool.Options
{
    public partial class OptionsDialogForm : XtraForm, IUpdaterOptions
    {

        /// <summary>
        /// Order matters in this method. Controls are filled and servers are preselected before the
        /// server-combo SelectedIndexChanged handlers are attached at its end, so the initial
        /// programmatic selections do not run those handlers.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The designer instantiates the form without the runtime options singleton or any
            // server sessions, so all runtime setup is skipped.
            if (DesignMode)
            {
                return;
            }

            // The database-combo handlers are attached now, unlike the server-combo handlers,
            // which are attached only after all preselection is done.
            connectionLocal.DatabseComboBox.SelectedIndexChanged += CmbDatabasesLocalFilterSelectedIndexChanged;
            connectionGlobal.DatabseComboBox.SelectedIndexChanged += CbGlobalDatabasesSelectedIndexChanged;
            acMain.StyleController = null;
            acObjectFilteringGroup.Expanded = false;
            btnLink.Image = ResourceHelper.Link;
            InitializeTooltips();

            // Starting tab
            acMain.SelectedElement = acGeneral;

            // One empty ContextMenu is shared by the three numeric editors, so right-clicking them
            // shows no items instead of the editor's default menu.
            ContextMenu cm = new ContextMenu();
            numHistoryChangesetsNumber.Properties.ContextMenu = cm;
            numLabelsNumber.Properties.ContextMenu = cm;
            numObjectCheckUpInterval.Properties.ContextMenu = cm;
            navigationFrame.TabStop = false;
            // Each filter control gets its own map from a separate GetFactorySettingsMap call
            // rather than sharing one instance.
            objectFilterOptions.DefaultMap = SourceControlOptionsInternal.GetFactorySettingsMap();
            globalObjectFilterOptions.DefaultMap = SourceControlOptionsInternal.GetFactorySettingsMap();
            // The click callbacks return true when the clicked schema, type or object is already
            // excluded globally, which tells the filter control to block the local exclusion
            // checkbox.
            objectFilterOptions.ModifiedChanged += ObjectFilterOptionsModifiedChanged;
            objectFilterOptions.GridObjectClick += ObjectFilterOptionsGridExObjectClick;
            objectFilterOptions.CbTypeClick += ObjectFilterOptionsCbTypeClick;
            objectFilterOptions.CbSchemaClick += ObjectFilterOptionsCbSchemaClick;
            btnBrowse.Image = Resources.FOLDER_OPENED;
            btnBrowse.BorderStyle = BorderStyles.NoBorder;
            btnBrowseForLocation.BorderStyle = BorderStyles.NoBorder;
            btnClearCustomScriptsPath.BorderStyle = BorderStyles.NoBorder;
            btnBrowseExternalOptions.BorderStyle = BorderStyles.NoBorder;
            pbOptionalIcon.Image = Resources.Optional;
            pbPermissiveIcon.Image = Resources.Permissive;
            pbRestrictiveIcon.Image = Resources.Restrictive;

            // A new SourceControlOptionsPublic is built from the current public settings and
            // becomes the working object that the controls edit. SaveOptions assigns it back to
            // ApplicationOptions.
            m_sourceControlOptionsPublic = new SourceControlOptionsPublic(ApplicationOptions.Instance.Public.SourceControlPublic);
            LoadValueOptions();

            btnBrowseExternalOptions.Image = Resources.FOLDER_OPENED;
            btnBrowseForLocation.Image = Resources.FOLDER_OPENED;

            // Any registered GetServersEventHandler is raised before SrvCurrentSessions is read,
            // so the session dictionary reflects whatever that handler fills in.
            if (ApplicationOptions.Instance.Internal.SourceControlInternal.GetServersEventHandler != null)
            {
                ApplicationOptions.Instance.Internal.SourceControlInternal.GetServersEventHandler(null, new EventArgs());
            }
            m_srvCurrentSessions = ApplicationOptions.Instance.Internal.SourceControlInternal.SrvCurrentSessions;

            if (m_srvCurrentSessions != null)
            {
                // Session keys are server names and are appended to m_listOfSrv. The same list
                // later filters connections and builds the Tfs server list.
                foreach (KeyValuePair<string, CurrentSession> srvSession in m_srvCurrentSessions)
                {
                    m_listOfSrv.Add(srvSession.Key);
                }

                // The same server list feeds all five server combos, so every tab offers identical
                // choices.
                AddCombosDatasource(cmbServersAdminTab, m_listOfSrv);
                AddCombosDatasource(connectionLocal.ServerComboBox, m_listOfSrv);
                AddCombosDatasource(cmbServersCustomScripts, m_listOfSrv);
                AddCombosDatasource(cmbServersIgnoreTab, m_listOfSrv);
                AddCombosDatasource(connectionGlobal.ServerComboBox, m_listOfSrv);

                // With exactly one session, for example a single key "SRV1", all five server
                // combos are preselected to "SRV1". With several sessions nothing is preselected.
                // A non-null but empty dictionary matches neither branch.
                if (m_listOfSrv.Count == 1)
                {
                    string srv = m_srvCurrentSessions.FirstOrDefault().Key;
                    cmbServersAdminTab.SelectedItem = srv;
                    connectionLocal.ServerComboBox.SelectedItem = srv;
                    cmbServersCustomScripts.SelectedItem = srv;
                    cmbServersIgnoreTab.SelectedItem = srv;
                    connectionGlobal.ServerComboBox.SelectedItem = srv;
                }
                else if (m_listOfSrv.Count > 1)
                {
                    // When several servers exist, nothing is chosen yet. The comparison options
                    // are cleared, the database combos stay disabled and the custom-script
                    // location stays hidden until a server is picked.
                    comparisonOptions.ClearOptions();
                    cmbDatabaseAdminTab.Enabled = false;
                    connectionLocal.DatabseComboBox.Enabled = false;
                    cbDatabasesCustomScripts.Enabled = false;
                    connectionGlobal.DatabseComboBox.Enabled = false;
                    cmbDatabaseScriptOptionsTab.Enabled = false;
                    tlpCustomSctiptLocation.Visible = false;
                }
            }
            else
            {
                // Without any sessions, the policy panels are hidden because they cannot be tied
                // to a server.
                pnlPolicy.Visible = false;
                layoutControlCheckInPolicy.Visible = false;
            }

            // Only connections whose formatted server name is in m_listOfSrv are counted.
            // Shared-model databases go into both lists, others only into m_listOfAllConnectedDbs.
            foreach (ScInfoWrapper connection in ApplicationOptions.Instance.ScConnections)
            {
                if (m_listOfSrv.Contains(FormatServerName(connection.Server)))
                {
                    if (connection.SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel)
                    {
                        m_listOfAllConnectedSharedDbs.Add(connection.Database);
                    }

                    m_listOfAllConnectedDbs.Add(connection.Database);
                }
            }

            // Per-open flags are reset here, including the static Helper state, so values left
            // from an earlier dialog session do not leak into this one.
            m_refreshAc = false;
            Helper.ReloadMetadata = false;
            Helper.ActiveDatabase = string.Empty;
            shortcuts.m_load = true;
            shortcuts.ReloadShortcuts = false;
            m_sourceControlOptionsPublic.PropertyChanged += SourceControlPublicPropertyChanged;
            // Passing true makes LoadTfsPolicy fill the policy server combo. The same method is
            // called without initialization to refresh only the database combo.
            UpdateTfsPolicyCheckingOptionVisibility(true);
            cmbServersAdminTab.SelectedIndexChanged += CmbServersAdminSelectedIndexChanged;
            cmbServersCustomScripts.SelectedIndexChanged += CmbServersCustomScriptsSelectedIndexChanged;
            cmbServersIgnoreTab.SelectedIndexChanged += CmbServersIgnoreSelectedIndexChanged;
            connectionLocal.ServerComboBox.SelectedIndexChanged += CmbServersLocalFilterSelectedIndexChanged;
            connectionGlobal.ServerComboBox.SelectedIndexChanged += CmbServersGlobalFilterSelectedIndexChanged;
        }

        /// <summary>
        /// The combo items are cleared first and then filled in list order, so duplicates are kept
        /// and an empty list leaves the combo with no items.
        /// </summary>
        private void AddCombosDatasource(ComboBoxEdit combo, List<string> list)
        {
            combo.Properties.Items.Clear();

            foreach (string item in list)
            {
                combo.Properties.Items.Add(item);
            }
        }

        /// <summary>
        /// m_listOfServerWithTfs is computed only while it is empty. A non-empty result is reused
        /// on later calls, while an empty result is recomputed each time.
        /// </summary>
        private void UpdateTfsPolicyCheckingOptionVisibility(bool initialization)
        {
            if (!m_listOfServerWithTfs.Any())
            {
                m_listOfServerWithTfs =  m_listOfSrv.Where(s => ApplicationOptions.Instance.ScConnections.Any(c => FormatServerName(c.Server) == s
                && c.SCInfo.ScConnectionInfo.SourceControlType == "Team Foundation Server")).ToList();
            }

            // With no server that has a Tfs connection, both policy panels are hidden and nothing
            // else is done.
            if (!m_listOfServerWithTfs.Any())
            {
                pnlPolicy.Visible = false;
                layoutControlCheckInPolicy.Visible = false;
                return;
            }

            if (initialization)
            {
                LoadTfsPolicy(m_listOfServerWithTfs);
            }

            List<string> listOfDbWithTfs = new List<string>();

            // A placeholder text can be shown with SelectedIndex -1, so both checks are needed
            // before the selected item is treated as a real server.
            if (cmbServerPolicy.SelectedItem != null && cmbServerPolicy.SelectedIndex != -1)
            {
                listOfDbWithTfs.AddRange(ApplicationOptions.Instance.ScConnections.Where(c => FormatServerName(c.Server) == cmbServerPolicy.SelectedItem.ToString()
                      )
                    .Where(source => source.SCInfo.ScConnectionInfo.SourceControlType == "Team Foundation Server").Select(source => source.Database));
            }
            AddCombosDatasource(cbDatabasesPolicy, listOfDbWithTfs);

            // The first Tfs database of the chosen server is selected automatically. For example,
            // databases A and B select A. With none, the combo text is cleared and the policy
            // checkbox is disabled.
            if (listOfDbWithTfs.Count > 0)
            {
                cbPolicyChecking.Enabled = true;
                cbDatabasesPolicy.SelectedItem = listOfDbWithTfs.First();
            }
            else
            {
                cbPolicyChecking.Enabled = false;
                cbDatabasesPolicy.SelectedIndex = -1;
                cbDatabasesPolicy.Text = String.Empty;
            }
        }

        /// <summary>
        /// With one Tfs server it is selected directly. With several, gray placeholder text and
        /// SelectedIndex -1 force the user to choose. An empty list hides the policy panels.
        /// </summary>
        private void LoadTfsPolicy(List<string> listOfServerWithTfs)
        {
            AddCombosDatasource(cmbServerPolicy, listOfServerWithTfs);
            if (listOfServerWithTfs.Count == 1)
            {
                cmbServerPolicy.SelectedItem = listOfServerWithTfs.FirstOrDefault();
            }
            else if (listOfServerWithTfs.Count > 1)
            {
                cmbServerPolicy.Text = Properties.Resources.CHOOSE_SERVER;
                cmbServerPolicy.ForeColor = Color.Gray;
                cmbServerPolicy.SelectedIndex = -1;
            }
            else
            {
                pnlPolicy.Visible = false;
                layoutControlCheckInPolicy.Visible = false;
            }
        }

        private void SetPolicyForDB(string database)
        {
            // This matches on the formatted Server value against the selected combo text and requires a
            // server to be selected. If no connection matches, the checkbox is left unchanged.
            ScInfoWrapper scItem =
                ApplicationOptions.Instance.ScConnections.FirstOrDefault(
                    s => s.Database == database && FormatServerName(s.Server) == cmbServerPolicy.SelectedItem.ToString());

            if (scItem != null)
            {
                // The handler is detached while Checked is set from the stored value. Otherwise
                // CbPolicyCheckedChanged would run and save the options just for loading a value.
                cbPolicyChecking.CheckedChanged -= CbPolicyCheckedChanged;
                cbPolicyChecking.Checked = scItem.SCInfo.ScConnectionInfo.TfsPolicyChecked;
                cbPolicyChecking.CheckedChanged += CbPolicyCheckedChanged;
            }

        }

        /// <summary>
        /// The flag is written to the matching connection and ApplicationOptions.Save runs at once,
        /// so this setting is persisted independently of SaveOptions.
        /// </summary>
        private void CbPolicyCheckedChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cbDatabasesPolicy.SelectedItem.ToString()))
            {
                ScInfoWrapper scItem =
                    ApplicationOptions.Instance.ScConnections.FirstOrDefault(
                        s => s.Database == cbDatabasesPolicy.SelectedItem.ToString()
                             && FormatServerName(s.Server) == cmbServerPolicy.SelectedItem.ToString());

                if (scItem != null)
                {
                    // The connection is matched on both the database and the formatted server
                    // name, because the same database name can exist on several servers.
                    scItem.SCInfo.ScConnectionInfo.TfsPolicyChecked = cbPolicyChecking.Checked;
                    ApplicationOptions.Instance.Save();
                }
            }

        }

        /// <summary>
        /// A schema counts as globally excluded when any entry in m_schemasGloballyExcluded has the
        /// same Owner.
        /// </summary>
        private bool ObjectFilterOptionsCbSchemaClick(ObjectItem<GenericClass> schema)
        {
            if (
                m_schemasGloballyExcluded.Where(s => s.Owner == schema.Owner)
                    .FirstOrDefault() != null)
            {
                //if it is excluded globally disable checkbox for excluding schema.
                return true;
            }
            return false;
        }

        private bool ObjectFilterOptionsCbTypeClick(DbObjectToFileMapEx type)
        {
            // Types are compared through their ToString text rather than by value, so only the
            // textual form has to match.
            if (
                m_typesGloballyExcluded.Where(item => item.Type.ToString() == type.DbObjectFileName.Type.ToString())
                    .FirstOrDefault() != null)
            {
                //if it is excluded globally disable checkbox for excluding object type.
                return true;
            }
            return false;
        }

        private bool ObjectFilterOptionsGridExObjectClick(ObjectItem<GenericClass> objectItem)
        {
            // An object matches only when both Owner and Name match, so same-named objects in
            // other schemas are not blocked.
            if (m_objectsGloballyExcluded.Where(o => o.Owner == objectItem.Owner && o.Name == objectItem.Name).
                FirstOrDefault() != null)
            {
                //if object is excluded globally disable checkbox for excluding specific object.
                return true;
            }
            return false;
        }

        /// <summary>
        /// The control assignments sit between ManageRefreshAcEvents(false) and
        /// ManageRefreshAcEvents(true), so whatever that method toggles is off while values are
        /// pushed into the controls.
        /// </summary>
        private void LoadValueOptions()
        {
            ManageRefreshAcEvents(false);

            numObjectCheckUpInterval.Value = m_sourceControlOptionsPublic.SourceControlToSchemaExplorerUpdateInterval;
            numHistoryChangesetsNumber.Value = m_sourceControlOptionsPublic.HistoryChangesetsNumber;
            numLabelsNumber.Value = m_sourceControlOptionsPublic.LabelsNumber;
            cbRequireComment.Checked = m_sourceControlOptionsPublic.RequireComment;
            cbCommentBlock.Checked = m_sourceControlOptionsPublic.ShowCommentBlock;
            cbDifferences.Checked = m_sourceControlOptionsPublic.ShowDifferentRows;
            cmbDefaultTool.SelectedItem = m_sourceControlOptionsPublic.DefaultMergingTool;
            cmbDifferencesOptions.SelectedItem = m_sourceControlOptionsPublic.ShowDifferencesAs;
            // The yes/no combos hold localized strings, not bools. ConvertBoolToString produces
            // them here, and SaveOptions turns them back by comparing with Resources.YES, so both
            // sides must use the same resource strings.
            cbWarnAboutPendChanges.SelectedItem = ConvertBoolToString(m_sourceControlOptionsPublic.WarnAboutPendChanges);
            cbPoliciesWarning.SelectedItem = ConvertBoolToString(m_sourceControlOptionsPublic.AdminTabMessageShow);
            txtRepoWorkingCopy.Text = m_sourceControlOptionsPublic.RepoWorkingCopy;
            cbUseAlternativeEngine.Checked = m_sourceControlOptionsPublic.UseAlternativeEngine;
            // Shortcuts are loaded by their own control from the same working options object, and
            // SaveShortcuts later saves them.
            shortcuts.LoadShortcuts(m_sourceControlOptionsPublic, npShortcuts);

            ManageRefreshAcEvents(true);
        }

        /// <summary>
        /// Any value other than true maps to the NO resource string.
        /// </summary>
        private string ConvertBoolToString(bool value)
        {
            if (value)
            {
                return Properties.Resources.YES;
            }
            return Properties.Resources.NO;
        }

        /// <summary>
        /// sets m_sourceControlOptionsPublic properties
        /// </summary>
        private void SaveOptions()
        {
            // The numeric editors hold decimals, and the int cast drops any fractional part. For
            // example, 2.9 is saved as 2.
            m_sourceControlOptionsPublic.SourceControlToSchemaExplorerUpdateInterval = (int)numObjectCheckUpInterval.Value;
            m_sourceControlOptionsPublic.HistoryChangesetsNumber = (int)numHistoryChangesetsNumber.Value;
            m_sourceControlOptionsPublic.LabelsNumber = (int)numLabelsNumber.Value;
            m_sourceControlOptionsPublic.RequireComment = cbRequireComment.Checked;
            m_sourceControlOptionsPublic.ShowCommentBlock = cbCommentBlock.Checked;
            m_sourceControlOptionsPublic.ShowDifferentRows = cbDifferences.Checked;
            m_sourceControlOptionsPublic.DefaultMergingTool = cmbDefaultTool.SelectedItem.ToString();
            m_sourceControlOptionsPublic.ShowDifferencesAs = cmbDifferencesOptions.SelectedItem.ToString();
            m_sourceControlOptionsPublic.WarnAboutPendChanges = cbWarnAboutPendChanges.SelectedItem.ToString() == Properties.Resources.YES;
            m_sourceControlOptionsPublic.AdminTabMessageShow = cbPoliciesWarning.SelectedItem.ToString() == Properties.Resources.YES;
            // SetCustomScriptsFolderLocation runs before the remaining fields are copied, so its
            // result is part of the object that is assigned back.
            SetCustomScriptsFolderLocation();
            // The old working-copy path is captured before it is overwritten, so the update event
            // below receives both the old and the new path.
            var repoPath = m_sourceControlOptionsPublic.RepoWorkingCopy;
            m_sourceControlOptionsPublic.RepoWorkingCopy = txtRepoWorkingCopy.Text;
            m_sourceControlOptionsPublic.UseAlternativeEngine = cbUseAlternativeEngine.Checked;
            // Once m_refreshAc is true it stays true for this dialog, because CheckToSave is only
            // consulted while the flag is still false.
            if (m_refreshAc == false)
            {
                m_refreshAc = comparisonOptions.CheckToSave();
            }
            shortcuts.SaveShortcuts();

            // The working object replaces the application's public source-control options, and
            // that is where the edits take effect.
            ApplicationOptions.Instance.Public.SourceControlPublic = m_sourceControlOptionsPublic;
            // The repo update is raised only when m_updateRepoWorkingDatabases is set. The
            // null-conditional call makes a missing subscriber harmless.
            if (m_updateRepoWorkingDatabases)
            {
                ApplicationOptions.Instance.OnUpdateRepoWorkingCopy?.Invoke(null, new RepoWorkingCopyEventArgs(repoPath, m_sourceControlOptionsPublic.RepoWorkingCopy));
            }
        }


        private void SaveOptionsUpdater()
        {
        }

        private void ResetDefaultValues()
        {
            // A default-constructed options object replaces the working one, and LoadValueOptions
            // then shows those defaults. Nothing is persisted until the dialog saves.
            m_sourceControlOptionsPublic = new SourceControlOptionsPublic();
            LoadValueOptions();

            //We want to call SetDefault in core for ComparisonsOptions so we called control "SetDefault" because set default needs to reload grid and control exists
            comparisonOptions.SetDefault();

            // Setting this flag marks the shortcuts for reloading after the reset.
            shortcuts.ReloadShortcuts = true;
        }

        /// <summary>
        /// The shared database name and the connection string are both looked up by m_dbName. If
        /// there is no connection string, the checkboxes keep their current values. The target
        /// database is passed as a parameter and resolved with DB_ID.
        /// </summary>
        private void LoadDatabasePolicies()
        {
            try
            {
                string sharedDb;
                m_databasesForSystemObjects.TryGetValue(m_dbName, out sharedDb);
                string queryDbPolicies = $"SELECT * FROM {sharedDb}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_POLICIES_TABLE_NAME} WHERE DatabaseID = " +
                                         "DB_ID(@DatabaseName)";
                string connectionString;
                if (m_connectionStrings.TryGetValue(m_dbName, out connectionString))
                {
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    using (SqlCommand command = new SqlCommand(queryDbPolicies, connection))
                    {
                        command.Parameters.AddWithValue("@DatabaseName", m_dbName);
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        // Every row overwrites the same checkboxes, so if several rows match, the
                        // last one read wins. No rows means no stored policy, and the defaults are
                        // shown instead.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    cbPermissive.Checked = (bool)reader[Resource.COL_CHECK_OUT_BEFORE_EDIT];
                                    cbRestrictive.Checked = (bool)reader[Resource.COL_LOCK_BEFORE_EDIT];
                                    // Optional is derived rather than stored. It is checked only
                                    // when neither permissive nor restrictive is set, so
                                    // permissive = true makes optional false.
                                    cbOptional.Checked = !cbPermissive.Checked && !cbRestrictive.Checked;
                                    cbLogEnabled.Checked = (bool)reader[Resource.COL_LOG_CHANGES];
                                    cbCommitOtherChanges.Checked = (bool)reader[Resource.COL_COMMIT_OTHER_CHANGES];
                                }
                                catch (Exception ex)
                                {
                                    // A failing cast on one row is logged and the loop goes on to
                                    // the next row instead of leaving the method.
                                    LogHelper.LogException("LoadDatabasePolicies - Unable to read policies for database: " + m_dbName, ex);
                                }
                            }
                            command.Connection.Close();
                        }
                        else
                        {
                            SetDefaultPolicies();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as failing to open the connection, is only logged, and
                // the checkboxes stay as they were.
                LogHelper.LogException("Error in OptionsDialogForm::LoadDatabasePolicies {0}", ex);
            }
        }

        /// <summary>
        /// The default policy is optional editing with logging and commit-other-changes turned off.
        /// </summary>
        private void SetDefaultPolicies()
        {
            cbOptional.Checked = true;
            cbPermissive.Checked = false;
            cbRestrictive.Checked = false;
            cbLogEnabled.Checked = false;
            cbCommitOtherChanges.Checked = false;
        }

        /// <summary>
        /// The checkbox states become bytes through GetBitFromCmb and are placed into the SQL as
        /// literals, while the database name goes in as a parameter. The batch updates the existing
        /// row for that DatabaseID or inserts one.
        /// </summary>
        private void WriteDownPoliciesValues()
        {
            try
            {
                byte isPermissive = GetBitFromCmb(cbPermissive);
                byte isRestrictive = GetBitFromCmb(cbRestrictive);
                byte isLogged = GetBitFromCmb(cbLogEnabled);
                byte isCommitAllChanges = GetBitFromCmb(cbCommitOtherChanges);
                string sharedDb;
                m_databasesForSystemObjects.TryGetValue(m_dbName, out sharedDb);
                // The INSERT gives no column list, so its values must follow the table's column
                // order: DatabaseID, check-out, lock, log and commit flags.
                string queryPoliciesValues = $@"IF EXISTS (SELECT DatabaseID FROM {sharedDb}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_POLICIES_TABLE_NAME} WHERE DatabaseID = DB_ID(@DatabaseName))
                                            BEGIN
                                                UPDATE {sharedDb}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_POLICIES_TABLE_NAME}
	                                            SET {Resource.COL_CHECK_OUT_BEFORE_EDIT} = {isPermissive}, 
                                                    {Resource.COL_LOCK_BEFORE_EDIT} = {isRestrictive}, 
                                                    {Resource.COL_LOG_CHANGES} = {isLogged},
                                                    {Resource.COL_COMMIT_OTHER_CHANGES} = {isCommitAllChanges}
                                                WHERE DatabaseID = DB_ID(@DatabaseName)
                                            END
                                            ELSE
                                            BEGIN
                                               INSERT INTO {sharedDb}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_POLICIES_TABLE_NAME}
                                               VALUES
                                               (
	                                            DB_ID(@DatabaseName),
	                                            {isPermissive},
	                                            {isRestrictive},
                                                {isLogged},
                                                {isCommitAllChanges}
                                               )
                                            END";
                string connectionString;
                // Without a stored connection string nothing is written and no warning is shown.
                if (m_connectionStrings.TryGetValue(m_dbName, out connectionString))
                {
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    using (SqlCommand command = new SqlCommand(queryPoliciesValues, connection))
                    {
                        command.Parameters.AddWithValue("@DatabaseName", m_dbName);
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike loading, a failed write warns the user as well as logging, so they know
                // the policies were not stored.
                MetroMessageSC.Warning(this, ResourceHelper.PoliciesError, MessageBoxButtons.OK);
                LogHelper.LogException("Error in OptionsDialogForm::WriteDownPoliciesValues {0}", ex);
            }
        }

        /// <summary>
        /// Initialize tooltips with descriptions for Settings dialog
        /// </summary>
        private void InitializeTooltips()
        {
            // The help icons get their texts from resources, and the server and database pickers
            // on several tabs reuse the same strings. A failure here is only logged, so OnLoad
            // continues.
            try
            {
                pbObjectCheckUpInterval.Description = SelsaRen.SourceControlTool.Properties.Resources.STATUS_CHECK_UP_INTERVAL;
                pbHistoryChangesetsNumber.Description = SelsaRen.SourceControlTool.Properties.Resources.HISTORY_CHANGESETS_NUMBER;
                pbLabelsNumber.Description = SelsaRen.SourceControlTool.Properties.Resources.LABELS_NUMBER;
                pbRequireComment.Description = SelsaRen.SourceControlTool.Properties.Resources.REQUIRE_COMMENT;
                pbCommentBlock.Description = SelsaRen.SourceControlTool.Properties.Resources.COMMENT_BLOCK;
                pbDifferences.Description = SelsaRen.SourceControlTool.Properties.Resources.SHOW_DIFFERENT_ROWS;
                pbDefaultTool.Description = SelsaRen.SourceControlTool.Properties.Resources.DEFAULT_TOOL;
                pbDifferencesOptions.Description = SelsaRen.SourceControlTool.Properties.Resources.DIFFERENCES_OPTIONS;
                pbWarnAboutPendChanges.Description = SelsaRen.SourceControlTool.Properties.Resources.WARN_ABOUT_PEND_CHANGES;
                pbPoliciesWarning.Description = SelsaRen.SourceControlTool.Properties.Resources.WARN_POLICIES_CHANGING;
                pbOptional.Description = SelsaRen.SourceControlTool.Properties.Resources.POLICY_OPTIONAL;
                pbPermissive.Description = SelsaRen.SourceControlTool.Properties.Resources.POLICY_PERMISSIVE;
                pbRestrictive.Description = SelsaRen.SourceControlTool.Properties.Resources.POLICY_RESTRICTIVE;
                pbLogEnabled.Description = SelsaRen.SourceControlTool.Properties.Resources.LOGGING_STATUS;
                pbCommitOtherChanges.Description = SelsaRen.SourceControlTool.Properties.Resources.COMMIT_ALL_CHANGES;
                pbServers.Description = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_SERVER_TOOLTIP;
                pbDatabases.Description = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_DATABASE_TOOLTIP;
                pbCustomScriptsFolderLocation.Description = SelsaRen.SourceControlTool.Properties.Resources.CUSTOM_FOLDER_TOOLTIP;
                pbExternalConnections.Description = SelsaRen.SourceControlTool.Properties.Resources.IMPORT_EXTERNAL_CONNECTIONS;
                pbDatabasesCustomScripts.Description = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_DATABASE_TOOLTIP;
                pbServersCustomScripts.Description = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_SERVER_TOOLTIP;
                pbRepoWorkingCopy.Description = SelsaRen.SourceControlTool.Properties.Resources.REPO_WORKING_COPY;
                pbUseAlternativeEngine.Description = SelsaRen.SourceControlTool.Properties.Resources.ALTERNATIVE_SYNC_ENGINE;
                pbTooltipPolicyChecking.Description = SelsaRen.SourceControlTool.Properties.Resources.TFS_POLICY_CHECKING;
                connectionGlobal.ServerTooltipDescription = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_SERVER;
                connectionGlobal.DatabaseTooltipDescription = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_DATABASE;
                connectionLocal.ServerTooltipDescription = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_SERVER;
                connectionLocal.DatabaseTooltipDescription = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_DATABASE;
                pbServerIgnore.Description = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_SERVER;
                pbDatabaseIgnore.Description = SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_DATABASE;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in OptionsDialogForm::InitializeTooltips {0}", ex);
            }
        }
    }
}
