/*
 * Contract for a report item node: a name, filter options, resource and source ID lists, alert,
 * wait type and fragmentation values, and a data source query, each one both readable and
 * settable.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public interface IReportItemNode {
        FilterOptions FilterOptions { get; set; }
        string Name { get; set; }
        int ResourcesCategory { get; set; }
        List<System.Guid> Resources { get; set; }
        List<System.Guid> Sources { get; set; }
        string WaitType { get; set; }
        int AlertState { get; set; }
        int AlertSeverity { get; set; }
        int Fragmentation { get; set; }
        string DataSourceQuery { get; set; }
    }
}
