/*
 * Brings the audit setup in line with a downloaded set of AuditConfig entries and collects every
 * problem found on the way as InstallationError records. ApplyConfig connects the repository,
 * reads the current configs and lets ConfigChangeCalc split old and new into added, removed and
 * unchanged configs and into new, changed and no-longer-audited databases. New configs are
 * validated per database, and only the valid ones are saved and installed. The repository's config
 * rows are updated first, then the target databases are installed, changed and uninstalled in that
 * order. Each target database gets its own connection built from the shared connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;
using SelsaRen.Audit.BeforeAfter.AppLogic.Validation;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Maintenance
{
    public class ApplyConfigJob
    {
        private readonly string m_connectionString;
        private AuditDBRepo m_auditDB;
        /// <summary>
        /// Every step and the catch block append to this one list. It is created only in the
        /// constructor and never cleared, so a second ApplyConfig call on the same instance also
        /// returns the first call's errors.
        /// </summary>
        private List<InstallationError> m_installErrors;
        private string m_scriptSaveFolder;

        public ApplyConfigJob(AuditDBRepo repo, string connectionString, string scriptSaveFolder)
        {
            m_auditDB = repo;
            m_connectionString = connectionString;
            m_installErrors = new List<InstallationError>();
            m_scriptSaveFolder = scriptSaveFolder;
        }

        public List<InstallationError> ApplyConfig(List<AuditConfig> downloadedConfig)
        {
            // Connect must come before GetAuditConfigs. An exception at any step skips all later
            // steps, and config rows already saved are not undone here.
            try
            {
                m_auditDB.Connect();

                List<AuditConfig> currentAuditConfig = m_auditDB.GetAuditConfigs();

                ConfigChangeCalc changes = new ConfigChangeCalc();
                changes.SynchronizeAuditConfig(currentAuditConfig, downloadedConfig);

                // Only new configs are validated, and unchanged ones are reused as they are.
                // Rejected configs add their errors and are left out of both the saved setup and
                // the installs below.
                List<AuditConfig> validConfigs = ValidateAndRemoveInvalidConfigs(changes.NewDatabaseConfigs);

                // The repository's config rows change before any target database is touched.
                SaveChangedConfigSetup(validConfigs, changes.RemoveDatabaseConfigs);

                InstallNewDatabases(changes.NewlyAuditedDatabases, validConfigs);

                ChangeChangedDatabases(changes.ChangedDatabases, validConfigs, changes.UnchangedDatabaseConfigs, changes.RemoveDatabaseConfigs);

                UninstallOldDatabases(changes.NoLongerAuditedDatabases, changes.RemoveDatabaseConfigs);
            }
            catch (Exception ex)
            {
                // An exception is turned into one fatal error carrying its message and stack
                // trace, so the caller gets a list instead of the exception.
                m_installErrors.Add(new InstallationError { ErrorDescription = string.Format(Messages.GeneralErrorDuringInstallExecution, ex.Message, ex.StackTrace), IsFatalError = true });
            }

            return m_installErrors;
        }

        /// <summary>
        /// For a database that keeps some configs and changes others, the add job runs first with
        /// the database's valid new configs. The removal job then gets the database's unchanged
        /// configs as well as its removed ones. Either filtered list may be empty: a database that
        /// only lost a table still gets an add job with no configs.
        /// </summary>
        private void ChangeChangedDatabases(List<string> changedDatabases, List<AuditConfig> newDatabaseConfigs, List<AuditConfig> unchangedDatabaseConfigs, List<AuditConfig> removeDatabaseConfigs)
        {
            foreach (var dbName in changedDatabases)
            {
                using (InstallationJob addJob = SQLOperationFactory.AddToTargetedDB(dbName, SqlDBAccessFactory.CreateConnection(m_connectionString, dbName), m_auditDB))
                {
                    m_installErrors.AddRange(addJob.InstallJob(m_scriptSaveFolder, newDatabaseConfigs.Where(o => o.DBName == dbName).ToList()));
                }

                using (InstallationJob updateJob = SQLOperationFactory.RemoveFromTargetDB(dbName, SqlDBAccessFactory.CreateConnection(m_connectionString, dbName), unchangedDatabaseConfigs.Where(o => o.DBName == dbName).ToList(), m_auditDB))
                {
                    m_installErrors.AddRange(updateJob.InstallJob(m_scriptSaveFolder, removeDatabaseConfigs.Where(o => o.DBName == dbName).ToList()));
                }
            }
        }

        /// <summary>
        /// A database whose new configs all failed validation still gets an install job, with an
        /// empty list.
        /// </summary>
        private void InstallNewDatabases(List<string> newDBs, List<AuditConfig> newConfig)
        {
            foreach (var dbName in newDBs)
            {
                using (InstallationJob installJob = SQLOperationFactory.InstallIntoTargetDB(dbName, SqlDBAccessFactory.CreateConnection(m_connectionString, dbName), m_auditDB))
                {
                    m_installErrors.AddRange(installJob.InstallJob(m_scriptSaveFolder, newConfig.Where(o => o.DBName == dbName).ToList()));
                }
            }
        }

        private void SaveChangedConfigSetup(List<AuditConfig> addedConfig, List<AuditConfig> removedConfig)
        {
            foreach (AuditConfig ac in addedConfig)
            {
                m_auditDB.AddAuditConfig(ac);
            }

            foreach (AuditConfig removeAc in removedConfig)
            {
                m_auditDB.DeleteAuditConfig(removeAc);
            }
        }

        /// <summary>
        /// The configs passed here were already deleted from the repository by
        /// SaveChangedConfigSetup, so the job only has this in-memory list.
        /// </summary>
        private void UninstallOldDatabases(List<string> dbsNoLongerAudited, List<AuditConfig> removedDatabaseConfig)
        {
            foreach (var dbName in dbsNoLongerAudited)
            {
                using (InstallationJob uninstallJob = SQLOperationFactory.UninstallTargetDB(dbName, SqlDBAccessFactory.CreateConnection(m_connectionString, dbName), m_auditDB))
                {
                    m_installErrors.AddRange(uninstallJob.InstallJob(m_scriptSaveFolder, removedDatabaseConfig.Where(o => o.DBName == dbName).ToList()));
                }
            }
        }

        /// <summary>
        /// Groups the configs by DBName and opens one connection per distinct name, so each
        /// ValidateConfigSet sees only its own database. Errors and valid configs from every group
        /// are merged, and an empty input returns an empty list.
        /// </summary>
        private List<AuditConfig> ValidateAndRemoveInvalidConfigs(List<AuditConfig> list)
        {
            List<AuditConfig> retList = new List<AuditConfig>();

            foreach (string db in list.Select(ac => ac.DBName).Distinct())
            {
                SqlDbAccess targetDB = SqlDBAccessFactory.CreateConnection(m_connectionString, db);
                ValidateConfigSet validationSet = new ValidateConfigSet(list.Where(o => o.DBName == db).ToList(), targetDB);
                m_installErrors.AddRange(validationSet.ValidateConfig());
                retList.AddRange(validationSet.ValidConfigs);
            }

            return retList;
        }
    }
}
