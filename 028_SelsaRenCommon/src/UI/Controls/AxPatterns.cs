/*
 * Keeps a list of text patterns in a DataTable bound to the grid; each row holds a check flag, the
 * pattern text and, in a hidden column, a matcher built from that text as a Wildcard or, when
 * UseRegEx is set, a RegExFinder. Any change to a row's Pattern value rebuilds its matcher through
 * the table's ColumnChanged event, and AsString and UseRegEx rebuild matchers explicitly.
 * BuildPatterns copies the matchers of checked rows into wildCards, and IsMatchToAnyPattern tests
 * strings against that list. The list is only a snapshot, so BuildPatterns must run again after
 * rows change before matching reflects them. Grid edits, deletions, check changes and the buttons
 * raise FilterChanged so the host can re-run its filter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Util;
using Janus.Windows.GridEX;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Represents pattern objects, used for filtering and highlighting purposes.
    /// </summary>
    public partial class AxPatterns : UserControl
    {
        #region Consts

        private const string COLUMN_CHECKED = "Checked";
        private const string COLUMN_PATTERN = "Pattern";
        private const string COLUMN_REGEX = "RegEx";

        #endregion

        /// <summary>
        /// Matchers of checked rows, filled only by BuildPatterns; because the UseRegEx setter
        /// clears it on every mode change, its items are always of the kind IsMatchToAnyPattern
        /// casts to for the current mode.
        /// </summary>
        readonly ArrayList wildCards = new ArrayList();
        private readonly DataTable tblPatterns;
        private bool useRegEx;
        /// <summary>
        /// Defaults to true, so with no built matchers every string counts as a match.
        /// </summary>
        private bool matchedOnEmptyPatterns = true;
        /// <summary>
        /// Pattern text captured in gexPatterns_EditingCell, compared in gexPatterns_CellEdited so
        /// an edit that leaves the text unchanged does not raise FilterChanged.
        /// </summary>
        private string beforeValue = string.Empty;

        #region Constructors/Destructors

        public AxPatterns()
        {
            InitializeComponent();

            // Runs before the table is bound, giving the buttons a starting state from the empty
            // grid.
            SetButtonsEnabled();

            // Assemble the table.
            DataColumn colChecked = new DataColumn(COLUMN_CHECKED)
                                        {
                                            ColumnMapping = MappingType.Attribute,
                                            DataType = typeof (bool),
                                            DefaultValue = true
                                        };

            DataColumn colPattern = new DataColumn(COLUMN_PATTERN)
                                        {
                                            DataType = typeof (string),
                                            ColumnMapping = MappingType.Attribute
                                        };

            // Holds the built matcher object; Hidden mapping keeps it out of XML output, unlike
            // the two attribute-mapped columns.
            DataColumn colRegEx = new DataColumn(COLUMN_REGEX)
                                      {
                                          DataType = typeof (object),
                                          ColumnMapping = MappingType.Hidden
                                      };

            tblPatterns = new DataTable("tblPatterns");
            // Column order matters: the AsString setter adds rows as object[] {check, pattern},
            // filling the first two columns by position and leaving RegEx null until
            // RebuildPattern runs.
            tblPatterns.Columns.AddRange(new[] {colChecked, colPattern, colRegEx});
            // Rebuild pattern after editing by user.
            tblPatterns.ColumnChanged += tblPatterns_ColumnChanged;

            gexPatterns.DataSource = tblPatterns;
        }

        /// <summary>
        /// Gets or sets a value indicating whether AxPatterns should return true
        /// when it checks if string matches empty pattern list or not.
        /// </summary>
        [Category("SelsaRen")]
        [DefaultValue(true)]
        public bool MatchedOnEmptyPatterns
        {
            get { return matchedOnEmptyPatterns; }
            set { matchedOnEmptyPatterns = value; }
        }

        /// <summary>
        /// Determines whether to use regular expressions.
        /// </summary>
        [Category("SelsaRen")]
        [DefaultValue(false)]
        public bool UseRegEx
        {
            get { return useRegEx; }
            set
            {
                // Only a real change clears the built list; callers must call BuildPatterns again
                // afterwards.
                if(useRegEx != value)
                {
                    wildCards.Clear();
                    useRegEx = value; 
                    
                    if(!DesignMode)
                    {
                        // Rebuild all patterns.
                        foreach(DataRow row in tblPatterns.Rows)
                        {
                            // Each row's matcher is rebuilt in the new mode without a message box;
                            // a row whose text fails to build keeps its old matcher and gets an
                            // error instead.
                            RebuildPattern(row, false);
                        }
                    }
                }
            }
        }

        [Category("SelsaRen")]
        public event OptionsChangedEvent FilterChanged;

        /// <summary>
        /// Returns patterns serialized into string with bool value indicating whether
        /// they're checked and all separated with semicolon.
        /// </summary>
        public string AsString
        {
            get
            {
                GridHelper.CheckToField(COLUMN_CHECKED, gexPatterns);

                var sb = new StringBuilder();
                foreach(DataRow row in tblPatterns.Rows)
                {
                    // Example: rows (true, "*.log") and (false, "a") give "True|*.log;False|a;".
                    sb.Append(row[COLUMN_CHECKED]);
                    sb.Append("|");
                    sb.Append(row[COLUMN_PATTERN]);
                    sb.Append(";");
                }
                return sb.ToString();
            }
            set
            {
                // Existing rows are always dropped; a null value leaves the table empty but still
                // refreshes the grid and raises FilterChanged.
                tblPatterns.Rows.Clear();
                if(value != null)
                {
                    foreach(string p in value.Split(';'))
                    {
                        // Empty pieces, such as the one after the trailing semicolon, are skipped.
                        if(!string.IsNullOrEmpty(p))
                        {
                            int indexPipe = p.IndexOf('|');
                            // The first pipe needs at least one character before and after it, so
                            // "|x" and "True|" throw; rows added from earlier pieces stay in the
                            // table.
                            if(indexPipe < 1 || indexPipe + 1 == p.Length)
                            {
                                throw new ArgumentException(
                                    string.Format("Can't extract pattern value " +
                                                  "from string: {0}", p));
                            }
                            // bool.Parse ignores case, so "True" and "false" both work; any other
                            // text throws FormatException.
                            bool check = bool.Parse(p.Substring(0, indexPipe));
                            // Everything after the first pipe is kept, so "True|a|b" yields the
                            // pattern "a|b".
                            string pattern = p.Substring(indexPipe + 1, p.Length - indexPipe - 1);
                            DataRow row = tblPatterns.Rows.Add(new object[] {check, pattern});

                            RebuildPattern(row, false);
                        }
                    }
                }

                gexPatterns.Refetch();
                GridHelper.FieldToCheck(COLUMN_CHECKED, gexPatterns);
                gexPatterns.PerformLayout();
                gexPatterns.MoveFirst();
                SetButtonsEnabled();

                DoApplyFilter();
            }
        }

        /// <summary>
        /// Gets the checked patterns.
        /// </summary>
        /// <returns>Returns a string array of checked patterns.</returns>
        [Category("SelsaRen")]
        public string[] Patterns
        {
            get
            {
                // Returns raw pattern text of checked rows, including rows whose matcher failed to
                // build.
                DataRow[] rows = tblPatterns.Select("Checked=True");
                string[] patterns = new string[rows.Length];
                for (int i = 0; i < rows.Length; i++)
                {
                    patterns[i] = rows[i][COLUMN_PATTERN].ToString();
                }
                return patterns;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets all checked patterns and creates the relevant Wildcard or RegExFinder object
        /// for each pattern.
        /// </summary>
        public void BuildPatterns()
        {
            wildCards.Clear();

            GridHelper.CheckToField(COLUMN_CHECKED, gexPatterns);
            // Rows whose matcher is null (empty text or failed build) are skipped by the as-casts
            // below, as is a matcher of the other kind left on a row whose rebuild in the current
            // mode failed.
            DataRow[] rows = tblPatterns.Select("Checked=true");

            if(useRegEx)
            {
                foreach(DataRow row in rows)
                {
                    RegExFinder re = row[COLUMN_REGEX] as RegExFinder;
                    if(re != null)
                    {
                        wildCards.Add(re);
                    }
                }
            }
            else
            {
                foreach(DataRow row in rows)
                {
                    Wildcard re = row[COLUMN_REGEX] as Wildcard;
                    if(re != null)
                    {
                        wildCards.Add(re);
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether to give a match.
        /// </summary>
        /// <param name="s">The string to filter.</param>
        /// <returns>True if it's a match; otherwise false.</returns>
        public bool IsMatchToAnyPattern(string s)
        {
            // Covers both no checked valid patterns and BuildPatterns never having been called.
            if(wildCards.Count == 0)
            {
                return MatchedOnEmptyPatterns;
            }
            // The first matcher that succeeds ends the loop with true; regex finders are asked
            // HasMatches and wildcards FullMatch.
            if(useRegEx)
            {
                foreach(var wc in wildCards)
                {
                    if(((RegExFinder) wc).HasMatches(s))
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach(var wc in wildCards)
                {
                    if(((Wildcard) wc).FullMatch(s))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void LoadDefaultOptions()
        {
            // Clears only the rows: wildCards keeps its matchers until BuildPatterns runs again,
            // and FilterChanged is not raised.
            tblPatterns.Rows.Clear();
            gexPatterns.Refetch();
        }
        #endregion

        #region Protected Methods
        protected void ApplyUILanguage()
        {
            gexPatterns.RootTable.Columns[COLUMN_PATTERN].Caption = GuiStrings.Pattern;
            btnEdit.Text = GuiStrings.Edit;
            btnDelete.Text = GuiStrings.Delete;
            btnFilter.Text = GuiStrings.Filter;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ApplyUILanguage();

            // Replaces the designer image with the filter icon combined with a cross overlay.
            btnDeleteAll.TitleImage =
                ImageCombiner.Combine(Resources.Filter_normal_16, Resources.Cross_overlay);
        }
        #endregion

        #region Event handlers
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if(MetroMessage.Question(GuiStrings.DeleteSelectedPatterns,
                                MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                // The check state is read before Delete, because the row is gone afterwards;
                // unchecked rows never took part in filtering.
                var wasChecked = gexPatterns.GetRow().IsChecked;
                gexPatterns.Delete();
                if(wasChecked)
                {
                    DoApplyFilter();
                }
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (MetroMessage.Question(GuiStrings.DeleteAllPatterns,
                                MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                // The grid is unbound while the table is cleared and bound again afterwards, so it
                // re-reads the now empty table.
                gexPatterns.DataSource = null;
                tblPatterns.Clear();
                gexPatterns.DataSource = tblPatterns;
                SetButtonsEnabled();
                DoApplyFilter();
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Set focus to the grid.
            gexPatterns.Focus();

            // Set focus to Column 1.
            gexPatterns.Col = 1;

            // Edit the current cell. 
            gexPatterns.EditMode = EditMode.EditOn;
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            DoApplyFilter();
        }

        private void DoApplyFilter()
        {
            // OptionsChangedEvent is invoked with no arguments; with no subscribers nothing
            // happens.
            if(FilterChanged != null)
            {
                FilterChanged();
            }
        }

        private void gex_RowCountChanged(object sender, EventArgs e)
        {
            GridEX gex = (GridEX) sender;
            // The filter row and the add-new row are counted in RowCount but are not patterns.
            // Example: with both present, RowCount 4 leaves 2 real rows and the header selector is
            // shown; RowCount 3 leaves 1 and it is hidden.
            int newInvalidRows = gex.FilterMode == FilterMode.None ? 0 : 1;
            newInvalidRows += gex.AllowAddNew == InheritableBoolean.True ? 1 : 0;
            // UseHeaderSelector iff there is more than 1 row.
            gex.RootTable.Columns[COLUMN_CHECKED].UseHeaderSelector = gex.RowCount - newInvalidRows > 1;
        }

        private void gexPatterns_CellEdited(object sender, ColumnActionEventArgs e)
        {
            // Only text cells, the pattern cells, are handled here; check-box changes go through
            // gexPatterns_ColumnAction.
            if(e.Column.EditType == EditType.TextBox)
            {
                GridEX gexPatterns = e.Column.GridEX;
                string re = gexPatterns.GetValue(e.Column).ToString();
                GridEXRow row = gexPatterns.GetRow();

                // Ignore empty patterns.
                if(string.IsNullOrEmpty(re))
                {
                    // Delete empty rows.
                    if(row.RowType == RowType.NewRecord)
                    {
                        gexPatterns.CancelCurrentEdit();
                    }
                    else
                    {
                        var wasChecked = row.IsChecked;
                        gexPatterns.Delete();
                        if(wasChecked)
                        {
                            DoApplyFilter();
                        }
                    }
                    return;
                }

                // check the row if it is row added by user.
                if(row.RowType == RowType.NewRecord)
                {
                    // Rows typed in by the user start checked so they take part in filtering at
                    // once.
                    row.IsChecked = true;
                }

                // If pattern changed and row is checked filter again.
                if(re != beforeValue && row.IsChecked)
                {
                    DoApplyFilter();
                }
            }
        }

        private void gexPatterns_ColumnAction(object sender, ColumnActionEventArgs e)
        {
            // Both CellValueChanged and ColumnHeaderClick are routed here; only the Checked
            // column, or its header selector, affects filtering.
            if (e.Column.DataMember == COLUMN_CHECKED)
            {
                DoApplyFilter();
            }
        }

        private void gexPatterns_CurrentCellChanged(object sender, EventArgs e)
        {
            SetButtonsEnabled();
        }

        private void gexPatterns_EditingCell(object sender, EditingCellEventArgs e)
        {
            if (e.Column.Index == 0)
            {
                // The check cell of the add-new row cannot be edited; new rows are checked in
                // gexPatterns_CellEdited and gexPatterns_RecordAdded instead.
                e.Cancel = e.Column.GridEX.GetRow().RowType == RowType.NewRecord;
            }
            else  if(e.Column.EditType == EditType.TextBox)
            {
                beforeValue = e.Value.ToString();
            }
        }

        private void gexPatterns_RecordAdded(object sender, EventArgs e)
        {
            GridEX gex = (GridEX)sender;
            if(gex != null)
            {
                GridEXRow row = gex.GetRow(gex.Row);
                if(row != null && row.DataRow != null)
                {
                    // A row whose pattern failed to build carries errors from RebuildPattern and
                    // is left unchecked; FilterChanged is raised either way.
                    DataRow tblRow = (row.DataRow as DataRowView).Row;
                    if(tblRow != null && !tblRow.HasErrors)
                    {
                        row.IsChecked = true;
                    }
                }
            }
            DoApplyFilter();
        }

        private void gexPatterns_RecordsDeleted(object sender, EventArgs e)
        {
            DoApplyFilter();
        }

        private void gexPatterns_SizeChanged(object sender, EventArgs e)
        {
            // The Pattern column fills the grid's width less 25 pixels.
            gexPatterns.RootTable.Columns[1].Width = gexPatterns.Size.Width - 25;
        }

        /// <summary>
        /// Rebuilds pattern that user entered.
        /// </summary>
        private void RebuildPattern(DataRow row, bool showErrorMessageBox)
        {
            string value = row[COLUMN_PATTERN] as string;
            
            // Empty text clears both the matcher and any earlier error, so the row builds no
            // matcher.
            if(string.IsNullOrEmpty(value))
            {
                row[COLUMN_REGEX] = null;
                row.ClearErrors();
                return;
            }

            try
            {
                if(useRegEx)
                {
                    row[COLUMN_REGEX] = new RegExFinder(value, false);
                }
                else
                {
                    row[COLUMN_REGEX] = new Wildcard(value);
                }
                // Errors from an earlier failed build are cleared once the text builds.
                row.ClearErrors();
            }
            catch(ArgumentException ex)
            {
                // On failure the matcher column keeps its previous value; the error text is stored
                // on the Pattern cell and on the row, which gexPatterns_RecordAdded checks through
                // HasErrors.
                row.SetColumnError(COLUMN_PATTERN, ex.Message);
                row.RowError = ex.Message;

                // Only user edits, through tblPatterns_ColumnChanged, ask for the box; bulk
                // rebuilds in AsString and UseRegEx pass false.
                if(showErrorMessageBox)
                {
                    MetroMessage.Warning(
                        "The entered regular expression is not valid.\n", MessageBoxButtons.OK);
                }
            }
        }

        #endregion

        #region Private methods
        private void SetButtonsEnabled()
        {
            GridEXRow row = gexPatterns.GetRow();
            // Edit and Delete need a current data row; the add-new row or no row disables both.
            btnEdit.Enabled = btnDelete.Enabled = row != null && row.RowType == RowType.Record;

            int newInvalidRows = gexPatterns.AllowAddNew == InheritableBoolean.True ? 1 : 0;
            // Example: with AllowAddNew on, RowCount 1 is just the add-new row, leaving 0
            // patterns, so Filter is disabled.
            btnFilter.Enabled = gexPatterns.RowCount - newInvalidRows > 0;
        }

        private void tblPatterns_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Every assignment to Pattern, from grid edits included, lands here; the other columns
            // change without rebuilding.
            if(e.Column.ColumnName == COLUMN_PATTERN)
            {
                RebuildPattern(e.Row, true);
            }
        }
        #endregion
    }
}
