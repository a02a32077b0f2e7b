/*
 * Supplies the setup script for the dedicated model's database log table. The script comes from an
 * embedded SQL template, filled in with the target database, the table names and the column names.
 * The check query is the constant SELECT -1, and ObjectCreated always reports false, so this
 * object keeps no creation state of its own.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateDatabaseLogFrameworkObject : FrameworkObjectBase
    {
        private const string DATABASELOGTABLE = "DatabaseLogTable";

        #region constructor
        internal CreateDatabaseLogFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int) FrameworkOrderOfExecution.SourceControlDatabaseLogTable;
        }
        #endregion constructor

        #region override
        /// <summary>
        /// Select -1 as the creation of the object is handled separately
        /// </summary>
        public override string CommandText
        {
            get
            {
                return "SELECT -1";
            }
        }

        /// <summary>
        /// Marks if the object is created
        /// </summary>
        protected override bool ObjectCreated
        {
            get
            {
                // The getter ignores anything assigned, because the empty setter throws the value
                // away, so this object never reports itself as created.
                return false;
            }
            set
            {
            }
        }

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            Assembly a = Assembly.GetExecutingAssembly();
            // The template uses placeholders {0} to {16}: the target database, the table name, the
            // full table name (DEDICATED_MONITOR_TABLE_FULL_NAME formatted with the target
            // database), then fourteen column names. Any literal brace in the script must be
            // doubled, or string.Format throws FormatException.
            Dictionary<string,string> commmamds = new Dictionary<string, string>();
            // Manifest resource names are the default namespace plus the folder path plus the file
            // name, so moving or renaming the .sql file breaks this lookup.
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.DedicatedDatabaseLogTable.sql"));

            //Execute commands on database-object level
            commmamds.Add(DATABASELOGTABLE, string.Format(reader.ReadToEnd(),
                 Info.TargetDatabase,
                 Resource.DEDICATED_MONITOR_TABLE_NAME,
                 string.Format(Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, Info.TargetDatabase),
                 Resource.COL_ID,
                 Resource.COL_OBJECTID,
                 Resource.COL_POSTTIME,		
                 Resource.COL_DATABASE_USER,			
                 Resource.COL_EVENT,
                 Resource.COL_SCHEMANAME,
                 Resource.COL_DATABASENAME,
                 Resource.COL_OBJNAME,
                 Resource.COL_OBJTYPE,
                 Resource.COL_NEWOBJNAME,
                 Resource.COL_PARENTOBJNAME,
                 Resource.COL_PARENTOBJTYPE,
                 Resource.COL_TSQL,
                 Resource.COL_XMLEVENT));
            
            // The dictionary holds exactly one entry, under the key DatabaseLogTable.
            return commmamds;
        }

        #endregion override
    }
}
