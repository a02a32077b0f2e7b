/*
 * Builds the shared model's policies table script. Its columns hold an ID, a database id and four
 * settings: check out before edit, lock before edit, log changes and commit other changes. The
 * embedded template is formatted with the database, schema, table name, its three-part name and
 * those six column names into one entry keyed Policies Table.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreatePoliciesTableFrameworkObject : FrameworkObjectBase
    {
        #region constructor
        private const string POLICIES_TABLE = "Policies Table";

        internal CreatePoliciesTableFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlPoliciesTable;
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
                    return CmdHelper.CreatePoliciesTable;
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
            // Placeholder indices run from {0} to {9}. A template that refers to {10} or above, or
            // that contains an unescaped brace, makes string.Format throw FormatException.
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSCPoliciesTable.sql"));
            //Execute commands on database-object level
            commands.Add(POLICIES_TABLE, string.Format(reader.ReadToEnd(),
               Info.TargetDatabase,
               Resource.SHARED_SCHEMA_NAME,
               Resource.SHARED_POLICIES_TABLE_NAME,
                Info.TargetDatabase + "." + Resource.SHARED_SCHEMA_NAME + "." + Resource.SHARED_POLICIES_TABLE_NAME,
               Resource.COL_ID,
               Resource.COL_DATABASE_ID,
               Resource.COL_CHECK_OUT_BEFORE_EDIT,
               Resource.COL_LOCK_BEFORE_EDIT,
               Resource.COL_LOG_CHANGES,
               Resource.COL_COMMIT_OTHER_CHANGES));

            // Exactly one entry is returned, under the key Policies Table.
            return commands;
        }

        #endregion override
    }
}
