using System.Windows.Forms;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// The Executed queries options page: logging on or off, the log folder, the most lines kept and the
    /// default period (1, 3 or 7 days) the list is filtered by.
    /// </summary>
    public class ExecutedQueries : UserControl
    {
        private readonly CheckBox checkLogExecQueries = new CheckBox { Text = "Log executed queries", AutoSize = true };
        private readonly TextBox txtExecutedQueriesLogFolder = new TextBox { Width = 300 };
        private readonly NumericUpDown numericMaxNumOfLines = new NumericUpDown { Maximum = int.MaxValue };
        private readonly ComboBox cbDefaultPeriod = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ExecutedQueries()
        {
            cbDefaultPeriod.Items.AddRange(new object[] { "1 day", "3 days", "7 days" });
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { checkLogExecQueries, new Label { Text = "Log folder", AutoSize = true }, txtExecutedQueriesLogFolder,
                new Label { Text = "Maximum number of lines", AutoSize = true }, numericMaxNumOfLines, new Label { Text = "Default period", AutoSize = true }, cbDefaultPeriod });
            Controls.Add(panel);
        }

        public void LoadExecutedQueries()
        {
            SetOptions(CompleteOptions.Instance);
        }

        public void SaveOptions()
        {
            CompleteOptions options = CompleteOptions.Instance;
            SaveOptions(ref options);
        }

        public void SetOptions(CompleteOptions options)
        {
            checkLogExecQueries.Checked = options.EnableExecutedQueries;
            txtExecutedQueriesLogFolder.Text = options.ExecutedQueriesLogFolder;
            numericMaxNumOfLines.Value = options.ExecutedQueriesMaxLines;
            switch (options.ExecutedQueriesDefaultFilterByDays)
            {
                case 1: cbDefaultPeriod.SelectedIndex = 0;
                    break;
                case 3: cbDefaultPeriod.SelectedIndex = 1;
                    break;
                case 7: cbDefaultPeriod.SelectedIndex = 2;
                    break;
            }
        }

        public void SaveOptions(ref CompleteOptions options)
        {
            options.EnableExecutedQueries = checkLogExecQueries.Checked;
            options.ExecutedQueriesLogFolder = txtExecutedQueriesLogFolder.Text;
            options.ExecutedQueriesMaxLines = (int)numericMaxNumOfLines.Value;
            switch (cbDefaultPeriod.SelectedIndex)
            {
                case 0: options.ExecutedQueriesDefaultFilterByDays = 1;
                    break;
                case 1: options.ExecutedQueriesDefaultFilterByDays = 3;
                    break;
                case 2: options.ExecutedQueriesDefaultFilterByDays = 7;
                    break;
            }
        }
    }
}
