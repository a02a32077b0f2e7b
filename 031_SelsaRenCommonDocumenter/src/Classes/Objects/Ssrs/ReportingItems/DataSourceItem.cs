namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems
{
    using System;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces.ReportingItems;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SSRSLoader.Interfaces.CatalogItems;

    /// <summary>
    /// Data source reporting item
    /// </summary>
    public class DataSourceItem : ReportingItem<IDataSource>
    {
        /// <summary>
        /// Initializes a new instance of the DataSourceItem class.
        /// </summary>
        /// <param name="baseMetadata">Base datasource metadata</param>
        /// <param name="parentSsrsItem">Reference to parent ssrs item</param>
        /// <param name="parent">Reference to parent reporting item</param>
        public DataSourceItem(IDataSource baseMetadata, SsrsItem parentSsrsItem, IReportingItem<SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem> parent = null)
            : base(baseMetadata, parentSsrsItem, parent)
        {
            // Marks this item as a data source so shared handling in the base class can tell item
            // kinds apart.
            this.ItemType = SsrsItemType.Datasource;
        }

        /// <summary>
        /// Gets connection string for datasource
        /// </summary>
        public string ConnectionString
        {
            // Reads straight from the loaded definition on every call, so the page shows whatever
            // the catalog definition held when metadata was loaded.
            get { return this.Metadata.Definition.ConnectionString; }
        }

        /// <summary>
        /// Gets path of datasource in SSRS structure
        /// </summary>
        public string DataSourcePath 
        {
            get
            {
                // The cast exposes Path from the catalog item interface, which gives the full
                // location in the server's folder tree rather than the page file path.
                return ((SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem)this.Metadata).Path;
            }
        }

        /// <summary>
        /// Gets data source type
        /// </summary>
        public string DataSourceType
        {
            get { return this.Metadata.Definition.DataSourceType; }
        }

        /// <summary>
        /// Method that triggers import of datasource documentation
        /// </summary>
        /// <param name="files">DocFiles Object</param>
        /// <param name="docOptions">Import options</param>
        /// <param name="statusReporting">StatusReporting object</param>
        /// <param name="parentNode">Parent toc node</param>
        /// <param name="index">Index for quick access</param>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Placeholders are replaced on a copy of the template, so the shared template text
            // stays unchanged for the next page.
            var content = new StringBuilder(Templates.Instance["ssrs_datasource.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", this.Name);

            // The table of contents node and index entry point at the same file, so both lead to
            // this data source page.
            ChmTocNode tocNode = new ChmTocNode(this.Name, string.Empty);
            tocNode.File = this.GetRefer(true);
            index.AddElement(this.Name, tocNode.File);
            parentNode.AddChildNode(tocNode);

            // Properties must be filled in before the page is written, or the property list
            // placeholder would stay in the output.
            this.DumpProperties(content);

            TopBottomContent tbContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(this.Path, content.ToString(), tbContent);
        }

        /// <summary>
        /// Creates properties list for datasource
        /// </summary>
        /// <param name="content">HTML code for datasource page</param>
        private void DumpProperties(StringBuilder content)
        {
            var propertyString = new StringBuilder();

            // Row order here sets the order on the page: connection string, type, then catalog
            // path.
            propertyString.Append(HtmlHelper.MakeRow("Connection string", this.ConnectionString, true));
            propertyString.Append(HtmlHelper.MakeRow("Data source type", this.DataSourceType, true));
            propertyString.Append(HtmlHelper.MakeRow("Path", this.DataSourcePath, true));

            content.Replace("<!--PROPERTY_LIST-->", propertyString.ToString());
        }
    }
}
