/*
 * Creates the framework objects for a linked database under the shared or dedicated model and, for
 * the shared model, can fill their tables. CreateFrameworkObjects picks the path from
 * DevelopmentModel. Both paths funnel into Execute, which checks and queues each object's scripts
 * so that they run as one batch on the last object. Outside Azure, the shared path first ensures
 * the shared database and its extended property. On failure it removes whichever of those this
 * call created before aborting.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool.ObjectModels;
using Resource = SelsaRen.Common.SC.Properties.Resource;

namespace SelsaRen.SourceControlTool.Framework
{
    public class FrameworkObjects : IFrameworkObjects
    {
        private readonly IFrameworkStorageInfo m_frameworkStorageInfo;
        private readonly ISqlDataContext m_sqlDataContext;
        

        public FrameworkObjects(IFrameworkStorageInfo frameworkStorageInfo, ISqlDataContext sqlDataContext)
        {
            m_frameworkStorageInfo = frameworkStorageInfo;
            m_sqlDataContext = sqlDataContext;
            
        }

        public IFrameworkStorageInfo FrameworkStorageInfo => m_frameworkStorageInfo;


        public void CreateFrameworkObjects(bool populateData,IEnumerable<IFrameworkObject> frameworkObjects,
            GenericObjectsCollection filteredObjectsCollection)
        {
            if (m_frameworkStorageInfo.DevelopmentModel == DatabaseModel.SharedDatabaseModel)
            {
                ExecuteScriptsSharedModel(frameworkObjects);
                
                if (populateData)
                {
                    // DatabaseId must be set here because IsDataPopulatedForThisDatabase filters
                    // on it.
                    m_frameworkStorageInfo.DatabaseId =  Convert.ToInt32(m_sqlDataContext.ExecuteScalar(string.Format("SELECT DB_ID(N'{0}')",
                        m_frameworkStorageInfo.Session.DatabaseName?.Replace("'", "''"))));

                    // When mappings already exist for this database id, only the user-mapping
                    // object, found by its CommandText naming that table, populates; the others
                    // are skipped.
                    if (IsDataPopulatedForThisDatabase)
                    {
                        IFrameworkObject userMapping = frameworkObjects.Where(
                            script => script.CommandText.Contains(Resource.SHARED_USERS_MAPPINGS_TABLE_NAME))
                            .FirstOrDefault();
                        userMapping?.PopulateDataTable.PopulateData(filteredObjectsCollection);

                        return;
                    }

                    foreach (IFrameworkObject script in frameworkObjects)
                    {
                        script.PopulateDataTable.PopulateData(filteredObjectsCollection);
                    }
                }

            }
            else
            {
                ExecuteScriptsDedicatedModel(frameworkObjects);
            }
        
        
            LogHelper.LogInformation(m_frameworkStorageInfo.DevelopmentModel == DatabaseModel.SharedDatabaseModel ? 
                string.Format(Properties.HelpStrings.SUCCESFULL_MAPPING_SHARED,
                        m_frameworkStorageInfo.Session.DatabaseName, m_frameworkStorageInfo.TargetDatabase) :
                        string.Format(Properties.HelpStrings.SUCCESFULL_MAPPING_DEDICATED, m_frameworkStorageInfo.Session.DatabaseName));

        }
        
        /// <summary>
        /// Queries the user-mapping table in TargetDatabase for the current DatabaseId; a returned
        /// row gives a non-null scalar and so true. Each read runs the query again.
        /// </summary>
        public bool IsDataPopulatedForThisDatabase => m_sqlDataContext.ExecuteScalar(string.Format("SELECT {0} FROM {4}.{1}.{2} WHERE {0} = {3}",
                    Resource.COL_DATABASE_ID, Resource.SHARED_SCHEMA_NAME,
                    Resource.SHARED_USERS_MAPPINGS_TABLE_NAME, m_frameworkStorageInfo.DatabaseId,
                    m_frameworkStorageInfo.TargetDatabase)) != null;


        private void ExecuteScriptsSharedModel(IEnumerable<IFrameworkObject> frameworkObjects)
        {
            bool logException = false;

            // Both start true, so on Azure, where the checks are skipped, the finally block only
            // aborts.
            bool wasObjectCreatedDatabase = true, wasExtPropMade = true;

            CreateFrameworkObjectsDatabase createDatabase = new CreateFrameworkObjectsDatabase(m_frameworkStorageInfo, m_sqlDataContext);
            CreateExtendedPropertyOverDatabase createExtProp = new CreateExtendedPropertyOverDatabase(m_frameworkStorageInfo, m_sqlDataContext);
            IFrameworkObject scriptThatFailedExecution = null;

            try
            {
                // Tracks the step in progress so the log message can show its Script.
                scriptThatFailedExecution = createDatabase;

                if (!m_frameworkStorageInfo.IsAzure)
                {
                    wasObjectCreatedDatabase = createDatabase.IsObjectCreated();
                    // Execute(true) runs this object's queued script at once rather than batching
                    // it with the framework objects.
                    createDatabase.Execute(true);

                    scriptThatFailedExecution = createExtProp;

                    wasExtPropMade = createExtProp.IsObjectCreated();
                    createExtProp.Execute(true);

                }

                scriptThatFailedExecution = Execute(frameworkObjects);
            }
            catch (SqlException x)
            {
                logException = LogException(scriptThatFailedExecution, x);
            }
            catch (Exception x)
            {
                logException = LogException(scriptThatFailedExecution, x);
            }
            finally
            {

                // At most one rollback runs: a database created in this call is dropped, rechecked
                // and created again; otherwise an extended property created in this call is
                // treated the same way.
                if (logException)
                {
                    if (!wasObjectCreatedDatabase)
                    {
                        createDatabase.DropDatabase();
                        createDatabase.IsObjectCreated();
                        createDatabase.Execute(true);
                    }

                    else if (!wasExtPropMade)
                    {
                        createExtProp.DropExtProp();
                        createExtProp.IsObjectCreated();
                        createExtProp.Execute(true);

                    }

                    m_frameworkStorageInfo.AbortLinking();
                }
            }
        }


        /// <summary>
        /// Always returns true so callers can set their failure flag in the same statement.
        /// </summary>
        private bool LogException(IFrameworkObject scriptThatFailedExecution, Exception exception)
        {
            LogHelper.LogException(
                string.Format("Object creation failed: {0}",
                    scriptThatFailedExecution != null ? scriptThatFailedExecution.Script : "failedToLoadScript"),
                exception);

            return true;
        }

        private void ExecuteScriptsDedicatedModel(IEnumerable<IFrameworkObject> frameworkObjects)
        {
            bool logException = false;

            IFrameworkObject scriptThatFailedExecution = null;

            try
            {
                scriptThatFailedExecution = Execute(frameworkObjects);
            }
            catch (SqlException x)
            {
                logException = LogException(scriptThatFailedExecution, x);

            }
            catch (Exception x)
            {
                logException = LogException(scriptThatFailedExecution, x);
            }
            finally
            {
                if (logException)
                {
                    m_frameworkStorageInfo.AbortLinking();
                }
            }
        }


        private IFrameworkObject Execute(IEnumerable<IFrameworkObject> frameworkObjects)
        {
            IFrameworkObject s = null;
            // An empty sequence makes Last throw, which both callers catch and log before
            // aborting. Last is compared by reference, so only the final object passes true and
            // runs everything queued before it.
            var last = frameworkObjects.Last();


            foreach (IFrameworkObject script in frameworkObjects)
            {
                s = script;
                script.IsObjectCreated();
                script.Execute(last == script);
            }
            // Returns the last object iterated; if a step throws, nothing is returned and the
            // caller keeps its earlier value.
            return s;
        }
    }
}
