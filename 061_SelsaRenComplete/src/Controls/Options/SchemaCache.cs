using System.Data;
using System.Globalization;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// The Schema cache options page: the databases whose objects the autocomplete has loaded, with their object counts.
    /// </summary>
    public class SchemaCache : UserControl
    {
        private readonly DataTable m_table = new DataTable("Cache");
        private readonly DataGridView dataGridCache = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public SchemaCache()
        {
            m_table.Columns.Add("Server", typeof(string));
            m_table.Columns.Add("Database", typeof(string));
            m_table.Columns.Add("Objects", typeof(string));
            dataGridCache.DataSource = m_table;
            Controls.Add(dataGridCache);
        }

        public Autocomplete AutoComplete { get; set; }

        public void LoadSchemaCache()
        {
            if (InvokeRequired && !IsDisposed)
            {
                Invoke(new MethodInvoker(LoadSchemaCache));
                return;
            }

            lock (m_table)
            {
                m_table.Rows.Clear();
                foreach (var dbInfo in AutoComplete.GetLoadedDatabases())
                {
                    if (dbInfo.ObjectsCount > 0)
                        m_table.Rows.Add(dbInfo.ServerName, dbInfo.DatabaseName, dbInfo.ObjectsCount.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
