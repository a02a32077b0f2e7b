using System;
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Operations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public class ValidateTriggerModificationDates : BaseValidationOperation
    {
        private readonly AuditDBRepo m_auditRepo;

        public ValidateTriggerModificationDates(AuditDBRepo auditRepo, SqlDbAccess dbAccess, string dbName) : base(dbAccess, dbName)
        {
            m_auditRepo = auditRepo;
        }

        protected override void ValidationProcessing(List<AuditConfig> configSettings)
        {
            foreach (var trigger in m_auditRepo.GetTriggers(m_DatabaseName))
            {
                var modified = m_dbAccess.QuerySingleValue(string.Format(QueryConsts.READ_TRIGGER_LAST_MODIFIED, EscapeLiteral(trigger.TriggerName), EscapeLiteral(trigger.TriggerSchema)));
                if (modified != null && Convert.ToDateTime(modified) != trigger.TriggerLastChanged)
                {
                    AddValidationError(string.Format(Messages.TriggerChanged, trigger.TriggerName, trigger.TriggerSchema, m_DatabaseName));
                }
            }
        }

        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
