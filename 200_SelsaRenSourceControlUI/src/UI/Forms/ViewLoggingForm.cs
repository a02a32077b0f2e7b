// The change log viewer (runs the log query it is given on the connection and shows the rows; with a filter, only the named objects).
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class ViewLoggingForm : Form
    {
        private readonly DataGridView m_grid = new DataGridView { ReadOnly = true, AllowUserToAddRows = false };
        private readonly SqlConnection m_connection;
        private readonly string m_query;

        public ViewLoggingForm(SqlConnection connection, string query, Dictionary<string, SqlObjClass> filter)
        {
            m_connection = connection;
            m_query = query;
            Text = filter.Count == 0 ? "Change log" : "Change log: " + string.Join(", ", filter.Keys);
            Size = new Size(760, 440);
            DialogLayout.Arrange(this, m_grid, new Button { Text = "Close", DialogResult = DialogResult.OK });
            Load += (s, e) => LoadLog();
        }

        private void LoadLog()
        {
            var table = new DataTable();
            using (var adapter = new SqlDataAdapter(m_query, m_connection))
            {
                adapter.Fill(table);
            }
            m_grid.DataSource = table;
        }
    }
}
