/*
 * Static entry points each open a repository on the before-after database, run one operation and
 * dispose the repository. GetRepoConString keeps the caller's server and credentials but forces
 * the initial catalog to that database, so callers may pass a connection string for any catalog.
 * The batch read and clean methods delegate straight to the repository. ApplyDownloadedConfig and
 * ValidateDBConfigs hand the repository to job objects together with the original connection
 * string, which ValidateDBJob uses to reach each audited database.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Maintenance;
using SelsaRen.Audit.BeforeAfter.AppLogic.Validation;

namespace SelsaRen.Audit.BeforeAfter.AppLogic
{
    public partial class OperationFacade
    {
        public static List<InstallationError> ApplyDownloadedConfig(List<AuditConfig> downloadedConfig, string connectionString, string saveFailedScriptsTo)
        {
            // Connect is not called here, unlike in the other entry points; the repository goes to
            // ApplyConfigJob unopened.
            using (AuditDBRepo repo = new AuditDBRepo(GetRepoConString(connectionString)))
            {
                ApplyConfigJob applyJob = new ApplyConfigJob(repo, connectionString, saveFailedScriptsTo);
                return applyJob.ApplyConfig(downloadedConfig);
            }
        }
        public static void CleanErrorRecordBatch(int maxLogId, string connectionString)
        {
            using (AuditDBRepo repo = new AuditDBRepo(GetRepoConString(connectionString)))
            {
                repo.Connect();
                repo.CleanErrorBatch(maxLogId);
            }
        }
        public static void CleanLogRecordBatch(long maxLogId, string connectionString)
        {
            using (AuditDBRepo repo = new AuditDBRepo(GetRepoConString(connectionString)))
            {
                repo.Connect();
                repo.CleanLogRecordBatch(maxLogId);
            }
        }
        /// <summary>
        /// Checks each distinct database named in the audit configuration and returns true at the
        /// first one whose deployed CLR assembly is older than this build. No configs, or all
        /// assemblies current, gives false. Target connection strings are built from the caller's
        /// string, not from the repository's.
        /// </summary>
        public static bool ClrAssemblyUpgradeNeeded(string connectionString)
        {
            using (AuditDBRepo repo = new AuditDBRepo(GetRepoConString(connectionString)))
            {
                repo.Connect();
                List<AuditConfig> auditConfigs = repo.GetAuditConfigs();
                IEnumerable<string> dbNames = auditConfigs.Select(a => a.DBName).Distinct();

                foreach (string targetDb in dbNames)
                {
                    string targetConnString = SqlDBAccessFactory.CreateConnectionString(connectionString, targetDb);

                    if (BeforeAfterInstaller.ClrAssemblyUpgradeNeeded(targetConnString))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public static List<ErrorLog> ReadErrorRecordBatch(string connectionString)
        {
            using (AuditDBRepo repo = new AuditDBRepo(GetRepoConString(connectionString)))
            {
                repo.Connect();
                return repo.ReadErrorBatch();
            }
        }
        public static List<LogRecord> ReadLogRecordBatch(string connectionString)
        {
            using (AuditDBRepo repo = new AuditDBRepo(GetRepoConString(connectionString)))
            {
                repo.Connect();
                return repo.ReadLogRecordBatch();
            }
        }
        public static List<ValidationError> ValidateDBConfigs(string connectionString, string saveFailedScriptsTo)
        {
            using (AuditDBRepo repo = new AuditDBRepo(GetRepoConString(connectionString)))
            {
                repo.Connect();
                ValidateDBJob auditValidationJob = new ValidateDBJob(repo, connectionString, saveFailedScriptsTo);
                return auditValidationJob.Validations();
            }
        }
        /// <summary>
        /// Example: "Server=s;Initial Catalog=Shop" comes back with Initial
        /// Catalog=SelsaRenAuditBeforeAfter and every other setting unchanged.
        /// </summary>
        private static string GetRepoConString(string connectionString)
        {
            SqlConnectionStringBuilder newConBuilder = new SqlConnectionStringBuilder(connectionString);
            newConBuilder.InitialCatalog = SharedConstants.BEFORE_AFTER_DATABASE_NAME;
            return newConBuilder.ConnectionString;
        }
    }
}
