// The editor of one extended property over the objects of a database (the search add-ins' "Edit extended properties").
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.ExtendedPropertyEditor
{
    public class ExtendedPropertiesEditorForm : Form
    {
        private const string LOAD_SQL =
            "SELECT s.name AS [Owner], o.name AS [Name], o.type AS [Type], CAST(ep.value AS nvarchar(max)) AS [Description] " +
            "FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id " +
            "LEFT JOIN sys.extended_properties ep ON ep.class = 1 AND ep.major_id = o.object_id AND ep.minor_id = 0 AND ep.name = @propertyName " +
            "WHERE o.is_ms_shipped = 0 AND o.type IN ('U', 'V', 'P', 'FN', 'IF', 'TF') ORDER BY o.type, s.name, o.name";

        private const string LOAD_DATABASE_SQL =
            "SELECT CAST(value AS nvarchar(max)) FROM sys.extended_properties WHERE class = 0 AND name = @propertyName";

        private readonly IDatabaseInfo m_databaseInfo;
        private readonly string m_propertyName;
        private readonly bool m_includeDatabase;
        private readonly DataGridView m_grid = new DataGridView();

        public ExtendedPropertiesEditorForm(Form parent, IDatabaseInfo databaseInfo, string propertyName, bool includeDatabase = false)
        {
            m_databaseInfo = databaseInfo;
            m_propertyName = propertyName;
            m_includeDatabase = includeDatabase;

            Items = new DataTable("Items");
            Items.Columns.Add("Owner", typeof(string));
            Items.Columns.Add("Name", typeof(string));
            Items.Columns.Add("Type", typeof(string));
            Items.Columns.Add("Description", typeof(string));

            Text = "Extended property editor - " + propertyName;
            StartPosition = FormStartPosition.CenterParent;
            Width = 800;
            Height = 500;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.DataSource = Items;
            Controls.Add(m_grid);
            Controls.Add(buttons);

            Load += (s, e) => LoadItems();
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                {
                    m_grid.EndEdit();
                    SaveChanges();
                }
            };
        }

        /// <summary>
        /// The objects and their property values; the Description column is the one edited.
        /// </summary>
        public DataTable Items { get; }

        public void LoadItems()
        {
            Items.Clear();
            using (var connection = new SqlConnection(m_databaseInfo.ConnectionString))
            {
                connection.Open();
                if (m_includeDatabase)
                {
                    using (var command = new SqlCommand(LOAD_DATABASE_SQL, connection))
                    {
                        command.Parameters.AddWithValue("@propertyName", m_propertyName);
                        var value = command.ExecuteScalar();
                        Items.Rows.Add(null, m_databaseInfo.DatabaseName, "DATABASE", value as string);
                    }
                }
                using (var command = new SqlCommand(LOAD_SQL, connection))
                {
                    command.Parameters.AddWithValue("@propertyName", m_propertyName);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Items.Rows.Add(reader.GetString(0), reader.GetString(1), reader.GetString(2).Trim(), reader.IsDBNull(3) ? null : reader.GetString(3));
                        }
                    }
                }
            }
            Items.AcceptChanges();
        }

        /// <summary>
        /// One stored-procedure call per changed row: add where the object had no value, drop where
        /// the new value is empty, update otherwise.
        /// </summary>
        public List<SqlCommand> GetChangeCommands()
        {
            var commands = new List<SqlCommand>();
            foreach (DataRow row in Items.Rows)
            {
                if (row.RowState != DataRowState.Modified) continue;

                var oldValue = row["Description", DataRowVersion.Original] as string;
                var newValue = row["Description", DataRowVersion.Current] as string;
                if (oldValue == newValue) continue;

                string procedure;
                if (oldValue == null) procedure = "sys.sp_addextendedproperty";
                else if (string.IsNullOrEmpty(newValue)) procedure = "sys.sp_dropextendedproperty";
                else procedure = "sys.sp_updateextendedproperty";
                if (oldValue == null && string.IsNullOrEmpty(newValue)) continue;

                var command = new SqlCommand(procedure) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@name", m_propertyName);
                if (procedure != "sys.sp_dropextendedproperty")
                {
                    command.Parameters.AddWithValue("@value", newValue);
                }

                var type = (string)row["Type"];
                if (type != "DATABASE")
                {
                    command.Parameters.AddWithValue("@level0type", "SCHEMA");
                    command.Parameters.AddWithValue("@level0name", (string)row["Owner"]);
                    command.Parameters.AddWithValue("@level1type", GetLevel1Type(type));
                    command.Parameters.AddWithValue("@level1name", (string)row["Name"]);
                }
                commands.Add(command);
            }
            return commands;
        }

        public void SaveChanges()
        {
            var commands = GetChangeCommands();
            if (commands.Count == 0) return;

            using (var connection = new SqlConnection(m_databaseInfo.ConnectionString))
            {
                connection.Open();
                foreach (var command in commands)
                {
                    command.Connection = connection;
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
            }
            Items.AcceptChanges();
        }

        private static string GetLevel1Type(string type)
        {
            switch (type)
            {
                case "U": return "TABLE";
                case "V": return "VIEW";
                case "P": return "PROCEDURE";
                default: return "FUNCTION";
            }
        }
    }
}
