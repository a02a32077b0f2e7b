using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Represents a SQL based operation in the process of installing audit on a table
    /// </summary>
    public abstract class BaseInstallationOperation
    {
        /// <summary>
        /// Errors are gathered per operation and merged by the job, which checks IsFatalError
        /// before running anything.
        /// </summary>
        private List<InstallationError> m_installationErrors;
        protected string m_databaseName;
        protected List<TriggerDefinition> m_TriggersTouched;
        /// <summary>
        /// Creates an instance of the BaseInstallationOperation class
        /// </summary>
        /// <param name="dbName"></param>
        public BaseInstallationOperation(string dbName)
        {
            m_databaseName = dbName;
            m_installationErrors = new List<InstallationError>();
            m_TriggersTouched = new List<TriggerDefinition>();
        }
        /// <summary>
        /// Returns the list of installation errors
        /// </summary>
        public List<InstallationError> InstallErrors
        {
            get
            {
                return m_installationErrors;
            }
        }
        /// <summary>
        /// Returns a list of triggers that were used during the process
        /// </summary>
        public List<TriggerDefinition> TriggersTouched
        {
            get
            {
                return m_TriggersTouched;
            }
        }
        /// <summary>
        /// Get the SQL necessary to complete the operation
        /// </summary>
        /// <returns></returns>
        public abstract List<InstallationOperation> InstallationCommand(List<AuditConfig> auditConfigs);
        /// <summary>
        /// Adds a fatal/non-fatal independently categorized error to the installation process
        /// </summary>
        /// <param name="errorDesc"></param>
        /// <param name="fatal"></param>
        protected void AddInstallationError(string errorDesc, bool fatal)
        {
            m_installationErrors.Add(new InstallationError() { ErrorDescription = errorDesc, IsFatalError = fatal });
        }
        /// <summary>
        /// Adds a trigger to the list of triggers that have been changed
        /// </summary>
        /// <param name="triggerName"></param>
        /// <param name="dbName"></param>
        /// <param name="schema"></param>
        protected void ChangedTrigger(string triggerName, string dbName, string schema)
        {
            // Deduplicates on schema, trigger name and database name together.
            if (m_TriggersTouched.Count(o => o.SchemaName == schema && o.TriggerName == triggerName && o.DatabaseName == dbName) == 0)
            {
                TriggerDefinition trig = new TriggerDefinition() { TriggerName = triggerName, DatabaseName = dbName, SchemaName = schema };
                m_TriggersTouched.Add(trig);
            }
        }
        /// <summary>
        /// Copies a list of trigger changes to affect this install job
        /// </summary>
        /// <param name="copyFrom"></param>
        protected void CopyTriggerChanges(BaseInstallationOperation copyFrom)
        {
            // Copies without deduplicating, so the same trigger can appear twice here; the job
            // deduplicates again when it merges the lists.
            m_TriggersTouched.AddRange(copyFrom.m_TriggersTouched);
        }
    }
}
