/*
 * Implements the database object search control's query building, results grid behaviour and
 * settings loading, using DevExpress grid and editor controls. GetSearchQueryFormatted turns the
 * search text, check boxes and object-type list into positional arguments for a SQL template.
 * InitDatabaseObjectSearch starts the background search. The results come back in a DataTable
 * whose columns are defined by InitializeResultsTable. InitFilterValuesGridObjects then reads that
 * table to build sorted, distinct filter lists for each grid column. The grid handlers draw type
 * icons, enable the context menu and navigate to the clicked object. LoadAppSettings fills the
 * object-type combo, then loads history and settings, then checks all types, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Search.Enums;
using SelsaRen.Search.Options;
using SelsaRen.Search.Properties;
using SelsaRen.Search.Types;
using SelsaRen.Search.UserMessages;
using SelsaRen.Common.Db;
using SelsaRen.Common.Formatting.Controls.Comparison;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor.Options;
using SelsaRen.Common.Sql;
using SelsaRen.Common.Utils;
using SelsaRen.Search.Last_Used_DB;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ScintillaNET;

namespace SelsaRen.Search.Controls
{
	public partial class DatabaseObjectSearchForm : DevExpress.XtraEditors.XtraUserControl
	{
        #region UI handlers

        /// <summary>
        /// Builds the search SQL by filling the numbered placeholders of rawSqlQuery from the
        /// current UI state. The argument order is the contract with the template: inserting or
        /// removing an argument shifts every later index, as the index markers below show. Single
        /// quotes are doubled so the text can sit inside a T-SQL string literal, so O'Brien becomes
        /// O''Brien. Each object-type flag is "1" only when the type is present in
        /// m_listObjectTypes and checked; a type that is absent from the list yields "0" rather
        /// than throwing.
        /// </summary>
        private string GetSearchQueryFormatted(string rawSqlQuery)
        {
            // Index 1 falls back to "/" when the escape box is empty or only whitespace. Index 2
            // is the LIKE pattern: with exact match off, "abc" becomes "%abc%". Indexes 3 and 4
            // pass literal braces so the template can emit { and } through the formatter. Indexes
            // 7 and 8 are null. System tables and system functions (indexes 35 and 46) also need
            // chkIncludeSystemObjects to be checked, so unchecking it forces both to "0" even when
            // those types are selected.
            return StringUtility.Format(rawSqlQuery,
                //0
                cmbSearchText.Text.Replace("'", "''"),
                //1
                txtEscape.Text.Trim().Length == 0 ? "/" : txtEscape.Text.Replace("'", "''"),
                //2
                chkExactMatch.Checked ? cmbSearchText.Text.Replace("'", "''") : "%" + cmbSearchText.Text.Replace("'", "''") + "%",
                "{", "}",
                //5
                chkIncludeSystemObjects.Checked ? "1" : "0",
                chkIncludeObjectNames.Checked ? "1" : "0",
                null,
                null,
                chkIncludeObjectBodies.Checked ? "1" : "0",
                //10
                m_listObjectTypes.Contains(TYPE_ASSEMBLIES) && m_listObjectTypes[TYPE_ASSEMBLIES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_ASYMMETRIC_KEYS) && m_listObjectTypes[TYPE_ASYMMETRIC_KEYS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_CERTIFICATES) && m_listObjectTypes[TYPE_CERTIFICATES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_COLUMNS) && m_listObjectTypes[TYPE_COLUMNS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_CONTRACTS) && m_listObjectTypes[TYPE_CONTRACTS].IsChecked ? "1" : "0",
                //15
                m_listObjectTypes.Contains(TYPE_CREDENTIALS) && m_listObjectTypes[TYPE_CREDENTIALS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_DDL_TRIGGERS) && m_listObjectTypes[TYPE_DDL_TRIGGERS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_DEFAULTS) && m_listObjectTypes[TYPE_DEFAULTS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_EVENT_NOTIFICATIONS) && m_listObjectTypes[TYPE_EVENT_NOTIFICATIONS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_FULL_TEXT_CATALOGS) && m_listObjectTypes[TYPE_FULL_TEXT_CATALOGS].IsChecked ? "1" : "0",
                //20
                m_listObjectTypes.Contains(TYPE_INDEXES) && m_listObjectTypes[TYPE_INDEXES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_MESSAGE_TYPES) && m_listObjectTypes[TYPE_MESSAGE_TYPES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_PARAMETERS) && m_listObjectTypes[TYPE_PARAMETERS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_PARTITION_FUNCTIONS) && m_listObjectTypes[TYPE_PARTITION_FUNCTIONS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_PARTITION_SCHEMAS) && m_listObjectTypes[TYPE_PARTITION_SCHEMAS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_QUEUES) && m_listObjectTypes[TYPE_QUEUES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_REMOTE_SERVICE_BINDINGS) && m_listObjectTypes[TYPE_REMOTE_SERVICE_BINDINGS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_ROLES) && m_listObjectTypes[TYPE_ROLES].IsChecked ? "1" : "0",
                //28
                m_listObjectTypes.Contains(TYPE_ROUTES) && m_listObjectTypes[TYPE_ROUTES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_RULES) && m_listObjectTypes[TYPE_RULES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_SCHEMAS) && m_listObjectTypes[TYPE_SCHEMAS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_SERVICES) && m_listObjectTypes[TYPE_SERVICES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_STORED_PROCEDURES) && m_listObjectTypes[TYPE_STORED_PROCEDURES].IsChecked ? "1" : "0",
                //33
                m_listObjectTypes.Contains(TYPE_SYMMETRIC_KEYS) && m_listObjectTypes[TYPE_SYMMETRIC_KEYS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_SYMONYMS) && m_listObjectTypes[TYPE_SYMONYMS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_SYSTEM_TABLES) && m_listObjectTypes[TYPE_SYSTEM_TABLES].IsChecked && chkIncludeSystemObjects.Checked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_TRIGGERS) && m_listObjectTypes[TYPE_TRIGGERS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_USER_DEFINED_DATATYPES) && m_listObjectTypes[TYPE_USER_DEFINED_DATATYPES].IsChecked ? "1" : "0",

                //38
                m_listObjectTypes.Contains(TYPE_USER_DEFINED_FUNCTIONS) && m_listObjectTypes[TYPE_USER_DEFINED_FUNCTIONS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_USER_TABLES) && m_listObjectTypes[TYPE_USER_TABLES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_VIEWS) && m_listObjectTypes[TYPE_VIEWS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_XML_SCHEMA_COLLECTIONS) && m_listObjectTypes[TYPE_XML_SCHEMA_COLLECTIONS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_FULL_TEXT_STOPLIST) && m_listObjectTypes[TYPE_FULL_TEXT_STOPLIST].IsChecked ? "1" : "0",

                //43
                m_listObjectTypes.Contains(TYPE_SEQUENCES) && m_listObjectTypes[TYPE_SEQUENCES].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_SEARCH_PROPERTY_LISTS) && m_listObjectTypes[TYPE_SEARCH_PROPERTY_LISTS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_USERS) && m_listObjectTypes[TYPE_USERS].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_SYSTEM_FUNCTIONS) && m_listObjectTypes[TYPE_SYSTEM_FUNCTIONS].IsChecked && chkIncludeSystemObjects.Checked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_FOREIGN_KEY) && m_listObjectTypes[TYPE_FOREIGN_KEY].IsChecked ? "1" : "0",
                m_listObjectTypes.Contains(TYPE_CONSTRAINTS) && m_listObjectTypes[TYPE_CONSTRAINTS].IsChecked ? "1" : "0"
                );
        }

        /// <summary>
        /// Adds an icon to cells of the Object column only. The icon is chosen from the row's Type
        /// value and set as the context image of the cell's text editor view info before the
        /// default painting runs.
        /// </summary>
        private void grdResultsView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // draw images for certain columns 
            if (e.Column == colObject)
            {
                DataRowView dataRow = grdResultsView.GetRow(e.RowHandle) as DataRowView;
                // Rows without a DataRowView behind them, such as group rows, have no Type value,
                // so they get no icon.
                if (dataRow == null) return;

                var cell = e.Cell as GridCellInfo;
                if (cell != null)
                {
                    // The icon is looked up from the "Type" column of the underlying row, not from
                    // the displayed cell text.
                    Icons icon = GridFunctionsDE.GetGridIcon(dataRow.Row["Type"].ToString());
                    var viewInfo = cell.ViewInfo as TextEditViewInfo;
                    viewInfo.ContextImage = icon.Small();
                    // Layout is recalculated after the image is assigned, so the text is
                    // positioned beside the new image instead of underneath it.
                    viewInfo.CalcViewInfo(e.Graphics);
                }
            }
        }

        private void grdResultsView_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
        }

        private void grdResultsView_CustomDrawGroupRowCell(object sender, RowGroupRowCellEventArgs e)
        {
        }

        private void grdResultsView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking a data row builds a SqlNode for the object in that row and hands it to
        /// SetActiveNode. Clicks on headers, group rows or empty space are ignored by the hit test.
        /// </summary>
        private void grdResultsView_DoubleClick(object sender, EventArgs e)
        {
            DXMouseEventArgs args = e as DXMouseEventArgs;
            GridHitInfo hitInfo = (sender as GridView).CalcHitInfo(args.Location) as GridHitInfo;
            if (hitInfo.InRow || hitInfo.InRowCell)
            {
                try
                {
                    CurrentSession cs;
                    string displayed_object_type, object_name, table_name, schema_name, database_name;

                    // Collects the session, displayed type, object, table, schema and database
                    // names for the focused row; any exception from here onward is shown to the
                    // user and logged rather than propagated.
                    GetManagerInvokeParameters(out cs, out displayed_object_type, out object_name, out table_name,
                        out schema_name, out database_name);

                    // With no SetActiveNode subscriber nothing is navigated. The parameters are
                    // still gathered first, so problems with the row are still reported.
                    if (SetActiveNode != null)
                    {
                        Session session = new Session(cs.ConnectionString);
                        // The node gets a new Session built from the row's connection string; the
                        // two unused name slots are passed as empty strings.
                        SqlNode node = new SqlNode(table_name, object_name, schema_name, string.Empty, displayed_object_type,
                            string.Empty, session, database_name);
                        SetActiveNode(node);
                    }
                }
                catch (Exception ex)
                {
                    MetroMessage.Warning(MainWindow, ex.Message, MessageBoxButtons.OK);
                    SearchLogger.Instance.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Keeps the column customization window above other windows so it is not hidden behind the
        /// host.
        /// </summary>
        private void grdResultsView_ShowCustomizationForm(object sender, EventArgs e)
        {
            (sender as GridView).CustomizationForm.TopMost = true;
        }

        /// <summary>
        /// For the auto filter row only, edit-value changes are buffered with a delay of 2. The
        /// filter then reacts after a pause instead of on every keystroke; editors in normal data
        /// rows keep their default firing mode.
        /// </summary>
        private void grdResultsView_ShownEditor(object sender, EventArgs e)
        {
            if (grdResultsView.IsFilterRow(grdResultsView.FocusedRowHandle))
            {
                grdResultsView.ActiveEditor.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
                grdResultsView.ActiveEditor.Properties.EditValueChangedDelay = 2;
            }
        }

        /// <summary>
        /// Updates the results context menu on every mouse release over a row or the empty area
        /// below the rows. Other hit areas, such as column headers, leave the menu untouched and
        /// never open it.
        /// </summary>
        private void gridResults_MouseUp(object sender, MouseEventArgs e)
        {
            GridHitTest gridHitPoint = grdResultsView.CalcHitInfo(e.Location).HitTest;

            switch (gridHitPoint)
            {
                case GridHitTest.EmptyRow:
                case GridHitTest.Row:
                    // Each row action is enabled only for a real row (GridHitTest.Row). Releasing
                    // the mouse on the empty area disables them all, but the menu can still open
                    // there.
                    mnuScriptObject.Enabled = gridHitPoint != GridHitTest.EmptyRow;
                    mnuCopyCell.Enabled = gridHitPoint != GridHitTest.EmptyRow;
                    mnuCopyToClipboard.Enabled = gridHitPoint != GridHitTest.EmptyRow;
                    mnuSaveAs.Enabled = gridHitPoint != GridHitTest.EmptyRow;
                    cmdNavigateToTheNode.Enabled = gridHitPoint != GridHitTest.EmptyRow;
                    Visual.Enabled = gridHitPoint != GridHitTest.EmptyRow;

                    // Rename additionally requires the selected row's type to be in the renameable
                    // set.
                    Rename.Enabled = (gridHitPoint != GridHitTest.EmptyRow && IsSelectedObjectRenameable());

                    // The details pane is refreshed for both hit kinds, including clicks on empty
                    // space.
                    ShowSelectedObjectDetails();

                    if (e.Button == MouseButtons.Right)
                    {
                        // The popup is placed at the click point converted from grid coordinates
                        // to screen coordinates.
                        ctxResults.ShowPopup(grdResults.PointToScreen(new Point(e.X, e.Y)));
                    }
                    break;
            }
        }
        #endregion


        #region UI methods
        /// <summary>
        /// Starts the search on the background worker and passes this control as its argument. A
        /// request made while a search is still running is silently ignored, which avoids
        /// RunWorkerAsync throwing on a busy worker.
        /// </summary>
        private void InitDatabaseObjectSearch()
        {
            if (m_backgroundWorker.IsBusy) return;
            m_backgroundWorker.RunWorkerAsync(this);
        }

        /// <summary>
        /// Initializes filter grid objects
        /// </summary>
        private void InitFilterValuesGridObjects()
        {
            // Builds the dropdown filter values for each grid column from the current result rows.
            // The data source may be a DataTable or the first table of a DataSet; any other source
            // adds nothing. Every failure is swallowed by the outer catch, so filter lists may
            // simply not be refreshed.
            try
            {
                DataTable dataTable;
                object dataSource = grdResults.DataSource;

                if (dataSource == null) return;

                dataTable = dataSource as DataTable;

                if (dataTable == null)
                {
                    DataSet dataSet = dataSource as DataSet;

                    if (dataSet != null)
                    {
                        dataTable = dataSet.Tables[0];
                    }
                }

                if (dataTable != null)
                {
                    // One dictionary per column, with key and value both equal to the cell text.
                    // This gives distinct values ordered by the default string comparer.
                    SortedDictionary<string, string> objects = new SortedDictionary<string, string>();
                    SortedDictionary<string, string> owners = new SortedDictionary<string, string>();
                    SortedDictionary<string, string> databases = new SortedDictionary<string, string>();
                    SortedDictionary<string, string> occurrence = new SortedDictionary<string, string>();
                    SortedDictionary<string, string> type = new SortedDictionary<string, string>();
                    SortedDictionary<string, string> preview = new SortedDictionary<string, string>();
                    SortedDictionary<string, string> objDefinition = new SortedDictionary<string, string>();
                    SortedDictionary<string, string> ownerDefinition = new SortedDictionary<string, string>();

                    foreach (DataRow row in dataTable.Rows)
                    {
                        string o = string.Empty;
                        string ow = string.Empty;
                        string d = string.Empty;
                        string oc = string.Empty;
                        string t = string.Empty;
                        string p = string.Empty;
                        string od = string.Empty;
                        string ower = string.Empty;

                        // Reading a row throws if a column is missing or a value is not a string;
                        // that whole row is then skipped, not only the bad cell.
                        try
                        {
                            o = row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJECT] == DBNull.Value
                                ? string.Empty
                                : (string) row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJECT];

                            ow = row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OWNER] == DBNull.Value
                                ? string.Empty
                                : (string) row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OWNER];
                            d = row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE] == DBNull.Value
                                ? string.Empty
                                : (string) row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE];
                            oc = row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OCCURRENCE] == DBNull.Value
                                ? string.Empty
                                : (string) row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OCCURRENCE];
                            t = row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_TYPE] == DBNull.Value
                                ? string.Empty
                                : (string) row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_TYPE];
                            p = row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_PREVIEW] == DBNull.Value
                                ? string.Empty
                                : (string) row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_PREVIEW];
                            // Leading CR and LF are trimmed from definitions and owner names, so
                            // "\r\nCREATE VIEW v" and "CREATE VIEW v" collapse into one filter
                            // entry.
                            od = row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJDEFINITION] == DBNull.Value
                                ? string.Empty
                                : ((string) row[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJDEFINITION])
                                    .TrimStart(new[] {'\r', '\n'});
                            ower = row["OwnerName"] == DBNull.Value
                                ? string.Empty
                                : ((string) row["OwnerName"]).TrimStart(new[] {'\r', '\n'});
                        }
                        catch
                        {
                            continue;
                        }

                        // Empty values and values already seen are not added, so each list holds
                        // only distinct non-empty entries.
                        if ((!string.IsNullOrEmpty(o)) && (!objects.ContainsKey(o)))
                        {
                            objects.Add(o, o);
                        }

                        if ((!string.IsNullOrEmpty(ow)) && (!owners.ContainsKey(ow)))
                        {
                            owners.Add(ow, ow);
                        }

                        if ((!string.IsNullOrEmpty(d)) && (!databases.ContainsKey(d)))
                        {
                            databases.Add(d, d);
                        }

                        if ((!string.IsNullOrEmpty(oc)) && (!occurrence.ContainsKey(oc)))
                        {
                            occurrence.Add(oc, oc);
                        }

                        if ((!string.IsNullOrEmpty(t)) && (!type.ContainsKey(t)))
                        {
                            type.Add(t, t);
                        }

                        if ((!string.IsNullOrEmpty(p)) && (!preview.ContainsKey(p)))
                        {
                            preview.Add(p, p);
                        }

                        if ((!string.IsNullOrEmpty(od)) && (!objDefinition.ContainsKey(od)))
                        {
                            objDefinition.Add(od, od);
                        }

                        if ((!string.IsNullOrEmpty(ower)) && (!ownerDefinition.ContainsKey(ower)))
                        {
                            ownerDefinition.Add(ower, ower);
                        }

                    }

                    // Each list is attached to the grid column with the same title used when
                    // reading the rows; the owner list uses the literal "OwnerName" column.
                    SearchUIHelper.SetStringValueHashTable(grdResults, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJECT, objects);
                    SearchUIHelper.SetStringValueHashTable(grdResults, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OWNER, owners);
                    SearchUIHelper.SetStringValueHashTable(grdResults, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE, databases);
                    SearchUIHelper.SetStringValueHashTable(grdResults, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OCCURRENCE, occurrence);
                    SearchUIHelper.SetStringValueHashTable(grdResults, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_TYPE, type);
                    SearchUIHelper.SetStringValueHashTable(grdResults, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_PREVIEW, preview);
                    SearchUIHelper.SetStringValueHashTable(grdResults, GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJDEFINITION, objDefinition);
                    SearchUIHelper.SetStringValueHashTable(grdResults,"OwnerName", ownerDefinition);
                }

            }
            catch { }
        }

        /// <summary>
        /// Creates the empty results table whose column titles must match those read in
        /// InitFilterValuesGridObjects and by the grid columns. Every column, including the Visible
        /// column added without an explicit type, is a string column.
        /// </summary>
        private void InitializeResultsTable()
        {
            m_ResultsTable = new DataTable();
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJECT, typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OWNER, typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE, typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_TYPE, typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OCCURRENCE, typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_PREVIEW, typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJDEFINITION, typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_PARENTOBJECT, typeof(string));
            m_ResultsTable.Columns.Add("OwnerName", typeof(string));
            m_ResultsTable.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_VISIBLE);
        }

        /// <summary>
        /// Rebuilds the search-text dropdown from the saved history. It keeps only entries whose
        /// server name equals the text in cmbServers. The list is walked from its end, so the last
        /// stored entry appears first.
        /// </summary>
        private void InsertData()
        {
            try
            {
                if (m_search == null) return;

                // With an empty history the existing dropdown items are left in place rather than
                // cleared.
                if (m_search.HistoryObjectSearchList.Count > 0)
                {
                    cmbSearchText.Properties.Items.Clear();

                    for (int i = m_search.HistoryObjectSearchList.Count - 1; i >= 0; i--)
                    {
                        // Null history entries are skipped; each added item wraps the search text
                        // together with its full history record.
                        if (m_search.HistoryObjectSearchList[i] != null &&
                            m_search.HistoryObjectSearchList[i].ServerName == cmbServers.Text)
                        {
                            cmbSearchText.Properties.Items.Add(new ComboBoxItemWrapper(m_search.HistoryObjectSearchList[i].SearchText, m_search.HistoryObjectSearchList[i]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                SearchLogger.Instance.Warning(StringUtility.Format("Warning in InsertData - {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns false when no grid row is active. Otherwise it returns whether the row's Type
        /// text appears in m_renameableTypes; the match is on the exact text of that column.
        /// </summary>
        private bool IsSelectedObjectRenameable()
        {
            bool ret = false;

            DataRow dr = GetActiveGridRow();

            if (dr != null)
            {
                ret = m_renameableTypes.Contains(dr[GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_TYPE].ToString());
            }

            return ret;
        }

        /// <summary>
        /// Prepares the control for use, and the order of steps matters. ManageListObjectTypes must
        /// run before the object combo is filled from m_listObjectTypes. History and settings load
        /// before CheckAll, so every object type starts checked whatever else was loaded.
        /// </summary>
        private void LoadAppSettings()
        {
            cmbSearchText.Select();

            SetCommandIcons();

            ManageListObjectTypes();

            cmbObjects.Properties.Items.Clear();
            foreach (ObjectTypeFilterItem objFilter in m_listObjectTypes)
            {
                cmbObjects.Properties.Items.Add(objFilter, true);
            }

            // Detaching before attaching keeps exactly one subscription when this method runs more
            // than once.
            cmbObjects.EditValueChanged -= cmbObjects_CheckedValuesChanged;
            cmbObjects.EditValueChanged += cmbObjects_CheckedValuesChanged;

            LoadSearchHistory();
            LoadSettings();

            // The change handler is already attached, so any edit-value change raised by checking
            // all items reaches cmbObjects_CheckedValuesChanged.
            cmbObjects.CheckAll();

            txtEscapeInfoTip.SetTooltip("", GuiStrings.OBJECT_SEARCH_ESCAPE_CHAR_TOOLTIP);
            chkExactMatchInfoTip.SetTooltip("", GuiStrings.OBJECT_SEARCH_EXACT_MATCH_TOOLTIP);
            chkIncludeObjectNamesInfoTip.SetTooltip("", GuiStrings.OBJECT_SEARCH_OBJECT_NAMES);
            chkIncludeObjectBodiesInfoTip.SetTooltip("", GuiStrings.OBJECT_SEARCH_OBJECT_BODIES);
            chkIncludeSystemObjectsInfoTip.SetTooltip("", GuiStrings.OBJECT_SEARCH_SYSTEM_OBJECT);
            linkLabel1.Text = GuiStrings.SEARCH_HISTORY_UPDATE_DATA;
        }

        /// <summary>
        /// Reloads the application options and points m_objectArray at the stored list of last-used
        /// databases. A failure is logged as a warning and leaves the previous list in place.
        /// </summary>
        private void LoadDBHistory()
        {
            try
            {
                ApplicationOptions.Instance.Load();
                m_objectArray.LastObjectDBArray = ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.LastDBObjectSearchList;
            }
            catch (Exception exc)
            {
                SearchLogger.Instance.Warning(StringUtility.Format("Warning in LoadDBHistory - {0}", exc.Message));
            }
        }


        /// <summary>
        /// Reloads the options, takes the stored search history as m_search's list and repopulates
        /// the search-text dropdown through InsertData. A failure is logged as a warning and leaves
        /// the previous history in place.
        /// </summary>
        private void LoadSearchHistory()
        {
            try
            {
                ApplicationOptions.Instance.Load();
                m_search.HistoryObjectSearchList = ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList;
                InsertData();
            }
            catch (Exception exc)
            {
                SearchLogger.Instance.Warning(StringUtility.Format("Warning in LoadSearchHistory - {0}", exc.Message));
            }
        }


        /// <summary>
        /// Applies the saved TableFilter flag. The chained assignment sets the Filter check box and
        /// the grid's auto filter row to the same value, so the two start in step.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                bool tableFilter = ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.TableFilter;
                grdResultsView.OptionsView.ShowAutoFilterRow = Filter.Checked = tableFilter;
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
            }
        }

        #endregion
    }
}
