// The object status report of a database (checked out, locked, edited, by whom).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class ObjectStatusForm : Form
    {
        private readonly DataGridView m_grid = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public ObjectStatusForm(string database)
        {
            Text = string.Format("Object status: {0}", database);
            Size = new Size(640, 400);
            DialogLayout.Arrange(this, m_grid, new Button { Text = "Close", DialogResult = DialogResult.OK });
        }

        public void FillReportList(List<SharedObject> objects)
        {
            m_grid.DataSource = objects;
        }
    }
}
