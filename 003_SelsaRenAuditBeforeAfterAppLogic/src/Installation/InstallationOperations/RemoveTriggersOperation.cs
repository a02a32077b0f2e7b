/*
 * Drops a table's pre-operation trigger and the audit triggers for the change types being removed,
 * and records each one for change tracking. If the table still has retained audits, its
 * pre-operation trigger is rebuilt for those audits and the trigger order is set again.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Removes the triggers related to audit functionality
    /// </summary>
    public class RemoveTriggersOperation : BasePerTableInstallationOperation
    {
        /// <summary>
        /// {0} is the schema-qualified, bracketed name used by DROP; {1} is the bare name, which is
        /// matched against sys.triggers.name.
        /// </summary>
        const string DROP_TRIGGER = @"IF EXISTS(SELECT 1 FROM sys.triggers where name = '{1}')
DROP TRIGGER {0}";
        /// <summary>
        /// Audit configs that stay in place after this removal. They supply the change types for
        /// the rebuilt pre-operation trigger.
        /// </summary>
        private List<AuditConfig> m_retainedAudits;
        /// <summary>
        /// Creates an instance of the RemoveTriggersOperation
        /// </summary>
        /// <param name="dbName"></param>
        public RemoveTriggersOperation(string dbName, List<AuditConfig> retainedAuditing) : base(dbName)
        {
            m_retainedAudits = retainedAuditing;
        }

        protected override List<InstallationOperation> TableInstallationOperation(string tableName, string schema, List<TableChangeType> operationsToAudit)
        {
            List<InstallationOperation> tableTriggers = new List<InstallationOperation>();
            //remove pre-operation trigger
            tableTriggers.Add(new InstallationOperation(
                string.Format(DROP_TRIGGER,
                NameFactory.PreTriggerNameDelimited(schema, tableName),
                NameFactory.PreTriggerNameNoSchema(tableName))
                ));
            ChangedTrigger(NameFactory.PreTriggerNameNoSchema(tableName), m_databaseName, schema);

            //remove audit triggers
            var trigNames = NameFactory.AuditTriggerNamesDelimited(schema, tableName);
            var trigNamesNoSchema = NameFactory.AuditTriggerNamesNoSchema(tableName);
            foreach (var changeType in operationsToAudit)
            {
                tableTriggers.Add(new InstallationOperation(string.Format(DROP_TRIGGER, trigNames[changeType], trigNamesNoSchema[changeType])));
                ChangedTrigger(trigNamesNoSchema[changeType], m_databaseName, schema);
            }

            //add reset pre-operation triggers
            var pre = m_retainedAudits.Where(o => o.TableName == tableName).ToList();
            // The pre-operation trigger is dropped above in every case, so it is rebuilt here only
            // when retained audits exist for the table. Those configs are matched here by table
            // name; the nested operations then filter them by this database and group them by
            // table and schema.
            if (pre.Count > 0)
            { 
                var preAddTrigs = new AddPreOperationTriggers(m_databaseName);
                tableTriggers.AddRange(preAddTrigs.InstallationCommand(pre));
                // The nested operation tracks its own triggers; copying them here lets InstallJob
                // see them through this operation's TriggersTouched.
                CopyTriggerChanges(preAddTrigs);

                var setTriggerOrdersPost = new SetTriggerOrderOperation(m_databaseName);
                tableTriggers.AddRange(setTriggerOrdersPost.InstallationCommand(pre));
            }

            return tableTriggers;
        }
    }

}
