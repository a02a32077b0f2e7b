/*
 * Builds, without running them, the SQL statements that unlink a database from the shared
 * source-control model and can also tear down the shared framework. GenerateRemoveLinkScripts
 * composes its statements from resource names and the connection info. It then returns the subset
 * picked by three flags, checked in order, so the first true flag wins. Only the deepest level
 * opens a connection, through HasLoggedData, to decide whether the log table and schema can be
 * dropped too. Session values are passed through EscapeLiteral or EscapeIdentifier before they are
 * spliced into the text.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Db;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool.ObjectModels;
using Resource = SelsaRen.Common.SC.Properties.Resource;
// ReSharper disable LocalizableElement

namespace SelsaRen.SourceControlTool.Framework
{
    public class DropFrameworkObjectsShared
    {
        /// <summary>
        /// Generates scripts that will remove linking tool from a database
        /// </summary>
        /// <param name="session">Current session</param>
        /// <param name="dmi">ConnectionInformation</param>
        /// <param name="deleteData">Tuple containing flags deciding if table, procedures and triggers should be deleted also</param>
        /// <param name="isOlder">Database is older that 2000</param>
        /// <returns>Returns Scripts that needs to be executed in order to remove linking tool</returns>
        public static List<string> GenerateRemoveLinkScripts(IDatabaseInfo session, ISqlDatabaseMappingConnectionInfo dmi,
            Tuple<bool, bool, bool> deleteData, bool isOlder)
        {
            // Filled in execution order and returned; null is returned instead when no flag is set
            // or an exception is caught.
            List<string> removeLinkScripts = new List<string>();

            try
            {
                // Clears the checked-out, locked and edited markers and blanks the user column on
                // every objects-table row held by the current login, in every database, since the
                // filter is the login only. Example: login a'b becomes N'a''b'.
                string updateObjectsTable = string.Format("UPDATE {0}.{1}.{2} SET {3} = 0, {4} = 0, {5} = 0, {6} = '' WHERE {6} = N'{7}'",
               dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects, Resource.SHARED_SCHEMA_NAME,
               Resource.SHARED_OBJECTS_TABLE_NAME, Resource.COL_IS_CHECKED_OUT, 
               Resource.COL_IS_LOCKED, Resource.COL_IS_EDITED, 
               Resource.COL_DATABASE_USER, EscapeLiteral(session.Login));

                string deleteUsersMapping = string.Format("DELETE FROM {0}.{1}.{2} WHERE {3} = N'{4}' AND {5} = DB_ID(N'{6}')", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME, 
                    Resource.COL_DATABASE_USER, EscapeLiteral(s_userName), Resource.COL_DATABASE_ID,
                    EscapeLiteral(session.DatabaseName));   
                
                // This statement and the next remove every row of this database from the shared
                // objects and policies tables; only the second flag uses them.
                string deleteFromObjects = string.Format("DELETE FROM {0}.{1}.{2} WHERE {3} = DB_ID(N'{4}')", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_OBJECTS_TABLE_NAME, Resource.COL_DATABASE_ID,
                    EscapeLiteral(session.DatabaseName));

                string deleteFromPolicies = string.Format("DELETE FROM {0}.{1}.{2} WHERE {3} = DB_ID(N'{4}')", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_POLICIES_TABLE_NAME, Resource.COL_DATABASE_ID,
                    EscapeLiteral(session.DatabaseName));

                // First flag: only release this login's objects and drop its mapping, leaving
                // framework data and objects in place.
                if (deleteData.Item1)
                {
                    removeLinkScripts.Add(updateObjectsTable);
                    removeLinkScripts.Add(deleteUsersMapping);
                    return removeLinkScripts;
                }

                // These two statements act inside the session database itself; the name is
                // bracketed, so closing brackets are doubled, e.g. a]b becomes [a]]b].
                string dropTrigger = String.Format("USE [{0}]\r\n                    DROP TRIGGER {1}\r\n                    ON DATABASE;", EscapeIdentifier(session.DatabaseName), Resource.DB_MONITOR_TRIGGER);
                string dropSchema = string.Format("USE [{0}]\r\n\t\t\t\t\tDROP SCHEMA {1}", EscapeIdentifier(session.DatabaseName), Resource.SHARED_SCHEMA_NAME);
                // Second flag: remove this database's rows from the shared tables but keep the
                // tables, procedures and server trigger.
                if (deleteData.Item2)
                {
                    
                    if (isOlder || dmi.DatabaseSCConnectionInfo.IsAzure)
                    {
                        removeLinkScripts.Add(dropTrigger);
                    }

                    removeLinkScripts.Add(updateObjectsTable);
                    removeLinkScripts.Add(deleteUsersMapping);
                    removeLinkScripts.Add(deleteFromObjects);
                    removeLinkScripts.Add(deleteFromPolicies);

                    return removeLinkScripts;
                }
                
                // Server-level trigger in master, used when the database is neither older nor
                // Azure; every statement after this one targets DatabaseForSysObjects.
                string dropDdlTrigger = String.Format("USE [master] DROP TRIGGER [{0}] ON ALL SERVER", Resource.DB_MONITOR_TRIGGER);

                string dropExcludedTable = string.Format("DROP TABLE {0}.{1}.{2}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME);

                string dropUpdateProcedure = string.Format("USE {0} DROP PROCEDURE {1}.{2}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME);

                string dropUpdateExcludedProcedure = string.Format("USE {0} DROP PROCEDURE {1}.{2}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME);

                string dropUsersMappingTable = string.Format("DROP TABLE {0}.{1}.{2}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME);

                string dropObjectsTable = string.Format("DROP TABLE {0}.{1}.{2}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_OBJECTS_TABLE_NAME);

                string dropLogTable = string.Format("DROP TABLE {0}.{1}.{2}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_LOG_TABLE_NAME);

                string dropPoliciesTable = string.Format("DROP TABLE {0}.{1}.{2}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_POLICIES_TABLE_NAME);

                string dropRepoSchema = string.Format("USE {0}\tDROP SCHEMA {1}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                    Resource.SHARED_SCHEMA_NAME);

                string dropExtProp = string.Format("USE {0}\r\n\t\t\t\t\tEXEC sp_dropextendedproperty @name = N'{1}'",
                    dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects, Resource.SHARED_SCHEMA_NAME);

                // Third flag: full teardown, in this order: trigger, the two procedures, the four
                // data tables, and then, only if the log is empty, the log table, schema and
                // extended property.
                if (deleteData.Item3)
                {
                    if (isOlder || dmi.DatabaseSCConnectionInfo.IsAzure)
                    {
                        removeLinkScripts.Add(dropTrigger);
                    }
                    else
                    {
                        removeLinkScripts.Add(dropDdlTrigger);
                    }


                    removeLinkScripts.Add(dropUpdateProcedure);
                    removeLinkScripts.Add(dropUpdateExcludedProcedure);

                    removeLinkScripts.Add(dropExcludedTable);
                    removeLinkScripts.Add(dropUsersMappingTable);
                    removeLinkScripts.Add(dropObjectsTable);
                    removeLinkScripts.Add(dropPoliciesTable);

                    // -1 covers a missing log table, an empty one, or a failed check; 1 means it
                    // holds rows, so the log table and its schema are kept.
                    if (HasLoggedData(session, dmi) == -1)
                    {
                        removeLinkScripts.Add(dropLogTable);
                        // On Azure the schema is dropped from the session database; otherwise it
                        // is dropped from the shared objects database, together with the extended
                        // property named after the schema.
                        removeLinkScripts.Add(dmi.DatabaseSCConnectionInfo.IsAzure ? dropSchema: dropRepoSchema);
                        if (!dmi.DatabaseSCConnectionInfo.IsAzure)
                        {
                            removeLinkScripts.Add(dropExtProp);
                        }
                    }

                    return removeLinkScripts;
                }


            }
            catch (Exception x)
            {
                LogHelper.LogException("GenerateRemoveLinkScript failed with exception:", x);
            }
            return null;

        }



        /// <summary>
        /// Opens its own context on the session connection string and runs one query: -1 for an
        /// empty log table, 1 for one with rows. The initial -1 also stands when a SqlException is
        /// caught and logged.
        /// </summary>
        private static int HasLoggedData(IDatabaseInfo session, ISqlDatabaseMappingConnectionInfo dmi)
        {
            int data = -1;
            string cmdHasData = String.Format("if object_id('{0}.{1}.{2}') is not null begin if exists(select 1 from {3}.{1}.{2})\r\n\t\t\t\t\t\t\tbegin select 1 end else select - 1 end",
                EscapeLiteral(dmi.DatabaseForSystemObjectsWithoutSquareBrackets),
                Resource.SHARED_SCHEMA_NAME, Resource.SHARED_LOG_TABLE_NAME, dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects);

            SqlDataContext sqlContext = new SqlDataContext(session.ConnectionString);
            try
            {
                // The script returns nothing when object_id is null, so ExecuteScalar gives null,
                // which is mapped to -1. No log table therefore means the schema can be dropped.
                object result = sqlContext.ExecuteScalar(cmdHasData);
                data = result == null ? -1 : Convert.ToInt32(result);
            }
            catch (System.Data.SqlClient.SqlException sqlx)
            {
                LogHelper.LogException("Failed to connect to database for FOs: ", sqlx);
            }
            return data;

        }

        /// <summary>
        /// Doubles single quotes so the value fits inside N'...'; null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets for use inside [ ]; null passes through.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value?.Replace("]", "]]");
        }

        private static readonly string s_userName = string.Concat(Environment.MachineName, "\\", Environment.UserName);

    }
}
