/*
 * Flattens a BeforeAfterConfiguration into a list of AuditConfig entries, one per column and
 * operation of every database table it describes. The constructor stores the configuration and an
 * empty error list. TranslateConfig walks databases, tables, column definitions and operations in
 * that order. For each object or operation it cannot map, it appends a formatted message to
 * ConversionErrors and carries on with the rest. Callers read ConversionErrors after
 * TranslateConfig to learn what was left out.
 */
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Comply.Processor.Distributed.BeforeAfterTranslation;
using SelsaRen.Comply.Shared;
using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class ApexConfigTranslator
    {
        private BeforeAfterConfiguration m_serverConfig;
        private List<String> m_ConversionErrors;

        /// <summary>
        /// Hands out the live list, not a copy, and it is never cleared, so a second
        /// TranslateConfig call appends its messages after those of the first.
        /// </summary>
        public List<string> ConversionErrors
        {
            get { return m_ConversionErrors; }
        }
        

        public ApexConfigTranslator(BeforeAfterConfiguration serverConfig)
        {
            m_serverConfig = serverConfig;
            m_ConversionErrors = new List<string>();
        }


        /// <summary>
        /// Each (column, operation) pair becomes one entry: a table with columns A and B, each
        /// listing Insert and Update, yields four entries, and the result is empty when no table
        /// qualifies.
        /// </summary>
        public List<AuditConfig> TranslateConfig()
        {
            List<AuditConfig> return_config = new List<AuditConfig>();
            TableChangeType translated_changetype;
            foreach(BeforeAfterDatabase db in m_serverConfig.BeforeAfterDatabases)
            {
                foreach(BeforeAfterTable table in db.Tables)
                {
                    // Views and other non-table objects add one error each and contribute no
                    // entries, even for the columns they list.
                    if(table.ObjectType != SqlObjectType.Table)
                    {
                        m_ConversionErrors.Add(String.Format(Messages.UnsupportedServerObject, table.Name, table.ObjectType.ToString()));
                        continue;
                    }

                    foreach(BeforeAfterColumnDefinition columin in table.ColumnDefinitions)
                    {
                        foreach(OperationType operation in columin.Operations)
                        {
                            // Gives the variable a definite value; the default branch below
                            // continues the operations loop before the Add, so an unmapped
                            // operation drops only that one pair.
                            translated_changetype = TableChangeType.Insert;

                            switch (operation)
                            {
                                case OperationType.Insert:
                                    translated_changetype = TableChangeType.Insert;
                                    break;
                                case OperationType.Update:
                                    translated_changetype = TableChangeType.Update;
                                    break;
                                case OperationType.Delete:
                                    translated_changetype = TableChangeType.Delete;
                                    break;
                                default:
                                    m_ConversionErrors.Add(String.Format(Messages.UnsupportedServerOperation, table.Name, operation.ToString()));
                                    continue;                               
                            }

                            // ChangeType is stored as the enum name, e.g. "Update".
                            return_config.Add(new AuditConfig()
                            {
                                DBName = db.Name,
                                ColumnName = columin.Column,
                                Schema = table.Schema,
                                TableName = table.Name,
                                ChangeType = translated_changetype.ToString()
                            });
                        }
                    }
                }
            }

            return return_config;
        }
    }
}
