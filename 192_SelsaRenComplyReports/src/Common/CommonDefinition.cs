/*
 * Builds report definitions and holds a static catalog of them. Each definition records a
 * category, report type, parameters, display columns, operation sets and a filter. The static
 * constructor fills AllOutputColumns and SortableColumns first, then builds ReportGroups, because
 * the instance constructor falls back to AllOutputColumns when no columns are given. Reports
 * flattens ReportGroups once, and Copy gives a caller its own editable definition. Only IsSelected
 * raises change notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Common.Resources;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.Shared.Filtering;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Reports.Common
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [System.Xml.Serialization.XmlInclude(typeof(Period))]
    public class CommonDefinition : ReportDefinition, INotifyPropertyChanged
    {
        public CommonDefinition()
        {            
        }

        /// <summary>
        /// Sets VisibleOperations and SelectedOperations before building Parameters, because
        /// GetDefaultParameterValue reads VisibleOperations. Despite its null default, parameters
        /// must be non-null: Enumerable.Select throws ArgumentNullException on a null source.
        /// </summary>
        public CommonDefinition(Category category, ReportType report, IEnumerable<ParameterType> parameters = null,
                                IEnumerable<ColumnType> outputColumns = null,
                                bool timeColumnInOneRow = false,
                                Node filter = null, HashSet<OperationType> visibleOperations = null, HashSet<OperationType> selectedOperations = null)
        {
            Category = category;
            Report = report;

            // Every new definition starts with these two template names, and Copy resets them to
            // the same values.
            ReportFile = @"SelsaRen.Comply.Reports.Shared.Templates.LandscapeTemplate.rdlc";
            SubReportFile = @"SelsaRen.Comply.Reports.Shared.Templates.ContentReport.rdlc";

            // Ensure that row number column is first

            var columnTypes = (outputColumns ?? AllOutputColumns).ToArray();

            // columnTypes[0] needs at least one column, so an empty outputColumns sequence throws
            // IndexOutOfRangeException here.
            if (columnTypes[0] != ColumnType.RowNumber)
            {
                // Union keeps the first occurrence of each value, so RowNumber is moved to the
                // front rather than duplicated. For example, {StartTime, RowNumber} becomes
                // {RowNumber, StartTime}.
                columnTypes =
                    new[] {ColumnType.RowNumber}.Union(columnTypes).Distinct().ToArray();
            }

            // DisplayColumns is built with exactly one row of columns, and Copy and OrderByColumns
            // depend on that single row, DisplayColumns[0].
            DisplayColumns = new[]
                {
                    (from t in columnTypes
                        select new OutputColumn
                            {
                                ColumnType = t
                            }).ToArray()
                };

            TimeColumnInOneRow = timeColumnInOneRow;

            // Without a filter, the report only excludes internal events. With a filter, the
            // caller's node is grouped with an internal-event condition.
            if (filter == null)
            {
                Filter = Filters.IsInternalEvent(false).WrapAsNode();
            }
            else
            {
                // Only these two audit-overview reports select internal events; every other report
                // keeps excluding them alongside its own filter.
                if (report == ReportType.AuditIntegrityChecks || report == ReportType.AuditSettingsHistory)
                {
                    Filter = Filters.GetGroup(
                        new[]
                            {
                                Filters.IsInternalEvent(true).WrapAsNode(), filter
                            });
                }
                else
                {
                    Filter = Filters.GetGroup(
                        new[]
                            {
                                Filters.IsInternalEvent(false).WrapAsNode(), filter
                            });
                }
            }

            // Each definition gets its own set objects, so editing them does not change the sets
            // passed in.
            VisibleOperations = new HashSetEx<OperationType>(visibleOperations);
            SelectedOperations = new HashSetEx<OperationType>(selectedOperations);

            // The Operation parameter shares this definition's SelectedOperations instance, so a
            // change made through either one shows in both. Its Value is a separate copy of
            // VisibleOperations.
            Parameters = parameters.Select(p => new ParameterValue 
                {
                    ParameterType = p, 
                    Value = GetDefaultParameterValue(p),
                    SelectedOperations = p == ParameterType.Operation ? SelectedOperations : null
                })
                .ToList();
        }

        /// <summary>
        /// Only two parameter types have defaults; every other type gets null.
        /// </summary>
        public object GetDefaultParameterValue(ParameterType p)
        {
            var d = Parameter.Dictionary[p];

            // Returns a fresh copy, so editing the parameter's value never alters
            // VisibleOperations.
            if (p == ParameterType.Operation) return new HashSetEx<OperationType>(VisibleOperations);

            // The default covers the current local day. For example, a day starts at 00:00:00 and
            // the period ends one tick before the next midnight, at 23:59:59.9999999. For catalog
            // definitions this runs when the type is first initialized, so that date stays fixed
            // until Copy builds new parameters.
            if (p == ParameterType.StartTime) return new Period { StartDate = DateTime.Now.Date, EndDate = DateTime.Now.Date.AddDays(1).AddTicks(-1) };

            return null;
        }

        /// <summary>
        /// Operations offered for selection. It also seeds the Operation parameter's default value.
        /// </summary>
        public HashSetEx<OperationType> VisibleOperations { get; set; }

        /// <summary>
        /// The same instance is referenced by the Operation parameter's SelectedOperations.
        /// </summary>
        public HashSetEx<OperationType> SelectedOperations { get; set; }

        /// <summary>
        /// Set to true only by the two AuditingOverview catalog reports.
        /// </summary>
        public bool TimeColumnInOneRow { get; set; }

        public Category Category { get; set; }

        public ReportType Report { get; set; }

        public String Name { get; set; }
        public String ReportFile { get; set; }
        public String SubReportFile { get; set; }

        /// <summary>
        /// Looks up a localized string using the enum member name as the key.
        /// ResourceManager.GetString returns null when no entry matches, so Title and ToString can
        /// be null.
        /// </summary>
        public string Title
        {
            get { return Titles.ResourceManager.GetString(Report.ToString()); }
        }

        public string Description
        {
            get
            {
                return Descriptions.ResourceManager.GetString(Report.ToString());
            }
        }

        public static string GetCategoryName(Category category)
        {
            return Categories.ResourceManager.GetString(category.ToString());
        }

        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// Nests Filter two levels down: the root holds one child, and that child holds Filter. If
        /// Filter is null, the root node is empty.
        /// </summary>
        internal Node GetFinalFilter()
        {
            var node = new Node();

            if (Filter != null) node.AddChild(new Node { Children = new List<Node> { Filter } });

            return node;
        }

        /// <summary>
        /// Produces an independent definition for one run. The operation sets are copied into new
        /// HashSets, and the parameter values and OutputColumn objects are rebuilt from their types
        /// alone, so edited parameter values, Name and IsSelected are not carried over. Only the
        /// first row of DisplayColumns is read.
        /// </summary>
        public static CommonDefinition Copy(CommonDefinition i)
        {
            // The constructor would wrap i.Filter again with an internal-event condition. The
            // initializer then replaces that with i.Filter as it stands, so repeated copies do not
            // keep nesting the filter.
            var report = new CommonDefinition(i.Category, i.Report,
                i.Parameters.Select(p => p.ParameterType),
                i.DisplayColumns[0].Select(o => o.ColumnType),
                i.TimeColumnInOneRow,
                i.Filter,
                new HashSet<OperationType>(i.VisibleOperations),
                new HashSet<OperationType>(i.SelectedOperations)) { Filter = i.Filter };

            return report;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the handler reference is not done, so the null check and the invoke read the
        /// event field separately.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(Expression<Func<CommonDefinition, object>> expression)
        {
            OnPropertyChanged(Meta.GetName(expression));
        }

        bool m_isSelected;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                OnPropertyChanged(d => d.IsSelected);
            }
        }

        #endregion INotifyPropertyChanged

        /// <summary>
        /// Enumerable.Intersect yields items in the order of its first sequence, so the result
        /// follows SortableColumns order and has no duplicates. Displayed columns that are not in
        /// SortableColumns, such as RowNumber or Operation, never appear. Matching uses the default
        /// equality of Column.
        /// </summary>
        public IEnumerable<Column> OrderByColumns
        {
            get { return SortableColumns.Intersect(DisplayColumns.SelectMany(c => c.Select(o => o.Column))); }
        }

        /// <summary>
        /// Returns the same value as the Title property.
        /// </summary>
        public string GetTitle()
        {
            return Titles.ResourceManager.GetString(Report.ToString());
        }

        #region Static

        public List<ParameterValue> Parameters { get; set; }

        /// <summary>
        /// Default column set for definitions created without explicit columns. The constructor
        /// adds RowNumber in front of it.
        /// </summary>
        public static ColumnType[] AllOutputColumns { get; set; }

        /// <summary>
        /// Filled from Column.Columns, so every listed ColumnType must have an entry there for the
        /// type to initialize.
        /// </summary>
        public static Column[] SortableColumns { get; set; }

        /// <summary>
        /// The C# runtime runs this once, before any static member is used or the first instance is
        /// created. The assignment order matters because ReportGroups reads AllOutputColumns.
        /// </summary>
        static CommonDefinition()
        {
            var sw = new Stopwatch();
            sw.Start();

            // Must be assigned before ReportGroups. Definitions passed null columns, and LogExport
            // through Except, read it.
            AllOutputColumns = new[]
                {
                    ColumnType.StartTime,
                    ColumnType.ServerName,
                    ColumnType.DatabaseName,
                    ColumnType.LoginName,
                    ColumnType.ApplicationName,
                    ColumnType.ClientHostName,
                    ColumnType.SchemaName,
                    ColumnType.ObjectName,
                    ColumnType.Operation,
                    ColumnType.TextData,
                    ColumnType.AccessedObjectsList,
                    ColumnType.Success
                };

            SortableColumns = new[]
                {
                    ColumnType.StartTime,
                    ColumnType.ServerName,
                    ColumnType.DatabaseName,
                    ColumnType.LoginName,
                    ColumnType.ApplicationName,
                    ColumnType.ClientHostName,
                    ColumnType.SchemaName,
                    ColumnType.ObjectName,
                }.Select(ct => Column.Columns[ct]).ToArray();

            // Each general, change and security report passes the same set contents twice, so
            // every operation it shows starts out selected. Because the constructor copies each
            // set, reports never share set objects even when their contents match.
            // PermissionChanges adds AlterAuthorization to the Security category. AccessHistory
            // joins the Query and Execute categories. LogExport leaves out AccessedObjectsList.
            // The repeated Exec entries for SuccessfulSelectsExecutesAndAccess collapse in the
            // HashSet to Exec, Select and SelectInto. Most reports leave out the TextData
            // parameter.
            ReportGroups = new List<ReportGroup>
                {
                    new ReportGroup
                    {
                        // Both AuditingOverview reports pass no operation sets, so their
                        // VisibleOperations and SelectedOperations are built from null arguments.
                        Category = Category.General,
                        Reports = new List<CommonDefinition>
                            {
                                new CommonDefinition(
                                    Category.General, ReportType.CompleteAuditTrail, Parameter.List.Select(p => p.ParameterType),
                                    null, false, null,
                                    Mappings.AllOperationTypes,
                                    Mappings.AllOperationTypes),
                                new CommonDefinition(
                                    Category.General, ReportType.PermissionChanges,
                                    Parameter.List.Select(p => p.ParameterType).Except(new [] { ParameterType.TextData }),
                                    null, false, null,
                                    new HashSet<OperationType>(
                                        Mappings.OperationTypePerCategory[OperationCategory.Security].Union(
                                            new HashSet<OperationType> { OperationType.AlterAuthorization })),
                                    new HashSet<OperationType>(
                                        Mappings.OperationTypePerCategory[OperationCategory.Security].Union(
                                            new HashSet<OperationType> { OperationType.AlterAuthorization })))
                            }
                    },
                    new ReportGroup
                        {
                            Category = Category.ChangeAndActivityAuditing,
                            Reports = new List<CommonDefinition>
                                {
                                    new CommonDefinition(Category.ChangeAndActivityAuditing, ReportType.DMLHistory,
                                                         Parameter.List.Select(p => p.ParameterType).Except(new [] { ParameterType.TextData }), null, false, null,
                                                         Mappings.OperationTypePerCategory[OperationCategory.Dml],
                                                         Mappings.OperationTypePerCategory[OperationCategory.Dml]),
                                    new CommonDefinition(Category.ChangeAndActivityAuditing, ReportType.DDLHistory,
                                                         Parameter.List.Select(p => p.ParameterType).Except(new [] { ParameterType.TextData }), null, false, null,
                                                         Mappings.OperationTypePerCategory[OperationCategory.Ddl],
                                                         Mappings.OperationTypePerCategory[OperationCategory.Ddl]),
                                    new CommonDefinition(Category.ChangeAndActivityAuditing, ReportType.AccessHistory,
                                                         Parameter.List.Select(p => p.ParameterType).Except(new [] { ParameterType.TextData }), null, false, null,
                                                         new
                                                             HashSet
                                                             <OperationType>(
                                                             Mappings.OperationTypePerCategory[
                                                                 OperationCategory.Query].Union(
                                                                     Mappings.OperationTypePerCategory[
                                                                         OperationCategory.Execute])),
                                                         new
                                                             HashSet
                                                             <OperationType>(
                                                             Mappings.OperationTypePerCategory[
                                                                 OperationCategory.Query].Union(
                                                                     Mappings.OperationTypePerCategory[
                                                                         OperationCategory.Execute])))
                                }
                        },
                    new ReportGroup
                        {
                            Category = Category.Security,
                            Reports = new List<CommonDefinition>
                                {
                                     new CommonDefinition(
                                    Category.Security, ReportType.LogExport,
                                    Parameter.List.Select(p => p.ParameterType).Except(new[] { ParameterType.TextData }),
                                    AllOutputColumns.Except(new [] { ColumnType.AccessedObjectsList }),
                                    false, null,
                                    Mappings.OperationTypePerCategory[OperationCategory.Query], Mappings.OperationTypePerCategory[OperationCategory.Query]),
                                    new CommonDefinition(
                                        Category.Security, ReportType.SuccessfulSqlLogins,
                                        new []
                                            {
                                                ParameterType.StartTime, ParameterType.ServerName,ParameterType.LoginName, ParameterType.Operation,
                                            },
                                        new []
                                            {
                                                ColumnType.StartTime, ColumnType.ServerName, ColumnType.LoginName, ColumnType.ApplicationName, ColumnType.ClientHostName, ColumnType.Operation
                                            },
                                        false, null,
                                        new HashSet<OperationType>(new[]
                                            {
                                                OperationType.AlterLogin,
                                                OperationType.AuditLogout,
                                                OperationType.AuditLogin
                                            }), new HashSet<OperationType>(new[]
                                            {
                                                OperationType.AlterLogin,
                                                OperationType.AuditLogout,
                                                OperationType.AuditLogin
                                            })),
                                    new CommonDefinition(
                                        Category.Security, ReportType.SuccessfulSelectsExecutesAndAccess,
                                        new []
                                            {
                                                ParameterType.StartTime, ParameterType.ServerName, ParameterType.DatabaseName, ParameterType.ObjectSchemaName, ParameterType.ObjectName, ParameterType.Operation
                                            },
                                        null,
                                        false, null,
                                        new HashSet<OperationType>(new[]
                                            {
                                                OperationType.Exec, OperationType.Exec, OperationType.Exec, OperationType.Exec ,OperationType.Select, OperationType.SelectInto
                                            }), new HashSet<OperationType>(new[]
                                            {
                                                OperationType.Exec, OperationType.Exec, OperationType.Exec, OperationType.Exec ,OperationType.Select, OperationType.SelectInto
                                            })),
                                    new CommonDefinition(
                                        Category.Security, ReportType.ViewSensitiveData,
                                        Parameter.List.Select(p => p.ParameterType).Except(new[] { ParameterType.TextData, ParameterType.ObjectSchemaName,ParameterType.ObjectName }),
                                        null,
                                        false, null,
                                        new HashSet<OperationType>
                                            {
                                                OperationType.AuditLogout
                                            }, new HashSet<OperationType>
                                            {
                                                 OperationType.AuditLogout
                                            })
                                }
                        },
                    new ReportGroup
                        {
                            Category = Category.AuditingOverview,
                            Reports = new List<CommonDefinition>
                                {
                                    new CommonDefinition(Category.AuditingOverview, ReportType.AuditSettingsHistory, new [] { ParameterType.StartTime },
                                         new [] {ColumnType.StartTime, ColumnType.EventType, ColumnType.TextData}, true, Filters.GetFilterAuditConfigurationChanges().WrapAsNode()),
                                    new CommonDefinition(Category.AuditingOverview, ReportType.AuditIntegrityChecks, new [] { ParameterType.StartTime },
                                        new [] {ColumnType.StartTime, ColumnType.EventType, ColumnType.TextData}, true, Filters.GetFilterIntegrityChecks().WrapAsNode())
                                }
                        }
                };

            sw.Stop();
            // Logs how long it took to build the catalog, in whole milliseconds.
            LogHelper.Log("Report definitions created in: {0} ms", sw.ElapsedMilliseconds);
        }

        public static List<ReportGroup> ReportGroups { get; set; }

        static List<CommonDefinition> m_reports;

        /// <summary>
        /// Built from ReportGroups on the first read and cached afterwards. Assigning ReportGroups
        /// later does not change the list this returns.
        /// </summary>
        public static List<CommonDefinition> Reports
        {
            get
            {
                if (m_reports == null)
                {
                    m_reports = ReportGroups.SelectMany(g => g.Reports).ToList();
                }

                return m_reports;
            }
        }

        #endregion Static
    }
}
