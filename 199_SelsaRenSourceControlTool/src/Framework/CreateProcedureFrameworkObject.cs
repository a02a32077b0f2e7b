/*
 * Generates a USE entry and the shared-model stored procedure named by
 * SHARED_UPDATE_OBJECTS_PROCEDURE_NAME. The procedure is formatted with the schema, the objects
 * table's three-part name and the column names for checked out, locked, edited, user, object name,
 * schema name, database id and object type. It follows the same two-entry pattern as the
 * excluded-objects procedure builder, with its own template and argument order, and the order
 * value SourceControlObjectsSp.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateProcedureFrameworkObject : FrameworkObjectBase
    {
        /// <summary>
        /// Same prefix text as in the excluded-objects procedure builder; keys only need to be
        /// unique within one object's dictionary.
        /// </summary>
        private const string USE_STATEMENT = "USE statement";
        private const string STORED_PROCEDURE_SHARED = "Stored Procedure Shared";

        #region constructor
        internal CreateProcedureFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlObjectsSp;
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
                    return CmdHelper.CreateProcedure;
                }
        }

        /// <summary>
        /// Marks if the object is created
        /// </summary>
        protected override bool ObjectCreated
        {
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
            // This template's indices differ from the excluded-objects one. The three-part table
            // name sits at {2} rather than last, followed by eight column names at {3} to {10}.
            // Keep the index comments beside each argument in step with the template.
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSpForObjectsTable.sql"));
            //Execute commands on database-object level
            commands.Add(USE_STATEMENT + (int)FrameworkOrderOfExecution.Database, string.Format("USE {0}",
                Info.TargetDatabase));
            // No argument is the bare database name, so the database context comes from the USE
            // entry added just above.
            commands.Add(STORED_PROCEDURE_SHARED, string.Format(reader.ReadToEnd(),
                Resource.SHARED_SCHEMA_NAME,                        //0
                Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME,      //1
                Info.TargetDatabase + "." + Resource.SHARED_SCHEMA_NAME + "." + Resource.SHARED_OBJECTS_TABLE_NAME, //2
                Resource.COL_IS_CHECKED_OUT,                        //3
                Resource.COL_IS_LOCKED,                             //4
                Resource.COL_IS_EDITED,                             //5
                Resource.COL_DATABASE_USER,                         //6
                Resource.COL_OBJNAME,                               //7
                Resource.COL_SCHEMANAME,                            //8
                Resource.COL_DATABASE_ID,                           //9
                Resource.COL_OBJTYPE                               //10
                ));

             
            // Exactly two entries are returned: the USE statement and the procedure script.
            return commands;
        }

        #endregion override
    }
}
