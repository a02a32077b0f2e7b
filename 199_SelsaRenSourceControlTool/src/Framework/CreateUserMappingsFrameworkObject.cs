/*
 * Creates the shared model's users-mappings table and attaches a PopulateUserMappingsTable helper
 * as PopulateDataTable, built from the same info and context. The embedded template receives the
 * database, schema, table name, its three-part name and the ID, database user and database id
 * column names. The result is returned as one entry keyed Users Mapping Table.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateUserMappingsFrameworkObject : FrameworkObjectBase
    {
        private const string USERS_MAPPING_TABLE = "Users Mapping Table";
        #region constructor
        internal CreateUserMappingsFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlUsersMappingsTable;
            PopulateDataTable = new PopulateUserMappingsTable(info, context);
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
                    return CmdHelper.CreateUserMappingsTable;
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
            // Template indices run from {0} to {6}, with {3} the dotted three-part name: database
            // D, schema S and table T give D.S.T. Any literal brace in the script must be doubled.
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSCUsersMappingsTable.sql"));
            //Execute commands on database-object level
            commands.Add(USERS_MAPPING_TABLE, string.Format(reader.ReadToEnd(),
               Info.TargetDatabase,
               Resource.SHARED_SCHEMA_NAME,
               Resource.SHARED_USERS_MAPPINGS_TABLE_NAME,
               Info.TargetDatabase + "." + Resource.SHARED_SCHEMA_NAME + "." + Resource.SHARED_USERS_MAPPINGS_TABLE_NAME,
                Resource.COL_ID,
                Resource.COL_DATABASE_USER,
               Resource.COL_DATABASE_ID));

            // Exactly one entry is returned, under the key Users Mapping Table.
            return commands;
        }

        #endregion override
    }
}
