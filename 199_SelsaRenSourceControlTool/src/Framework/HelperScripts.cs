/*
 * Supplies existence checks for the shared schema, its tables and procedures, and the monitor
 * trigger. Each query selects -1 only when the object is missing and otherwise returns no row,
 * which matches the created test in FrameworkObjectBase.IsObjectCreated.
 */
using SelsaRen.Common.Db;
using SelsaRen.SourceControlTool.ObjectModels;
using Resource = SelsaRen.Common.SC.Properties.Resource;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class HelperScripts
    {
        private readonly string m_cmd;
        public IFrameworkStorageInfo Info { get; }
        public HelperScripts(IFrameworkStorageInfo info)
        {
            Info = info;
            // The table-check prefix is built once, so the five table checks use TargetDatabase as
            // it was at construction, while the procedure and schema checks read it on each
            // access. It leaves the subquery's parenthesis open for each table property to close.
            m_cmd = string.Format(@"IF NOT EXISTS 
                    (SELECT * FROM {0}.INFORMATION_SCHEMA.TABLES 
                    WHERE TABLE_SCHEMA = '{1}' ", Info.TargetDatabase, Resource.SHARED_SCHEMA_NAME);
        }



        public string CreateExcludedTable => $@"{m_cmd}
                    AND TABLE_NAME = '{Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME}')
                    select -1";

        public string CreateLogTable => $@"{m_cmd} 
                    AND TABLE_NAME = '{Resource.SHARED_LOG_TABLE_NAME}')
                    select -1";

        public string CreateObjectTable => $@"{m_cmd}
                    AND TABLE_NAME = '{Resource.SHARED_OBJECTS_TABLE_NAME}')
                    select -1";

        public string CreatePoliciesTable => $@"{m_cmd}
                    AND TABLE_NAME = '{Resource.SHARED_POLICIES_TABLE_NAME}')
                    select -1";

        public string CreateUserMappingsTable => $@"{m_cmd}
                    AND TABLE_NAME = '{Resource.SHARED_USERS_MAPPINGS_TABLE_NAME}')
                    select -1";

        public string CreateProcedureExcluded
        {
            get
            {
                // Switches to TargetDatabase, then tests sysobjects for a procedure with the
                // bracketed schema and name.
                return string.Format(@"USE {0} IF NOT EXISTS (SELECT *
					FROM   sysobjects
					WHERE  id = object_id(N'[{1}].[{2}]') 
				    and OBJECTPROPERTY(id, N'IsProcedure') = 1) select -1", Info.TargetDatabase,
                    Resource.SHARED_SCHEMA_NAME, 
                    Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME);
            }
        }

        public string CreateProcedure
        {
            get
            {
                return string.Format(@"USE {0} IF NOT EXISTS (SELECT *
					FROM   sysobjects
					WHERE  id = object_id(N'[{1}].[{2}]') 
				    and OBJECTPROPERTY(id, N'IsProcedure') = 1) select -1", Info.TargetDatabase,
                    Resource.SHARED_SCHEMA_NAME,
                    Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME);
            }
        }

        public string CreateSchema => $@"IF NOT EXISTS 
                    (SELECT * FROM {Info.TargetDatabase}.INFORMATION_SCHEMA.SCHEMATA 
                    WHERE SCHEMA_NAME = '{Resource.SHARED_SCHEMA_NAME}')
                    select -1";

        /// <summary>
        /// triggerLocation becomes the FROM source, after switching to the bracketed useDatabase.
        /// </summary>
        public string CreateTrigger(string triggerLocation, string useDatabase)
        {
            return
                $@"USE [{useDatabase}]; IF NOT EXISTS (SELECT * FROM {triggerLocation} 
                   WHERE [type] = 'TR' AND [name] = '{Resource.DB_MONITOR_TRIGGER}') 
                   select -1";
        }


    }
}
