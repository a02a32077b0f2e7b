// The object search screen's methods and designer handlers that stand in neither half of the class (D to F, M to Z).
namespace SelsaRen.Search.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.UI;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Search.Properties;
    using SelsaRen.Search.Types;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using CurrentSession = SelsaRen.Common.Db.CurrentSession;

    public partial class DatabaseObjectSearchForm
    {
        private readonly List<int> m_quickMatches = new List<int>();
        private int m_quickMatch = -1;
        private bool m_searching;

        /// <summary>
        /// The query the object search fills (GetSearchQueryFormatted) and runs on each database: no resource or file of the
        /// sources holds it, so a search stops here.
        /// </summary>
        private static string ObjectSearchQuery
        {
            get { throw new InvalidOperationException("The object search query is missing."); }
        }

        #region Loading

        private void Reload(object sender, DoWorkEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<object, DoWorkEventArgs>(Reload), sender, e);
                return;
            }

            var activeNode = GetActiveNode();
            var activeSessions = GetActiveSessions();

            if (activeNode == null && activeSessions != null && activeSessions.Any())
            {
                activeNode = new SqlNode(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, activeSessions[0]);
            }

            if (SearchUIHelper.TempSession != null && !m_IsInitialLoading)
            {
                m_currentSession = SearchUIHelper.TempSession;
                SearchUIHelper.TempSession = null;
            }
            else if (activeNode != null)
            {
                m_currentSession = activeNode.Session;
                m_IsInitialLoading = false;
            }

            if (activeSessions != null)
            {
                foreach (var newSession in activeSessions)
                {
                    this.OnServerConnected(newSession);
                }
            }

            if (m_currentSession == null)
            {
                return;
            }

            m_refactor.ForceInitRefactor(m_currentSession);

            UpdateCmbServerItems();

            this.cmbDatabases.Properties.Items.Clear();

            List<ComboBoxItemWrapper> items;
            try
            {
                var onlineDbs = m_refactor.GetDatabase();
                if (m_refactor.SqlServerVersion >= 0)
                {
                    onlineDbs = m_refactor.GetOnlineDatabase();
                }
                else
                {
                    onlineDbs = m_refactor.GetSupportedAzureOnlineDatabases();
                }
                items = SearchUIHelper.ConvertDatabasesToUiComboboxItems(onlineDbs);
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Error(ex.Message);
                MetroMessage.Info(this, GuiStrings.TEXT_SEARCH_PERMISSIONS);
                return;
            }

            LoadDBHistory();

            // the session's database is checked, else the one used last on this server, else all of them
            string database = string.IsNullOrEmpty(m_currentSession.DatabaseName) ? checkDBServer() : m_currentSession.DatabaseName;
            bool all = string.IsNullOrEmpty(database) || database == GuiStrings.ALL_DATABASES;
            foreach (ComboBoxItemWrapper item in items)
            {
                this.cmbDatabases.Properties.Items.Add(item.Text, !item.IsSeparator && (all || item.Text == database));
            }
            this.cmbDatabases.SetEditValue(this.cmbDatabases.EditValue);
        }

        private void ReloadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<object, RunWorkerCompletedEventArgs>(ReloadCompleted), sender, e);
                return;
            }

            if (m_connectedServersList.Any())
            {
                LoadAppSettings();
            }
        }

        private void UpdateCmbServerItems()
        {
            if (!m_ForceRefreshServer && this.cmbServers.Properties.Items.Count > 0)
                return;

            this.cmbServers.Properties.Items.Clear();

            foreach (var server in m_connectedServersList)
            {
                this.cmbServers.Properties.Items.Add(server, server, 0);
            }

            SearchUIHelper.SetIndexByText(this.cmbServers, m_currentSession.ServerName);
            m_ForceRefreshServer = false;
        }

        private void ManageListObjectTypes()
        {
            m_listObjectTypes.Clear();
            foreach (string type in new[]
            {
                TYPE_ASSEMBLIES, TYPE_ASYMMETRIC_KEYS, TYPE_CERTIFICATES, TYPE_CONSTRAINTS, TYPE_COLUMNS, TYPE_CONTRACTS, TYPE_CREDENTIALS,
                TYPE_DDL_TRIGGERS, TYPE_DEFAULTS, TYPE_EVENT_NOTIFICATIONS, TYPE_FOREIGN_KEY, TYPE_FULL_TEXT_CATALOGS, TYPE_FULL_TEXT_STOPLIST,
                TYPE_INDEXES, TYPE_MESSAGE_TYPES, TYPE_PARAMETERS, TYPE_PARTITION_FUNCTIONS, TYPE_PARTITION_SCHEMAS, TYPE_QUEUES,
                TYPE_REMOTE_SERVICE_BINDINGS, TYPE_ROLES, TYPE_ROUTES, TYPE_RULES, TYPE_SCHEMAS, TYPE_SEARCH_PROPERTY_LISTS, TYPE_SEQUENCES,
                TYPE_SERVICES, TYPE_STORED_PROCEDURES, TYPE_SYMMETRIC_KEYS, TYPE_SYMONYMS, TYPE_SYSTEM_FUNCTIONS, TYPE_SYSTEM_TABLES,
                TYPE_TRIGGERS, TYPE_USER_DEFINED_DATATYPES, TYPE_USER_DEFINED_FUNCTIONS, TYPE_USER_TABLES, TYPE_USERS, TYPE_VIEWS,
                TYPE_XML_SCHEMA_COLLECTIONS,
            })
            {
                m_listObjectTypes.Add(new ObjectTypeFilterItem(type, null) { IsChecked = true });
            }
        }

        private void SetCommandIcons()
        {
            this.cmdNavigateToTheNode.Glyph = Icons.NavigateToObjectExplorer.Small();
            this.cmdCollapseAll.Glyph = Icons.CollapseAll.Small();
            this.cmdExpandAll.Glyph = Icons.ExpandAll.Small();
            this.Filter.Glyph = Icons.SearchGrid.Small();
            this.Rename.Glyph = Icons.Rename.Small();
            this.Visual.Glyph = Icons.Compare.Small();
            this.mnuCopyToClipboard.Glyph = Icons.Copy.Small();
            this.mnuSaveAs.Glyph = Icons.Save.Small();
            this.mnuSaveAsCSV.Glyph = Icons.SaveCsv.Small();
            this.mnuSaveAsHTML.Glyph = Icons.SaveHtml.Small();
            this.mnuSaveAsXML.Glyph = Icons.SaveXml.Small();
        }

        #endregion

        #region Search

        /// <summary>
        /// Saves the search in the history and searches the checked databases of the chosen server.
        /// </summary>
        private void Find()
        {
            if (m_currentSession == null || !CheckSearch())
                return;
            if (m_searching)
                return;
            m_searching = true;

            SaveSearchHistory();

            lock (m_tblLockObject)
            {
                m_ResultsTable.Clear();
            }
            grdResults.DataSource = m_ResultsTable;
            this.Cursor = Cursors.WaitCursor;
            lblStatus.Caption = GuiStrings.OBJECT_SEARCH_STATUSBAR_SEARCHING.Format(0);

            var databases = cmbDatabases.Properties.Items.Where(i => i.CheckState == CheckState.Checked && Convert.ToString(i.Value) != "-")
                .Select(i => Convert.ToString(i.Value)).ToList();
            var session = m_currentSession;
            m_searchBackgroundWorker = TypeSafeBackgroundWorker.CreateInstance();
            m_searchBackgroundWorker.DoWork<List<string>, string, int>(databases, args => SearchDatabases(args, session), SearchCompleted, null);
        }

        /// <summary>
        /// Stops a running search: the search worker is asked to cancel and stops before the next database (the add-ins
        /// call it when the search window is hidden).
        /// </summary>
        public void StopSearching()
        {
            if (m_searchBackgroundWorker != null)
                m_searchBackgroundWorker.CancelAsync();
        }

        private string SearchDatabases(DoWorkArgument<List<string>> args, Session session)
        {
            try
            {
                string query = ObjectSearchQuery;
                foreach (string database in args.Argument)
                {
                    if (args.TypeSaveBackgroundWorker.CancelationPending)
                        break;
                    var builder = new SqlConnectionStringBuilder(session.ConnectionString) { InitialCatalog = database };
                    using (var connection = new SqlConnection(builder.ConnectionString))
                    using (var command = new SqlCommand(GetSearchQueryFormatted(query), connection))
                    {
                        var table = m_ResultsTable.Clone();
                        connection.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            table.Load(reader);
                        }
                        AddDataToResultGrid(table);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                return ex.Message;
            }
        }

        private void SearchCompleted(WorkerResult<string> result)
        {
            m_searching = false;
            this.Cursor = Cursors.Default;
            InitFilterValuesGridObjects();
            if (result.Result != null)
            {
                lblStatus.Caption = result.Result;
                pnlStatusBar.Appearance.BackColor = Color.FromArgb(80, 80, 80);
                return;
            }
            lblStatus.Caption = GuiStrings.OBJECT_SEARCH_STATUSBAR_SEARCHING.Format(m_ResultsTable.Rows.Count);
            pnlStatusBar.Appearance.BackColor = Color.FromArgb(0, 122, 204);
        }

        /// <summary>
        /// Keeps the search in the history of its server: a search typed again updates its entry, a new one is added
        /// (at most 20 are kept, the oldest goes first); the history and the last database are saved in the options.
        /// </summary>
        private void SaveSearchHistory()
        {
            try
            {
                m_history = CheckUpdateData(cmbSearchText.Text);
                if (m_history != null)
                {
                    FillHistory(m_history);
                }
                else if (cmbSearchText.Text.Length > 0)
                {
                    if (m_search.HistoryObjectSearchList.Count >= 20)
                    {
                        m_search.HistoryObjectSearchList.RemoveAt(0);
                    }
                    m_history = new HistoryObjectSearch();
                    FillHistory(m_history);
                    m_search.HistoryObjectSearchList.Add(m_history);
                }
                pnlHistory.Visible = false;

                ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList = m_search.HistoryObjectSearchList;

                var lastDatabases = m_objectArray.LastObjectDBArray ?? (m_objectArray.LastObjectDBArray = new List<Last_Used_DB.LastDBObject>());
                var last = lastDatabases.FirstOrDefault(d => d.ServerName == cmbServers.Text);
                if (last == null)
                {
                    last = new Last_Used_DB.LastDBObject { ServerName = cmbServers.Text };
                    lastDatabases.Add(last);
                }
                last.DataBaseName = cmbDatabases.Text;
                ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.LastDBObjectSearchList = lastDatabases;

                ApplicationOptions.Instance.Save();
                InsertData();
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
            }
        }

        private void FillHistory(HistoryObjectSearch history)
        {
            history.SearchText = cmbSearchText.Text;
            history.ServerName = cmbServers.Text;
            history.DataBaseName = cmbDatabases.Text;
            history.ObjectNames = chkIncludeObjectNames.Checked;
            history.ObjectBodies = chkIncludeObjectBodies.Checked;
            history.ExactMatch = chkExactMatch.Checked;
            history.SystemObjects = chkIncludeSystemObjects.Checked;
            history.EscapeCharacter = txtEscape.Text;
            history.ObjectTypes.Clear();
            foreach (ObjectTypeFilterItem item in m_listObjectTypes)
            {
                if (item.IsChecked)
                    history.ObjectTypes.Add(item.ObjectType);
            }
        }

        /// <summary>
        /// Puts a history entry's settings back on the screen.
        /// </summary>
        private void ApplyHistory(HistoryObjectSearch history)
        {
            chkIncludeObjectNames.Checked = history.ObjectNames;
            chkIncludeObjectBodies.Checked = history.ObjectBodies;
            chkExactMatch.Checked = history.ExactMatch;
            chkIncludeSystemObjects.Checked = history.SystemObjects;
            txtEscape.Text = history.EscapeCharacter;
            if (history.ObjectTypes.Count > 0)
            {
                foreach (CheckedListBoxItem item in cmbObjects.Properties.Items)
                {
                    item.CheckState = history.ObjectTypes.Contains(((ObjectTypeFilterItem)item.Value).ObjectType) ? CheckState.Checked : CheckState.Unchecked;
                }
                cmbObjects.SetEditValue(cmbObjects.EditValue);
            }
            pnlHistory.Visible = false;
        }

        #endregion

        #region Results

        private DataRow GetActiveGridRow()
        {
            return (grdResultsView.GetRow(grdResultsView.FocusedRowHandle) as DataRowView)?.Row;
        }

        private void GetManagerInvokeParameters(out CurrentSession cs, out string displayed_object_type, out string object_name,
            out string table_name, out string schema_name, out string database_name)
        {
            DataRow row = GetActiveGridRow();
            if (row == null)
            {
                throw new InvalidOperationException(GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER);
            }

            displayed_object_type = SearchUIHelper.GetRowsColumnStringValue(row, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_TYPE, true, true);
            object_name = SearchUIHelper.GetRowsColumnStringValue(row, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJECT, true, true);
            table_name = SearchUIHelper.GetRowsColumnStringValue(row, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_PARENTOBJECT, true, true) ?? string.Empty;
            schema_name = SearchUIHelper.GetRowsColumnStringValue(row, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OWNER, true, true) ?? string.Empty;
            database_name = SearchUIHelper.GetRowsColumnStringValue(row, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE, true, true);

            var info = m_currentSession.CurrentSession;
            cs = new CurrentSession(cmbServers.Text, database_name, info.TrustedConnection, info.Login, info.Password);
        }

        private void ShowSelectedObjectDetails()
        {
            DataRow row = GetActiveGridRow();
            string definition = row == null ? null : SearchUIHelper.GetRowsColumnStringValue(row, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJDEFINITION, true, true);
            sqlEditor.Text = definition ?? string.Empty;
            splitContainerControl1.PanelVisibility = string.IsNullOrEmpty(definition) ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both;
        }

        private void cmdNavigateToTheNode_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                CurrentSession cs;
                string type, objectName, tableName, schemaName, databaseName;
                GetManagerInvokeParameters(out cs, out type, out objectName, out tableName, out schemaName, out databaseName);
                if (SetActiveNode != null)
                {
                    SetActiveNode(new SqlNode(objectName, schemaName, tableName, string.Empty, type, string.Empty, new Session(cs.ConnectionString)));
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Warning(MainWindow, ex.Message, MessageBoxButtons.OK);
                SearchLogger.Instance.Exception(ex);
            }
        }

        private void Rename_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (grdResultsView.SelectedRowsCount > 1)
                {
                    MetroMessage.Message(MainWindow, GuiStrings.SAFE_RENAME_MULTIPLE_OBJECTS_SELECTED, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                CurrentSession cs;
                string type, objectName, tableName, schemaName, databaseName;
                GetManagerInvokeParameters(out cs, out type, out objectName, out tableName, out schemaName, out databaseName);
                var session = new Session(cs.ConnectionString);
                string renameBatch = AddinWrapper.SafeRename(new SqlNode(objectName, schemaName, tableName, string.Empty, type, string.Empty, session), MainWindow, null);
                if (NewQueryWindow != null && !string.IsNullOrEmpty(renameBatch))
                    NewQueryWindow("Safe rename " + objectName, renameBatch, session);
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                MetroMessage.Warning(null, ex.Message, MessageBoxButtons.OK);
            }
        }

        private void Visual_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                CurrentSession cs;
                string type, objectName, tableName, schemaName, databaseName;
                GetManagerInvokeParameters(out cs, out type, out objectName, out tableName, out schemaName, out databaseName);
                AddinWrapper.ViewDependencies(new SqlNode(objectName, schemaName, tableName, string.Empty, type, string.Empty, new Session(cs.ConnectionString)), MainWindow);
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                MetroMessage.Warning(null, ex.Message, MessageBoxButtons.OK);
            }
        }

        private void cmdExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            grdResultsView.ExpandAllGroups();
        }

        private void cmdCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            grdResultsView.CollapseAllGroups();
        }

        private void Filter_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            grdResultsView.OptionsView.ShowAutoFilterRow = Filter.Checked;
            ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.TableFilter = Filter.Checked;
            ApplicationOptions.Instance.Save();
        }

        private void mnuCopyCell_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.CopyGridCell(grdResultsView);
        }

        private void mnuCopyAsTabDelimited_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.CopyGridToClipboard(grdResultsView, FindForm());
        }

        private void mnuCopyAsCSV_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.CopyGridToClipboardAsCSV(grdResultsView);
        }

        private void mnuCopyAsHTML_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.CopyGridToClipboardAsHtml(grdResultsView);
        }

        private void mnuCopyAsXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.CopyGridToClipboardAsXml(grdResultsView);
        }

        private void mnuSaveAsCSV_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.SaveGridAsCSV(grdResultsView, FindForm());
        }

        private void mnuSaveAsHTML_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.SaveGridAsHtml(grdResultsView, FindForm());
        }

        private void mnuSaveAsXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.SaveGridAsXml(grdResultsView, FindForm());
        }

        #endregion

        #region Search options

        private void cmbObjects_CheckedValuesChanged(object sender, EventArgs e)
        {
            int checkedCount = 0;
            foreach (CheckedListBoxItem item in cmbObjects.Properties.Items)
            {
                var type = (ObjectTypeFilterItem)item.Value;
                type.IsChecked = item.CheckState == CheckState.Checked;
                if (m_listObjectTypes.Contains(type.ObjectType))
                    m_listObjectTypes[type.ObjectType].IsChecked = type.IsChecked;
                if (type.IsChecked)
                    checkedCount++;
            }

            m_SupressChkObjectsChange = true;
            chkObjects.CheckState = checkedCount == 0 ? CheckState.Unchecked
                : checkedCount == cmbObjects.Properties.Items.Count ? CheckState.Checked : CheckState.Indeterminate;
            chkObjects.Text = checkedCount == cmbObjects.Properties.Items.Count ? UNCHECK_ALL_TEXT : CHECK_ALL_TEXT;
            m_SupressChkObjectsChange = false;
        }

        private void cmbObjects_DrawListBoxItem(object sender, ListBoxDrawItemEventArgs e)
        {
        }

        private void cmbDatabases_Properties_DrawListBoxItem(object sender, ListBoxDrawItemEventArgs e)
        {
        }

        private void cmbServers_SelectedValueChanged(object sender, EventArgs e)
        {
            Session session;
            if (m_connectedServerSessions.TryGetValue(cmbServers.Text, out session) && session != m_currentSession)
            {
                SearchUIHelper.TempSession = session;
                InitDatabaseObjectSearch();
            }
        }

        private void ComboBoxes_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                (sender as ComboBoxEdit)?.ShowPopup();
        }

        private void cmbSearchText_DropDown(object sender, EventArgs e)
        {
            InsertData();
        }

        private void cmbSearchText_Closed(object sender, ClosedEventArgs e)
        {
            var history = CheckUpdateData(cmbSearchText.Text);
            if (history != null)
                ApplyHistory(history);
        }

        private void cmbSearchText_TextChanged(object sender, EventArgs e)
        {
            if (!m_userIsTyping)
                return;
            // a typed search already in the history with other settings offers to update them
            pnlHistory.Visible = CheckDataChange(CheckUpdateData(cmbSearchText.Text)) == 2;
        }

        private void cmbSearchText_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                e.IsInputKey = true;
        }

        private void cmbSearchText_KeyDown(object sender, KeyEventArgs e)
        {
            m_userIsTyping = true;
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                Find();
            }
        }

        private void cmbSearchText_KeyUp(object sender, KeyEventArgs e)
        {
            m_typedText = cmbSearchText.Text;
            m_userIsTyping = false;
        }

        private void DatabaseObjectSearchForm_Resize(object sender, EventArgs e)
        {
            this.cmbObjects.Properties.PopupFormMinSize = new Size(this.cmbObjects.Width, 200);
        }

        #endregion

        #region Quick search in the object's script

        private void SqlEditor_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F)
            {
                this.pnlQuickSearch.Visible = true;
                this.txtQuickSearch.Focus();
                this.txtQuickSearch.Text = sqlEditor.SelectedText;
                QuickSearchPreview('d');
            }
        }

        private void txtQuickSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                QuickSearchPreview(e.Shift ? 'u' : 'd');
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.pnlQuickSearch.Visible = false;
                sqlEditor.Focus();
            }
        }

        private void BtnNextMatch_Click(object sender, EventArgs e)
        {
            QuickSearchPreview('d');
        }

        private void BtnPrevMatch_Click(object sender, EventArgs e)
        {
            QuickSearchPreview('u');
        }

        /// <summary>
        /// Selects the next ('d') or previous ('u') place of the quick-search text in the object's script (case ignored,
        /// wrapping at either end) and shows which of how many it is.
        /// </summary>
        private void QuickSearchPreview(char direction)
        {
            string text = txtQuickSearch.Text;
            string script = sqlEditor.Text;
            m_quickMatches.Clear();
            if (!string.IsNullOrEmpty(text))
            {
                for (int index = script.IndexOf(text, StringComparison.OrdinalIgnoreCase); index >= 0; index = script.IndexOf(text, index + 1, StringComparison.OrdinalIgnoreCase))
                    m_quickMatches.Add(index);
            }
            if (m_quickMatches.Count == 0)
            {
                m_quickMatch = -1;
                txtQuickResults.Text = "0/0";
                return;
            }

            int caret = sqlEditor.SelectionStart;
            if (direction == 'u')
            {
                int previous = m_quickMatches.FindLastIndex(i => i < caret);
                m_quickMatch = previous >= 0 ? previous : m_quickMatches.Count - 1;
            }
            else
            {
                int from = sqlEditor.SelectionLength > 0 ? caret + 1 : caret;
                int next = m_quickMatches.FindIndex(i => i >= from);
                m_quickMatch = next >= 0 ? next : 0;
            }
            sqlEditor.Select(m_quickMatches[m_quickMatch], text.Length);
            sqlEditor.ScrollToCaret();
            txtQuickResults.Text = (m_quickMatch + 1) + "/" + m_quickMatches.Count;
        }

        #endregion
    }
}
