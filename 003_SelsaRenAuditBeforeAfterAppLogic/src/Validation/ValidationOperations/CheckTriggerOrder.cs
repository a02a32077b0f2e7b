/*
 * Checks, per audited table, that the pre-operation trigger is marked first and that each audit
 * trigger for the table's configured operations is marked last, using the SQL Server trigger
 * catalog views. PerTableProcessing is the per-table hook of the base class. Every check goes
 * through ValidateTriggerOrder, which treats a missing row as a failure. A failure records an
 * error and queues a SetTriggerOrderOperation healing step with the table's config. Tables are
 * matched by name only, because the query has no schema filter.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public class CheckTriggerOrder : BasePerTableValidationOperation
    {
        /// <summary>
        /// Returns a row only when the named trigger on the named table has is_first and is_last
        /// equal to {2} and {3}, which are filled with "1" or "0". An absent trigger also yields no
        /// row.
        /// </summary>
        private const String TRIGGER_ORDER_QUERY =
            "SELECT trig.name, te.is_first, te.is_last\r\nFROM sys.trigger_events te\r\n\tINNER JOIN sys.triggers trig\r\n\tON te.object_id = trig.object_id\r\n\tINNER JOIN sys.tables tab\r\n\tON tab.object_id = trig.parent_id\r\nWHERE tab.name = '{0}'\r\nAND trig.name = '{1}'\r\nAND te.is_first = {2}\r\nAND te.is_last = {3}";
            
        public CheckTriggerOrder(SqlDbAccess dbAccess, String dbName) : base(dbAccess, dbName){}


        protected override void PerTableProcessing(string tab, string schema, List<TableChangeType> operations, List<AuditConfig> tableConfig)
        {
            ValidateTriggerOrder(tab, NameFactory.PreTriggerNameNoSchema(tab), true, false, tableConfig);

            Dictionary<TableChangeType, string> auditTriggerNames =
                NameFactory.AuditTriggerNamesNoSchema(tab);

            foreach (TableChangeType tableOp in operations)
            {
                // The dictionary indexer throws KeyNotFoundException if an operation has no entry
                // in the names from NameFactory.
                ValidateTriggerOrder(tab, auditTriggerNames[tableOp], false, true, tableConfig);
            }
        }

        private void ValidateTriggerOrder(String table, String trigger, Boolean isFirst, Boolean isLast, List<AuditConfig> tableConfig)
        {                                                                            
            // For the pre trigger this passes isFirst=true and isLast=false, so {2}="1" and
            // {3}="0".
            if (!RecordPresent(String.Format(TRIGGER_ORDER_QUERY, EscapeLiteral(table), EscapeLiteral(trigger), isFirst ? "1" : "0", isLast ? "1" : "0")))
            {
                AddValidationError(String.Format(Messages.TriggerOrderError, trigger, table));
                // A step is queued for each failing trigger, so a table with several misordered
                // triggers queues several steps.
                AddHealingStep(new SetTriggerOrderOperation(m_DatabaseName), tableConfig);
            }
        }

        private static String EscapeLiteral(String value)
        {
            // Doubles single quotes so a name such as a'b becomes a''b inside the quoted literal;
            // null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
