/*
 * Documents a single report: InitReportingItem takes the first root catalog item that is an
 * IReport named exactly NameWithoutExtension and wraps it in a ReportItem. Document then delegates
 * to that item, and does nothing if none was found.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems
{
    public class SsrsReport : SsrsItemSingle
    {
        public SsrsReport(string path, SsrsInstance parent) 
            : base(SsrsItemType.Report, parent, path)
        {
        }
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            ReportingItem?.Document(files, docOptions, statusReporting, parentNode, index);
        }
        protected override void InitReportingItem(IAgent agent)
        {
            foreach (var rootItem in agent.RootCatalogItems)
            {
                // string.Equals here is ordinal and case-sensitive, and only root items are
                // checked, not their children.
                if (rootItem is IReport report && string.Equals(report.Name, NameWithoutExtension))
                {
                    ReportingItem = new ReportItem(report, this);
                    return;
                }
            }
        }
    }
}
