/*
 * Builds the creation script for the shared model's excluded-objects table. An embedded SQL
 * template is read whole and formatted with the target database, the shared schema, the table
 * name, its three-part name and seven column names. The result is returned as a single dictionary
 * entry, and SourceControlExcludedObjectsTable sets its place in the setup order.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateExcludedObjectsFrameworkObject : FrameworkObjectBase
    {
        private const string EXCLUDED_OBJECTS_TABLE = "Excluded objects table"; 
        #region constructor
        public CreateExcludedObjectsFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlExcludedObjectsTable;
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
                    return CmdHelper.CreateExcludedTable;
                }
        }

        /// <summary>
        /// Marks if the object is created
        /// </summary>
        protected override bool ObjectCreated
        {
            // Plain auto-property: unlike the dedicated log table object, this one keeps whatever
            // creation state is assigned to it.
            get; set;
        }

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            Assembly a = Assembly.GetExecutingAssembly();
            Dictionary<string, string> commands = new Dictionary<string, string>();
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSCExcludedObjectsTable.sql"));
            // Index {3} joins the parts with bare dots: database D, schema S and table T give
            // D.S.T. None of the parts may therefore contain a dot or need brackets. Indices {4}
            // to {10} are the columns in the order passed.
            string script = reader.ReadToEnd();
            //Execute commands on database-object level
            commands.Add(EXCLUDED_OBJECTS_TABLE, string.Format(script,
                Info.TargetDatabase,
                Resource.SHARED_SCHEMA_NAME,
                Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME,
                Info.TargetDatabase + "." + Resource.SHARED_SCHEMA_NAME + "." + Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME,
                Resource.COL_ID,
                Resource.COL_OBJNAME,
                Resource.COL_OBJTYPE,
                Resource.COL_SCHEMANAME,
                Resource.COL_DATABASE_ID,
                Resource.COL_DATABASE_USER,
                Resource.COL_POSTTIME));

            // Exactly one entry is returned, under the key Excluded objects table.
            return commands;
        }

        #endregion override
    }
}
