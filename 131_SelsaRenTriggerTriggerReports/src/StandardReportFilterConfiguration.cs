using System.Collections;
using System.Collections.Generic;

using SelsaRen.Trigger.Core;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// keeps relations for all standard filter values
    /// </summary>
    public class StandardReportFilterConfiguration : IEnumerable<ReportFilter>
    {
        #region Ctor
        /// <summary>
        /// ctor
        /// </summary>
        public StandardReportFilterConfiguration()
        {
            AATemplate template = TriggerInfo.Audit.TriggerTemplate;

            // Each filter takes its starting value from the audit template's matching
            // standard-report setting.
            DatabaseFilter = new ReportFilter("database", template.ReportingStdFilterDatabase);
            SchemaFilter = new ReportFilter("schema", template.ReportingStdFilterSchema);
            TableFilter = new ReportFilter("table", template.ReportingStdFilterTable);
            ColumnFilter = new ReportFilter("column", template.ReportingStdFilterField);
            ApplicationFilter = new ReportFilter("application", template.ReportingStdFilterApplication);
            ComputerFilter = new ReportFilter("computer", template.ReportingStdFilterComputer);
            UserFilter = new ReportFilter("user", template.ReportingStdFilterUser);

            // Dependencies link each filter to the filters it narrows by: schema by database,
            // table by database and schema, column by all three, and the rest by database only.
            SchemaFilter.Dependencies.Add(DatabaseFilter);
            TableFilter.Dependencies.Add(DatabaseFilter);
            TableFilter.Dependencies.Add(SchemaFilter);
            ColumnFilter.Dependencies.Add(DatabaseFilter);
            ColumnFilter.Dependencies.Add(SchemaFilter);
            ColumnFilter.Dependencies.Add(TableFilter);
            ApplicationFilter.Dependencies.Add(DatabaseFilter);
            ComputerFilter.Dependencies.Add(DatabaseFilter);
            UserFilter.Dependencies.Add(DatabaseFilter);
        }
        #endregion

        #region Properties
        /// <summary>
        /// gets the application filter
        /// </summary>
        public ReportFilter ApplicationFilter { get; private set; }

        /// <summary>
        /// gets the column filter
        /// </summary>
        public ReportFilter ColumnFilter { get; private set; }

        /// <summary>
        /// gets the computer filter
        /// </summary>
        public ReportFilter ComputerFilter { get; private set; }

        /// <summary>
        /// gets the database filter
        /// </summary>
        public ReportFilter DatabaseFilter { get; private set; }

        /// <summary>
        /// gets the schema filter
        /// </summary>
        public ReportFilter SchemaFilter { get; private set; }

        /// <summary>
        /// gets the table filter
        /// </summary>
        public ReportFilter TableFilter { get; private set; }

        /// <summary>
        /// gets the user filter
        /// </summary>
        public ReportFilter UserFilter { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// returns enumerator
        /// </summary>
        /// <returns>returns enumerator for this collection</returns>
        public IEnumerator<ReportFilter> GetEnumerator()
        {
            // Yields parents before dependents, so walking the filters in order handles each
            // filter after the ones it depends on.
            yield return DatabaseFilter;
            yield return SchemaFilter;
            yield return TableFilter;
            yield return ColumnFilter;
            yield return ApplicationFilter;
            yield return ComputerFilter;
            yield return UserFilter;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
