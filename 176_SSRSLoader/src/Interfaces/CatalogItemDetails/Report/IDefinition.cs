/*
 * A parsed report definition that exposes metadata, datasets, data sources, embedded images, page
 * layout parts, parameters and variables alongside the raw XML. It reuses the
 * CatalogItemDefinitions interfaces. The aliases keep the report-side IParameter and IDataSet
 * apart from the same-named types in other namespaces.
 */
using System.Collections.Generic;
using CatalogItemDefinitionsCommon = SSRSLoader.Interfaces.CatalogItemDefinitions.Common;
using CatalogItemDefinitionsReport = SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SSRSLoader.Interfaces.CatalogItemDetails.Report
{
    public interface IDefinition : Common.IDefinition
    {
        string Author { get; }
        int AutoRefresh { get; }
        IEnumerable<CatalogItemDefinitionsCommon.IDataSet> DataSets { get; }
        IEnumerable<CatalogItemDefinitionsReport.IDataSource> DataSources { get; }
        string Description { get; }
        IEnumerable<CatalogItemDefinitionsReport.IEmbeddedImage> Images { get; }
        CatalogItemDefinitionsReport.IPage Page { get; }
        CatalogItemDefinitionsReport.IPageBody PageBody { get; }
        CatalogItemDefinitionsReport.IPageFooter PageFooter { get; }
        CatalogItemDefinitionsReport.IPageHeader PageHeader { get; }
        /// <summary>
        /// These are the parameters as declared in the definition. IDataOrigin.GetParameters
        /// returns the server-side CatalogItemDetails.Common.IParameter instead.
        /// </summary>
        IEnumerable<CatalogItemDefinitionsReport.IParameter> Parameters { get; }
        string ReportUnitType { get; }
        IEnumerable<CatalogItemDefinitionsReport.IVariable> Variables { get; }
        string Width { get; }
    }
}
