/*
 * Produces the creation script for the shared model's log table. Its columns cover post time,
 * user, event, schema, database and object names and types, renamed and parent objects, T-SQL text
 * and the event XML. The template is read from an embedded resource and formatted in one pass into
 * a single entry keyed Log Table, placed in the setup order at SourceControlLogTable.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateLogTableFrameworkObject : FrameworkObjectBase
    {
        private const string LOG_TABLE = "Log Table";

        #region constructor
        internal CreateLogTableFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlLogTable;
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
                    return CmdHelper.CreateLogTable;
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
            // Placeholders {0} to {3} are the database, schema, table and the dotted three-part
            // name. Placeholders {4} to {16} are thirteen column names in the order listed below.
            // Reordering these arguments silently puts the wrong column names into the script,
            // because string.Format cannot detect it.
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSCLogTable.sql"));
            //Execute commands on database-object level
            commands.Add(LOG_TABLE, string.Format(reader.ReadToEnd(),
                Info.TargetDatabase,
                Resource.SHARED_SCHEMA_NAME,
                Resource.SHARED_LOG_TABLE_NAME,
                Info.TargetDatabase + "." + Resource.SHARED_SCHEMA_NAME + "." + Resource.SHARED_LOG_TABLE_NAME,
                Resource.COL_ID,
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

            // Exactly one entry is returned, under the key Log Table.
            return commands;
        }

        #endregion override
    }
}
