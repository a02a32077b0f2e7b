using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;

namespace SelsaRen.Complete.Tabs
{
    /// <summary>
    /// The Hints options page: when the hint list opens, what it lists, how a hint is chosen and the list's size.
    /// </summary>
    public class Hints : UserControl
    {
        private readonly CheckBox cbAfterLetter = new CheckBox { Text = "Show hints after a letter", AutoSize = true };
        private readonly CheckBox cbAfterSpaceOrDot = new CheckBox { Text = "Show hints after a space or dot", AutoSize = true };
        private readonly CheckBox cbSnippets = new CheckBox { Text = "Show snippets", AutoSize = true };
        private readonly CheckBox cbSystemFunctions = new CheckBox { Text = "Show system functions", AutoSize = true };
        private readonly CheckBox cbSystemTables = new CheckBox { Text = "Show system tables", AutoSize = true };
        private readonly CheckBox cbLinkedServers = new CheckBox { Text = "Show linked servers", AutoSize = true };
        private readonly CheckBox cbJoinConstraints = new CheckBox { Text = "Show join constraints", AutoSize = true };
        private readonly CheckBox cbSortedColumns = new CheckBox { Text = "Sort columns", AutoSize = true };
        private readonly CheckBox cbByTab = new CheckBox { Text = "Choose a hint with Tab", AutoSize = true };
        private readonly CheckBox cbBySpace = new CheckBox { Text = "Choose a hint with Space", AutoSize = true };
        private readonly CheckBox cbByDot = new CheckBox { Text = "Choose a hint with a dot", AutoSize = true };
        private readonly CheckBox cbByComma = new CheckBox { Text = "Choose a hint with a comma", AutoSize = true };
        private readonly CheckBox cbByParentheses = new CheckBox { Text = "Choose a hint with a parenthesis", AutoSize = true };
        private readonly CheckBox cbByComparison = new CheckBox { Text = "Choose a hint with a comparison", AutoSize = true };
        private readonly CheckBox cbLimitItems = new CheckBox { Text = "Limit the number of items", AutoSize = true };
        private readonly NumericUpDown nudMaxItems = new NumericUpDown { Maximum = 100000 };

        public Hints()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { cbAfterLetter, cbAfterSpaceOrDot, cbSnippets, cbSystemFunctions, cbSystemTables, cbLinkedServers, cbJoinConstraints,
                cbSortedColumns, cbByTab, cbBySpace, cbByDot, cbByComma, cbByParentheses, cbByComparison, cbLimitItems, nudMaxItems });
            Controls.Add(panel);
        }

        public void SetOptions(AutocompleteOptions options)
        {
            cbAfterLetter.Checked = options.ShowHintsAfterLetter;
            cbAfterSpaceOrDot.Checked = options.ShowHintsAfterSpaceOrDot;
            cbSnippets.Checked = options.ShowSnippets;
            cbSystemFunctions.Checked = options.ShowSystemFunctions;
            cbSystemTables.Checked = options.ShowSystemTables;
            cbLinkedServers.Checked = options.ShowLinkedServersHints;
            cbJoinConstraints.Checked = options.ShowJoinConstraintsInList;
            cbSortedColumns.Checked = options.ShowSortedColumnList;
            cbByTab.Checked = options.ChooseHintByTab;
            cbBySpace.Checked = options.ChooseHintBySpace;
            cbByDot.Checked = options.ChooseHintByDot;
            cbByComma.Checked = options.ChooseHintByComma;
            cbByParentheses.Checked = options.ChooseHintByParentheses;
            cbByComparison.Checked = options.ChooseHintByComparison;
            cbLimitItems.Checked = options.LimitNumberOfHintListItems;
            nudMaxItems.Value = options.HintListMaxItems;
        }

        public void SaveOptions(ref AutocompleteOptions options)
        {
            options.ShowHintsAfterLetter = cbAfterLetter.Checked;
            options.ShowHintsAfterSpaceOrDot = cbAfterSpaceOrDot.Checked;
            options.ShowSnippets = cbSnippets.Checked;
            options.ShowSystemFunctions = cbSystemFunctions.Checked;
            options.ShowSystemTables = cbSystemTables.Checked;
            options.ShowLinkedServersHints = cbLinkedServers.Checked;
            options.ShowJoinConstraintsInList = cbJoinConstraints.Checked;
            options.ShowSortedColumnList = cbSortedColumns.Checked;
            options.ChooseHintByTab = cbByTab.Checked;
            options.ChooseHintBySpace = cbBySpace.Checked;
            options.ChooseHintByDot = cbByDot.Checked;
            options.ChooseHintByComma = cbByComma.Checked;
            options.ChooseHintByParentheses = cbByParentheses.Checked;
            options.ChooseHintByComparison = cbByComparison.Checked;
            options.LimitNumberOfHintListItems = cbLimitItems.Checked;
            options.HintListMaxItems = (int)nudMaxItems.Value;
        }
    }
}
