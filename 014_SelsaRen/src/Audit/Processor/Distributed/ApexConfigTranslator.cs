/*
 * Flattens a server's before/after audit configuration into a list of per-column audit settings.
 * TranslateConfig walks databases, then tables, then column definitions, then each column's
 * operations, and emits one AuditConfig for each supported table, column and operation
 * combination. Non-table objects and operations other than insert, delete or update are skipped
 * and described in ConversionErrors instead, so callers should read that list after translating.
 */
using System.Collections.Generic;
using AuditDB = SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Processor.Distributed.BeforeAfterTranslation;

namespace SelsaRen.Audit.Processor.Distributed
{
    public class ApexConfigTranslator
    {
        /// <summary>
        /// The list is not cleared between calls, so a second TranslateConfig on the same instance
        /// appends to the messages of the first.
        /// </summary>
        private List<string> m_ConversionErrors;
        private BeforeAfterConfiguration m_serverConfig;

        public ApexConfigTranslator(BeforeAfterConfiguration serverConfig)
        {
            m_serverConfig = serverConfig;
            m_ConversionErrors = new List<string>();
        }

        public List<string> ConversionErrors
        {
            get { return m_ConversionErrors; }
        }

        /// <summary>
        /// Entries come out in nesting order. For example, a table with two columns that each list
        /// Insert and Update yields four entries. An empty configuration gives an empty list.
        /// </summary>
        public List<AuditDB.AuditConfig> TranslateConfig()
        {
            List<AuditDB.AuditConfig> res = new List<AuditDB.AuditConfig>();
            foreach (BeforeAfterDatabase db in m_serverConfig.BeforeAfterDatabases)
            {
                foreach (BeforeAfterTable tb in db.Tables)
                {
                    // A view or other non-table object adds one error message, and none of its
                    // columns are translated.
                    if (tb.ObjectType != SqlObjectType.Table)
                    {
                        m_ConversionErrors.Add(string.Format(Messages.UnsupportedServerObject, tb.Name, tb.ObjectType.ToString()));
                        continue;
                    }

                    foreach (BeforeAfterColumnDefinition col in tb.ColumnDefinitions)
                    {
                        foreach (OperationType ot in col.Operations)
                        {
                            TableChangeType change = TableChangeType.Insert;
                            switch (ot)
                            {
                                case OperationType.Insert:
                                    change = TableChangeType.Insert;
                                    break;
                                case OperationType.Delete:
                                    change = TableChangeType.Delete;
                                    break;
                                case OperationType.Update:
                                    change = TableChangeType.Update;
                                    break;
                                default:
                                    m_ConversionErrors.Add(string.Format(Messages.UnsupportedServerOperation,tb.Name,ot.ToString()));
                                    // Inside the switch, continue moves on to the next operation
                                    // of the enclosing foreach, so no AuditConfig is built for
                                    // this one.
                                    continue;
                            }

                            // ChangeType is stored as the enum member name, such as "Update".
                            AuditDB.AuditConfig conf = new AuditDB.AuditConfig()
                            {
                                DBName = db.Name,
                                ColumnName = col.Column,
                                Schema = tb.Schema,
                                TableName = tb.Name,
                                ChangeType = change.ToString()
                            };

                            res.Add(conf);
                        }
                    }
                }
            }

            return res;

        }

    }
}
