/*
 * Creates the shared model's objects table and attaches a PopulateObjectsTable helper as
 * PopulateDataTable, built from the same info and data context. The creation script is an embedded
 * template formatted into one dictionary entry. Its arguments are the database, schema, table
 * name, three-part name, ten column names and a fixed decimal value.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateObjectsTableFrameworkObject : FrameworkObjectBase
    {
        private const string OBJECTS_TABLE = "Objects Table";

        #region constructor
        internal CreateObjectsTableFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            PopulateDataTable = new PopulateObjectsTable(info, context);
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlObjectsTable;
        }
        #endregion constructor

        #region override
        /// <summary>
        /// Represents NonQuery running command text
        /// </summary>
        public override string CommandText
        {
            get
                {
                    return CmdHelper.CreateObjectTable;
                }
        }

        /// <summary>
        /// Marks if the object is created
        /// </summary>
        protected override bool ObjectCreated
        {
            // Plain auto-property holding whatever creation state is assigned.
            get; set;
        }

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            Assembly a = Assembly.GetExecutingAssembly();
            Dictionary<string, string> commands = new Dictionary<string, string>();
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSCObjectsTable.sql"));
            // Formatting uses the invariant culture, so the decimal 1.4m at index {14} always
            // renders as 1.4. Under a culture with a comma decimal separator, the current-culture
            // default would write 1,4 into the SQL.
            string Sql = reader.ReadToEnd();
            //Execute commands on database-object level
            commands.Add(OBJECTS_TABLE, string.Format(CultureInfo.InvariantCulture, Sql,
               Info.TargetDatabase,
               Resource.SHARED_SCHEMA_NAME,
               Resource.SHARED_OBJECTS_TABLE_NAME,
               Info.TargetDatabase + "." + Resource.SHARED_SCHEMA_NAME + "." + Resource.SHARED_OBJECTS_TABLE_NAME,
               Resource.COL_ID,
               Resource.COL_OBJNAME,
               Resource.COL_SCHEMANAME,
               Resource.COL_DATABASE_ID,
               Resource.COL_OBJTYPE,
               Resource.COL_IS_CHECKED_OUT,
               Resource.COL_IS_LOCKED,
               Resource.COL_IS_EDITED,
               Resource.COL_DATABASE_USER,
               Resource.COL_IS_DROPPED,
               1.4m));

            // Exactly one entry is returned, under the key Objects Table.
            return commands;
        }

        #endregion override
    }
}
