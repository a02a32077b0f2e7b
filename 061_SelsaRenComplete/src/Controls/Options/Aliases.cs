using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// The Aliases options page: a grid of global aliases (server, database, object as schema.name, alias),
    /// read from and written back to the autocomplete's alias store, and the servers and databases known to
    /// the form for picking them.
    /// </summary>
    public class Aliases : UserControl
    {
        private readonly ServerCollector m_servers = new ServerCollector();
        private readonly DataTable m_table = new DataTable("GlobalAliases");
        private readonly DataGridView dataGridAliases = new DataGridView { Dock = DockStyle.Fill };
        private readonly ComboBox cbServerAliases = new ComboBox { Dock = DockStyle.Top };

        public Aliases()
        {
            m_table.Columns.Add("Server", typeof(string));
            m_table.Columns.Add("DataBase", typeof(string));
            m_table.Columns.Add("Object", typeof(string));
            m_table.Columns.Add("Alias", typeof(string));
            dataGridAliases.DataSource = m_table;
            Controls.Add(dataGridAliases);
            Controls.Add(cbServerAliases);
        }

        public Autocomplete AutoComplete { get; set; }

        public void AddDatabases(string serverName, IEnumerable<string> databases, bool refresh)
        {
            m_servers.AddDatabases(serverName, databases, refresh);
        }

        public void FillAliasServers()
        {
            cbServerAliases.Items.Clear();
            foreach (DatabaseCollector s in m_servers.ServerList)
                cbServerAliases.Items.Add(s.ServerName);
            cbServerAliases.Sorted = true;
            if (cbServerAliases.Items.Count == 1)
                cbServerAliases.SelectedIndex = 0;
        }

        public void LoadGlobalAliases()
        {
            m_table.Rows.Clear();
            foreach (KeyValuePair<GlobalAliasKey, string> alias in AutoComplete.GlobalAliases.GetAliases())
                m_table.Rows.Add(alias.Key.Server, alias.Key.Database, ObjectName(alias.Key.Schema, alias.Key.Name), alias.Value);
        }

        /// <summary>
        /// Replaces the stored aliases with the grid's rows; a row with no object name or no alias is dropped.
        /// </summary>
        public void SaveGlobalAliases()
        {
            GlobalAliases globalAliases = AutoComplete.GlobalAliases;
            globalAliases.Clear();
            foreach (DataRow row in m_table.Rows)
            {
                string schema, name;
                Split(row["Object"] as string, out schema, out name);
                string alias = row["Alias"] as string;
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(alias))
                    globalAliases.Add(row["Server"] as string, row["DataBase"] as string, schema, name, alias);
            }
        }

        public void SetOptions(CompleteOptions options)
        {
            m_table.Rows.Clear();
            foreach (AliasItem item in options.GlobalAliases)
            {
                if (!string.IsNullOrEmpty(item.ObjectName) && !string.IsNullOrEmpty(item.Alias))
                    m_table.Rows.Add(item.ServerName, item.DatabaseName, ObjectName(item.SchemaName, item.ObjectName), item.Alias);
            }
        }

        public void SaveOptions(ref CompleteOptions options)
        {
            options.GlobalAliases.Clear();
            foreach (DataRow row in m_table.Rows)
            {
                string schema, name;
                Split(row["Object"] as string, out schema, out name);
                string alias = row["Alias"] as string;
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(alias))
                    options.GlobalAliases.Add(new AliasItem(row["Server"] as string, row["DataBase"] as string, schema, name, alias));
            }
        }

        private static string ObjectName(string schema, string name)
        {
            return string.IsNullOrEmpty(schema) ? name : schema + "." + name;
        }

        /// <summary>
        /// The last part of a dotted name is the object, the one before it the schema.
        /// </summary>
        private static void Split(string objectName, out string schema, out string name)
        {
            schema = string.Empty;
            name = string.Empty;
            if (string.IsNullOrEmpty(objectName))
                return;
            string[] parts = objectName.Split('.');
            name = parts[parts.Length - 1];
            if (parts.Length > 1)
                schema = parts[parts.Length - 2];
        }
    }
}
