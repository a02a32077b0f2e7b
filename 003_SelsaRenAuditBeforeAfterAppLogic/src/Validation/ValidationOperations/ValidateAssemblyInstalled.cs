/*
 * Checks whether the SelsaRenAuditBeforeAfterCLRTrigger assembly is registered in the database's
 * sys.assemblies. If it is not, the check records an error naming the database and queues an
 * InstallAssemblyOperation with no config. The check runs once for the whole database, not per
 * table.
 */
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public class ValidateAssemblyInstalled : BaseValidationOperation
    {
        private const string ASSEMBLY_QUERY = "SELECT name FROM sys.assemblies WHERE name = '{0}'";

        public ValidateAssemblyInstalled(SqlDbAccess dbAccess, string dbName) : base(dbAccess, dbName)
        {
        }

        protected override void ValidationProcessing(List<AuditConfig> configSettings)
        {
            // The name is a fixed constant, so no quote escaping is applied.
            if (!RecordPresent(string.Format(ASSEMBLY_QUERY, "SelsaRenAuditBeforeAfterCLRTrigger")))
            {
                AddValidationError(string.Format(Messages.AssemblyNotInstalled, m_DatabaseName));
                AddHealingStep(new InstallAssemblyOperation(m_DatabaseName), null);
            }
        }
    }
}
