/*
 * Turns one folder of a loaded SSRS catalog tree into help pages, table-of-contents entries and
 * index entries, and recurses into its subfolders. Construction walks the folder metadata's direct
 * children and wraps each subfolder, data source, report and shared dataset in its own reporting
 * item, so building the top folder builds the whole subtree. Document then fills the folder page
 * template and adds a TOC node under the given parent. It then documents each child list beneath
 * that node, and gives reports, datasets and data sources an extra index node and index page each.
 * The counts shown for subfolders come from the raw metadata tree, not from the built item lists.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces.ReportingItems;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SSRSLoader.Interfaces;
    using SSRSLoader.Interfaces.CatalogItems;


    /// <summary>
    /// Folder reporting item
    /// </summary>
    public class FolderItem : ReportingItem<IFolder>
    {
        /// <summary>
        /// Initializes a new instance of the FolderItem class.
        /// </summary>
        /// <param name="baseMetadata">Metadata of base folder</param>
        /// <param name="parentSsrsItem">Parent ssrs item</param>
        /// <param name="parent">Parent reporting item</param>
        public FolderItem(IFolder baseMetadata, SsrsItem parentSsrsItem, IReportingItem<SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem> parent)
            : base(baseMetadata, parentSsrsItem, parent)
        {
            this.ItemType = SsrsItemType.Folder;
            // The four lists must exist before InitCollections runs, because it adds to them
            // directly rather than creating them.
            this.Folders = new List<FolderItem>();
            this.DataSources = new List<DataSourceItem>();
            this.SharedDataSets = new List<DataSetItem>();
            this.Reports = new List<ReportItem>();
            // Runs last so ItemType and the empty lists are already set when children are wrapped.
            // Each child FolderItem it creates runs this same constructor, so the whole catalog
            // subtree is built eagerly, before Document is ever called.
            this.InitCollections();
        }

        /// <summary>
        /// Gets collection of datasources for folder
        /// </summary>
        public List<DataSourceItem> DataSources { get; protected set; }

        /// <summary>
        /// Gets collection of subfolders
        /// </summary>
        public List<FolderItem> Folders { get; protected set; }

        /// <summary>
        /// Gets collecction of reports
        /// </summary>
        public List<ReportItem> Reports { get; protected set; }

        /// <summary>
        /// Gets count of (recursively obtained) reports to be displayed in table
        /// </summary>
        public string ReportsCount
        {
            get
            {
                // Recounted on every read by walking the metadata tree, not the Reports list, and
                // returned as text for a table cell. For example, two reports in this folder plus
                // three in a subfolder give "5".
                return this.CountReportsRecursive(((SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem)this.Metadata).Children).ToString();
            }
        }

        /// <summary>
        /// Gets collection of shared datasets
        /// </summary>
        public List<DataSetItem> SharedDataSets { get; protected set; }

        /// <summary>
        /// Gets count of (recursively obtained) shared datasets to be displayed in table
        /// </summary>
        public string SharedDataSetsCount
        {
            get
            {
                // Same metadata walk as ReportsCount, but it counts shared datasets, so a folder
                // with one dataset and an empty subfolder reads "1".
                return this.CountSharedDataSetsRecursive(((SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem)this.Metadata).Children).ToString();
            }
        }

        /// <summary>
        /// Gets count of (recursively obtained) shared datasources to be displayed in table
        /// </summary>
        public string SharedDataSourcesCount
        {
            get
            {
                // Counts data sources in this folder's metadata and in every nested folder; a
                // folder with none reads "0".
                return this.CountSharedDataSourcesRecursive(((SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem)this.Metadata).Children).ToString();
            }
        }

        /// <summary>
        /// Document method trigggers process for documetning folder
        /// </summary>
        /// <param name="files">DocFiles Object</param>
        /// <param name="docOptions">Import options</param>
        /// <param name="statusReporting">StatusReporting object</param>
        /// <param name="parentNode">Parent toc node</param>
        /// <param name="index">Index for quick access</param>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var content = new StringBuilder(Templates.Instance["ssrs_folder.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", this.Name);

            // This folder's TOC node is attached to the parent before any children are dumped and
            // is then passed down, so subfolder nodes and the Reports, Datasets and Datasources
            // index nodes all nest under it.
            ChmTocNode tocNode = new ChmTocNode(this.Name, string.Empty);
            // The same GetRefer(true) reference is stored in the TOC node and the index entry, so
            // both point at this folder's page.
            tocNode.File = this.GetRefer(true);
            index.AddElement(this.Name, tocNode.File);
            parentNode.AddChildNode(tocNode);

            // Each dump replaces its own placeholders in the shared content builder. Their order
            // also decides the TOC order under this node: subfolders first, then the Reports,
            // Datasets and Datasources nodes.
            this.DumpProperties(content);
            this.DumpSubFolders(content, files, docOptions, statusReporting, tocNode, index);
            this.DumpReports(content, files, docOptions, statusReporting, tocNode, index);
            this.DumpSharedDataSets(content, files, docOptions, statusReporting, tocNode, index);
            this.DumpSharedDataSources(content, files, docOptions, statusReporting, tocNode, index);

            TopBottomContent tbContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            // The folder page is written only after every child has been documented, because the
            // dumps above fill its tables.
            files.WriteResultFile(this.Path, content.ToString(), tbContent);
        }

        /// <summary>
        /// Method that filters datasource collection
        /// </summary>
        /// <param name="name">Datasource name</param>
        /// <returns>Datasource reporting item by datasource name</returns>
        public DataSourceItem GetSharedDataSourceByName(string name)
        {
            // Searches only this folder's direct data sources, with an exact, case-sensitive match
            // on the name plus the extension. For example, "Sales" is looked up as "Sales.rds";
            // FirstOrDefault returns null when nothing matches.
            var nameWithExtension = name + ".rds";
            return this.DataSources.FirstOrDefault(e => e.Name == nameWithExtension);
        }

        /// <summary>
        /// Check for presence of any item
        /// </summary>
        /// <returns>Check if folder has any items inside</returns>
        public bool HasAnyItems()
        {
            // Any direct data source, shared dataset or report ends the check at once, without
            // visiting subfolders.
            bool anyCurrentLevel = this.DataSources.Any() || this.SharedDataSets.Any() || this.Reports.Any();
            if (anyCurrentLevel)
            {
                return true;
            }

            foreach (FolderItem f in this.Folders)
            {
                // The bool |= does not short-circuit, so every remaining subfolder is still
                // visited after one returns true. A folder with no items and no subfolders yields
                // false.
                anyCurrentLevel |= f.HasAnyItems();
            }

            return anyCurrentLevel;
        }

        /// <summary>
        /// Method for recursive count of reports
        /// </summary>
        /// <param name="itemSet">Collection of items</param>
        /// <returns>value</returns>
        private int CountReportsRecursive(ICatalogItemSet itemSet)
        {
            var count = 0;
            foreach (SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem c in itemSet)
            {
                // Both checks run for every item: a report adds one, a folder adds its whole
                // subtree's count, and any other item adds nothing.
                if (c is SSRSLoader.Interfaces.CatalogItems.IReport)
                {
                    count++;
                }

                if (c is SSRSLoader.Interfaces.CatalogItems.IFolder)
                {
                    // Recursion depth equals the folder nesting depth below the starting item set.
                    count += this.CountReportsRecursive(c.Children);
                }
            }

            return count;
        }

        /// <summary>
        /// Method for recursive count of shared datasets
        /// </summary>
        /// <param name="itemSet">Collection of items</param>
        /// <returns>value</returns>
        private int CountSharedDataSetsRecursive(ICatalogItemSet itemSet)
        {
            var count = 0;
            foreach (SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem c in itemSet)
            {
                if (c is ISharedDataSet)
                {
                    count++;
                }

                // Only folder items are descended into, so items under any other kind of catalog
                // item are never reached.
                if (c is IFolder)
                {
                    count += this.CountSharedDataSetsRecursive(c.Children);
                }
            }

            return count;
        }

        /// <summary>
        /// Returns count of shared data sources in current folder
        /// </summary>
        /// <param name="itemSet">itemSet to search in.</param>
        /// <returns>Number of shared data sources in selected folder</returns>
        private int CountSharedDataSourcesRecursive(ICatalogItemSet itemSet)
        {
            var count = 0;
            foreach (SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem ci in itemSet)
            {
                if (ci is IDataSource)
                {
                    count++;
                }

                if (ci is IFolder)
                {
                    // As in the other two counters, the result for a nested folder is simply added
                    // to the running total for this level.
                    count += this.CountSharedDataSourcesRecursive(ci.Children);
                }
            }

            return count;
        }

        /// <summary>
        /// Creates properties list for current folder
        /// </summary>
        /// <param name="content">HTML code for folder page</param>
        private void DumpProperties(StringBuilder content)
        {
            var propertyString = new StringBuilder();
            // The metadata is cast to the base catalog item interface to read its path. This
            // single row is the folder page's entire property list.
            propertyString.Append(HtmlHelper.MakeRow("Full path", ((SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem)this.Metadata).Path, true));

            content.Replace("<!--PROPERTY_LIST-->", propertyString.ToString());
        }

        /// <summary>
        /// Creates reports list for current folder
        /// </summary>
        /// <param name="content">HTML code for folder page</param>
        /// <param name="files">DocFiles Object</param>
        /// <param name="docOptions">Import options</param>
        /// <param name="statusReporting">StatusReporting object</param>
        /// <param name="parentNode">Parent toc node</param>
        /// <param name="index">Index for quick access</param>
        private void DumpReports(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The index template is loaded even when there are no reports, but it is only filled
            // and written inside the branch below.
            var detailsContent = new StringBuilder(Templates.Instance["ssrs_reports_index.htm"]);
            var totalRows = 0;
            var tableContent = new StringBuilder();
            if (this.Reports.Any())
            {
                detailsContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                detailsContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                // The page name is looked up from this folder's DictKey plus ".Reports", which
                // gives each folder its own reports index page, titled "Reports".
                var detailPageURL = this.ParentSsrsItem.Parent.GetObjectPageName(string.Concat(this.DictKey, ".Reports"), "Reports");
                ChmTocNode folderTOCNode = new ChmTocNode("Reports", string.Empty);
                // The true form of GetRefer is used for the TOC node and the index entry; the
                // false form below gives the path the index page is written to.
                folderTOCNode.File = this.GetRefer(true, detailPageURL);
                index.AddElement("Reports", folderTOCNode.File);
                parentNode.AddChildNode(folderTOCNode);

                foreach (ReportItem report in this.Reports)
                {
                    var detailRow = new StringBuilder();
                    detailRow.Append("<TR>\n");
                    detailRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(report.PageName, report.Name)));
                    detailRow.Append(HtmlHelper.TableCell(report.Description));
                    detailRow.Append("</TR>\n");
                    tableContent.Append(detailRow);
                    totalRows++;
                    // Each report writes its own page and TOC entry under the Reports node, after
                    // its row has been added to the table.
                    report.Document(files, docOptions, statusReporting, folderTOCNode, index);
                }

                // Inside this branch totalRows equals the number of reports, which is at least
                // one, so the flag passed here is always false.
                HtmlHelper.SelectBlock(detailsContent, "REPORTS", totalRows == 0);
                detailsContent.Replace("<!--REPORTS_LIST-->", tableContent.ToString());
                detailsContent.Replace("<!--TOTAL_REPORTS-->", totalRows.ToString());
                var tbContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(this.GetRefer(false, detailPageURL), detailsContent.ToString(), tbContent);
            }

            // The same rows also go into the folder page itself. With no reports, the table is
            // empty, the total reads "0" and the flag passed is true.
            HtmlHelper.SelectBlock(content, "REPORTS", totalRows == 0);
            content.Replace("<!--REPORTS_LIST-->", tableContent.ToString());
            content.Replace("<!--TOTAL_REPORTS-->", totalRows.ToString());
        }

        /// <summary>
        /// Creates shared dataset list for current folder
        /// </summary>
        /// <param name="content">HTML code for folder page</param>
        /// <param name="files">DocFiles Object</param>
        /// <param name="docOptions">Import options</param>
        /// <param name="statusReporting">StatusReporting object</param>
        /// <param name="parentNode">Parent toc node</param>
        /// <param name="index">Index for quick access</param>
        private void DumpSharedDataSets(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var detailsContent = new StringBuilder(Templates.Instance["ssrs_datasets_index.htm"]);
            // Unlike the reports and data sources dumps, image placeholders are replaced before
            // the emptiness check. The template is still only written when datasets exist.
            detailsContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            detailsContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            var totalRows = 0;
            var tableContent = new StringBuilder();
            if (this.SharedDataSets.Any())
            {
                // The ".Datasets" suffix keeps this index page's key distinct from the folder's
                // reports and data sources pages.
                var detailPageURL = this.ParentSsrsItem.Parent.GetObjectPageName(string.Concat(this.DictKey, ".Datasets"), "Datasets");
                ChmTocNode folderTOCNode = new ChmTocNode("Datasets", string.Empty);
                folderTOCNode.File = this.GetRefer(true, detailPageURL);
                index.AddElement("Datasets", folderTOCNode.File);
                parentNode.AddChildNode(folderTOCNode);
                foreach (DataSetItem dataSet in this.SharedDataSets)
                {
                    var detailRow = new StringBuilder();
                    detailRow.Append("<TR>\n");
                    detailRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dataSet.PageName, dataSet.Name)));
                    // Each row shows the dataset's parameter count and its shared data source
                    // reference, both as DataSetItem reports them.
                    detailRow.Append(HtmlHelper.TableCell(dataSet.ParameterCount));
                    detailRow.Append(HtmlHelper.TableCell(dataSet.SharedDataSourceReference));
                    detailRow.Append("</TR>\n");
                    tableContent.Append(detailRow);
                    totalRows++;
                    // Each dataset is documented under the Datasets node, so its TOC entry sits
                    // beside the other datasets of this folder.
                    dataSet.Document(files, docOptions, statusReporting, folderTOCNode, index);
                }

                HtmlHelper.SelectBlock(detailsContent, "DATASETS", totalRows == 0);
                detailsContent.Replace("<!--DATASETS_LIST-->", tableContent.ToString());
                detailsContent.Replace("<!--TOTAL_DATASETS-->", totalRows.ToString());
                var tbContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(this.GetRefer(false, detailPageURL), detailsContent.ToString(), tbContent);
            }

            // Fills the folder page's own datasets block from the same rows, or with an empty
            // table and "0" when there are no shared datasets.
            HtmlHelper.SelectBlock(content, "DATASETS", totalRows == 0);
            content.Replace("<!--DATASETS_LIST-->", tableContent.ToString());
            content.Replace("<!--TOTAL_DATASETS-->", totalRows.ToString());
        }

        /// <summary>
        /// Creates shared datasource list for current folder
        /// </summary>
        /// <param name="content">HTML code for folder page</param>
        /// <param name="files">DocFiles Object</param>
        /// <param name="docOptions">Import options</param>
        /// <param name="statusReporting">StatusReporting object</param>
        /// <param name="parentNode">Parent toc node</param>
        /// <param name="index">Index for quick access</param>
        private void DumpSharedDataSources(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var detailsContent = new StringBuilder(Templates.Instance["ssrs_datasource_index.htm"]);
            var totalRows = 0;
            var tableContent = new StringBuilder();
            // Like reports, data sources get an index page and a TOC node only when this folder
            // has at least one.
            if (this.DataSources.Any())
            {
                detailsContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                detailsContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                var detailPageURL = this.ParentSsrsItem.Parent.GetObjectPageName(string.Concat(this.DictKey, ".Datasources"), "Datasources");
                ChmTocNode folderTOCNode = new ChmTocNode("Datasources", string.Empty);
                folderTOCNode.File = this.GetRefer(true, detailPageURL);
                index.AddElement("Datasources", folderTOCNode.File);
                parentNode.AddChildNode(folderTOCNode);
                foreach (DataSourceItem d in this.DataSources)
                {
                    var detailRow = new StringBuilder();
                    detailRow.Append("<TR>\n");
                    detailRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(d.PageName, d.Name)));
                    // Rows carry only the name link and the data source type; the connection
                    // string and path appear on each data source's own page.
                    detailRow.Append(HtmlHelper.TableCell(d.DataSourceType));
                    detailRow.Append("</TR>\n");
                    tableContent.Append(detailRow);
                    totalRows++;
                    // Each DataSourceItem adds its own TOC node and index element under the
                    // Datasources node and writes its page.
                    d.Document(files, docOptions, statusReporting, folderTOCNode, index);
                }

                HtmlHelper.SelectBlock(detailsContent, "DATASOURCES", totalRows == 0);
                detailsContent.Replace("<!--DATASOURCES_LIST-->", tableContent.ToString());
                detailsContent.Replace("<!--TOTAL_DATASOURCES-->", totalRows.ToString());
                var tbContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(this.GetRefer(false, detailPageURL), detailsContent.ToString(), tbContent);
            }

            HtmlHelper.SelectBlock(content, "DATASOURCES", totalRows == 0);
            content.Replace("<!--DATASOURCES_LIST-->", tableContent.ToString());
            content.Replace("<!--TOTAL_DATASOURCES-->", totalRows.ToString());
        }

        /// <summary>
        /// Creates folder list for current folder
        /// </summary>
        /// <param name="content">HTML code for folder page</param>
        /// <param name="files">DocFiles Object</param>
        /// <param name="docOptions">Import options</param>
        /// <param name="statusReporting">StatusReporting object</param>
        /// <param name="parentNode">Parent toc node</param>
        /// <param name="index">Index for quick access</param>
        private void DumpSubFolders(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Subfolders get no separate index page or intermediate TOC node; they are listed only
            // in this folder's page.
            var totalRows = 0;
            var tableContent = new StringBuilder();
            foreach (FolderItem folder in this.Folders)
            {
                var detailRow = new StringBuilder();
                detailRow.Append("<TR>\n");
                detailRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(folder.PageName, folder.Name)));
                // Each of these three counts walks the subfolder's whole metadata subtree. They
                // are recomputed when that subfolder lists its own children, so deeper levels are
                // walked once for every ancestor.
                detailRow.Append(HtmlHelper.TableCell(folder.ReportsCount));
                detailRow.Append(HtmlHelper.TableCell(folder.SharedDataSetsCount));
                detailRow.Append(HtmlHelper.TableCell(folder.SharedDataSourcesCount));
                detailRow.Append("</TR>\n");
                tableContent.Append(detailRow);

                totalRows++;

                // parentNode here is this folder's own TOC node, so the recursive call nests the
                // subfolder beneath it. The row is added before the subfolder's subtree is
                // documented.
                folder.Document(files, docOptions, statusReporting, parentNode, index);
            }

            HtmlHelper.SelectBlock(content, "SUBFOLDERS", totalRows == 0);
            content.Replace("<!--SUBFOLDERS_LIST-->", tableContent.ToString());
            content.Replace("<!--TOTAL_SUBFOLDERS-->", totalRows.ToString());
        }

        /// <summary>
        /// Initializes collections of subfolders reports shared datasources and shared datasets
        /// </summary>
        private void InitCollections()
        {
            // Only direct children are examined here; deeper levels are wrapped by the nested
            // FolderItem constructors.
            foreach (SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem ci in ((SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem)this.Metadata).Children)
            {
                // The folder and data source checks are exclusive branches. Anything else falls to
                // the two checks below, and an item matching none of the four types is not
                // wrapped.
                if (ci is SSRSLoader.CatalogItems.Folder)
                {
                    // Passing this as the parent links the child to this folder, while the same
                    // ParentSsrsItem is handed to every item in the tree.
                    this.Folders.Add(new FolderItem((SSRSLoader.CatalogItems.Folder)ci, this.ParentSsrsItem, this));
                }
                else if (ci is SSRSLoader.CatalogItems.DataSource)
                {
                    this.DataSources.Add(new DataSourceItem((SSRSLoader.CatalogItems.DataSource)ci, this.ParentSsrsItem, this));
                }
                else
                {
                    // The report and shared dataset checks are not chained with else, so each is
                    // tested on its own for every remaining item.
                    if (ci is SSRSLoader.CatalogItems.Report)
                    {
                        this.Reports.Add(new ReportItem((SSRSLoader.CatalogItems.Report)ci, this.ParentSsrsItem, this));
                    }

                    if (ci is SSRSLoader.CatalogItems.SharedDataSet)
                    {
                        this.SharedDataSets.Add(new DataSetItem((SSRSLoader.CatalogItems.SharedDataSet)ci, this.ParentSsrsItem, this));
                    }
                }
            }
        }
    }
}
