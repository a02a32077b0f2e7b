using System.Collections;
using System.Collections.Generic;
using SelsaRen.Trigger.Core;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// The filters of the aggregate report, with the template's queries; each narrows by the database
    /// </summary>
    public class AggregateReportFilterConfiguration : IEnumerable<ReportFilter>
    {
        public AggregateReportFilterConfiguration()
        {
            AATemplate template = TriggerInfo.Audit.TriggerTemplate;
            DatabaseFilter = new ReportFilter("database", template.ReportingAggFilterDatabase);
            TableFilter = new ReportFilter("table", template.ReportingAggFilterTable);
            ApplicationFilter = new ReportFilter("application", template.ReportingAggFilterApplication);
            ComputerFilter = new ReportFilter("computer", template.ReportingAggFilterComputer);
            UserFilter = new ReportFilter("user", template.ReportingAggFilterUser);

            TableFilter.Dependencies.Add(DatabaseFilter);
            ApplicationFilter.Dependencies.Add(DatabaseFilter);
            ComputerFilter.Dependencies.Add(DatabaseFilter);
            UserFilter.Dependencies.Add(DatabaseFilter);
        }

        public ReportFilter ApplicationFilter { get; private set; }
        public ReportFilter ComputerFilter { get; private set; }
        public ReportFilter DatabaseFilter { get; private set; }
        public ReportFilter TableFilter { get; private set; }
        public ReportFilter UserFilter { get; private set; }

        public IEnumerator<ReportFilter> GetEnumerator()
        {
            yield return DatabaseFilter;
            yield return TableFilter;
            yield return ApplicationFilter;
            yield return ComputerFilter;
            yield return UserFilter;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
