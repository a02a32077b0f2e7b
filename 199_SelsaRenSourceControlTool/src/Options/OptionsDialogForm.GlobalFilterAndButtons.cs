namespace SelsaRen.SourceControlTool.Options
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using SelsaRen.Common.SourceControl.UI;
    using SelsaRen.Common.UI;
    using SelsaRen.SourceControl.SC.Wrapper;
    using SelsaRen.SourceControlTool.Options.Internal;
    using DevExpress.XtraBars.Navigation;

    using Helper = SelsaRen.SourceControlTool.Helper;
    using ObjectItem = SelsaRen.Common.SC.ObjectItem<SelsaRen.Common.SC.GenericClass>;
    using Resource = SelsaRen.Common.SC.Properties.Resource;
    using resource = SelsaRen.SourceControlTool.ResourceHelper;

    /// <summary>
    /// Options form
    /// </summary>
    public partial class OptionsDialogForm : DevExpress.XtraEditors.XtraForm, IUpdaterOptions
    {
        #region Events handlers
        /// <summary>
        /// Method for actions if global schemas are modified
        /// </summary>
        /// <param name="targetDatabase">Selected database for linking</param>
        /// <param name="scripts">Scripts for reset schemas</param>
        private void GlobalSchemasModified(string targetDatabase, List<string> scripts)
        {
            //Excluding the schemas that are checked, leaving unchecked schemas that were not 
            //already unchecked globally
            foreach (var schema in this.globalObjectFilterOptions.Map.FilteredSchemaCollection)
            {
                // Matches on Owner only, so an existing global exclusion for the same owner counts
                // whatever its Type. FirstOrDefault gives null when there is no match.
                var filter = m_schemasGloballyExcluded.Where(s => s.Owner == schema.Owner)
                    .FirstOrDefault();

                // Only schemas that are unchecked and not yet excluded globally get an 'ins'. A
                // schema that is already excluded never gets a second insert.
                if (schema.IsChecked == false
                && filter == null)
                {
                    //Refreshing only database that is selected for linking
                    string insert = string.Format("USE " + QuoteSqlIdentifier(targetDatabase) +
                                                      $" EXEC {Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME} " +
                                                      "@action = N'ins', @name = ''," +
                                                      $"@schema = N'{EscapeSqlLiteral(schema.Owner)}'," +
                                                      $"@database = N'{EscapeSqlLiteral(m_selectedDatabaseName)}'," +
                                                      $"@type = N'{schema.Type.ToString().ToUpper()}'," +
                                                      $"@user = N'{EscapeSqlLiteral(m_currentUser)}'");
                    // The statement runs in targetDatabase, but @database records
                    // m_selectedDatabaseName, which the local filtering combo sets. The two can
                    // differ. Schema entries send an empty @name, while object entries send the
                    // object's name.
                    scripts.Add(insert);
                }
            }

            //Removing the schemas that are globally filtered, and now are unchecked
            foreach (var schema in globalObjectFilterOptions.IncludedGlobalSchemas)
            {
                //Refreshing only database that is selected for linking
                string delete = string.Format("USE " + QuoteSqlIdentifier(targetDatabase) +
                                                  $" EXEC {Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME} " +
                                                  "@action = N'del', " +
                                                  "@name = ''," +
                                                  $"@schema = N'{EscapeSqlLiteral(schema.Owner)}'," +
                                                  $"@database = N'{EscapeSqlLiteral(m_selectedDatabaseName)}'," +
                                                  $"@type = N'{schema.Type.ToString().ToUpper()}'," +
                                                  $"@user = N'{EscapeSqlLiteral(m_currentUser)}'");
                // Every schema in IncludedGlobalSchemas gets a 'del' with no further check. These
                // deletes come after all inserts from the first loop, so the list holds inserts
                // first and deletes last.
                scripts.Add(delete);
            }
        }

        /// <summary>
        /// Method for actions if global objects are modified
        /// </summary>
        /// <param name="targetDatabase">Selected database for linking</param>
        /// <param name="scripts">Scripts for reset objects</param>
        private void GlobalObjectsModified(string targetDatabase, List<string> scripts)
        {
            // Each changed object yields exactly one script. Unchecked adds the exclusion ('ins')
            // and checked removes it ('del'). Objects not in ChangedGlobalObjects produce nothing.
            foreach (var excludedObj in this.globalObjectFilterOptions.ChangedGlobalObjects)
            {
                if (excludedObj.IsChecked == false)
                {
                    string insert = GlobalObjectInsert(targetDatabase, excludedObj);
                    scripts.Add(insert);
                }
                else
                {
                    //Removing exclusion from the shared schema
                    string delete = GlobalObjectDelete(targetDatabase, excludedObj);
                    scripts.Add(delete);
                }
            }
        }
        #endregion

        #region Global objects modification

        /// <summary>
        /// Get global object deletion script 
        /// </summary>
        /// <param name="targetDatabase">Database name where user change the global options filter</param>
        /// <param name="excludedObj">Global excluded object that user change globally</param>
        /// <returns>Global object detete script</returns>
        private string GlobalObjectDelete(string targetDatabase, ObjectItem excludedObj)
        {
            // Matches GlobalObjectInsert except for @action. Keep the two parameter lists in step.
            string delete = string.Format("USE " + QuoteSqlIdentifier(targetDatabase) +
                                          $" EXEC {Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME} " +
                                          "@action = N'del', " +
                                          $"@name = N'{EscapeSqlLiteral(excludedObj.Name)}'," +
                                          $"@schema = N'{EscapeSqlLiteral(excludedObj.Owner)}'," +
                                          $"@database = N'{EscapeSqlLiteral(m_selectedDatabaseName)}'," +
                                          $"@type = N'{excludedObj.Type.ToString().ToUpper()}'," +
                                          $"@user = N'{EscapeSqlLiteral(m_currentUser)}'");

            return delete;
        }

        /// <summary>
        /// Get global object insert script 
        /// </summary>
        /// <param name="targetDatabase">Database name where user change the global options filter</param>
        /// <param name="excludedObj">Global excluded object that user change globally</param>
        /// <returns>Global object insert script</returns>
        private string GlobalObjectInsert(string targetDatabase, ObjectItem excludedObj)
        {            
            // Matches GlobalObjectDelete except for @action. Keep the two parameter lists in step.
            string insert = string.Format("USE " + QuoteSqlIdentifier(targetDatabase) +
                                          $" EXEC {Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME} " +
                                          "@action = N'ins'," +
                                          $" @name = N'{EscapeSqlLiteral(excludedObj.Name)}'," +
                                          $"@schema = N'{EscapeSqlLiteral(excludedObj.Owner)}'," +
                                          $"@database = N'{EscapeSqlLiteral(m_selectedDatabaseName)}'," +
                                          $"@type = N'{excludedObj.Type.ToString().ToUpper()}'," +
                                          $"@user = N'{EscapeSqlLiteral(m_currentUser)}'");

            return insert;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal
        /// </summary>
        /// <param name="value">Value to escape</param>
        /// <returns>Escaped value</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles every single quote so the value cannot end the N'...' literal early, e.g.
            // a'b becomes a''b. A null value stays null, and interpolating null adds nothing, so
            // the script then carries an empty literal N''.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Quotes a database name for use in a USE statement
        /// </summary>
        /// <param name="name">Database name</param>
        /// <returns>Quoted database name</returns>
        private static string QuoteSqlIdentifier(string name)
        {
            // Wraps the name in brackets and doubles any closing bracket inside it, e.g. Sales]Db
            // becomes [Sales]]Db]. A null name is treated as empty and gives [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        #endregion

        #region Buttons events

        /// <summary>
        /// Default button click event, resets all options to default values
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnDefaultClick(object sender, EventArgs e)
        {
            ResetDefaultValues();
        }

        /// <summary>
        /// OK button click event, saves the options and closes the form
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnOkClick(object sender, EventArgs e)
        {
            // Policies are written only when m_updateDatabase is set. Each database switch in
            // CmbDatabaseSelectedIndexChanged clears the flag.
            if (m_updateDatabase)
            {
                WriteDownPoliciesValues();
            }

            SaveOptions();

            // Read only after SaveOptions has run.
            if (ApplicationOptions.Instance.NeedsReloadMetadata)
            {
                Helper.ReloadMetadata = true;
                // Handlers receive a copy of m_listOfDbForReloadMetadata, so changes they make to
                // it do not reach the form's list. With no subscribers, nothing is invoked.
                ApplicationOptions.Instance.Internal.SourceControlInternal.OnNeedsReloadMetadata?.Invoke(
                    new List<SourceControlOptionsInternal.DmiEventArgs>(m_listOfDbForReloadMetadata),
                    EventArgs.Empty);
            }

            // Saved after the reload notification and before the Helper flags are set and the form
            // closes.
            ApplicationOptions.Instance.Save();
            Helper.RefreshAc = m_refreshAc;
            Helper.ReloadShortcuts = shortcuts.ReloadShortcuts;
            Close();
        }

        /// <summary>
        /// Cancel button click event, closes the form without refreshing
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnCancelClick(object sender, EventArgs e)
        {
            // Cancel clears both flags, including shortcuts.ReloadShortcuts itself, so neither a
            // RefreshAc refresh nor a shortcut reload is requested. This handler saves nothing.
            m_refreshAc = false;
            Helper.RefreshAc = m_refreshAc;
            shortcuts.ReloadShortcuts = false;
            Helper.ReloadShortcuts = shortcuts.ReloadShortcuts;
            Close();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Metro breadcrumb general click history event
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void MbtGeneralClick(object sender, EventArgs e)
        {
            if (navigationFrame == null)
            {
                return;
            }

            var brCrumb = sender as AccordionControlElement;
            if(brCrumb == null)
            {
                return;
            }

            // Clicking the element that is already selected does nothing.
            if (acMain.SelectedElement == brCrumb)
            {
                return;
            }

            // Script options and Administration clear AllowItemSelection and set it back only when
            // their page is actually shown. If the page is refused, it stays false.
            acMain.AllowItemSelection = true;
            //Moving the selected metro breadcrumb to the relevant navigation page            
            switch (brCrumb.Text)
            {
                // Routing goes by the element's Text. A renamed or translated caption matches no
                // case and falls through to default, doing nothing.
                case "General":
                    navigationFrame.SelectedPage = npGeneral;
                    break;
                case "Object filtering":

                    // Only toggles the group. The shown page does not change.
                    acObjectFilteringGroup.Expanded = !acObjectFilteringGroup.Expanded;

                    break;
                case "Action center":

                    navigationFrame.SelectedPage = npAction;

                    // The first two branches differ only in SelectedIndex and do the same work,
                    // and the third covers a single server. Together they show the custom script
                    // controls whenever there is at least one server and a connected database.
                    // Otherwise only the warning shows.
                    if (m_listOfSrv.Count > 1
                        && m_listOfAllConnectedDbs.Any()                        
                        && cmbServersCustomScripts.SelectedIndex == -1)
                    {
                        // The servers combo loads only on the first visit. Later visits keep the
                        // current selection, and the selection-changed handlers reload it.
                        if (!m_customScriptsInitialized)
                        {
                            CmbServersCustomScripts();
                        }
                        m_customScriptsInitialized = true;

                        tlpCustomSctiptLocation.Visible = true;
                        layoutControlCustomScriptDatabase.Visible = true;
                        tlpWarningNoLinkedDB.Visible = false;
                    }
                    else if (m_listOfSrv.Count > 1
                            && m_listOfAllConnectedDbs.Any()                            
                            && cmbServersCustomScripts.SelectedIndex != -1)
                    {
                        if (!m_customScriptsInitialized)
                        {
                            CmbServersCustomScripts();
                        }
                        m_customScriptsInitialized = true;

                        tlpCustomSctiptLocation.Visible = true;
                        layoutControlCustomScriptDatabase.Visible = true;
                        tlpWarningNoLinkedDB.Visible = false;
                    }
                    else if(m_listOfSrv.Count == 1
                        && m_listOfAllConnectedDbs.Any())
                    {
                        if (!m_customScriptsInitialized)
                        {
                            CmbServersCustomScripts();
                        }
                        m_customScriptsInitialized = true;

                        tlpCustomSctiptLocation.Visible = true;
                        layoutControlCustomScriptDatabase.Visible = true;
                        tlpWarningNoLinkedDB.Visible = false;
                    }
                    else
                    {
                        tlpCustomSctiptLocation.Visible = false;
                        layoutControlCustomScriptDatabase.Visible = false;
                        tlpWarningNoLinkedDB.Visible = true;
                    }

                    break;
                case "Script options":
                    acMain.AllowItemSelection = false;

                    // Needs at least one server and a connected database. Otherwise an info
                    // message appears and the page does not change.
                    if (m_listOfSrv.Count > 0
                        && m_listOfAllConnectedDbs.Any())                        
                    {
                        if (!m_ignoreOptionsInitialized)
                        {
                            CmbServersIgnoreOptions();
                        }
                        m_ignoreOptionsInitialized = true;

                        navigationFrame.SelectedPage = npComparison;
                        cmbDatabaseScriptOptionsTab.Focus();

                        acMain.AllowItemSelection = true;
                    }
                    else
                    {
                        MetroMessageSC.Message(this, resource.UnavailableIgnoreTab,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    break;
                case "Connections":

                    navigationFrame.SelectedPage = npConnections;

                    break;
                case "Administration":
                    acMain.AllowItemSelection = false;

                    // Administration needs a connected shared database, not just any connected
                    // database.
                    if (m_listOfSrv.Count > 0
                        && m_listOfAllConnectedSharedDbs.Any())                        
                    {
                        if (!m_adminInitialized)
                        {
                            CmbServersAdmin();
                        }
                        m_adminInitialized = true;

                        // The prompt appears unless the warning option is NO, and not when the
                        // admin page is already showing.
                        if (cbPoliciesWarning.SelectedItem.ToString() != Properties.Resources.NO && navigationFrame.SelectedPage != npAdmin)
                        {
                            DialogResult result = m_dialog.DontShowAgain(this, resource.AdminTabInfo,
                                true, true);
                                // The don't-show-again choice is written back to cbPoliciesWarning
                                // whatever the answer.
                                if (m_dialog.ShowAgain)
                                {
                                    cbPoliciesWarning.EditValue = Properties.Resources.YES;
                                }
                                else
                                {
                                    cbPoliciesWarning.EditValue = Properties.Resources.NO;
                                }

                                // The page opens only on Yes. Any other answer leaves the current
                                // page and AllowItemSelection false.
                                if (result == DialogResult.Yes)
                                {
                                    navigationFrame.SelectedPage = npAdmin;
                                    acMain.AllowItemSelection = true;
                                }
                                // Stored on the options instance whatever the answer. BtnOkClick
                                // calls ApplicationOptions.Instance.Save, and BtnCancelClick does
                                // not.
                                m_sourceControlOptionsPublic.AdminTabMessageShow =
                                    cbPoliciesWarning.SelectedItem.ToString() == Properties.Resources.YES;
                                ApplicationOptions.Instance.Public.SourceControlPublic = m_sourceControlOptionsPublic;
                            }
                        else
                        {
                            navigationFrame.SelectedPage = npAdmin;
                            acMain.AllowItemSelection = true;
                        }
                    }
                    else
                    {
                        MetroMessageSC.Message(this, resource.UnavailableAdminTab,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case "Shortcuts":
                    navigationFrame.SelectedPage = npShortcuts;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Metro breadcrumb object filtering click history event
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void TlpObjectFilteringClick(object sender, EventArgs e)
        {
            if(navigationFrame == null)
            {
                return;
            }

            var brCrumb = sender as AccordionControlElement;
            if(brCrumb == null)
            {
                return;
            }

            if(acMain.SelectedElement == brCrumb)
            {
                return;
            }

            switch(brCrumb.Text)
            {
                case "Local settings":

                    acMain.AllowItemSelection = false;

                    // Local settings need a connected database.
                    if(m_listOfSrv.Count >0 
                        && m_listOfAllConnectedDbs.Any())                        
                    {
                        if(!m_localFilteringInitialized)
                        {
                            CmbServersLocalFilter();
                        }
                        m_localFilteringInitialized = true;

                        navigationFrame.SelectedPage = npFiltering;
                        connectionLocal.DatabseComboBox.Focus();

                        acMain.AllowItemSelection = true;
                    }
                    else
                    {
                        MetroMessageSC.Message(this, resource.UnavailableObjectFilteringTab,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    break;
                case "Global settings":

                    acMain.AllowItemSelection = false;

                    // Global settings need a connected shared database instead.
                    if (m_listOfSrv.Count >0 
                        && m_listOfAllConnectedSharedDbs.Any())                        
                    {
                        if (!m_globalFilteringInitialized)
                        {
                            CmbServersGlobalFilter();
                        }

                        // Custom trigger for event so we can set proper value
                        globalObjectFilterOptions.SetDatabaseName(connectionGlobal.DatabseComboBox.SelectedItem?.ToString() 
                            ?? string.Empty);

                        // SetDatabaseName above runs on every visit, not only the first, and gets
                        // an empty name when no database is selected.
                        m_globalFilteringInitialized = true;

                        navigationFrame.SelectedPage = npGlobalFiltering;
                        connectionGlobal.DatabseComboBox.Focus();

                        acMain.AllowItemSelection = true;
                    }
                    else
                    {
                        MetroMessageSC.Message(this, resource.UnavailableGlobalObjectFilteringTab,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Action center repository working copy browse on click event
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnBrowseClick(object sender, EventArgs e)
        {
            var fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.Description = Properties.Resources.REPO_WORKING_COPY;
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Paths of 220 characters or more are refused with a warning, and the text box
                // keeps its old value. 219 characters is the longest path accepted.
                if (fbd.SelectedPath.Length < 220)
                {
                    txtRepoWorkingCopy.Text = fbd.SelectedPath;
                }
                else
                {
                    MetroMessageSC.Warning(this, Properties.Resources.CHANGE_WCLOCATION_CLOSER_TO_ROOT,
                                MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Custom scripts browse click event
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnBrowseCustomScriptsFolderLocationClick(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog customFolderPath = new System.Windows.Forms.FolderBrowserDialog();
            customFolderPath.Description = Properties.Resources.CUSTOM_FOLDER_TOOLTIP;

            if (customFolderPath.ShowDialog() == DialogResult.OK)
            {
                 // Unlike the working copy path, this path has no length limit.
                 txtFolderLocation.Text = customFolderPath.SelectedPath;
            }
        }

        /// <summary>
        /// Action center custom external options browse click event
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnBrowseExternalOptionsClick(object sender, EventArgs e)
        {
           System.Windows.Forms.OpenFileDialog customExternalOptions = new System.Windows.Forms.OpenFileDialog();
           customExternalOptions.Multiselect = false;
           customExternalOptions.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
           customExternalOptions.Filter = "XML files (*.xml)|*.xml";

            if (customExternalOptions.ShowDialog() == DialogResult.OK)
            {
                txtExternalOptions.Text = customExternalOptions.FileName;
            }

            // ImportConnections runs even when the dialog is cancelled. It then uses whatever path
            // txtExternalOptions already holds.
            ImportConnections();
        }

        /// <summary>
        /// Link options source control server, click event 
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnLinkClick(object sender, EventArgs e)
        {
            LinkOptions(txtUsername.Text, txtPassword.Text);
        }

        /// <summary>
        /// Un-link custom scripts click event, for removing the selected item
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void BtnClearCustomScriptsPathClick(object sender, EventArgs e)
        {
            // Clearing needs confirmation. With nothing linked, only an info message is shown.
            if (!string.IsNullOrEmpty(txtFolderLocation.Text))
            {
                if(MetroMessageSC.Question(this,
                    Properties.Resources.CUSTOM_SCRIPTS_REMOVE,
                     MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    txtFolderLocation.Text = string.Empty;
                }
                
            }
            else
            {
                MetroMessageSC.Info(Properties.Resources.CUSTOM_SCRIPT_NOT_LINKED);
            }
        }

        /// <summary>
        /// Combo box Action center Difference options Default selected change event
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbDefaultToolSelectedIndexChanged(object sender, EventArgs e)
        {
            // Difference options are enabled only while the first tool is selected. No selection
            // (-1) disables them as well.
            cmbDifferencesOptions.Enabled = cmbDefaultTool.SelectedIndex == 0;
            m_refreshAc = true;
        }

        /// <summary>
        /// Combo box Action center Difference options Databases selected change event
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbDifferencesOptionsSelectedIndexChanged(object sender, EventArgs e)
        {
            m_refreshAc = true;
        }

        /// <summary>
        /// Check source control policy helper method
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbDatabaseSelectedIndexChanged(object sender, EventArgs e)
        {
            // ShouldUpdateDatabase runs while m_dbName still names the previous database and
            // before the flag is reset. Moving it below the reset or the assignment changes what
            // it sees.
            ShouldUpdateDatabase();
            m_updateDatabase = false; // reset
            m_dbName = cmbDatabaseAdminTab.SelectedItem?.ToString();

            // m_dbName is null when nothing is selected, and policies load only for a real
            // selection.
            if (cmbDatabaseAdminTab.SelectedIndex != -1)
            {
                LoadDatabasePolicies();
            }
        }

        /// <summary>
        /// Combo box Administration Load servers
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbServersAdminSelectedIndexChanged(object sender, EventArgs e)
        {
            CmbServersAdmin();
        }

        /// <summary>
        /// Combo box Ignore options Load servers
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbServersIgnoreSelectedIndexChanged(object sender, EventArgs e)
        {
            CmbServersIgnoreOptions();
        }

        /// <summary>
        /// Combo box Ignore options load specific checkbox values for selected database
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbDatabaseIgnoreSelectedIndexChanged(object sender, EventArgs e)
        { 
            // CheckToSave runs before Options are replaced, so it looks at the previously loaded
            // database's options. Its result overwrites m_refreshAc rather than adding to it.
            m_refreshAc = comparisonOptions.CheckToSave();

            if (cmbDatabaseScriptOptionsTab.SelectedIndex != -1)
            {
                cmbDatabaseScriptOptionsTab.ForeColor = cmbServersIgnoreTab.ForeColor;
            }
          
            foreach (ScInfoWrapper info in ApplicationOptions.Instance.ScConnections)
            {
                // Matches on the formatted server name and the database. The loop never breaks, so
                // if several connections match, the last one's options stay loaded.
                if (FormatServerName(info.Server).Equals
                    (cmbServersIgnoreTab.SelectedItem)
                    && info.Database.Equals(cmbDatabaseScriptOptionsTab.SelectedItem))
                {
                    // Options must be assigned before ClearOptions, Init and LoadOptions, because
                    // those then work on the new set.
                    comparisonOptions.Options = info.SCInfo.ComparisonOptions;
                    comparisonOptions.ClearOptions();
                    comparisonOptions.Init();
                    comparisonOptions.HideScrollbar(false);
                    comparisonOptions.LoadOptions(true);
                }
            }
        }

        /// <summary>
        /// Method for updating the checkbox values in the method
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CbRequireCommentCheckedChanged(object sender, EventArgs e)
        {
            // A required comment implies a comment block. Setting the other box raises its
            // handler, but the pair settles: the block's handler then finds nothing to change.
            if (cbRequireComment.Checked)
            {
                cbCommentBlock.Checked = true;
            }

            m_refreshAc = true;
        }

        /// <summary>
        /// Method for updating the checkbox values in the method
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CbCommentBlockCheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the block also unchecks the requirement. The requirement's handler then
            // leaves the block alone, so the two handlers do not loop.
            if (!cbCommentBlock.Checked && cbRequireComment.Checked)
            {
                cbRequireComment.Checked = false;                
            }
            m_refreshAc = true;
        }

        #endregion
        #region Comboboxes events

        /// <summary>
        /// Combo box select load databases for local objects filtering
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbServersLocalFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            CmbServersLocalFilter();
        }

        /// <summary>
        /// Method for combo box database for local filtering
        /// </summary>
        /// <param name="sender"><see cref="control"/> that raises selected events</param>
        /// <param name="e"><see cref="eventargs"/> represents the event arguments control that raises the event</param>
        private void CmbDatabasesLocalFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            // The name chosen here is also the @database value in the global exclusion scripts.
            m_selectedDatabaseName = connectionLocal.DatabseComboBox.SelectedItem.ToString();
            RefreshLocalFiltering(m_selectedDatabaseName, false);

            // The global combo follows the local choice only when it lists the same database.
            // Otherwise it keeps its own selection.
            if (connectionGlobal.DatabseComboBox.Properties.Items.Contains(connectionLocal.DatabseComboBox.SelectedItem))
            {
                connectionGlobal.DatabseComboBox.SelectedItem = connectionLocal.DatabseComboBox.SelectedItem;
            }
        }

        #endregion
    }
}
