using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public abstract class BaseValidationOperation
    {
        protected readonly SqlDbAccess m_dbAccess;
        private List<ValidationError> m_validationErrors;
        private List<InstallOpWrapper> m_healingSteps;
        protected string m_DatabaseName;

        public BaseValidationOperation(SqlDbAccess dbAccess, string dbName)
        {
            m_dbAccess = dbAccess;
            m_DatabaseName = dbName;
        }

        protected abstract void ValidationProcessing(List<AuditConfig> configSettings);

        public List<ValidationError> PerformValidation(List<AuditConfig> auditConfigs, List<InstallOpWrapper> healingSteps)
        {
            m_validationErrors = new List<ValidationError>();
            m_healingSteps = healingSteps;
            ValidationProcessing(auditConfigs);
            return m_validationErrors;
        }

        protected bool RecordPresent(string query)
        {
            return m_dbAccess.RecordPresent(query);
        }

        protected void AddValidationError(string errorDesc)
        {
            m_validationErrors.Add(new ValidationError() { DatabaseName = m_DatabaseName, ErrorDescription = errorDesc });
        }

        protected void AddHealingStep(BaseInstallationOperation operation, List<AuditConfig> installConfig)
        {
            m_healingSteps.Add(new InstallOpWrapper() { InstallOp = operation, InstallConfig = installConfig });
        }
    }
}
