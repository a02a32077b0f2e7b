/*
 * Generates the shared-model stored procedure named by
 * SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME, which refers to the excluded-objects table by its
 * three-part name. Two dictionary entries are produced: a USE statement for the target database,
 * then the procedure script. The script is formatted with the schema, the procedure name, six
 * column names and that table name, and SourceControlExpandedObjectsSp sets its place in the setup
 * order.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateProcedureForExcludedObjectsTable : FrameworkObjectBase
    {
        /// <summary>
        /// Key prefix for the USE entry. The numeric value of FrameworkOrderOfExecution.Database is
        /// appended to it, giving a key distinct from STORED_PROCEDURE_SHARED, since Dictionary.Add
        /// throws on a duplicate key.
        /// </summary>
        private const string USE_STATEMENT = "USE statement";
        private const string STORED_PROCEDURE_SHARED = "Stored procedure shared";

        #region constructor
        internal CreateProcedureForExcludedObjectsTable(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlExpandedObjectsSp;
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
                    return CmdHelper.CreateProcedureExcluded;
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

        /// <summary>
        /// Extracts T-SQL commands to execute based on commands dictionaly key
        /// </summary>
        /// <returns>Status</returns>
        protected override Dictionary<string, string> ExtractObjectScript()
        {
            Assembly a = Assembly.GetExecutingAssembly();
            Dictionary<string, string> commands = new Dictionary<string, string>();
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSpForExcludedObjectsTable.sql"));
            // The template uses {0} to {8} as annotated below. The database name reaches the
            // procedure script only inside the three-part table name at {8}; the database context
            // comes from the separate USE entry.
            string script = reader.ReadToEnd();
            //Execute commands on database-object level
            commands.Add(USE_STATEMENT + (int)FrameworkOrderOfExecution.Database, string.Format("USE {0}",
                Info.TargetDatabase));
            commands.Add(STORED_PROCEDURE_SHARED, string.Format(script,
                Resource.SHARED_SCHEMA_NAME,                            //0      
                Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME, //1
                Resource.COL_OBJNAME,                                   //2
                Resource.COL_SCHEMANAME,                                //3
                Resource.COL_DATABASE_ID,                               //4
                Resource.COL_OBJTYPE,                                   //5
                Resource.COL_DATABASE_USER,                             //6
                Resource.COL_POSTTIME,                                  //7
                Info.TargetDatabase + "." + Resource.SHARED_SCHEMA_NAME + "." + Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME //8
                ));


            // Both keys are fixed constants, so the dictionary always holds exactly these two
            // entries.
            return commands;
        }

        #endregion override
    }
}
