/*
 * Represents a shared dataset file in an SSRS instance. Its reporting item is bound by looking up
 * a same-named shared dataset in the loader's root catalog, and Document hands off to that item.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems
{
    /// <inheritdoc />
    public class SsrsDataSet : SsrsItemSingle
    {
        /// <inheritdoc />
        public SsrsDataSet(string path, SsrsInstance parent)
            : base(Enums.SsrsItemType.Dataset, parent, path)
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
            // Does nothing when shared datasets are switched off in the SSRS options.
            if (!docOptions.SsrsOptions.SharedDatasets)
            {
                return;
            }
            ReportingItem?.Document(files, docOptions, statusReporting, parentNode, index);
        }

        /// <inheritdoc />
        protected override void InitReportingItem(IAgent agent)
        {
            // Only root items are searched. The first shared dataset whose name equals
            // NameWithoutExtension, compared ordinally and case-sensitively, wins. With no match,
            // ReportingItem is not assigned here.
            foreach (ICatalogItem catalogitem in agent.RootCatalogItems)
            {
                ISharedDataSet item = catalogitem as ISharedDataSet;
                if (item != null && string.Equals(item.Name, NameWithoutExtension, System.StringComparison.Ordinal))
                {
                    ReportingItem = new DataSetItem(item, this);
                    break;
                }
            }
        }
    }
}
