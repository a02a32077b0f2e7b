/*
 * Installs audit objects into one database by running the SQL from an ordered list of installation
 * operations. InstallJob first asks each added operation for its SQL, errors and touched triggers,
 * and stops if any error is fatal. The SQL then runs in two phases: a leading part outside any
 * transaction, and the rest inside one transaction that also writes the trigger change tracking
 * rows. On failure the transaction is rolled back, an error is added and the generated SQL is
 * saved as a script.
 */
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation
{
    /// <summary>
    /// Manages the installation steps required for a single database
    /// </summary>
    public class InstallationJob : IDisposable
    {
        AuditDBRepo m_auditRepo;
        /// <summary>
        /// Triggers named by this run's operations, one entry per schema, trigger name and
        /// database; cleared at the start of each InstallJob call and read by SaveTriggerChanges.
        /// </summary>
        List<InstallationOperations.TriggerDefinition> m_ChangedTriggers = new List<TriggerDefinition>();
        SqlDbAccess m_dbAccess;
        string m_dbName;
        /// <summary>
        /// Operations run their SQL in the order they were added here.
        /// </summary>
        List<InstallOpWrapper> m_installActions = new List<InstallOpWrapper>();
        List<InstallationError> m_installErrors = new List<InstallationError>();
        List<InstallationOperation> m_installOperations = new List<InstallationOperation>();

        /// <summary>
        /// Construct a new installation job
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="dbAccess"></param>
        /// <param name="auditRepo"></param>
        public InstallationJob(string dbName, SqlDbAccess dbAccess, AuditDBRepo auditRepo)
        {
            m_dbName = dbName;
            m_dbAccess = dbAccess;
            m_auditRepo = auditRepo;
        }

        /// <summary>
        /// Add an action to the job
        /// </summary>
        /// <param name="action"></param>
        public void AddInstallAction(BaseInstallationOperation action)
        {
            m_installActions.Add(new InstallOpWrapper() { InstallOp = action });
        }

        /// <summary>
        /// Disposes the sql db access used by the job
        /// </summary>
        public void Dispose()
        {
            // Setting the field to null makes a second Dispose call do nothing.
            if (m_dbAccess != null)
            {
                m_dbAccess.Dispose();
                m_dbAccess = null;
            }
        }

        /// <summary>
        /// Installs the job
        /// </summary>
        /// <param name="saveScriptFolder"></param>
        /// <returns></returns>
        public List<InstallationError> InstallJob(string saveScriptFolder, List<AuditConfig> installationConfig)
        {
            m_ChangedTriggers.Clear();
            foreach (var opWrapper in m_installActions)
            {
                // A wrapper's own config is used when it is non-null; otherwise the config passed
                // to InstallJob is used.
                m_installOperations.AddRange(opWrapper.InstallOp.InstallationCommand(opWrapper.InstallConfig ?? installationConfig));
                m_installErrors.AddRange(opWrapper.InstallOp.InstallErrors);
                AddChangedTriggers(opWrapper.InstallOp.TriggersTouched);
            }
            // A fatal error from SQL generation stops the job before any SQL reaches the database,
            // and the full error list is returned, non-fatal errors included.
            if (m_installErrors.Where(ie => ie.IsFatalError).Count() > 0)
            {
                return m_installErrors;
            }
            try
            {
                // FindLastIndex gives -1 when no operation is flagged, so the first loop is
                // skipped and everything runs in the transaction. Otherwise every operation up to
                // and including the last flagged one runs outside it, flagged or not: with the
                // four CLR steps first and the final RECONFIGURE at index 3, indices 0 to 3 run
                // directly and index 4 onward run inside.
                int contextChangeEnds = m_installOperations.FindLastIndex(o => o.ForceOutsideOfTransaction);
                for (var i = 0; i <= contextChangeEnds; i++)
                {
                    var operation = m_installOperations[i];
                    m_dbAccess.ExecNonQuery(operation.InstallationSQL);
                }
                m_dbAccess.StartTransaction();
                for (var i = contextChangeEnds + 1; i < m_installOperations.Count; i++)
                {
                    var operation = m_installOperations[i];
                    m_dbAccess.ExecNonQuery(operation.InstallationSQL);
                }
                // This runs inside the transaction after the DDL, so sys.triggers already shows
                // the created or dropped triggers, and the tracking rows commit or roll back with
                // them.
                SaveTriggerChanges();
                m_dbAccess.CommitTransaction();
            }
            catch (Exception err)
            {
                // The error text carries the database name, exception message and stack trace, and
                // the SQL generated for the whole job is then written out.
                m_dbAccess.RollbackTransaction();
                m_installErrors.Add(new InstallationError() { ErrorDescription = string.Format(Messages.ErrorDuringInstallExecution, m_dbName, err.Message, err.StackTrace) });
                SaveOperationScript(saveScriptFolder);
            }
            return m_installErrors;
        }

        /// <summary>
        /// Adds the changed triggers to a list if they are unique entries
        /// </summary>
        /// <param name="list"></param>
        private void AddChangedTriggers(List<TriggerDefinition> list)
        {
            // Keeps only the first entry for each schema, trigger name and database, so a trigger
            // touched by several operations is tracked once.
            foreach (var trig in list)
            {
                if (m_ChangedTriggers.Count(o => o.SchemaName == trig.SchemaName && o.TriggerName == trig.TriggerName && o.DatabaseName == trig.DatabaseName) == 0)
                {
                    m_ChangedTriggers.Add(trig);
                }
            }
        }
        /// <summary>
        /// Puts the attempted installation into the FailedScripts folder
        /// </summary>
        /// <param name="saveScriptFolder"></param>
        private void SaveOperationScript(string saveScriptFolder)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                

                // Nothing is written when the folder already holds a file whose name starts with
                // InstallError. An exception from listing the folder is swallowed, and writing
                // goes ahead.
                if (Directory.EnumerateFiles(saveScriptFolder, "InstallError*").Any())
                {
                    Logger.Warning("Before-after install script has failed, skipping writing of script to FailedScripts folder");
                    return;
                }
            }
            catch
            {

            }


           
            // Each statement is followed by a GO line so the file splits into batches. The file
            // name is InstallError, then the database name, then the local time as yyyyMMddHHmmss.
            foreach (var operation in m_installOperations)
            {
                sb.Append(operation.InstallationSQL);
                sb.Append(Environment.NewLine);
                sb.Append("GO");
                sb.Append(Environment.NewLine);
            }
            File.WriteAllText(Path.Combine(saveScriptFolder, string.Format("InstallError{0}{1}.sql", m_dbName, DateTime.Now.ToString("yyyyMMddHHmmss"))), sb.ToString());
        }
        /// <summary>
        /// Tracks the triggers modified during the installation process
        /// </summary>
        private void SaveTriggerChanges()
        {
            // For each tracked trigger, a trigger that no longer exists under its schema has its
            // tracking entry removed. Otherwise an entry is added with the trigger's modify_date
            // from sys.triggers.
            foreach (var trig in m_ChangedTriggers)
            {
                //check if trigger exists
                if (!m_dbAccess.RecordPresent(string.Format("SELECT  1\r\nFROM    sys.triggers\r\nWHERE name = '{0}'\r\nAND OBJECT_SCHEMA_NAME(object_id) = '{1}'", EscapeLiteral(trig.TriggerName), EscapeLiteral(trig.SchemaName))))
                {
                    //remove the trigger change track entry
                    m_auditRepo.RemoveTriggerChangeTracking(trig.TriggerName, trig.SchemaName, trig.DatabaseName);
                }
                else
                {
                    TriggerChangeTracking tct = new TriggerChangeTracking();
                    tct.DatabaseName = trig.DatabaseName;
                    tct.TriggerLastChanged = Convert.ToDateTime(m_dbAccess.QuerySingleValue(string.Format("SELECT  modify_date\r\nFROM    sys.triggers\r\nWHERE name = '{0}'\r\nAND OBJECT_SCHEMA_NAME(object_id) = '{1}'", EscapeLiteral(trig.TriggerName), EscapeLiteral(trig.SchemaName))));
                    tct.TriggerName = trig.TriggerName;
                    tct.TriggerSchema = trig.SchemaName;
                    m_auditRepo.AddTriggerChangeTracking(tct);
                }
            }
        }
        /// <summary>
        /// Escapes a value placed inside a SQL string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so the value stays inside the SQL literal; for example,
            // O'Brien becomes O''Brien. Null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
