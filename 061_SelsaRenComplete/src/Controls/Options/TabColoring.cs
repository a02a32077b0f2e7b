/*
 * Lets the user edit two in-memory tables: coloring rules, each holding a server, a database, an
 * environment name and an integer color shown in the grid, and named environments with their
 * colors. LoadGlobalTabColorings copies both lists from CompleteOptions.Instance into the tables,
 * and SaveOptions clears those lists and writes the table rows back. The three combo boxes feed
 * TextChanged handlers that mirror their text into backing fields and raise a change flag.
 * Clicking a grid row loads it into the combos and makes it the row that Save overwrites. The
 * server list comes from a ServerCollector, so AddDatabases must run before FillColoringServers
 * for servers to appear.
 */
using SelsaRen.Complete.Controls.Options;
using SelsaRen.Complete.Forms;
using SelsaRen.Complete.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using SelsaRen.Complete.Types;


namespace SelsaRen.Complete.Controls.Options
{
    public partial class TabColoring : XtraUserControl
    {
        
        /// <summary>
        /// Holds the known servers and their databases; filled through AddDatabases and read when
        /// the server and database combos are rebuilt.
        /// </summary>
        private readonly ServerCollector m_servers = new ServerCollector();
        /// <summary>
        /// The next three fields mirror the combo texts through the TextChanged handlers; the
        /// duplicate check and the add path read them through the properties below.
        /// </summary>
        private string m_serverColoring;
        private string m_databaseColoring;
        private string m_environmentColoring;
        /// <summary>
        /// Set by TabColoringExists to the environment of the row that matched, so the duplicate
        /// message can name which environment already holds that server and database.
        /// </summary>
        private string m_gridEnvironmentColoring;
        
        /// <summary>
        /// Becomes true once a grid row has been clicked; Save does nothing unless it and the
        /// change flag are both true.
        /// </summary>
        private bool m_editModeColoring;
        private bool m_fieldsChangedColoring;
        /// <summary>
        /// The grid row last picked by a click. Save writes into it, and TabColoringExists skips it
        /// when checking an edit for duplicates.
        /// </summary>
        private DataRow m_currentColoringRow;

        public TabColoring()
		{
            InitializeComponent();
            // Binds the grid to the coloring table, then generates columns from its four data
            // columns, so the indexes 0 to 3 below are Server, Database, Environment and Color.
            // The Count guard only checks that some columns exist.
            dataGridColoring.GridControl.DataSource = dataSet1.Tables["GlobalColoring"];
            dataGridColoring.PopulateColumns();
            if (dataGridColoring.Columns.Count > 0)
            {
                dataGridColoring.Columns[0].MinWidth = 50;
                dataGridColoring.Columns[1].MinWidth = 50;
                dataGridColoring.Columns[2].MinWidth = 50;
                dataGridColoring.Columns[3].MinWidth = 50;
            }

            // Focus highlighting stays off until the user clicks or moves to a row, where the
            // click and focus handlers turn it on.
            dataGridColoring.FocusedColumn = null;
            dataGridColoring.OptionsSelection.EnableAppearanceFocusedRow = false;
            dataGridColoring.OptionsSelection.EnableAppearanceHideSelection = false;
            dataGridColoring.OptionsCustomization.AllowFilter = false;
            dataGridColoring.ClearColumnsFilter();

            ButtonStyle.SetBtnStyleAndFeel(btnAddColoring);
            ButtonStyle.SetBtnStyleAndFeel(btnEditEnvironmentColoring);
            ButtonStyle.SetBtnStyleAndFeel(btnDeleteColoring);
            ButtonStyle.SetBtnStyleAndFeel(btnSaveColoring);
            SetIcons();
        }

        private void SetIcons()
        {
            btnAddColoring.ImageOptions.Image = Icons.Add.Small();
            btnDeleteColoring.ImageOptions.Image = Icons.Delete.Small();
            btnEditEnvironmentColoring.ImageOptions.Image = Icons.Edit.Small();
            btnSaveColoring.ImageOptions.Image = Icons.Save.Small();
        }

        /// <summary>
        /// The getter turns null into an empty string. The setter raises the change flag only on a
        /// real change, so assigning the same text again, for example "srv1" over "srv1", leaves
        /// the flag as it was.
        /// </summary>
        private string ServerColoring
        {
            get
            {
                if (m_serverColoring == null)
                    return "";

                return m_serverColoring;
            }

            set
            {
                if (m_serverColoring != value)
                {
                    m_serverColoring = value;
                    FieldsChangedColoring = true;
                }
            }
        }

        /// <summary>
        /// Same null-to-empty getter and change-only flag rule as ServerColoring.
        /// </summary>
        private string DatabaseColoring
        {
            get
            {
                if (m_databaseColoring == null)
                    return "";

                return m_databaseColoring;
            }

            set
            {
                if (m_databaseColoring != value)
                {
                    m_databaseColoring = value;
                    FieldsChangedColoring = true;
                }
            }
        }

        /// <summary>
        /// Same rule again for the environment combo.
        /// </summary>
        private string EnvironmentColoring
        {
            
            get
            {
                if (m_environmentColoring == null)
                    return "";

                return m_environmentColoring;
            }

            set
            {
                if (m_environmentColoring != value)
                {
                    m_environmentColoring = value;
                    FieldsChangedColoring = true;
                }
            }
        }

        private bool EditModeColoring
        {
            get
            {
                return m_editModeColoring;
            }

            set
            {
                m_editModeColoring = value;
            }
        }

        
        /// <summary>
        /// Raised by any real change to the three text properties. Cleared after an add, a delete,
        /// a successful save, or when a row is loaded by a click.
        /// </summary>
        private bool FieldsChangedColoring
        {
            get
            {
                return m_fieldsChangedColoring;
            }

            set
            {
                m_fieldsChangedColoring = value;
            }
        }

        /// <summary>
        /// Validates that all three combos have text, rejects a server and database pair that
        /// already has a rule, then appends a new row.
        /// </summary>
        private void ToolStripBtnAddColoringClick(object sender, EventArgs e)
        {
            Dictionary<string, bool> fieldsDictionary = new Dictionary<string, bool>();

            fieldsDictionary.Add("Server", true);
            fieldsDictionary.Add("Database", true);
            fieldsDictionary.Add("Environment", true);
            
            // Counts the empty combos. One empty combo gives a message naming that single field.
            // Two or three give one message listing them all.
            int innerCounter = 0;
            if (!IsServerInTabColoring())
            {
                fieldsDictionary["Server"] = false;
                innerCounter++;
            }
            if (!IsDatabaseInTabColoring())
            {
                fieldsDictionary["Database"] = false;
                innerCounter++;
            }

            if (!IsEnvironmentInTabColoring())
            {
                fieldsDictionary["Environment"] = false;
                innerCounter++;
            }

            if (innerCounter == 1)
            {
                foreach (var item in fieldsDictionary)
                {
                    if (!item.Value)
                    {
                        MetroMessage.Info(this, item.Key + GuiStrings.TEXT_FIELD_IS_EMPTY);
                        break;
                    }
                }
                return;
            }
            if (innerCounter > 1)
            {
                List<string> emptyValues = new List<string>();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                
                foreach (var item in fieldsDictionary)
                {
                    if (!item.Value)
                    {
                        emptyValues.Add(item.Key);
                    }
                }

                // Joins the names as the first one, then ", " before each middle one and " and "
                // before the last. Three names A, B, C become "A, B and C", and two become "A and
                // B".
                for (int i = 0; i < emptyValues.Count; i++)
                {

                    if (i == 0)
                    {
                        sb.Append(emptyValues[i]);
                    }
                    else if (i == emptyValues.Count - 1)
                    {
                        sb.Append(" and " + emptyValues[i]);
                    }
                    else
                    {
                        sb.Append(", " + emptyValues[i]);
                    }
                }
                MetroMessage.Info(this, sb.ToString() + GuiStrings.TEXT_FIELDS_ARE_EMPTY);
                return;
            }

            // Passing true means the clicked row is not skipped, so any row with the same server
            // and database counts as a duplicate, whatever its environment. The backing fields
            // equal the combo texts used below because the TextChanged handlers keep them in step.
            if (!TabColoringExists(ServerColoring, DatabaseColoring, EnvironmentColoring, true))
            {

                AddTabColoring(cbServersColoring.Text, cbDatabasesColoring.Text, cbEnvironmentColoring.Text);
                dataGridColoring.RefreshData();
                errorProviderEmptyFields.Dispose();
                // The new row is not the clicked row, so edit mode is dropped and the next Save
                // needs a fresh click.
                EditModeColoring = FieldsChangedColoring =  false;
            }
            else
            {
                MetroMessage.Info(this, string.Format(GuiStrings.TABCOLORING_DATABASE_ALREADY_ASSIGNED, cbServersColoring.Text, m_gridEnvironmentColoring));
                
            }

        }

        private void ToolStripButtonRemoveColoringClick(object sender, EventArgs e)
        {
            // Needs a focused grid row. RemoveGlobalColoring also warns and stops if no column has
            // focus, and asks for confirmation.
            if (dataGridColoring.GetFocusedRow() != null)
            {
                RemoveGlobalColoring();
                cbServersColoring.SelectedIndex = -1;
                cbDatabasesColoring.SelectedIndex = -1;
                cbEnvironmentColoring.SelectedIndex = -1;
                EditModeColoring = FieldsChangedColoring = false;
            }
            else
            {
                MetroMessage.Info(this, GuiStrings.SELECT_TAB_COLORING_TO_DELETE);
            }
        }

        private void btnSaveColoring_Click(object sender, EventArgs e)
        {
            // Save needs a row picked by a click. If nothing changed since then, it does nothing
            // and shows no message.
            if (m_currentColoringRow != null)
            {
                if (EditModeColoring && FieldsChangedColoring)
                {
                    if (!IsServerInTabColoring() || !IsDatabaseInTabColoring() || !IsEnvironmentInTabColoring())
                    {
                        MetroMessage.Warning(this, GuiStrings.WARNING_FILDS_NEEDS_TO_BE_FILLED, MessageBoxButtons.OK);
                        return;
                    }
                    if (m_currentColoringRow != null)
                    {
                        // Passing false skips the row being edited. Saving "srv1"/"db1" with only
                        // its environment changed therefore does not collide with itself, but does
                        // collide with any other row using "srv1"/"db1".
                        if (!TabColoringExists(ServerColoring, DatabaseColoring, EnvironmentColoring, false))
                        {
                            // The row to update is the one stored in m_currentColoringRow, the
                            // same row the duplicate check skipped.
                            DataRow existing = m_currentColoringRow;
                            existing["Server"] = cbServersColoring.Text;
                            existing["Database"] = cbDatabasesColoring.Text;
                            existing["Environment"] = cbEnvironmentColoring.Text;
                            // The color is looked up from the environment table; an environment
                            // not found there gives 0, which the grid paints white.
                            existing["Color"] = GetEnvironmentColor(cbEnvironmentColoring.Text);
                            FieldsChangedColoring = false;
                        }
                        else
                        {
                            MetroMessage.Info(this, GuiStrings.TABCOLORING_ALREADY_EXIST);
                        }
                    }
                    

                }

            }
            else
            {
                MetroMessage.Info(this, GuiStrings.SELECT_TAB_COLORING_TO_SAVE);
            }
        }

        

        private void EditEnvironmentColoring_Click(object sender, EventArgs e)
        {
            // The dialog edits the environment table and also receives the coloring table.
            if (new EditEnvironmentForm(dataSet1.Tables["GlobalEnvironments"], dataSet1.Tables["GlobalColoring"]).ShowDialog(this) == DialogResult.OK)
            {
                // On OK, AcceptChanges commits the environment edits and the combo list is
                // rebuilt. Each coloring row whose environment still exists takes that
                // environment's current color; rows whose environment is gone keep their old
                // color.
                dataSet1.Tables["GlobalEnvironments"].AcceptChanges();
                FillEnvironments();
                foreach (DataRow row in dataSet1.Tables["GlobalColoring"].Rows)
                {
                    string environment = row["Environment"] as string;
                    DataRow exists = IsEnvironmentExist(environment);
                    if (exists != null)
                    {
                        row["Color"] = exists["Color"];
                    }
                }

            }
            else
            {
                // On any other result, RejectChanges restores the environment table to its last
                // accepted state, which is the loaded state or the last OK.
                dataSet1.Tables["GlobalEnvironments"].RejectChanges();
            }
        }

        private void ServersColoring_TextChanged(object sender, EventArgs e)
        {
            // Rebuilding the database list empties the database combo, which fires its own
            // TextChanged handler. A server change therefore always clears the database choice
            // before the new server is recorded.
            FillColoringDatabases();
            ServerColoring = cbServersColoring.Text;
        }

        private void DatabaseColoring_TextChanged(object sender, EventArgs e)
        {
            DatabaseColoring = cbDatabasesColoring.Text;
        }

        private void EnvironmentColoring_TextChanged(object sender, EventArgs e)
        {
            EnvironmentColoring = cbEnvironmentColoring.Text;
        }

        /// <summary>
        /// Turns on focus highlighting, then makes the focused data row current. Clicking a
        /// different row switches to it and enters edit mode. Clicking the same row again reloads
        /// the combos from it, which drops any unsaved combo edits.
        /// </summary>
        private void DataGridTabColoringClick(object sender, EventArgs e)
        {
            dataGridColoring.OptionsSelection.EnableAppearanceFocusedRow = true;
            dataGridColoring.OptionsSelection.EnableAppearanceHideSelection = true;
            if (dataGridColoring.GetFocusedDataRow() == null)
                return;
            if (m_currentColoringRow != null)
            {
                if (!m_currentColoringRow.Equals(dataGridColoring.GetFocusedDataRow()))
                {
                    m_currentColoringRow = dataGridColoring.GetFocusedDataRow();
                    EditModeColoring = true;
                    FieldsChangedColoring = false;
                }
                UpdateGuiFromColoringGrid(m_currentColoringRow);
            }
            else
            {
                // The flags are reset after loading the combos, because loading raises the change
                // flag through the property setters.
                m_currentColoringRow = dataGridColoring.GetFocusedDataRow();
                UpdateGuiFromColoringGrid(m_currentColoringRow);
                EditModeColoring = true;
                FieldsChangedColoring = false;
            }
        }

        private void GridColoringSelectionChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// These three checks only test that the combo text is neither null nor empty; they do not
        /// compare it with the lists.
        /// </summary>
        private bool IsServerInTabColoring()
        {
            if (string.IsNullOrEmpty(cbServersColoring.Text))
                return false;
            return true;
        }

        private bool IsDatabaseInTabColoring()
        {
            if (string.IsNullOrEmpty(cbDatabasesColoring.Text))
                return false;
            return true;
        }
        
        private bool IsEnvironmentInTabColoring()
        {
            if (string.IsNullOrEmpty(cbEnvironmentColoring.Text))
                return false;
            return true;
        }

        /// <summary>
        /// Scans every coloring row. A match needs both server and database equal under ordinal,
        /// case-sensitive comparison, so "SRV" and "srv" count as different. When add is false, the
        /// clicked row is skipped.
        /// </summary>
        private bool TabColoringExists(string server, string db, string environment, bool add)
        {
            
            foreach (DataRow row in dataSet1.Tables["GlobalColoring"].Rows)
            {
                if (m_currentColoringRow != null)
                {
                    DataRow datarow = m_currentColoringRow;

                    if (datarow != null && !add)
                    {
                        if (row == datarow)
                        {
                            continue;
                        }
                    }
                }
                string serverColoringRow = row["Server"] as string;
                string dbColoringRow = row["Database"] as string;
                string envColoringRow = row["Environment"] as string;

                if (String.Equals(db, dbColoringRow) && String.Equals(server, serverColoringRow))
                {
                    // Kept for the duplicate message that the add path shows.
                    m_gridEnvironmentColoring = envColoringRow;
                    return true;
                }
               
            }
            return false;
        }

        /// <summary>
        /// Each combo Text is set first, which fires its TextChanged handler, then the property is
        /// set to the same value. Server must come before database, because a server change refills
        /// the database list and clears its text.
        /// </summary>
        private void UpdateGuiFromColoringGrid(DataRow row)
        {
            if (row != null)
            {
                ServerColoring = cbServersColoring.Text = row["Server"] as string;
                DatabaseColoring = cbDatabasesColoring.Text = row["Database"] as string;
                EnvironmentColoring = cbEnvironmentColoring.Text = row["Environment"] as string;
            }
        }

        private void AddTabColoring(string server, string database, string environment)
        {
           
            // Values go in column order: Server, Database, Environment, then the color looked up
            // for the environment.
            dataSet1.Tables["GlobalColoring"].Rows.Add(new object[] { server, database, environment, GetEnvironmentColor(environment) });
            // Regenerates the grid columns from the table. The minimum widths and the Color
            // column's sort option are therefore applied again.
            dataGridColoring.PopulateColumns();
            
            if (dataGridColoring.Columns.Count > 0)
            {
                dataGridColoring.Columns[0].MinWidth = 50;
                dataGridColoring.Columns[1].MinWidth = 50;
                dataGridColoring.Columns[2].MinWidth = 50;
                dataGridColoring.Columns[3].MinWidth = 50;
                dataGridColoring.Columns[3].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            }
            
            dataGridColoring.FocusedColumn = null;
            dataGridColoring.OptionsSelection.EnableAppearanceFocusedRow = false;
            dataGridColoring.OptionsSelection.EnableAppearanceHideSelection = false;
        }
        
        /// <summary>
        /// Returns 0 when the environment has no row. Otherwise it converts the stored color to an
        /// int.
        /// </summary>
        private int GetEnvironmentColor(string environment)
        {
            int color = 0;
            DataRow row = IsEnvironmentExist(environment);
            if (row != null)
            {
                color = Convert.ToInt32(row["Color"]);
            }
            return color;
        }

        private DataRow IsEnvironmentExist(string environment)
        {
            // Builds a DataTable filter in which single quotes are doubled, so an environment
            // named Dev's becomes Name='Dev''s'. A null name is searched as an empty string. Only
            // the first match is returned.
            var env = dataSet1.Tables["GlobalEnvironments"].Select(string.Format("Name='{0}'", (environment ?? string.Empty).Replace("'", "''")));
            if (env!=null && env.Length > 0)
            {
                return env[0];
            }
            return null;
        }


        private void RemoveGlobalColoring()
        {
            // Checks focus on a column, not on a row. The constructor, the add path and a removal
            // all clear FocusedColumn.
            if (dataGridColoring.FocusedColumn == null)
            {
                MetroMessage.Warning(this, "Select a tab coloring first", MessageBoxButtons.OK);
                return;
            }
            
            // Only Yes removes the row; No and Cancel both leave the table unchanged.
            if (MetroMessage.Question(this, GuiStrings.WARNING_REMOVE_TABCOLORING, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                RemoveRowInTable(dataGridColoring);
                dataGridColoring.FocusedColumn = null;
                dataGridColoring.OptionsSelection.EnableAppearanceFocusedRow = false;
                dataGridColoring.OptionsSelection.EnableAppearanceHideSelection = false;
            }
        }

        private void RemoveRowInTable(GridView grid)
        {
            if (grid.GetFocusedDataRow()==null)
                return;

            DataRow selectedRow = grid.GetFocusedDataRow();
            if (grid.DataSource == null)
                return;

            // Rows.Remove takes the row out of the table, and the bound grid drops it. The row
            // then no longer appears in SaveOptions.
            if (selectedRow != null)
                dataSet1.Tables["GlobalColoring"].Rows.Remove(selectedRow);
        }

        /// <summary>
        /// Rebuilds the environment combo from the Name column of the environment table and keeps
        /// it sorted.
        /// </summary>
        private void FillEnvironments()
        {
            cbEnvironmentColoring.Properties.Items.Clear();
            foreach (DataRow row in dataSet1.Tables["GlobalEnvironments"].Rows)
            {
                cbEnvironmentColoring.Properties.Items.Add(row["Name"] as string);
            }

            cbEnvironmentColoring.Properties.Sorted = true;
        }

        /// <summary>
        /// Lists every server known to the collector and clears the database list. With exactly one
        /// server it is selected at once, which fires TextChanged and fills its databases.
        /// </summary>
        public void FillColoringServers()
        {
            cbServersColoring.Properties.Items.Clear();
            
            foreach (DatabaseCollector s in m_servers.ServerList)
            {
                cbServersColoring.Properties.Items.Add(s.ServerName);
            }

            cbServersColoring.Properties.Sorted = true;

            cbDatabasesColoring.Properties.Items.Clear();

            if (cbServersColoring.Properties.Items.Count == 1)
            {
                cbServersColoring.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Only updates the collector. The server combo shows the change after the next
        /// FillColoringServers.
        /// </summary>
        public void AddDatabases(string serverName, IEnumerable<string> databases, bool refresh)
        {
            m_servers.AddDatabases(serverName, databases, refresh);
        }

        private void FillColoringDatabases()
        {
            // A null result, as for an empty or unknown server, leaves the database list empty
            // after it has been cleared. Otherwise the all-databases entry is added ahead of the
            // sorted database names.
            IEnumerable<string> databases = m_servers.GetDatabases(cbServersColoring.Text);
            cbDatabasesColoring.Properties.Items.Clear();
            cbDatabasesColoring.Text = string.Empty;
            if (databases == null)
                return;
            cbDatabasesColoring.Properties.Items.Add(GuiStrings.TAB_COLORING_ALL_DATABASES);
            List<string> sortedList = new List<string>(databases);
            sortedList.Sort();
            foreach (string db in sortedList)
            {
                cbDatabasesColoring.Properties.Items.Add(db);
            }
            
            cbDatabasesColoring.Properties.Sorted = true;
        }

        public void SaveOptions()
        {
            // Overwrites the shared option lists in place with the current rows, in table order.
            // The Color cells are converted with Convert.ToInt32.
            List<TabColoringItem> coloringItems = CompleteOptions.Instance.GlobalTabColorings;
            coloringItems.Clear();
            foreach (DataRow row in dataSet1.Tables["GlobalColoring"].Rows)
            {
                // "DataBase" reaches the Database column because DataTable column lookup by name
                // falls back to a case-insensitive match.
                coloringItems.Add(new TabColoringItem(row["Server"] as string, row["DataBase"] as string, row["Environment"] as string, Convert.ToInt32(row["Color"])));
            }

            List<EnvironmentItem> environments = CompleteOptions.Instance.GlobalEnvironments;
            environments.Clear();
            foreach (DataRow row in dataSet1.Tables["GlobalEnvironments"].Rows)
            {
                environments.Add(new EnvironmentItem(row["Name"] as string, Convert.ToInt32(row["Color"])));
            }

        }

        /// <summary>
        /// Appends the stored rows without clearing the tables, so a second call would add every
        /// row again.
        /// </summary>
        public void LoadGlobalTabColorings()
        {
            foreach (var environment in CompleteOptions.Instance.GlobalEnvironments)
            {
                dataSet1.Tables["GlobalEnvironments"].Rows.Add(new object[] { environment.EnvironmentName, environment.Color});
            }

            // Accepting here marks the loaded rows unchanged, so a later RejectChanges after the
            // environment dialog rolls back to this loaded state.
            dataSet1.Tables["GlobalEnvironments"].AcceptChanges();

            foreach (var item in CompleteOptions.Instance.GlobalTabColorings)
            {
                dataSet1.Tables["GlobalColoring"].Rows.Add(new object[] { item.ServerName, item.DatabaseName, item.EnvironmentName, item.Color });
            }

            dataSet1.Tables["GlobalColoring"].AcceptChanges();
            FillEnvironments();
            dataGridColoring.FocusedColumn = null;
            dataGridColoring.OptionsSelection.EnableAppearanceFocusedRow = false;
            dataGridColoring.OptionsSelection.EnableAppearanceHideSelection = false;
            // Relies on the generated columns, where index 3 is Color.
            dataGridColoring.Columns[3].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;

        }

        private void dataGridColoring_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // The cell text is parsed as an int. A value of 0 paints the whole cell white. Any
            // other value is used as an ARGB color for the background, the gradient and the text
            // alike, so the cell shows a plain swatch and no number.
            if (e.Column.FieldName == "Color")
            {
                if (int.Parse(e.CellValue.ToString()) == 0)
                {
                    e.Appearance.BackColor = Color.White;
                    e.Appearance.BackColor2 = Color.White;
                    e.Appearance.ForeColor = Color.White;
                }
                else
                {
                    e.Appearance.BackColor = Color.FromArgb((int) e.CellValue);
                    e.Appearance.BackColor2 = Color.FromArgb((int)e.CellValue);
                    e.Appearance.ForeColor = Color.FromArgb((int)e.CellValue);
                }
                
                // Editing and focus are turned off on the Color column while it is being painted.
                e.Column.OptionsColumn.AllowEdit = false;
                e.Column.OptionsColumn.AllowFocus = false;
            }
        }

        private void dataGridColoring_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Moving focus with the keyboard turns on the same highlighting as a click, but it
            // does not load the row into the combos.
            dataGridColoring.OptionsSelection.EnableAppearanceFocusedRow = true;
            dataGridColoring.OptionsSelection.EnableAppearanceHideSelection = true;
        }
    }
}
