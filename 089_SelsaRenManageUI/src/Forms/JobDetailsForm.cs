// Used by the schedule list: shows a job's properties (JobInfo.ExtractProperties) as name and value rows.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.Classes;

namespace SelsaRen.Manage.UI.Forms
{
    public class JobDetailsForm : XtraForm
    {
        public JobDetailsForm(List<Property> properties)
        {
            Text = "Job details";
            Width = 520;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add("Name", "Property");
            grid.Columns.Add("Value", "Value");
            foreach (Property property in properties ?? Enumerable.Empty<Property>())
            {
                grid.Rows.Add(property.Name, property.Value);
            }
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(close);
            AcceptButton = close;
            CancelButton = close;
        }
    }
}
