using System;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Metadata;
using Xunit;

namespace DataDiff.Tests
{
    /// <summary>
    /// The data script reader and the row stores keep process-wide state, so the tests that read
    /// data scripts run one at a time.
    /// </summary>
    [CollectionDefinition("DataScripts")]
    public class DataScriptsCollection
    {
    }

    /// <summary>
    /// One side of a comparison as a script folder: the table model is built here (parsing the
    /// folder's CREATE scripts needs the grammar tables, which are missing) and the rows stand in
    /// the folder's data script, Tables/StaticData/owner.name [Data].sql.
    /// </summary>
    internal static class DataScriptSource
    {
        private static readonly System.Collections.Generic.Dictionary<string, int> TypeIds = new System.Collections.Generic.Dictionary<string, int>
        {
            { "int", 56 }, { "nvarchar", 231 }, { "varchar", 167 }, { "datetime", 61 }, { "decimal", 106 }, { "bit", 104 }
        };

        internal static void Set(DatabaseMetadataCatalog side, string dataScript, params string[] columns)
        {
            string folder = Path.Combine(Path.GetTempPath(), "datadiff-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Tables", "StaticData"));
            File.WriteAllText(Path.Combine(folder, "Tables", "StaticData", "dbo.T [Data].sql"), dataScript);
            side.DatabaseInfo.DataDiffSourceType = DataDiffSourceType.ScriptFolder;
            side.DatabaseInfo.LocalScriptPath = folder;

            Scripting catalog = new Scripting();
            SqlTable table = NewTable(catalog.FormatProvider, columns.Length == 0 ? new[] { "Id int key", "Name nvarchar" } : columns);
            catalog.Tables.Add(table.Key, table);
            side.Scripter = catalog;
        }

        /// <summary>
        /// Columns are given as "name type [key]"; key columns form the primary key.
        /// </summary>
        internal static SqlTable NewTable(IScriptFormatProvider formater, string[] columns)
        {
            Sql2005Table table = new Sql2005Table { Formater = formater, Name = "T", SchemaName = "dbo", Id = 101 };
            SqlPrimaryKey pk = new SqlPrimaryKey { Formater = formater, Name = "PK_T", Id = 1 };
            pk.IsUnique = true;
            pk.IsClustered = true;
            int id = 0;
            foreach (string definition in columns)
            {
                string[] parts = definition.Split(' ');
                id++;
                Sql2005Column column = new Sql2005Column { Formater = formater, Name = parts[0], ColumnId = id, NativeTypeName = parts[1], NativeTypeId = TypeIds[parts[1]] };
                column.Length = parts[1] == "int" ? 4 : 100;
                column.IsNullable = parts.Length < 3;
                table.AddColumn(column);
                if (parts.Length > 2)
                    pk.AddColumn(new SqlIndexColumn(id, parts[0], pk.Columns.Count + 1, false, formater));
            }
            if (pk.Columns.Count > 0)
                table.AddPrimaryKey(pk);
            return table;
        }

        internal static DataDiffProject NewProject(string masterScript, string targetScript, params string[] columns)
        {
            DataDiffProject project = new DataDiffProject();
            Set(project.Database1, masterScript, columns);
            Set(project.Database2, targetScript, columns);
            return project;
        }
    }
}
