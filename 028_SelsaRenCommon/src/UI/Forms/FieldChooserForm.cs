/*
 * Lets the user pick which root-table columns of a GridEX are visible. ShowDialog(grid, parent)
 * builds one ColumnItem per eligible column and binds the list to gexColumns before the form is
 * shown, so OnLoad can copy each item's IsChecked onto its row. On OK, each row's check state is
 * written back to the source column's Visible flag. The Default button and the context-menu
 * commands only change check states inside this dialog; nothing reaches the source grid unless the
 * user confirms.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Properties;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Dialog for changing the columns displayed in the grid
    /// </summary>
    public partial class FieldChooserForm : MetroForm
    {
        #region Fields

        /// <summary>
        /// Read in OnLoad: when true the description column is auto-sized, otherwise it is hidden.
        /// </summary>
        private bool m_showDescriptionColumn;

        /// <summary>
        /// Column names that the Default button leaves unchecked; empty by default, so Default then
        /// checks every row.
        /// </summary>
        private string[] sl = new string[] { };

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FieldChooserForm class
        /// </summary>
        public FieldChooserForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent because the helper wraps gexColumns, which is
            // created there.
            gridHelper = new GridHelper(gexColumns, true);
            // Copied from the static property at construction, so changing HelpTopic later does
            // not affect a form that already exists.
            HelpTopicLink = HelpTopic;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the help topic for this form
        /// </summary>
        private static string helpTopic = string.Empty;
        /// <summary>
        /// Static, so one value is shared by every instance created afterwards.
        /// </summary>
        public static string HelpTopic
        {
            get
            {
                return helpTopic;
            }
            set
            {
                helpTopic = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to show column descriptions
        /// </summary>
        public bool ShowDescriptionColumn
        {
            get
            {
                return m_showDescriptionColumn;
            }
            set
            {
                m_showDescriptionColumn = value;
            }
        }

        /// <summary>
        /// True by default, which makes OK refuse to close the dialog while no row is checked.
        /// </summary>
        private bool verifyCheckedFieldCount = true;
        /// <summary>
        /// Gets or sets whether verify have at least one column checked
        /// </summary>
        public bool VerifyCheckedFieldCount { get { return verifyCheckedFieldCount; } set { verifyCheckedFieldCount = value; } }

        /// <summary>
        /// Default unchecked columns
        /// </summary>
        public string[] DefaultUncheckedColumns { get { return sl; } set { sl = value; } }

        #endregion

        #region Methods
        /// <summary>
        /// Shows the dialog
        /// </summary>
        /// <param name="grid">Grid for which to show the dialog</param>
        /// <param name="parent">Parent form</param>
        /// <param name="showDescriptionColumn">Whether to show column descriptions</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(GridEX grid, Form parent, bool showDescriptionColumn = false)
        {
            // The using block disposes the form once the modal call has returned its result.
            using (FieldChooserForm fieldChooser = new FieldChooserForm())
            {
                if (parent != null)
                {
                    fieldChooser.Icon = parent.Icon;
                }

                fieldChooser.ShowDescriptionColumn = showDescriptionColumn;
                return fieldChooser.ShowDialog(grid, parent);
            }
        }
        #endregion

        /// <summary>
        /// Shows the field chooser dialog
        /// </summary>
        /// <param name="grid">Grid for which the chooser is invoked</param>
        /// <returns>The dialog result</returns>
        public DialogResult ShowDialog(GridEX grid, Form parent)
        {
            ArrayList list = new ArrayList();

            // Resolves the inheritable flag: the root table's True wins, and its Default falls
            // back to the grid. Root Default with grid True gives true; root False gives false
            // whatever the grid says.
            bool hideColumnsWhenGrouped =
                grid.RootTable.HideColumnsWhenGrouped == InheritableBoolean.True ||
                (grid.RootTable.HideColumnsWhenGrouped == InheritableBoolean.Default &&
                grid.HideColumnsWhenGrouped == InheritableBoolean.True);

            // Only root-table columns are listed; selector columns and those excluded from the
            // chooser are skipped.
            foreach (GridEXColumn column in grid.RootTable.Columns)
            {
                if (!column.ActAsSelector && column.ShowInFieldChooser)
                {
                    // A grouped column is dropped only if it hides when grouped: its own
                    // HideWhenGrouped is True, or it is Default and the resolved table setting is
                    // true. A grouped column set to False is still listed.
                    if (!column.IsGrouped ||
                        (column.HideWhenGrouped != InheritableBoolean.True &&
                         !(column.HideWhenGrouped == InheritableBoolean.Default &&
                           hideColumnsWhenGrouped)))
                    {
                        list.Add(new ColumnItem(column));
                    }
                }
            }

            // Bound before ShowDialog(parent) so the rows already exist when OnLoad runs.
            gexColumns.DataSource = list;

            if (ShowDialog(parent) == DialogResult.OK)
            {
                // Columns are found by ColumnKey; columns that were never listed keep their
                // visibility.
                foreach (GridEXRow row in gexColumns.GetRows())
                {
                    ColumnItem ci = (ColumnItem)row.DataRow;
                    grid.RootTable.Columns[ci.ColumnKey].Visible = (row.IsChecked);
                }
            }

            // Reflects however the dialog closed, so callers can tell OK from any other outcome.
            return DialogResult;
        }

        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();
            Text = GuiStrings.SelectColumns;
            // Index 1 depends on the column order in the design-time layout.
            gexColumns.RootTable.Columns[1].Caption = GuiStrings.ColumnName;
            btnDefault.Text = GuiStrings.Default;
            btnOK.Text = GuiStrings.OK;
            btnCancel.Text = GuiStrings.Cancel;
        }

        #region Event Handling

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skipped in the designer, where the grid holds no bound rows.
            if (!DesignMode)
            {
                foreach (GridEXRow row in gexColumns.GetRows())
                {
                    row.IsChecked = ((ColumnItem)row.DataRow).IsChecked;
                }

                if (m_showDescriptionColumn)
                {
                    gexColumns.AutoSizeColumns();
                }
                else
                {
                    // The remaining columns are then stretched to fill the grid width.
                    gexColumns.RootTable.Columns["Description"].Visible = false;
                    gexColumns.ColumnAutoResize = true;
                }
            }
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            foreach (GridEXRow row in gexColumns.GetRows())
            {
                ColumnItem ci = (ColumnItem)row.DataRow;
                // With DefaultUncheckedColumns = {"Notes"}, the row named Notes becomes unchecked
                // and every other row checked. The item and the row are both updated so they stay
                // in agreement.
                var isChecked = !StrUtils.StringInList(ci.ColumnName, sl);
                ci.IsChecked = isChecked;
                row.IsChecked = isChecked;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (verifyCheckedFieldCount)
            {
                // Returning without setting DialogResult keeps the dialog open. The button has no
                // DialogResult of its own, so this handler alone decides whether the form closes.
                if (gexColumns.GetCheckedRows().Length == 0)
                {
                    MetroMessage.Warning(GuiStrings.OneColumnShouldBeChecked, 
                        MessageBoxButtons.OK);
                    return;  
                }
            }

            // Setting DialogResult closes the modal form; as AcceptButton, Enter also leads here.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// These must match the Key strings given to the commands in InitializeComponent. Menu
        /// entries share keys with the manager's commands, so one switch serves both.
        /// </summary>
        private const string CmdSelectAll = "cmdSelectAll";
        private const string CmdCheckAll = "cmdCheckAll";
        private const string CmdUncheckAll = "cmdUncheckAll";
        private const string CmdCheckSelected = "cmdCheckSelected";
        private const string CmdUncheckSelected = "cmdUncheckSelected";

        private void ExecuteUICommand(Janus.Windows.UI.CommandBars.UICommand command)
        {
            switch (command.Key)
            {
                case CmdSelectAll:
                    gridHelper.SelectAll();
                    break;
                case CmdCheckAll:
                    gridHelper.CheckAll(true);
                    break;
                case CmdUncheckAll:
                    gridHelper.CheckAll(false);
                    break;
                case CmdCheckSelected:
                    gridHelper.CheckSelected(true);
                    break;
                case CmdUncheckSelected:
                    gridHelper.CheckSelected(false);
                    break;
            }
        }

        private readonly GridHelper gridHelper;

        private void mnuGrid_Popup(object sender, EventArgs e)
        {
            // Iterates the manager's commands rather than the menu entries, which share their
            // keys.
            foreach (Janus.Windows.UI.CommandBars.UICommand command in uiCommandManager.Commands)
            {
                UpdateUICommand(command);
            }
        }

        private void uiCommandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The command runs inside a WaitingOperation scope, which is disposed even if the
            // command throws.
            using (new WaitingOperation(this))
            {
                ExecuteUICommand(e.Command);
            }
        }

        private void UpdateUICommand(Janus.Windows.UI.CommandBars.UICommand command)
        {
            switch (command.Key)
            {
                case CmdCheckSelected:
                case CmdUncheckSelected:
                    // Check Selected and Un-Check Selected appear only when more than one row is
                    // selected. All other commands keep their visibility unchanged.
                    command.IsVisible = gexColumns.SelectedItems.Count > 1;
                    break;
            }
        }
        #endregion
    }
}
