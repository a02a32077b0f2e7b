/*
 * Validates every audited database named in the audit configuration and tries to repair what the
 * checks report. For each distinct database it runs the ValidationSet from SQLOperationFactory
 * against only that database's config entries, collecting errors and healing steps. When steps
 * were collected, they go into an InstallationJob on a newly created connection and are run.
 * Errors from validation and from repair end up in one list, with repair failures given a fixed
 * prefix.
 */
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation
{
    /// <summary>
    /// Performs the database validation job for auditing outside auditing requests
    /// </summary>
    public class ValidateDBJob
    {
        private AuditDBRepo m_AuditDB;
        /// <summary>
        /// Passed unchanged to InstallJob when healing steps run.
        /// </summary>
        private string m_ScriptLocation;

        public ValidateDBJob(AuditDBRepo auditDB, string connectionString, string scriptLocation)
        {
            ConnectionString = connectionString;
            m_AuditDB = auditDB;
            m_ScriptLocation = scriptLocation;
        }

        public string ConnectionString { get; set; }

        public List<ValidationError> Validations()
        {
            List<ValidationError> retErrors = new List<ValidationError>();
            List<AuditConfig> auditConfig = m_AuditDB.GetAuditConfigs();
            // Distinct gives a database named by many config entries a single validation pass.
            foreach (string database in auditConfig.Select(a => a.DBName).Distinct())
            {
                using (SqlDbAccess targetDB = SqlDBAccessFactory.CreateConnection(ConnectionString, database))
                {
                    // The validation steps fill this list; if it is still empty afterwards, there
                    // is nothing to heal.
                    List<InstallOpWrapper> healingSteps = new List<InstallOpWrapper>();
                    ValidationSet validator = SQLOperationFactory.ValidateAuditTargetDB(database, targetDB, m_AuditDB);
                    retErrors.AddRange(validator.ExecuteValidationSteps(auditConfig.Where(o => o.DBName == database).ToList(), healingSteps));
                    if (healingSteps.Count > 0)
                    {
                        retErrors.AddRange(ApplyHealingSteps(healingSteps, database, SqlDBAccessFactory.CreateConnection(ConnectionString, database)));
                    }
                }
            }
            return retErrors;
        }

        private List<ValidationError> ApplyHealingSteps(List<InstallOpWrapper> healingSteps, string dbName, SqlDbAccess access)
        {
            List<ValidationError> retErrors = new List<ValidationError>();
            try
            {
                InstallationJob healingJob = new InstallationJob(dbName, access, m_AuditDB);

                foreach (InstallOpWrapper installOpWrap in healingSteps)
                {
                    healingJob.AddInstallAction(installOpWrap.InstallOp);
                }

                // Configs are read from the repository again and filtered to this database, rather
                // than reusing the list read in Validations.
                ICollection<InstallationError> healErrors = healingJob.InstallJob(m_ScriptLocation, m_AuditDB.GetAuditConfigs().Where(o => o.DBName == dbName).ToList());

                foreach (var error in healErrors)
                {
                    retErrors.Add(new ValidationError { DatabaseName = dbName, ErrorDescription = "Error while attempting to automatically fix errors: " + error.ErrorDescription });
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from building or running the job becomes one error carrying the
                // full exception text. The caller therefore goes on to validate the remaining
                // databases.
                retErrors.Add(new ValidationError { DatabaseName = dbName, ErrorDescription = "Error while attempting to automatically fix errors: " + ex.ToString() });
            }
            return retErrors;
        }
    }
}
