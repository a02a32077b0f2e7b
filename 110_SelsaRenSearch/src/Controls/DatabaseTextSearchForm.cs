/*
 * Runs the row-level data search for the database text search control and handles the work around
 * it: reloading server and database lists, safe rename, saving history and settings, tree check
 * states and grid selection. The search worker takes table descriptions one at a time from the
 * shared m_items queue under a lock. For each table it builds one SELECT, re-checks every returned
 * value in memory and adds the matches to m_tbl on the UI thread. Reload and ReloadCompleted have
 * worker-handler signatures but repost themselves to the UI thread; Reload picks the current
 * session, fills the server and database combos and restores the last used database.
 * SearchFinished saves search history, database history and filter settings into
 * ApplicationOptions and writes them out, while the tree and grid handlers keep parent and child
 * check states in step and extend row selection during auto-scroll.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using SelsaRen.Search.Forms;
using SelsaRen.Search.Last_Used_DB;
using SelsaRen.Search.Options;
using SelsaRen.Search.Tooltip;
using SelsaRen.Search.Types;
using SelsaRen.Search.XML.MainSearch;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.ScintillaHelper;
using SelsaRen.Common.ScintillaSQL;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UIHelper;
using SelsaRen.Refactor;
using SelsaRen.Search.Properties;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Search.Controls;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.UI;
using SelsaRen.Search.Options.Types;

namespace SelsaRen.Search.Controls
{
    public partial class DatabaseTextSearchForm : XtraUserControl
    {
        #region Methods

        /// <summary>
        /// Does the database data searching
        /// </summary>
        /// <param name="sender">The background worker</param>
        /// <param name="doWorkArgs">The work arguments, holding the string to search for</param>
        private void ProcessSearchItem(object sender, DoWorkEventArgs doWorkArgs)
        {
            // Runs as a BackgroundWorker DoWork handler whose argument is the search text; it
            // keeps taking queued tables until the queue is empty or cancellation is requested.
            BackgroundWorker objBackgroundWorker = (BackgroundWorker)sender;

            //Get argument
            string searchString = (string)doWorkArgs.Argument;

            object[] item;
            // The option checkboxes are read once before the loop, so changing them in the UI
            // during a search does not affect the running search.
            bool searchEmptyFields = chkSearchEmptyFields.Checked;
            bool searchNullFields = chkSearchNullFields.Checked;
            bool exactMatch = chkExactMatch.Checked;
            // caseSenstive is fixed at false here, so every plain and XML LIKE gets the case- and
            // accent-insensitive collation, and the in-memory check lowercases both sides.
            bool caseSenstive = false;

            // was any of those chkes checked
            if (searchEmptyFields || searchNullFields)
            {
                // Empty and null searches ignore the typed text: the search string becomes empty
                // and exactMatch is forced on, so the in-memory check accepts a value only when it
                // trims to an empty string (DBNull also converts to an empty string).
                searchString = string.Empty;
                exactMatch = true;
            }

            try
            {
                // if background worker is canceled exit the loop
                while (!objBackgroundWorker.CancellationPending)
                {
                    if (objBackgroundWorker.CancellationPending)
                        break;

                    lock (m_lockObj)
                    {
                        // Cancellation is checked again inside the lock, so a worker that waited
                        // for the lock stops before it takes another item.
                        if (objBackgroundWorker.CancellationPending)
                            break;

                        // An empty queue ends this worker normally; the outer finally sets Cancel
                        // only when cancellation was requested.
                        if (m_items.Count == 0)
                            break;

                        // The item is removed before the lock is released, so it is handed out
                        // only once even if another thread reads the same queue.
                        item = m_items[0];
                        m_items.RemoveAt(0);
                    }

                    // break down data from item
                    string strSchema = item[0] as string;
                    // Each queued item is an object array holding schema, table, pipe-separated
                    // search columns, object type and Session, in that order.
                    string strTable = item[1] as string;
                    string strDim = item[2] as string;
                    string strObjectType = item[3] as string;
                    Session session = item[4] as Session;

                    // Column entries may carry a type prefix; for example "$$DATE$$Created|Name"
                    // splits into "$$DATE$$Created" and "Name", and the prefix picks how each
                    // column is converted and matched below.
                    string[] colsList = strDim.Split('|');

                    List<string> lstSearchCol = new List<string>();
                    lstSearchCol.AddRange(colsList);

                    // create new connection
                    SqlConnection conn = new SqlConnection(session.CurrentSession.ConnectionString);
                    // create sql command
                    SqlCommand cmd = new SqlCommand(string.Empty, conn);

                    try
                    {
                        // A break here, and at the later checks, leaves the outer while loop and
                        // not just this item; the finally still cancels and disposes the command
                        // and connection.
                        if (objBackgroundWorker.CancellationPending)
                            break;

                        // open connection
                        conn.Open();

                        // strCols collects extra columns returned with each hit; sSortCols stays
                        // null when m_searchColumns has no entry for the table, or when the stored
                        // entry is null.
                        StringBuilder strCols = new StringBuilder();
                        List<string> sSortCols = null;

                        // was the item processed before
                        if (m_searchColumns.ContainsKey(string.Format("[{0}].{1}.{2}",
                            session.DatabaseName, strSchema, strTable)))
                        {
                            // The key has the form "[database].schema.table", for example
                            // "[Sales].dbo.Orders". A stored list adds its columns to the select,
                            // leaving out any that are also search columns; a table with no key
                            // gets "*" instead, so every column comes back.
                            sSortCols = m_searchColumns[string.Format("[{0}].{1}.{2}",
                            session.DatabaseName, strSchema, strTable)];

                            // if any of the list order columns
                            if (sSortCols != null)
                            {
                                // create list columns
                                for (int i = 0; i < sSortCols.Count; i++)
                                {
                                    if (!lstSearchCol.Contains(sSortCols[i]))
                                    {
                                        if (strCols.Length > 0)
                                            strCols.Append(",");

                                        // Type prefixes are stripped before bracketing: "$$DATE$$"
                                        // and "$$TIME$$" are 8 characters and "$$MONEY$$" is 9, so
                                        // "$$MONEY$$Total" becomes "[Total]".
                                        strCols.Append("[" + (sSortCols[i].StartsWith("$$DATE$$") || sSortCols[i].StartsWith("$$TIME$$") ? sSortCols[i].Substring(8) : (sSortCols[i].StartsWith("$$MONEY$$") ? sSortCols[i].Substring(9) : sSortCols[i])) + "]");
                                    }
                                }
                            }
                        }
                        else
                            strCols.Append("*");

                        // strWhere joins one condition per search column with "or", so a row comes
                        // back when any column matches; strSelect lists the columns the row loop
                        // reads back by name.
                        StringBuilder strWhere = new StringBuilder();
                        StringBuilder strSelect = new StringBuilder();

                        // create where condition and select cols
                        for (int i = 0; i < lstSearchCol.Count; i++)
                        {
                            if (i != 0)
                            {
                                strWhere.Append(" or ");
                                strSelect.Append(" , ");
                            }

                            // strColItem is the column name without its prefix; "$$XML$$" is 7
                            // characters, so "$$XML$$Doc" gives "Doc".
                            string strColItem = lstSearchCol[i].StartsWith("$$DATE$$") || lstSearchCol[i].StartsWith("$$TIME$$") ? lstSearchCol[i].Substring(8) : lstSearchCol[i].StartsWith("$$MONEY$$") ? lstSearchCol[i].Substring(9) : lstSearchCol[i].StartsWith("$$XML$$") ? lstSearchCol[i].Substring(7) : lstSearchCol[i];
                            bool bIsDate = lstSearchCol[i].StartsWith("$$DATE$$");
                            bool bIsTime = lstSearchCol[i].StartsWith("$$TIME$$");
                            bool bIsXml = lstSearchCol[i].StartsWith("$$XML$$");
                            bool bIsMoney = lstSearchCol[i].StartsWith("$$MONEY$$");

                            // Dates are compared as text, converted with the style from the
                            // date-format combo; the same converted text is selected under the
                            // alias "<column>$$MODIFIED$$" for the in-memory check.
                            if (bIsDate && !searchNullFields && !searchEmptyFields)
                            {
                                // Quotes are doubled and "[" becomes "[[]" so LIKE treats them
                                // literally; with search text a'b the pattern is '%a''b%' without
                                // exact match and 'a''b' with it.
                                strWhere.Append(StringUtility.Format(" convert(varchar, [{0}], {3}) like '{2}{1}{2}' ",
                                    strColItem, searchString.Replace("'", "''").Replace("[", "[[]"), exactMatch ? 
                                    string.Empty : "%", GetDateFormatFromComboBox()));

                                strSelect.Append(StringUtility.Format(" [{0}], convert(varchar, [{0}], {1}) \"{0}$$MODIFIED$$\" ",
                                    strColItem, GetDateFormatFromComboBox()));
                            }
                            else if (bIsTime && !searchNullFields && !searchEmptyFields)
                            {
                                // Time columns follow the same text comparison as dates, using the
                                // style from the time-format combo instead.
                                strWhere.Append(StringUtility.Format(" convert(varchar, [{0}], {3}) like '{2}{1}{2}' ",
                                    strColItem, searchString.Replace("'", "''").Replace("[", "[[]"), exactMatch ? 
                                    string.Empty : "%", GetTimeFormatFromComboBox()));

                                // The time branch returns the raw column and the converted value
                                // under the "$$MODIFIED$$" alias, like the date branch.
                                strSelect.Append(StringUtility.Format(" [{0}], convert(varchar, [{0}], {1}) \"{0}$$MODIFIED$$\" ",
                                    strColItem, GetTimeFormatFromComboBox()));
                            }
                            else if (bIsXml && !searchNullFields && !searchEmptyFields)
                            {
                                // XML columns are matched on their string value with a fixed %...%
                                // pattern, so exactMatch does not narrow the SQL condition for
                                // them; the column name is used without brackets.
                                strWhere.Append(StringUtility.Format(" {0}.value('.','nvarchar(max)') LIKE '%{1}%' {2}",
                                    lstSearchCol[i].Substring(7), searchString.Replace("'", "''").Replace("[", 
                                    "[[]"), caseSenstive ? "" : "COLLATE SQL_Latin1_General_CP1_CI_AI"));

                                // The XML string value is selected under the column's own name,
                                // which is the name the row loop reads back.
                                strSelect.Append(StringUtility.Format(" {0}.value('.','nvarchar(max)') \"{0}\"",
                                    lstSearchCol[i].Substring(7)));
                            }
                            else if (bIsMoney && !searchNullFields && !searchEmptyFields)
                            {
                                // Money columns are cast to decimal(38,4) before LIKE, so the text
                                // being matched carries four decimals; for example, 12.5 is
                                // compared as 12.5000.
                                strWhere.Append(StringUtility.Format(" CAST([{0}] as decimal(38,4)) LIKE '{2}{1}{2}'",
                                    lstSearchCol[i].Substring(9), searchString.Replace("'", "''").Replace("[",
                                    "[[]"), exactMatch ? string.Empty : "%"));

                                strSelect.Append(StringUtility.Format(" [{0}] ", strColItem));
                            }
                            else
                            {
                                // Empty and null searches send every column here, whatever its
                                // prefix; SQL Server's len() ignores trailing spaces, so
                                // whitespace-only values also count as empty.
                                if (searchEmptyFields)
                                {
                                    strWhere.Append(StringUtility.Format("len([{0}]) = 0",
                                        strColItem));
                                }
                                else if (searchNullFields)
                                {
                                    strWhere.Append(StringUtility.Format(" [{0}] IS NULL",
                                        strColItem));
                                }
                                else
                                {
                                    // Plain columns use LIKE with the insensitive collation,
                                    // wrapped in % unless exactMatch is set.
                                    strWhere.Append(StringUtility.Format(" [{0}] like '{2}{1}{2}' {3}",
                                        strColItem, searchString.Replace("'", "''").Replace("[", "[[]"),
                                        exactMatch ? string.Empty : "%",
                                        caseSenstive ? "" : "COLLATE SQL_Latin1_General_CP1_CI_AI"));
                                }

                                strSelect.Append(StringUtility.Format(" [{0}] ", strColItem));
                            }
                        }

                        // create command
                        cmd.CommandText = StringUtility.Format("select {4} {2} from [{0}].[{1}] " +
                            "with (nolock) where {3}", strSchema.Replace("]", "]]"), strTable.Replace("]", "]]"), strSelect.ToString(),
                            strWhere.ToString(), (strCols.Length > 0 ? strCols.ToString() + "," : string.Empty));

                        if (objBackgroundWorker.CancellationPending)
                            break;
                        
                        // CloseConnection makes disposing the reader close the connection as well.
                        using (SqlDataReader dr = cmd.ExecuteReader(
                            CommandBehavior.CloseConnection))
                        {
                            while (!objBackgroundWorker.CancellationPending && dr.Read())
                            {
                                if (objBackgroundWorker.CancellationPending)
                                {
                                    dr.Close();
                                    break;
                                }

                                // fill col values
                                List<object> colValues = new List<object>();
                                // colValues pairs each stored column name, prefix kept, with its
                                // value in this row, for example "$$DATE$$Created", value, "Id",
                                // value; the prefix is stripped only to index the reader.
                                if (sSortCols != null)
                                {
                                    foreach (string col in sSortCols)
                                    {
                                        colValues.Add(col);
                                        colValues.Add(dr[col.StartsWith("$$DATE$$") || col.StartsWith("$$TIME$$") ? col.Substring(8) : (col.StartsWith("$$MONEY$$") ? col.Substring(9) : col)]);
                                    }
                                }

                                // loop through all search columns
                                foreach (string sItem in lstSearchCol)
                                {
                                    // Each search column is checked again in memory because the
                                    // row was returned when any one column matched; every matching
                                    // column becomes its own result row.
                                    string rawvalue;
                                    string useColItem = sItem;
                                    string strSearchItemComplexType = string.Empty;

                                    if (StringUtility.StartsWith(sItem, "$$DATE$$"))
                                    {
                                        useColItem = sItem.Substring(8);
                                        // For dates and times the SQL-formatted $$MODIFIED$$ text
                                        // is also compared, so a hit can come from either that
                                        // text or the raw value's ToString form; it stays empty
                                        // for empty or null searches because the alias is not
                                        // selected then.
                                        strSearchItemComplexType = searchEmptyFields || searchNullFields ? string.Empty : dr[useColItem + "$$MODIFIED$$"].ToString();
                                    }
                                    else if (StringUtility.StartsWith(sItem, "$$TIME$$"))
                                    {
                                        useColItem = sItem.Substring(8);
                                        strSearchItemComplexType = searchEmptyFields || searchNullFields ? string.Empty : dr[useColItem + "$$MODIFIED$$"].ToString();
                                    }
                                    else if (StringUtility.StartsWith(sItem, "$$XML$$"))
                                        useColItem = sItem.Substring(7);
                                    else if (StringUtility.StartsWith(sItem, "$$MONEY$$"))
                                        useColItem = sItem.Substring(9);

                                    // In a null search only DBNull values pass; otherwise DBNull
                                    // values are skipped and every other value goes on to the text
                                    // check.
                                    if (searchNullFields ? dr[useColItem] == DBNull.Value :
                                        (dr[useColItem] != null && dr[useColItem] != DBNull.Value))
                                    {
                                        rawvalue = dr[useColItem].ToString();

                                        string value = rawvalue;
                                        string searchChar = searchString;
                                        // Value, search text and formatted text are lowercased
                                        // with the current culture, so "ABC" matches "abc" in
                                        // contains mode.
                                        if (!caseSenstive)
                                        {
                                            value = value.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                                            searchChar = searchChar.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                                            strSearchItemComplexType = strSearchItemComplexType.ToLower(
                                                System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        // trim space to check for white spaces
                                        if ((!exactMatch && value.Contains(searchChar)) ||
                                            (!exactMatch && strSearchItemComplexType != string.Empty && 
                                            strSearchItemComplexType.Contains(searchChar)) ||
                                            (exactMatch && strSearchItemComplexType != string.Empty && 
                                            StringUtility.Compare(strSearchItemComplexType.TrimEnd(), searchChar, true) == 0) ||
                                            (exactMatch && StringUtility.Compare(value.TrimEnd(), searchChar, true) == 0))
                                        {
                                            // fill the data table
                                            lock (m_tbl)
                                            {
                                                // The row is added on the UI thread through Invoke,
                                                // which blocks this worker until the add is done;
                                                // the column order is table, schema, object type,
                                                // database, column, raw value, then the extra column
                                                // pairs.
                                                Invoke(new MethodInvoker(() =>
                                                {
                                                    m_tbl.Rows.Add(new object[] { strTable, strSchema,
                                            strObjectType, session.DatabaseName, useColItem, rawvalue, colValues});
                                                }));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // This runs for every item, including breaks and exceptions; the empty
                        // catch above swallows errors for one table, so the loop moves on to the
                        // next queued item.
                        if (cmd != null)
                        {
                            cmd.Cancel();
                            cmd.Dispose();
                        }

                        // The connection may already be closed by the reader's CloseConnection
                        // behavior, and in that case it is neither closed nor disposed here.
                        if (conn != null && conn.State != ConnectionState.Closed)
                        {
                            conn.Close();
                            conn.Dispose();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // cancel work if background worker is cancelled
                if (objBackgroundWorker.CancellationPending)
                    doWorkArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Reloads the data
        /// </summary>
        private void Reload(object sender, DoWorkEventArgs e)
        {
            // Reload has the DoWork signature but works on controls, so off the UI thread it
            // reposts itself with BeginInvoke and returns at once; the worker then completes while
            // the body runs later on the UI thread.
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<object, DoWorkEventArgs>(Reload),
                    sender, e);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            //Do not use common node retriever as it caches things and won't work correctly with 
            //search tool.
            var activeNode = GetActiveNode();

            var activeSessions = GetActiveSessions();
            
            //if current node is null try generate Session from actove sessions
            if (activeNode == null && activeSessions != null && activeSessions.Any())
            {
                // With no active node, a node with empty names around the first active session
                // still supplies a session.
                activeNode = new SqlNode(string.Empty, 
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    activeSessions[0]);
            }

            // A pending TempSession wins unless the initial load is still in progress, and it is
            // cleared so it is used once; otherwise the active node's session is taken and the
            // initial-load flag is cleared.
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
                // Each active session is passed to OnServerConnected.
                foreach (var newSession in activeSessions)
                {
                    this.OnServerConnected(newSession);
                }
            }

            // The refactor helper is initialized with the chosen session before the server and
            // database lists are read from it.
            m_refactor.ForceInitRefactor(m_currentSession);

            UpdateCmbServerItems();

            // clear database items
            this.cmbDatabases.Properties.Items.Clear();

            ComboBoxItemWrapper[] items = null;

            try
            {
                // The GetDatabase result is replaced in both branches: a non-negative
                // SqlServerVersion uses GetOnlineDatabase, a negative one uses the supported Azure
                // databases.
                var onlineDbs = m_refactor.GetDatabase();

                if (m_refactor.SqlServerVersion >= 0)
                {
                    onlineDbs = m_refactor.GetOnlineDatabase();
                }
                else
                {
                        onlineDbs = m_refactor.GetSupportedAzureOnlineDatabases();
                }
                items = SearchUIHelper.ConvertDatabasesToUiComboboxItems(
                    onlineDbs).ToArray();
            }
            catch (Exception ex)
            {
                // On failure the error is logged, the permissions message is shown and the method
                // returns, leaving the database combo empty and the histories unloaded.
                SearchLogger.Instance.Error(ex.Message);

                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, GuiStrings.TEXT_SEARCH_PERMISSIONS);
                return;
            }

            foreach (ComboBoxItemWrapper item in items)
            {
                this.cmbDatabases.Properties.Items.Add(item.Text, item, item.ImageIndex);
            }

            // load db history
            LoadDBHistory();

            // load search history
            LoadSearchHistory();

            if (m_currentSession != null)
            {
                string previousDb = CheckDbServer();
                // is database empty
                if (string.IsNullOrEmpty(m_currentSession.DatabaseName) && 
                    this.cmbDatabases.Properties.Items.Count > 1)
                {
                    // When the session names no database and several are listed, the previous
                    // database is restored: ALL_DATABASE_TEXT selects index 0 and closes the
                    // progress splash, other text is selected by name, and no previous entry falls
                    // back to index 0.
                    if (previousDb != string.Empty)
                    {
                        if (previousDb == ALL_DATABASE_TEXT)
                        {
                            cmbDatabases.SelectedIndex = 0;
                            ProgressSplashScreen.CloseForm();
                        }
                        else
                            SearchUIHelper.SetIndexByText(this.cmbDatabases, previousDb);
                    }
                    else
                        this.cmbDatabases.SelectedIndex = 0;
                }
                else if (string.IsNullOrEmpty(m_currentSession.DatabaseName) &&
                    this.cmbDatabases.Properties.Items.Count == 1)
                    this.cmbDatabases.SelectedIndex = 0;
                else
                    SearchUIHelper.SetIndexByText(this.cmbDatabases, m_currentSession.DatabaseName);
            }
        }

        /// <summary>
        /// Happens when background worker is completed
        /// </summary>
        private void ReloadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Also reposted to the UI thread when needed; the object tree is rebuilt only when at
            // least one server is connected.
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<object, RunWorkerCompletedEventArgs>(
                    ReloadCompleted), sender, e);
                return;
            }

            if (s_connectedServersList.Any())
                PopulateTree();
        }

        /// <summary>
        /// Handles rename
        /// </summary>
        private void Rename_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Safe rename works on one object, so a selection of more than one row is refused
                // with a message.
                if (grdResultsView.SelectedRowsCount > 1)
                {
                    MetroMessage.Message(MainWindow, GuiStrings.SAFE_RENAME_MULTIPLE_OBJECTS_SELECTED,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // get row that is selected
                DataRow currentDataRow = GetActiveGridRow();

                // if row exists
                if (currentDataRow != null)
                {
                    Session session;
                    string databaseName;
                    string schema;
                    string item;
                    string objectType;

                    // get parameters for rename
                    GetManagerInvokeParameters(currentDataRow, out session, out databaseName,
                        out schema, out item, out objectType);

                    // call refactor/rename
                    string renameBatch = AddinWrapper.SafeRename(
                        new SqlNode(item, schema, objectType, string.Empty,
                                    databaseName, string.Empty, session), MainWindow, null);

                    // if new query window is set and batch is not empty
                    if (NewQueryWindow != null && renameBatch != string.Empty && renameBatch != null)
                        NewQueryWindow("Safe rename " + item, renameBatch, session);
                }
            }
            catch (Exception ex)
            {
                // Any failure during rename is logged and shown as a warning instead of being
                // propagated.
                SearchLogger.Instance.Exception(ex);
                MetroMessage.Warning(null, ex.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Retunrs HistoryTextSearch object for list search command
        /// </summary>
        /// <returns></returns>
        private HistoryTextSearch ReturnCmd()
        {
            // Captures the current search inputs and options as one history entry.
            var cmd = new HistoryTextSearch();
            cmd.SearchText = this.cmbSearchText.Text;
            cmd.ServerName = this.cmbServers.Text;
            cmd.DataBaseName = this.cmbDatabases.Text;
            cmd.NumericColumns = this.chkSearchNumeric.Checked;
            cmd.TextType = this.chkSearchTextFields.Checked;
            cmd.UniqueColumns = this.chkSearchGuid.Checked;
            cmd.DateColumns = this.chkSearchDates.Checked;
            cmd.ExactMatch = this.chkExactMatch.Checked;
            cmd.SearchViews = this.chkSearchViews.Checked;
            cmd.SystemObjects = this.chkSystemObjects.Checked;
            cmd.DateFormat = this.cmbDateFormat.Text;

            if (this.tvObjects.Nodes.Count > 0)
            {
                // Only checked top-level nodes are stored; each one's object type comes from an
                // ObjectTypeFilterItem built from the node's first column and its image.
                foreach (TreeListNode node in this.tvObjects.Nodes)
                {
                    if (node.Checked)
                    {
                        ObjectTypeFilterItem IconItem = new ObjectTypeFilterItem(
                        node[0].ToString(), ((tvObjects.SelectImageList as DevExpress.Utils.ImageCollection).Images[node.ImageIndex]))
                        {
                            IsChecked = node.Checked
                        };

                        cmd.ObjectTypes.Add(IconItem.ObjectType);
                    }
                }
            }
            return cmd;
        }

        /// <summary>
        /// Returns last used db object
        /// </summary>
        /// <returns></returns>
        private LastDBText ReturnDB()
        {
            var db = new LastDBText();
            db.ServerName = this.cmbServers.Text;
            db.DataBaseName = this.cmbDatabases.Text;

            return db;
        }

        /// <summary>
        /// Saves history of last used DB list
        /// </summary>
        private void SaveDBHistory()
        {
            try
            {
                if (m_textArray.LastTextDBArray != null)
                {
                    // Keeps one entry per server name: a matching entry is updated in place and
                    // the method returns, otherwise a new entry is appended; when LastTextDBArray
                    // is null nothing is saved.
                    for (int i = 0; i < m_textArray.LastTextDBArray.Count; i++)
                    {
                        if (m_textArray.LastTextDBArray[i].ServerName == this.cmbServers.Text)
                        {
                            UpdateDB(m_textArray.LastTextDBArray[i]);
                            return;
                        }
                    }

                    m_textArray.LastTextDBArray.Add(ReturnDB());
                }
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Saving users settings
        /// </summary>
        private void SaveFilterSettings()
        {
            try
            {
                // Only sets the auto-filter row state on the options object; SearchFinished writes
                // it out through ApplicationOptions.Instance.Save.
                ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.
                    TableFilter = this.grdResultsView.OptionsView.ShowAutoFilterRow;
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Warning(StringUtility.Format("Warning in " +
                    "DatabaseTextSearchForm:SaveSettings", ex.Message));
            }
        }

        /// <summary>
        /// Saves history of last used search list
        /// </summary>
        private void SaveSearchHistory()
        {
            try
            {
                m_history = CheckUpdateData(this.cmbSearchText.Text);
                // When the input is empty or an existing entry is selected, that entry is updated
                // through UpdateCmd and no new entry is added.
                int res = CheckDataChange(m_history);

                if (res != (int)RESULT.BothAreEmpty)
                {
                    if (res == (int)RESULT.InputDataIsEmpty || res == (int)RESULT.SelectedIndex)
                    {
                        UpdateCmd(m_history);
                        return;
                    }
                }

                this.pnlHistory.Visible = false;

                // Empty search text adds no history entry.
                if (this.cmbSearchText.Text.Length > 0)
                {
                    // The cap follows the combo's item count: below 20 a new entry is appended,
                    // and at 20 or more the oldest entry at index 0 is dropped first, so the list
                    // does not grow.
                    if (this.cmbSearchText.Properties.Items.Count < 20)
                    {
                        m_search.HistoryTextSearchList.Add(ReturnCmd());
                    }
                    else
                    {
                        m_search.HistoryTextSearchList.RemoveAt(0);
                        m_search.HistoryTextSearchList.Add(ReturnCmd());
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Saving users settings
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                // Stores the chosen date format and writes the options out at once.
                ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.
                    DbSearchDateFormat = this.cmbDateFormat.Text;

                ApplicationOptions.Instance.Save();
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Warning(StringUtility.Format("Warning in " +
                    "DatabaseTextSearchForm:SaveSettings", ex.Message));
            }
        }

        /// <summary>
        /// Handling background worker when search is finished
        /// </summary>
        private void SearchFinished()
        {
            // Search history is loaded before SaveSearchHistory reads the combo count for its cap,
            // and loaded again after ApplicationOptions is saved; the history lists are copied
            // into the options before that single Save.
            LoadSearchHistory();
            SaveSearchHistory();
            InsertData();
            SaveFilterSettings();

            // save cmd history
            ApplicationOptions.Instance.Internal.DatabaseTextSearchOptionsInternal.
                HistoryTextSearchList = m_search.HistoryTextSearchList;

            // save history of db
            SaveDBHistory();

            // save history of last used DB
            ApplicationOptions.Instance.Internal.DatabaseTextSearchOptionsInternal.
                LastDBTextSearchList = m_textArray.LastTextDBArray;

            ApplicationOptions.Instance.Save();

            LoadSearchHistory();
        }

        /// <summary>
        /// Selects rows within range
        /// </summary>
        /// <param name="view">The grid view</param>
        /// <param name="startRow">The first row</param>
        /// <param name="endRow">The last row</param>
        private void SelectRows(GridView view, int startRow, int endRow)
        {
            // Negative start or end handles are ignored; BeginSelection and EndSelection wrap the
            // clear and the range selection into one selection change.
            if (startRow > -1 && endRow > -1)
            {
                view.BeginSelection();
                view.ClearSelection();
                view.SelectRange(startRow, endRow);
                view.EndSelection();
            }
        }

        /// <summary>
        /// Sets the command images
        /// </summary>
        private void SetCommandIcons()
        {
            // Assigns the small icon glyph to each toolbar and menu command.
            this.cmdSelectAll.Glyph = Icons.SelectAll.Small();
            this.cmdRefresh.Glyph = Icons.Refresh.Small();
            this.CollapseAll.Glyph = Icons.CollapseAll.Small();
            this.ExpandAll.Glyph = Icons.ExpandAll.Small();
            this.UncheckAll.Glyph = Icons.UncheckAll.Small();
            this.CheckAll.Glyph = Icons.CheckAll.Small();
            this.cmdSaveAsMenu.Glyph = Icons.Save.Small();
            this.cmdSaveAsCSV.Glyph = Icons.SaveCsv.Small();
            this.cmdSaveAsHTML.Glyph = Icons.SaveHtml.Small();
            this.cmdSaveAsXML.Glyph = Icons.SaveXml.Small();
            this.cmdNavigateToTheNode.Glyph = Icons.NavigateToObjectExplorer.Small();
            this.cmdCollapseAll.Glyph = Icons.CollapseAll.Small();
            this.cmdExpandAll.Glyph = Icons.ExpandAll.Small();
            this.Filter.Glyph = Icons.SearchGrid.Small();
            this.Rename.Glyph = Icons.Rename.Small();
            this.Visual.Glyph = Icons.Compare.Small();
        }

        /// <summary>
        /// Sets node checked status
        /// </summary>
        private void SetNodeCheckedStatus(TreeListNode tn)
        {
            // A null node is ignored.
            if (tn == null)
                return;

            if (tn.ParentNode != null)
            {
                // Checking a child checks its parent; unchecking clears the parent only when no
                // sibling stays checked, so unchecking one of two checked children leaves the
                // parent checked.
                if (tn.Checked)
                    tn.ParentNode.Checked = tn.Checked;
                else
                {
                    bool bChecked = false;
                    foreach (TreeListNode tnTemp in tn.ParentNode.Nodes)
                    {
                        if (tnTemp.Checked)
                        {
                            bChecked = true;
                            break;
                        }
                    }
                    if (!bChecked)
                        tn.ParentNode.Checked = bChecked;
                }
            }
            else
            {
                // A root node pushes its state to its direct children only.
                foreach (TreeListNode tnTemp in tn.Nodes)
                    tnTemp.Checked = tn.Checked;
            }
        }

        /// <summary>
        /// Starts the process of checking and uncheking the tree view nodes 
        /// </summary>
        /// <param name="check">Specifies if the nodes need to be checked or unchecked
        /// </param>
        private void SetNodeCheckStatus(bool check)
        {
            if (check)
            {
                this.tvObjects.CheckAll();
            }
            else
            {
                this.tvObjects.UncheckAll();
            }
        }

        /// <summary>
        /// Happens when scrolling
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Each tick scrolls the grid one row in the direction held in m_scrollDown, then
            // extends the selection from m_startRowHandle to the row under the mouse; the
            // selection is rebuilt only when that row changes.
            if (m_scrollDown)
                this.grdResultsView.TopRowIndex++;
            else
                this.grdResultsView.TopRowIndex--;

            // current row
            Point p = this.gridResults.PointToClient(Cursor.Position);
            int row = getRowAt(grdResultsView, p.X, p.Y);
            if (m_currentRowHandle != row)
            {
                m_currentRowHandle = row;
                SelectRows(grdResultsView, m_startRowHandle, m_currentRowHandle);
            }
        }

        /// <summary>
        /// Happens when selecting tree item
        /// </summary>
        private void tvObjects_AfterCheckNode(object sender, NodeEventArgs e)
        {
            SetNodeCheckedStatus(e.Node);
        }

        private void tvObjects_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            // A focused node shows its normal image instead of a separate selection image.
            if (e.FocusedNode)
                e.Node.SelectImageIndex = e.Node.ImageIndex;
        }

        /// <summary>
        /// Happens when right clicking
        /// </summary>
        private void tvObjects_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The context menu opens at the mouse position converted to screen coordinates.
                this.cmnParentObjects.ShowPopup(this.tvObjects.PointToScreen(
                new Point(e.X, e.Y)));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Click on UncheckAll event
        /// </summary>
        private void UncheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // EndUpdate sits in finally, so the tree redraws once and is not left in update
                // mode if unchecking throws.
                this.tvObjects.BeginUpdate();
                SetNodeCheckStatus(false);
            }
            finally
            {
                this.tvObjects.EndUpdate();
            }
        }

        /// <summary>
        /// Changes unselect group row to normal row
        /// </summary>
        private void UnselectGroupRows()
        {
            // start processing selected   
            int[] selRows = grdResultsView.GetSelectedRows();
            foreach (int item in selRows)
            {
                // Group rows have negative handles in the grid; inverting their selection removes
                // them, so only data rows stay selected.
                if (item < 0)
                    grdResultsView.InvertRowSelection(item);
            }
        }

        /// <summary>
        /// Updating DropDown items
        /// </summary>
        private void UpdateCmbServerItems()
        {
            // The server list is rebuilt only when a refresh is forced or the combo is empty;
            // otherwise the existing items and selection are kept.
            if (!m_ForceRefreshServer && this.cmbServers.Properties.Items.Count > 0)
                return;

            this.cmbServers.Properties.Items.Clear();

            foreach (var server in s_connectedServersList)
            {
                ComboBoxItemWrapper cbItem = new ComboBoxItemWrapper(server, server);
                cmbServers.Properties.Items.Add(cbItem.Text, cbItem.Value, 0);

                // The entry matching the current session's server is selected as the list is
                // filled.
                if (server == m_currentSession.ServerName)
                {
                    SearchUIHelper.SetIndexByText(this.cmbServers, cbItem.Text);
                }
            }

            // The force flag is reset, so later calls reuse the list until a refresh is forced
            // again.
            m_ForceRefreshServer = false;
        }

        #endregion
    }
}
