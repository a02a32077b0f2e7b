using System.Collections;
using System.Collections.Generic;
using SelsaRen.Trigger.Core;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// The filters of the schema-change (DDL) report, with the template's queries; each narrows by the database
    /// </summary>
    public class DdlReportFilterConfiguration : IEnumerable<ReportFilter>
    {
        public DdlReportFilterConfiguration()
        {
            AATemplate template = TriggerInfo.Audit.TriggerTemplate;
            DatabaseFilter = new ReportFilter("database", template.ReportingDdlFilterDatabase);
            SchemaFilter = new ReportFilter("schema", template.ReportingDdlFilterSchema);
            ApplicationFilter = new ReportFilter("application", template.ReportingDdlFilterApplication);
            ComputerFilter = new ReportFilter("computer", template.ReportingDdlFilterComputer);
            UserFilter = new ReportFilter("user", template.ReportingDdlFilterUser);

            SchemaFilter.Dependencies.Add(DatabaseFilter);
            ApplicationFilter.Dependencies.Add(DatabaseFilter);
            ComputerFilter.Dependencies.Add(DatabaseFilter);
            UserFilter.Dependencies.Add(DatabaseFilter);
        }

        public ReportFilter ApplicationFilter { get; private set; }
        public ReportFilter ComputerFilter { get; private set; }
        public ReportFilter DatabaseFilter { get; private set; }
        public ReportFilter SchemaFilter { get; private set; }
        public ReportFilter UserFilter { get; private set; }

        public IEnumerator<ReportFilter> GetEnumerator()
        {
            yield return DatabaseFilter;
            yield return SchemaFilter;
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
