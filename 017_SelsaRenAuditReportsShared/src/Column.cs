/*
 * Holds a fixed catalog of report columns over EventView. The static constructor builds it once,
 * and static lookups keyed by ColumnType expose it. Each Column pairs a source expression, used
 * for filtering and SQL names, with an optional report expression, used for display.
 * FinalExpression and ReportColumnName pick the report expression when it is present.
 * ConditionToSql and CustomReportDefinition read column names from this catalog, so the entries
 * here decide which identifiers appear in generated SQL and in report cell expressions.
 */
using SelsaRen.Audit.Reports.Shared.Properties;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SelsaRen.Audit.Reports.Shared
{
    [Serializable]
    public class Column
    {
        /// <summary>
        /// Master catalog; the other lookups below are built from it and share its Column instances
        /// rather than holding copies.
        /// </summary>
        private static Dictionary<ColumnType, Column> s_columns;
        private static Dictionary<ColumnType, Column> s_columnsOnCustomReports;
        private static Dictionary<ColumnType, Column> s_columnsOnCustomReportsWPF;
        private static Column[] s_commonColumns;
        private static Column[] s_sortableColumns;

        public static ColumnType[] SubDetailColumns = new[] { ColumnType.AccessedObjectsList, ColumnType.TextData };
        /// <summary>
        /// Caches ReportColumnName after its first non-null computation.
        /// </summary>
        private string m_reportColumnName;

        /// <summary>
        /// Runs once before any static member is first used, so every lookup is filled before a
        /// caller can read it.
        /// </summary>
        static Column()
        {
            // An entry keeps the default Width of 0.8 from the instance constructor unless it sets
            // its own, because object initializers run after the constructor; e.g. TextData ends
            // at 2.5 while Duration keeps 0.8.
            Column[] colList = new[]
            {
                new Column { Type=ColumnType.ServerName,
                     SourceExpression = e => e.ServerName, IsAutocomplete = true},

                new Column { Type = ColumnType.StartTime,
                     SourceExpression = e => e.StartTime,
                     ReportColumnExpression = e => e.StartTimeAsDateTime,
                     ValueType = ValueTypes.DateTime, Width = 1},

                new Column { Type=ColumnType.Duration,
                    SourceExpression = e => e.Duration},

                new Column { Type=ColumnType.ApplicationName,
                     SourceExpression = e => e.ApplicationName, IsAutocomplete=true},

                new Column { Type=ColumnType.ClientHostName,
                     SourceExpression = e => e.ClientHostName, IsAutocomplete=true},

                new Column { Type=ColumnType.LoginName,
                     SourceExpression = e => e.LoginName, IsAutocomplete=true },

                new Column { Type=ColumnType.DatabaseName,
                     SourceExpression = e => e.DatabaseName, IsAutocomplete=true },

                new Column { Type=ColumnType.DatabaseId,
                     SourceExpression = e => e.DatabaseId},

                new Column { Type=ColumnType.Success,
                     SourceExpression = e => e.Success,
                     ReportColumnExpression = e=>e.SuccessText, Width = 0.62003 },

                new Column { Type=ColumnType.ObjectId,
                     SourceExpression = e => e.ObjectId },

                new Column { Type=ColumnType.SchemaName,
                     SourceExpression = e => e.SchemaName, IsAutocomplete=true},

                new Column { Type=ColumnType.ObjectName,
                     SourceExpression = e => e.ObjectName, IsAutocomplete=true },

                new Column { Type=ColumnType.TransactionId,
                     SourceExpression = e => e.TransactionId, Width = 1.1 },

                new Column { Type=ColumnType.TextData,
                     SourceExpression = e => e.TextData, Width = 2.5 },

                new Column { Type=ColumnType.Operation,
                     SourceExpression = e => e.Operation,
                     ReportColumnExpression = e=> e.OperationText },

                new Column { Type=ColumnType.AccessedObjectsList,
                     SourceExpression = e => e.AccessedObjectsList,
                     ReportColumnExpression = e=> e.AccessedObjectsListText,
                     ValueType = ValueTypes.String, Width = 2.5 },

                new Column { Type=ColumnType.RowNumber,
                     SourceExpression = e => e.RowNumber, Width = 0.5 },

                new Column { Type=ColumnType.EventType,
                    ValueType = ValueTypes.Integer,
                    SourceExpression = e => e.EventTypeId,
                    ReportColumnExpression = e => e.EventTypeText,
                    Width = 2.5 },

                new Column { Type=ColumnType.EventSource,
                    ValueType = ValueTypes.Enum,
                    SourceExpression = e => e.EventSource,
                    ReportColumnExpression = e => e.EventSourceText,
                }
            };

            // This assignment must come first: the arrays below read Columns, which returns
            // s_columns and would still be null before this line. ToDictionary also throws
            // ArgumentException if two entries share a Type.
            s_columns = colList.ToDictionary(c => c.Type, c => c);

            // Holds the same Column instances as the catalog, in this fixed order.
            s_commonColumns = new Column[]
            {
                Columns[ColumnType.Operation], Columns[ColumnType.ServerName],
                Columns[ColumnType.StartTime], Columns[ColumnType.LoginName],
                Columns[ColumnType.DatabaseName], Columns[ColumnType.SchemaName],
                Columns[ColumnType.ObjectName],
                Columns[ColumnType.TextData],
            };

            // Maps each listed type through the catalog; a type with no entry would make the
            // indexer throw KeyNotFoundException during type initialization.
            s_sortableColumns = new[]
                {
                    ColumnType.StartTime, ColumnType.ServerName, ColumnType.DatabaseName,
                    ColumnType.LoginName, ColumnType.ApplicationName, ColumnType.ClientHostName,
                    ColumnType.SchemaName, ColumnType.ObjectName, ColumnType.Operation 
                }.Select(ct => Columns[ct]).ToArray();


            // Assigns the same dictionary instance, so this property and Columns always expose the
            // same entries.
            s_columnsOnCustomReports = s_columns;

            s_columnsOnCustomReportsWPF = null;
        }

        /// <summary>
        /// Sets the default width that the catalog entries above override through their
        /// initializers.
        /// </summary>
        public Column()
        {
            Width = 0.8;
        }

        public static Dictionary<ColumnType, Column> Columns { get { return s_columns; } }
        public static Dictionary<ColumnType, Column> ColumnsOnCustomReports { get { return s_columnsOnCustomReports; } }
        public static Dictionary<ColumnType, Column> ColumnsOnCustomReportsWPF { get { return s_columnsOnCustomReportsWPF; } }
        public static Column[] CommonColumns { get { return s_commonColumns; } }
        public static Column[] SortableColumns { get { return s_sortableColumns; } }

        /// <summary>
        /// Returns the report expression when one is set, else the source expression; e.g.
        /// StartTime yields e =&gt; e.StartTimeAsDateTime, while ServerName yields e =&gt;
        /// e.ServerName.
        /// </summary>
        public Expression<Func<EventView, object>> FinalExpression
        {
            get
            {
                return ReportColumnExpression ?? SourceExpression;
            }
        }

        public bool IsAutocomplete { get; set; }

        /// <summary>
        /// Gets name.
        /// </summary>
        public string Name
        {
            get { return Type.ToString(); }
        }
        /// <summary>
        /// Looks up a localized display name keyed by the enum name; ResourceManager.GetString
        /// returns null when no resource has that key.
        /// </summary>
        public string NameForReport
        {
            get { return SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(Type.ToString()); }
        }

        public Expression<Func<EventView, object>> ReportColumnExpression { get; set; }

        /// <summary>
        /// Computed from the same expression FinalExpression would pick, then kept; a null result
        /// from Meta.GetName is not cached, so it is computed again on the next read.
        /// </summary>
        public string ReportColumnName
        {
            get
            {
                if (m_reportColumnName == null)
                {
                    m_reportColumnName = ReportColumnExpression != null ?
                        Meta.GetName(ReportColumnExpression) :
                        Meta.GetName(SourceExpression);
                }
                return m_reportColumnName;
            }
        }

        public Expression<Func<EventView, object>> SourceExpression { get; set; }

        /// <summary>
        /// Recomputed on every read, unlike ReportColumnName.
        /// </summary>
        public string SourceExpressionAsString
        {
            get
            {
                return Meta.GetName(SourceExpression);
            }
        }

        /// <summary>
        /// SourceExpressionAsString must name a public property of EventView; otherwise GetProperty
        /// returns null and reading PropertyType throws. For EventType this reads the type of the
        /// EventTypeId source, not of the display text.
        /// </summary>
        public Type SourceExpressionType
        {
            get
            {
                return typeof(EventView).GetProperty(SourceExpressionAsString).PropertyType;
            }
        }

        /// <summary>
        /// Gets type.
        /// </summary>
        public ColumnType Type { get; set; }

        public ValueTypes ValueType { get; set; }

        public double Width { get; set; }

        /// <summary>
        /// Case-sensitive linear match against the enum names; e.g. "LoginName" finds the LoginName
        /// column and "loginname" gives null.
        /// </summary>
        public static Column FromColumnTypeString(string columnType)
        {
            return Columns.Values.FirstOrDefault(c => c.Type.ToString() == columnType);
        }

        /// <summary>
        /// Builds a report field reference: a ReportColumnName of X gives =Fields!X.Value, so the
        /// cell shows the report-side field whenever one is set.
        /// </summary>
        public string GetValueCellString()
        {
            return string.Format("=Fields!{0}.Value", ReportColumnName);
        }

        public override string ToString()
        {
            return this.Name;
        }

    }
}
