using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Discover.UI.Classes;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// Shows a schedule's details as name and value rows.
    /// </summary>
    public class ScheduleDetails : XtraForm
    {
        public ScheduleDetails(List<Property> details)
        {
            Text = "Schedule details";
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Name", 180);
            list.Columns.Add("Value", 300);
            foreach (Property property in details)
                list.Items.Add(new ListViewItem(new[] { property.Name, property.Value }));
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(close);
            AcceptButton = close;
        }
    }
}
