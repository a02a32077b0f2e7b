using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.CRUD;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// One CRUD options page (Select, Insert, Update or Delete, by CrudProcedureType): whether the procedure
    /// is generated, its name prefix and postfix, square brackets, the result it returns and its template.
    /// </summary>
    public class Crud : UserControl
    {
        private readonly CheckBox cbInclude = new CheckBox { Text = "Generate the procedure", AutoSize = true };
        private readonly CheckBox cbSquareBrackets = new CheckBox { Text = "Square brackets in the name", AutoSize = true };
        private readonly CheckBox cbReturnResult = new CheckBox { Text = "Return the result", AutoSize = true };
        private readonly TextBox tbPrefix = new TextBox();
        private readonly TextBox tbPostfix = new TextBox();
        private readonly TextBox tbTemplate = new TextBox { Multiline = true, Width = 400, Height = 200, ScrollBars = ScrollBars.Both };

        public Crud()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { cbInclude, new Label { Text = "Prefix", AutoSize = true }, tbPrefix, new Label { Text = "Postfix", AutoSize = true }, tbPostfix,
                cbSquareBrackets, cbReturnResult, new Label { Text = "Template", AutoSize = true }, tbTemplate });
            Controls.Add(panel);
        }

        public ProcedureType CrudProcedureType { get; set; }

        public void SetOptions(AutocompleteOptions options)
        {
            switch (CrudProcedureType)
            {
                case ProcedureType.Select:
                    Set(options.IncludeSelectProcedure, options.IncludeSelectProcedureSquareBrackets, options.SelectReturnResult, options.SelectPrefix, options.SelectPostfix, options.SelectTemplate);
                    break;
                case ProcedureType.Insert:
                    Set(options.IncludeInsertProcedure, options.IncludeInsertProcedureSquareBrackets, options.InsertReturnResult, options.InsertPrefix, options.InsertPostfix, options.InsertTemplate);
                    break;
                case ProcedureType.Update:
                    Set(options.IncludeUpdateProcedure, options.IncludeUpdateProcedureSquareBrackets, options.UpdateReturnResult, options.UpdatePrefix, options.UpdatePostfix, options.UpdateTemplate);
                    break;
                case ProcedureType.Delete:
                    Set(options.IncludeDeleteProcedure, options.IncludeDeleteProcedureSquareBrackets, options.DeleteReturnResult, options.DeletePrefix, options.DeletePostfix, options.DeleteTemplate);
                    break;
            }
        }

        public void SaveOptions(ref AutocompleteOptions options)
        {
            switch (CrudProcedureType)
            {
                case ProcedureType.Select:
                    options.IncludeSelectProcedure = cbInclude.Checked;
                    options.IncludeSelectProcedureSquareBrackets = cbSquareBrackets.Checked;
                    options.SelectReturnResult = cbReturnResult.Checked;
                    options.SelectPrefix = tbPrefix.Text;
                    options.SelectPostfix = tbPostfix.Text;
                    options.SelectTemplate = tbTemplate.Text;
                    break;
                case ProcedureType.Insert:
                    options.IncludeInsertProcedure = cbInclude.Checked;
                    options.IncludeInsertProcedureSquareBrackets = cbSquareBrackets.Checked;
                    options.InsertReturnResult = cbReturnResult.Checked;
                    options.InsertPrefix = tbPrefix.Text;
                    options.InsertPostfix = tbPostfix.Text;
                    options.InsertTemplate = tbTemplate.Text;
                    break;
                case ProcedureType.Update:
                    options.IncludeUpdateProcedure = cbInclude.Checked;
                    options.IncludeUpdateProcedureSquareBrackets = cbSquareBrackets.Checked;
                    options.UpdateReturnResult = cbReturnResult.Checked;
                    options.UpdatePrefix = tbPrefix.Text;
                    options.UpdatePostfix = tbPostfix.Text;
                    options.UpdateTemplate = tbTemplate.Text;
                    break;
                case ProcedureType.Delete:
                    options.IncludeDeleteProcedure = cbInclude.Checked;
                    options.IncludeDeleteProcedureSquareBrackets = cbSquareBrackets.Checked;
                    options.DeleteReturnResult = cbReturnResult.Checked;
                    options.DeletePrefix = tbPrefix.Text;
                    options.DeletePostfix = tbPostfix.Text;
                    options.DeleteTemplate = tbTemplate.Text;
                    break;
            }
        }

        private void Set(bool include, bool squareBrackets, bool returnResult, string prefix, string postfix, string template)
        {
            cbInclude.Checked = include;
            cbSquareBrackets.Checked = squareBrackets;
            cbReturnResult.Checked = returnResult;
            tbPrefix.Text = prefix;
            tbPostfix.Text = postfix;
            tbTemplate.Text = template;
        }
    }
}
