// The static-data dialog (the database's tables, each marked when its data is kept in source control), opened by the add-in's static-data command.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class StaticDataForm : Form
    {
        private readonly DataGridView m_grid = new DataGridView { AllowUserToAddRows = false, AutoGenerateColumns = false };
        private List<StaticDataTable> m_tables = new List<StaticDataTable>();

        public StaticDataForm(string database, string server)
        {
            Text = string.Format("Static data: {0} ({1})", database, server);
            Size = new Size(560, 420);
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsMapped", HeaderText = "Static data", Width = 70 });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Schema", HeaderText = "Schema", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Table", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "PrimaryKey", HeaderText = "Primary key", ReadOnly = true });
            DialogLayout.Arrange(this, m_grid, new Button { Text = "Apply", DialogResult = DialogResult.OK }, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
        }

        public void FillTablesList(List<StaticDataTable> tables)
        {
            m_tables = tables ?? new List<StaticDataTable>();
            m_grid.DataSource = m_tables;
        }

        /// <summary>
        /// The tables with the marks the user left on them.
        /// </summary>
        public List<StaticDataTable> Tables
        {
            get
            {
                m_grid.EndEdit();
                return m_tables.ToList();
            }
        }
    }
}
