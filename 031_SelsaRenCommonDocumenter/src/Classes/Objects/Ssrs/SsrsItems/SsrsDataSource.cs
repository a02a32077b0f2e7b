/*
 * Represents a shared data source file in an SSRS instance. Its reporting item is bound by looking
 * up a same-named data source in the loader's root catalog, and Document hands off to that item.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems
{
    /// <inheritdoc />
    public class SsrsDataSource : SsrsItemSingle
    {
        /// <inheritdoc />
        public SsrsDataSource(string path, SsrsInstance parent)
            : base(Enums.SsrsItemType.Datasource, parent, path)
        {
            
        }

        /// <inheritdoc />
        public override void Document(
            DocFiles files,
            Options.DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Does nothing when shared data sources are switched off in the SSRS options.
            if (!docOptions.SsrsOptions.SharedDataSources)
            {
                return;
            }
            // If no matching catalog item was found, ReportingItem is null and the
            // null-conditional call writes nothing.
            ReportingItem?.Document(files, docOptions, statusReporting, parentNode, index);
        }

        /// <inheritdoc />
        protected override void InitReportingItem(IAgent agent)
        {
            // Only root items are searched. The first data source whose name equals
            // NameWithoutExtension, compared ordinally and case-sensitively, wins.
            foreach (ICatalogItem catalogitem in agent.RootCatalogItems)
            {
                IDataSource item = catalogitem as IDataSource;
                if (item != null && string.Equals(item.Name, NameWithoutExtension, System.StringComparison.Ordinal))
                {
                    ReportingItem = new DataSourceItem(item, this);
                    break;
                }
            }
        }
    }
}
