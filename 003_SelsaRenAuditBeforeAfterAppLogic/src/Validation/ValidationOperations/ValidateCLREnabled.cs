/*
 * Checks the server-wide "clr enabled" option in sys.configurations. If the option is off, the
 * check records an error naming the database and queues an EnableCLROperation with no config. It
 * runs once and ignores the config settings.
 */
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public class ValidateCLREnabled : BaseValidationOperation
    {
        /// <summary>
        /// value is the configured setting rather than value_in_use, so a change that has been
        /// configured but not yet applied still passes.
        /// </summary>
        private const string ENABLED_QUERY =
            "SELECT name\r\nFROM sys.configurations\r\nWHERE name = 'clr enabled'\r\nAND value = 1";

        public ValidateCLREnabled(SqlDbAccess dbAccess, string dbName) : base(dbAccess, dbName)
        {
        }

        protected override void ValidationProcessing(List<AuditConfig> configSettings)
        {
            if (!RecordPresent(ENABLED_QUERY))
            {
                AddValidationError(string.Format(Messages.CLRDisabledError, m_DatabaseName));
                AddHealingStep(new EnableCLROperation(m_DatabaseName), null);
            }
        }
    }
}
