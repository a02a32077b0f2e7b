using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Config;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing
{
    /// <summary>
    /// Base of the change detectors: the trigger's inserted and deleted rows and the audit
    /// settings of the table.
    /// </summary>
    public abstract class ChangeDetector
    {
        public IRecordSource Inserted { get; set; }

        public IRecordSource Deleted { get; set; }

        public TableAuditConfig CurrentTableConfiguration { get; set; }

        /// <summary>
        /// One change definition for the statement: a column change per audited column of each
        /// row, keyed by the row's position in the trigger's rows.
        /// </summary>
        public abstract ChangeDefinition DetectChanges();

        protected ChangeDefinition NewDefinition(TableChangeType changeType)
        {
            return new ChangeDefinition
            {
                ChangeType = changeType,
                DatabaseName = CurrentTableConfiguration.DatabaseName,
                TableName = CurrentTableConfiguration.TableName
            };
        }

        protected List<string> AuditedColumns(TableChangeType changeType)
        {
            return (from c in CurrentTableConfiguration.ColumnConfigs where c.ChangeType == changeType select c.ColumnName).ToList();
        }

        /// <summary>
        /// Text of a column value: binary as hex, NULL as empty.
        /// </summary>
        protected static string ValueText(object value)
        {
            byte[] bytes = value as byte[];
            return bytes != null ? HexConverter.ByteArrayToString(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Every audited column of every row, with the row's values on one side and empty on the other.
        /// </summary>
        protected ChangeDefinition AllColumns(TableChangeType changeType, IRecordSource rows, bool rowsAreAfter)
        {
            ChangeDefinition definition = NewDefinition(changeType);
            List<string> columns = AuditedColumns(changeType);
            RecordWrapper record;
            for (int row = 0; (record = rows.NextRecord()) != null; row++)
            {
                foreach (string column in columns)
                {
                    string value = ValueText(record.RowValues[column]);
                    definition.Changes.Add(new ColumnChange(row)
                    {
                        ColumnName = column,
                        BeforeValue = rowsAreAfter ? string.Empty : value,
                        AfterValue = rowsAreAfter ? value : string.Empty
                    });
                }
            }
            return definition;
        }
    }

    public class InsertChangeDetector : ChangeDetector
    {
        public override ChangeDefinition DetectChanges()
        {
            return AllColumns(TableChangeType.Insert, Inserted, true);
        }
    }

    /// <summary>
    /// Pairs the deleted and inserted rows by position and keeps the audited columns whose value
    /// differs.
    /// </summary>
    public class UpdateChangeDetector : ChangeDetector
    {
        public override ChangeDefinition DetectChanges()
        {
            ChangeDefinition definition = NewDefinition(TableChangeType.Update);
            List<string> columns = AuditedColumns(TableChangeType.Update);
            RecordWrapper before, after;
            for (int row = 0; (before = Deleted.NextRecord()) != null && (after = Inserted.NextRecord()) != null; row++)
            {
                foreach (string column in columns)
                {
                    string beforeValue = ValueText(before.RowValues[column]);
                    string afterValue = ValueText(after.RowValues[column]);
                    if (beforeValue != afterValue)
                    {
                        definition.Changes.Add(new ColumnChange(row) { ColumnName = column, BeforeValue = beforeValue, AfterValue = afterValue });
                    }
                }
            }
            return definition;
        }
    }

    public class DeleteChangeDetector : ChangeDetector
    {
        public override ChangeDefinition DetectChanges()
        {
            return AllColumns(TableChangeType.Delete, Deleted, false);
        }
    }
}
