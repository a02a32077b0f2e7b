using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Shared.Columns
{
    /// <summary>
    /// Records all the metadata about a column, including what
    /// Type it is, how wide it should be, and what sort of data it
    /// holds.
    /// </summary>
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    [Serializable]
    public class Column
    {
        private static readonly Dictionary<ColumnType, Column> s_columns;
        private static readonly Dictionary<ColumnType, Column> s_columnsOnCustomReports;
        private CustomEditor m_editor;
        private string m_reportColumnName;
        private static Column[] s_commonColumns;
        private static Column[] s_sortableColumns;

        /// <summary>
        /// The set of column types that are considered Sub-Details.
        /// </summary>
        public static readonly ColumnType[] SubDetailColumns = new[]
        {
            ColumnType.AccessedObjectsList,
            ColumnType.TextData
        };

        static Column()
        {
            // Object initialisers assign properties in the order written. On a column that sets
            // Editor, a ValueType written after it would replace the Enum value that Editor
            // forces.
            Column[] columns = new[]
            {
                new Column {Type = ColumnType.ServerName, SourceExpression = e => e.ServerName, IsAutocomplete = true},
                new Column
                {
                    Type = ColumnType.StartTime,
                    SourceExpression = e => e.StartTime,
                    ReportColumnExpression = e => e.StartTime,
                    ValueType = ValueTypes.DateTime,
                    Width = 1
                },

                new Column
                {
                    Type = ColumnType.Duration,
                    SourceExpression = e => e.Duration,
                    ValueType = ValueTypes.Integer
                },
                new Column {Type = ColumnType.ApplicationName, SourceExpression = e => e.ApplicationName, IsAutocomplete = true},
                new Column {Type = ColumnType.ClientHostName, SourceExpression = e => e.ClientHostName, IsAutocomplete = true},
                new Column {Type = ColumnType.LoginName, SourceExpression = e => e.LoginName, IsAutocomplete = true},
                new Column {Type = ColumnType.DatabaseName, SourceExpression = e => e.DatabaseName, IsAutocomplete = true},
                new Column {Type = ColumnType.DatabaseId, SourceExpression = e => e.DatabaseId, ValueType = ValueTypes.Integer},
                new Column
                {
                    Type = ColumnType.Success,
                    SourceExpression = e => e.Success,
                    ReportColumnExpression = e => e.SuccessText,
                    ValueType = ValueTypes.Bit,
                    Width = 0.62003
                                            // so that the column title can be fully seen when alone on a page 
                                            // in this page's report (DetailsReport.rdlc) - "Success" title is 
                                            // approximately 0.53024 by test page setup; 0.09 is additional 
                                            // space just for sure
                },
                new Column {Type = ColumnType.ObjectId, SourceExpression = e => e.ObjectId, ValueType = ValueTypes.Integer},
                new Column {Type = ColumnType.SchemaName, SourceExpression = e => e.SchemaName, IsAutocomplete = true},
                new Column {Type = ColumnType.ObjectName, SourceExpression = e => e.ObjectName, IsAutocomplete = true},
                new Column {Type = ColumnType.TransactionId, SourceExpression = e => e.TransactionId, ValueType = ValueTypes.Integer, Width = 1.1},
                new Column
                {
                    Type = ColumnType.TextData,
                    SourceExpression = e => e.TextData,
                    Width = 2.5
                },
                new Column
                {
                    Type = ColumnType.Operation,
                    SourceExpression = e => e.Operation,
                    ReportColumnExpression = e => e.OperationText,
                    Editor = new OperationEditor()
                },
                new Column
                {
                    Type = ColumnType.AccessedObjectsList,
                    SourceExpression = e => e.AccessedObjectsList,
                    ReportColumnExpression = e => e.AccessedObjectsListText,
                    ValueType = ValueTypes.AccessedObjectsList,
                    Width = 2.5
                },
                new Column
                {
                    Type = ColumnType.RowNumber,
                    SourceExpression = e => e.RowNumber,
                    Width = 0.5
                },
                new Column
                {
                    Type = ColumnType.EventType,
                    SourceExpression = e => e.EventTypeId,
                    ReportColumnExpression = e => e.EventTypeText,
                    ValueType = ValueTypes.Integer,
                    Width = 2.5
                },
                        new Column
                        {
                            Type = ColumnType.IsInternalEvent,
                            SourceExpression = e => e.IsInternalEvent,
                            ReportColumnExpression = e => e.IsInternalEvent,
                            ValueType = ValueTypes.Bit
                        },
                        new Column {Type = ColumnType.EventSource, SourceExpression = e => e.EventSource, ValueType = ValueTypes.Integer},
            };

            // ToDictionary throws on a duplicate Type, so each ColumnType may appear only once in
            // the array above. The later lookups depend on s_columns being set here first.
            s_columns = columns.ToDictionary(c => c.Type, c => c);

            // This reads through the Columns property, so it must run after s_columns is assigned.
            // Any type listed here that is missing from the array makes the indexer throw while
            // the type is first being initialised.
            s_commonColumns = new Column[]
                {
                    Columns[ColumnType.Operation],
                    Columns[ColumnType.ServerName],
                    Columns[ColumnType.StartTime],
                    Columns[ColumnType.LoginName],
                    Columns[ColumnType.DatabaseName],
                    Columns[ColumnType.SchemaName],
                    Columns[ColumnType.ObjectName],
                    Columns[ColumnType.TextData]
                };

            // Every entry, including default(ColumnType), is looked up in Columns. The enum's zero
            // value must therefore be a key there, or the static constructor throws. The order of
            // this list is the order callers receive.
            s_sortableColumns = new[] 
                                               {
                                                     ColumnType.StartTime,
                                                     default(ColumnType),
                                                     ColumnType.DatabaseName,
                                                     ColumnType.LoginName,
                                                     ColumnType.ApplicationName,
                                                     ColumnType.ClientHostName,
                                                     ColumnType.SchemaName,
                                                     ColumnType.ObjectName,
                                                     ColumnType.Operation}.Select(ct => Columns[ct]).ToArray();
            // This is the same dictionary instance as Columns, not a copy, so a change made
            // through either property shows in both.
            s_columnsOnCustomReports = s_columns;
        }


        /// <summary>
        /// Gets the list of all possible columns.
        /// </summary>
        public static Dictionary<ColumnType, Column> Columns
        {
            // This returns the live dictionary. Callers that add or remove entries change the
            // column set for everyone, including CommonColumns lookups made later.
            get { return s_columns; }
        }

        /// <summary>
        /// Gets the list of columns available on Custom Reports.
        /// </summary>
        public static Dictionary<ColumnType, Column> ColumnsOnCustomReports
        {
            get { return s_columnsOnCustomReports; }
        }

        /// <summary>
        /// Gets the most common columns.
        /// </summary>
        public static Column[] CommonColumns
        {
            // These arrays are shared as well. Writing to an element alters the set every caller
            // sees.
            get { return s_commonColumns; }
        }

        /// <summary>
        /// Gets the sortable columns.
        /// </summary>
        /// <value>
        /// The sortable columns.
        /// </value>
        public static Column[] SortableColumns
        {
            get { return s_sortableColumns; }
        }

        /// <summary>
        /// Create a new Column using the default values.
        /// </summary>
        public Column()
        {
            // Width is in inches. Columns that do not set Width in the table above keep this 0.8
            // default.
            Width = 0.8;
        }

        /// <summary>
        /// The Column Type.
        /// </summary>
        public ColumnType Type { get; set; }

        /// <summary>
        /// Gets or sets the editor to use when displaying this column to users, if any.
        /// </summary>
        /// <value>The editor.</value>
        public CustomEditor Editor
        {
            get { return m_editor; }
            set
            {
                // A null editor is ignored rather than stored. Once an editor is set, assigning
                // null never clears it, and ValueType stays Enum.
                if (value != null)
                {
                    // A column with an editor is always filtered as an enum. This replaces any
                    // ValueType set before the Editor was assigned.
                    ValueType = ValueTypes.Enum;
                    m_editor = value;
                }
            }
        }

        /// <summary>
        /// The width of this column, in inches.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// The expression used to return a value for this column on a report.
        /// </summary>
        public Expression<Func<EventView, object>> ReportColumnExpression { get; set; }

        /// <summary>
        /// The expression used to return a value for this column, from an Event.
        /// </summary>
        public Expression<Func<EventView, object>> SourceExpression { get; set; }

        /// <summary>
        /// Gets the Name (i.e. Type) of this Column.
        /// </summary>
        public string Name
        {
            // Name, FromColumnTypeString and NameForReport all rely on the enum member name, so
            // renaming a ColumnType member changes all three.
            get { return Type.ToString(); }
        }

        /// <summary>
        /// Gets the Name of this Column, for a report's header cell.
        /// </summary>
        public string NameForReport
        {
            // ResourceManager.GetString returns null when no resource key matches the enum name. A
            // new ColumnType therefore needs a matching entry in ColumnNames, or its header stays
            // empty.
            get { return ColumnNames.ResourceManager.GetString(Type.ToString()); }
        }

        /// <summary>
        /// Gets the name that SQL Server Reporting Services uses when
        /// generating field names for the source expression.
        /// </summary>
        public string ReportColumnName
        {
            get
            {
                // The name is computed once and cached. If ReportColumnExpression or
                // SourceExpression is changed after the first read, this keeps returning the old
                // name.
                if (m_reportColumnName == null)
                {
                    // The report expression takes precedence, so a column such as StartTime is
                    // bound by its display field rather than its source field. Columns without one
                    // fall back to SourceExpression.
                    m_reportColumnName = ReportColumnExpression != null
                        ? Meta.GetName<EventView>(ReportColumnExpression)
                        : Meta.GetName<EventView>(SourceExpression);
                }
                return m_reportColumnName;
            }
        }

        /// <summary>
        /// Gets the name of the column, as it was defined in the EventView
        /// named type. This is useufl when doing reflection to lookup value
        /// types.
        /// </summary>
        public string SourceExpressionAsString
        {
            get { return Meta.GetName<EventView>(SourceExpression); }
        }

        /// <summary>
        /// Gets the value type. This defines how (if at all) this column should be validated in
        /// a filter, to ensure the value is an acceptable type.
        /// </summary>        
        public ValueTypes ValueType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether editors for this column would display
        /// an auto complete.
        /// </summary>
        /// <value><c>true</c> if autocomplete support is turned on; otherwise, <c>false</c>.</value>
        public bool IsAutocomplete { get; set; }

        /// <summary>
        /// Gets a column from its type name.
        /// </summary>
        /// <param name="columnType">Type of the column.</param>
        /// <returns></returns>
        public static Column FromColumnTypeString(String columnType)
        {
            // The comparison is an exact, case-sensitive match against the enum name. It returns
            // null when nothing matches, including when the argument is null, and it scans every
            // column each call.
            return Columns.Values.FirstOrDefault(c => c.Type.ToString() == columnType);
        }

        /// <summary>
        /// Returns the Textbox expression for the value columns. This is used for the height calculation textboxes.
        /// </summary>
        /// <returns></returns>
        public string GetValueCellString()
        {
            // The placeholder takes the ReportColumnName. For a name X the result is
            // "=Fields!X.Value".
            String valueCellString = "=Fields!{0}.Value";

            return String.Format(valueCellString, ReportColumnName);

        }

        /// <summary>
        /// Returns the Name of this Column.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
