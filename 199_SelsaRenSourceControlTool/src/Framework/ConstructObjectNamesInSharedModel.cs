using System.Collections.Generic;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    /// <summary>
    /// Provides a method to create the trigger queries for the shared model
    /// </summary>
    class ConstructObjectNamesInSharedModel
    {
        public const string TRIGGER2012 = "Trigger2012";
        public const string DISABLE_DEDICATEDTRIGGER = "Disable DedicatedTrigger";

        /// <summary>
        /// Information regarding SC Storage objects in shared model
        /// </summary>
        IFrameworkStorageInfo m_info;

        /// <summary>
        /// Construct object names in shared model
        /// </summary>
        /// <param name="info">Framework storage information</param>
        public ConstructObjectNamesInSharedModel(IFrameworkStorageInfo info)
        {
            m_info = info;
        }

        /// <summary>
        /// Creates the queries required for shared model
        /// </summary>
        /// <param name="triggerName">The trigger name to create. 
        ///     [Trigger2012] creates a server scoped trigger,
        ///     any other name a database scoped one
        /// </param>
        /// <param name="listQueries">Holding all queries</param>
        /// <param name="objStrRdr">Reader of the trigger script template</param>
        internal void Construct(string triggerName, Dictionary<string, string> listQueries, System.IO.StreamReader objStrRdr)
        {
            string l_strCommand;

            string l_strSqlFormat;

            string l_strSqlFormatType;

            // Local variables are used to keep name of the database where change tracking
            // objects are stored
            string l_strLogTableName = string.Format("{0}.{1}.{2}", m_info.TargetDatabase, Resource.SHARED_SCHEMA_NAME,
                Resource.SHARED_LOG_TABLE_NAME);
            string l_strObjectsTableName = string.Format("{0}.{1}.{2}", m_info.TargetDatabase, Resource.SHARED_SCHEMA_NAME,
                Resource.SHARED_OBJECTS_TABLE_NAME);
            string l_strPoliciesTableName = string.Format("{0}.{1}.{2}", m_info.TargetDatabase, Resource.SHARED_SCHEMA_NAME,
                Resource.SHARED_POLICIES_TABLE_NAME);
            string l_strExcludedTableName = string.Format("{0}.{1}.{2}", m_info.TargetDatabase, Resource.SHARED_SCHEMA_NAME,
                Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME);
            string l_strUsersMappingTableName = string.Format("{0}.{1}.{2}", m_info.TargetDatabase,
                Resource.SHARED_SCHEMA_NAME, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME);

            // Create default trigger
            string l_strTriggerType = "DATABASE";
            // Credential events are server-level, so they are included only in the ALL SERVER
            // variant. The trailing comma lets the template place them before further event
            // groups.
            string l_strDDLTrigger = "DDL_CREDENTIAL_EVENTS,";

            // If server scoped trigger should be created
            if (triggerName == TRIGGER2012)
            {
                l_strTriggerType = "ALL SERVER";
            }
            else // Database scoped trigger, without credential events
            {
                l_strDDLTrigger = string.Empty;
            }

            // The template must use placeholders {0} to {7} in this order. Any literal braces in
            // it must be doubled, or string.Format throws.
            l_strCommand = objStrRdr.ReadToEnd();
            l_strSqlFormat = string.Format(l_strCommand, Resource.DB_MONITOR_TRIGGER, l_strLogTableName,
                l_strObjectsTableName, l_strPoliciesTableName, l_strExcludedTableName,
                l_strUsersMappingTableName, l_strTriggerType, l_strDDLTrigger);

            // Add the object that should be created (or dropped) to the collection
            listQueries.Add(triggerName, l_strSqlFormat);

            // Escape the closing bracket of the database name for the bracketed identifier
            string databaseName = m_info.Session.DatabaseName == null ? null : m_info.Session.DatabaseName.Replace("]", "]]");

            // If full mode should disable dedicated database or server triggers once shared model is created
            l_strSqlFormatType = string.Format("USE [{0}]; {1} TRIGGER [{2}] ON {3};",
                databaseName, "DISABLE", Resource.DB_MONITOR_TRIGGER, l_strTriggerType);

            // Add the object that should be created (or dropped) to the collection
            listQueries.Add(DISABLE_DEDICATEDTRIGGER, l_strSqlFormatType);
        }
    }
}
