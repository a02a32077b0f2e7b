/*
 * Represents one report server folder, or the server root, and writes help pages for it and
 * everything beneath it. The constructor connects an agent with the logged-in user's Windows
 * credential and sorts the catalog items into four lists by concrete type. Document builds the
 * folder page from ssrs_folder.htm and calls the Dump methods. Those methods fill markers and call
 * each child's own Document, so pages are produced recursively. Reports, shared datasets and
 * shared data sources also get an index page and a grouping TOC node. Subfolders hang directly
 * under the folder's node.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.SsrsNative
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Enums;
    using global::SelsaRen.Common.Documenter.Classes.Options;
    using Helpers;
    using Properties;
    using ReportingItems;
    using ReportingItems.Base;
	using SSRSLoader;
	using SSRSLoader.CatalogItems;
	using SSRSLoader.Factories;
	using SSRSLoader.Interfaces;
	using SSRSLoader.Interfaces.CatalogItems;
	using SB = System.Text.StringBuilder;

	/// <summary>
    /// This class represents an SSRS folder, but specifically the tree
    /// view of SSRS when viewed via Microsoft SQL Server Management Studio
    /// </summary>
    public class SsrsNativeFolder : Base.SsrsItem
    {
        #region Constructor(s)

        /// <summary>
        /// Creates a new instance of an SSRS folder.
        /// </summary>
        /// <param name="pathToServer">The server name.</param>
        /// <param name="pathToFolder">The foldername.</param>
        /// <param name="parent">The parent SSRS instance.</param>
        public SsrsNativeFolder(string pathToServer, string pathToFolder, SsrsInstance parent)
            : base(SsrsItemType.ServerFolder, parent, pathToServer, pathToFolder)
        {
            // The nested initializer sets AuthMethod on the WindowsCredential object the
            // configuration already holds, so the connection uses the logged-in user's identity.
            // The agent is built from the server path, not the folder path.
            var agent = AgentFactory.Construct(new AgentConfiguration { Uri = pathToServer, WindowsCredential = { AuthMethod = SSRSLoader.Enums.AuthMethod.LoggedInUser } });
            bool isFolder = agent.RootCatalogItems.Any();

            // The lists must exist before InitReportingItems runs, because that method adds to
            // them directly; all four stay empty if the catalog returns nothing.
            Folders = new List<ReportingItem<IFolder>>();
            DataSources = new List<ReportingItem<IDataSource>>();
            SharedDataSets = new List<ReportingItem<ISharedDataSet>>();
            Reports = new List<ReportingItem<IReport>>();

            // Only an exact empty string selects the root listing; any other value, null included,
            // is treated as a folder path.
            if (pathToFolder != string.Empty)
            {
                InitReportingItems(agent, pathToFolder);
                // The display name is the last segment of the folder path, so a path ending in
                // Sales gives the name Sales.
                Name = System.IO.Path.GetFileName(pathToFolder);
            }
            else
            {
                InitReportingItems(agent);
                // The root has no path segment to use, so its display name comes from the
                // RootFolder resource string.
                Name = GuiStrings.RootFolder;
            }
        }

        #endregion Constructor(s)

        #region Properties

        /// <summary>
        /// The shared data sources in the folder.
        /// </summary>
        public List<ReportingItem<IDataSource>> DataSources { get; protected set; }

        /// <summary>
        /// The folders in the folder.
        /// </summary>
        public List<ReportingItem<IFolder>> Folders { get; protected set; }

        /// <summary>
        /// The reports in the folder.
        /// </summary>
        public List<ReportingItem<IReport>> Reports { get; protected set; }

        /// <summary>
        /// The shared datasets in the folder.
        /// </summary>
        public List<ReportingItem<ISharedDataSet>> SharedDataSets { get; protected set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Documents the SSRS folder.
        /// </summary>
        /// <param name="files">The documentation files.</param>
        /// <param name="docOptions">The generic documentation options.</param>
        /// <param name="statusReporting">The status bar.</param>
        /// <param name="parentNode">The HTML tree.</param>
        /// <param name="index">The index file.</param>
        public override void Document(
            DocFiles files, 
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Follows the same page pattern as the other items: copy the template, fill the image
            // and name markers, register a TOC node and index entry, then fill the content
            // sections.
            var content = new StringBuilder(Templates.Instance["ssrs_folder.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);
            var node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            // The node is attached before any child is documented, because the Dump methods pass
            // it on as the parent for their own nodes.
            parentNode.AddChildNode(node);
            this.DumpProperties(content);
            // This call order fixes the order of child TOC entries: subfolders first, then the
            // Reports, Datasets and Datasources groups.
            this.DumpSubFolders(content, files, docOptions, statusReporting, node, index);
            this.DumpReports(content, files, docOptions, statusReporting, node, index);
            this.DumpSharedDataSets(content, files, docOptions, statusReporting, node, index);
            this.DumpSharedDataSources(content, files, docOptions, statusReporting, node, index);
            TopBottomContent topBottomContent = new TopBottomContent(
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty);

            // The folder page is written only after every Dump call has replaced its section
            // markers and documented its children.
            files.WriteResultFile(Path, content.ToString(), topBottomContent);
        }

        /// <summary>
        /// Gets the <see cref="DataSourceItem"/>'s by searching for the name
        /// registered within the <see cref="DataSources"/> collection.
        /// </summary>
        /// <param name="name">The name of the data source.</param>
        /// <returns>The associated <see cref="DataSourceItem"/>.</returns>
        public DataSourceItem GetSharedDataSourceByName(string name)
        {
            // The extension is appended before comparing, so callers pass the bare name: Sales is
            // matched against an item named Sales.rds.
            string nameWithExtension = name + ".rds";

            // The first item with an exact, case-sensitive name match wins. Null is returned when
            // nothing matches or when the match is not a DataSourceItem.
            return this.DataSources.FirstOrDefault((e) =>
            {
                return e.Name == nameWithExtension;
            }) as DataSourceItem;
        }

        /// <summary>
        /// Dumps the properties of the folder into the content variable.
        /// </summary>
        /// <param name="content">The content variable.</param>
        private void DumpProperties(SB content)
        {
            var htmlString = new SB();
            // ItemUri here holds the server path passed to the constructor, not the folder path.
            htmlString.Append(HtmlHelper.MakeRow("Full path", this.ItemUri, true));
            content.Replace("<!--PROPERTY_LIST-->", htmlString.ToString());
        }

        /// <summary>
        /// Documents all of the reports related to the folder.
        /// </summary>
        /// <param name="content">The content variable.</param>
        /// <param name="files">The documentation files.</param>
        /// <param name="docOptions">The generic documentation options.</param>
        /// <param name="statusReporting">The status bar.</param>
        /// <param name="parentNode">The HTML tree.</param>
        /// <param name="index">The index file.</param>
        private void DumpReports(
            SB content, 
            DocFiles files, 
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // The index template is loaded even when there are no reports, but it is only filled
            // and written inside the branch below.
            SB subContent = new SB(Templates.Instance["ssrs_reports_index.htm"]);
            int count = 0;
            SB listContent = new SB();

            if (this.Reports.Any())
            {
                subContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                subContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                // The page-name key is this folder's DictKey plus a fixed suffix, so each key gets
                // its own Reports index page; for a DictKey of X the key is X.Reports.
                string itemOwnerPageName = this.Parent.GetObjectPageName(this.DictKey + ".Reports", "Reports");
                ChmTocNode link = new ChmTocNode("Reports", string.Empty)
                {
                    File = SsrsItemUtil.GetRefer(true, itemOwnerPageName)
                };

                // The grouping node becomes the parent of every report node added in the loop
                // below.
                index.AddElement("Reports", link.File);
                parentNode.AddChildNode(link);

                // The loop variable casts each element to ReportItem. InitReportingItems only adds
                // ReportItem instances to this list, so the cast holds for lists it built.
                foreach (ReportItem report in this.Reports)
                {
                    SB linkBuilder = new SB();
                    linkBuilder.Append("<TR>\n");
                    linkBuilder.Append(HtmlHelper.TableCell(
                        HtmlHelper.MakeHref(report.PageName, report.Name)));

                    // The second cell shows the report's Description next to the linked name.
                    linkBuilder.Append(HtmlHelper.TableCell(report.Description));
                    linkBuilder.Append("</TR>\n");
                    listContent.Append(linkBuilder);
                    count++;
                    // Each report documents itself under the Reports node, adding its own page and
                    // TOC entries while this loop builds the summary row.
                    report.Document(files, docOptions, statusReporting, link, index);
                }

                // The same rows go into the separate index page here and into the folder page
                // after the branch.
                HtmlHelper.SelectBlock(subContent, "REPORTS", count == 0);
                subContent.Replace("<!--REPORTS_LIST-->", listContent.ToString());
                subContent.Replace("<!--TOTAL_REPORTS-->", count.ToString());
                TopBottomContent topBottomContent = new TopBottomContent(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);

                // The index page is written to the path form of the same reference that its TOC
                // node links to in URL form.
                files.WriteResultFile(
                    SsrsItemUtil.GetRefer(false, itemOwnerPageName), 
                    subContent.ToString(),
                    topBottomContent);
            }

            // Runs whether or not there were reports; with none, count stays 0, the list is empty
            // and the flag passed is true.
            HtmlHelper.SelectBlock(content, "REPORTS", count == 0);
            content.Replace("<!--REPORTS_LIST-->", listContent.ToString());
            content.Replace("<!--TOTAL_REPORTS-->", count.ToString());
        }

        /// <summary>
        /// Documents the shared datasets within the folder.
        /// </summary>
        /// <param name="content">The content variable.</param>
        /// <param name="files">The documentation files.</param>
        /// <param name="docOptions">The generic documentation options.</param>
        /// <param name="statusReporting">The status bar.</param>
        /// <param name="parentNode">The HTML tree.</param>
        /// <param name="index">The index file.</param>
        private void DumpSharedDataSets(
            SB content, 
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // When shared datasets are switched off in the options, the method returns before
            // touching content. No index page or dataset pages are written, and the folder page's
            // DATASETS markers are left as the template has them.
            if (!docOptions.SsrsOptions.SharedDatasets)
            {
                return;
            }

            SB subContent = new SB(Templates.Instance["ssrs_datasets_index.htm"]);
            int count = 0;
            SB listContent = new SB();

            if (this.SharedDataSets.Any())
            {
                subContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                subContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                // Uses the .Datasets suffix on DictKey, giving each key its own dataset index page
                // name.
                string itemOwnerPageName = this.Parent.GetObjectPageName(this.DictKey + ".Datasets", "Datasets");
                ChmTocNode link = new ChmTocNode("Datasets", string.Empty)
                {
                    File = SsrsItemUtil.GetRefer(true, itemOwnerPageName)
                };

                index.AddElement("Datasets", link.File);
                parentNode.AddChildNode(link);

                // Each element is cast to DataSetItem, the only type InitReportingItems adds to
                // SharedDataSets.
                foreach (DataSetItem dataSetItem in this.SharedDataSets)
                {
                    SB linkBuilder = new SB();
                    linkBuilder.Append("<TR>\n");
                    linkBuilder.Append(HtmlHelper.TableCell(
                        HtmlHelper.MakeHref(dataSetItem.PageName, dataSetItem.Name)));

                    // ParameterCount and SharedDataSourceReference return empty strings on
                    // unreadable metadata, so such a dataset shows empty cells instead of stopping
                    // the loop.
                    linkBuilder.Append(HtmlHelper.TableCell(dataSetItem.ParameterCount));
                    linkBuilder.Append(HtmlHelper.TableCell(dataSetItem.SharedDataSourceReference));
                    linkBuilder.Append("</TR>\n");
                    listContent.Append(linkBuilder);
                    count++;
                    // Each dataset writes its own page and adds its TOC node under the Datasets
                    // group node.
                    dataSetItem.Document(files, docOptions, statusReporting, link, index);
                }

                // The index page gets the same rows and total that are placed into the folder page
                // after the branch.
                HtmlHelper.SelectBlock(subContent, "DATASETS", count == 0);
                subContent.Replace("<!--DATASETS_LIST-->", listContent.ToString());
                subContent.Replace("<!--TOTAL_DATASETS-->", count.ToString());
                TopBottomContent topBottomContent = new TopBottomContent(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);

                // Written to the path form of the reference whose URL form the Datasets node links
                // to.
                files.WriteResultFile(
                    SsrsItemUtil.GetRefer(false, itemOwnerPageName),
                    subContent.ToString(),
                    topBottomContent);
            }

            // With no datasets, count stays 0, the list is empty and the flag passed is true.
            HtmlHelper.SelectBlock(content, "DATASETS", count == 0);
            content.Replace("<!--DATASETS_LIST-->", listContent.ToString());
            content.Replace("<!--TOTAL_DATASETS-->", count.ToString());
        }

        /// <summary>
        /// Documents the shared data sources within the folder.
        /// </summary>
        /// <param name="content">The content variable.</param>
        /// <param name="files">The documentation files.</param>
        /// <param name="docOptions">The generic documentation options.</param>
        /// <param name="statusReporting">The status bar.</param>
        /// <param name="parentNode">The HTML tree.</param>
        /// <param name="index">The index file.</param>
        private void DumpSharedDataSources(
            SB content, 
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Gated by the shared data sources option in the same way as datasets: when it is off,
            // nothing is written and the DATASOURCES markers stay untouched.
            if (!docOptions.SsrsOptions.SharedDataSources)
            {
                return;
            }

            SB subContent = new SB(Templates.Instance["ssrs_datasource_index.htm"]);
            int count = 0;
            SB listContent = new SB();

            if (this.DataSources.Any())
            {
                subContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                subContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                // Uses the .Datasources suffix on DictKey, giving each key its own data source
                // index page name.
                string itemOwnerPageName = this.Parent.GetObjectPageName(this.DictKey + ".Datasources", "Datasources");
                ChmTocNode link = new ChmTocNode("Datasources", string.Empty)
                {
                    File = SsrsItemUtil.GetRefer(true, itemOwnerPageName)
                };

                index.AddElement("Datasources", link.File);
                parentNode.AddChildNode(link);

                // Each element is cast to DataSourceItem, the only type InitReportingItems adds to
                // DataSources; the row shows its link and DataSourceType.
                foreach (DataSourceItem dataSource in this.DataSources)
                {
                    SB linkBuilder = new SB();
                    linkBuilder.Append("<TR>\n");
                    linkBuilder.Append(HtmlHelper.TableCell(
                        HtmlHelper.MakeHref(dataSource.PageName, dataSource.Name)));

                    linkBuilder.Append(HtmlHelper.TableCell(dataSource.DataSourceType));
                    linkBuilder.Append("</TR>\n");
                    listContent.Append(linkBuilder);
                    count++;
                    // Each data source writes its own page and adds its TOC node under the
                    // Datasources group node.
                    dataSource.Document(files, docOptions, statusReporting, link, index);
                }

                // The index page gets the same rows and total that are placed into the folder page
                // after the branch.
                HtmlHelper.SelectBlock(subContent, "DATASOURCES", count == 0);
                subContent.Replace("<!--DATASOURCES_LIST-->", listContent.ToString());
                subContent.Replace("<!--TOTAL_DATASOURCES-->", count.ToString());
                TopBottomContent topBottomContent = new TopBottomContent(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);

                files.WriteResultFile(
                    SsrsItemUtil.GetRefer(false, itemOwnerPageName),
                    subContent.ToString(),
                    topBottomContent);
            }

            // With no data sources, count stays 0, the list is empty and the flag passed is true.
            HtmlHelper.SelectBlock(content, "DATASOURCES", count == 0);
            content.Replace("<!--DATASOURCES_LIST-->", listContent.ToString());
            content.Replace("<!--TOTAL_DATASOURCES-->", count.ToString());
        }

        /// <summary>
        /// Documents the sub folders within the folder.
        /// </summary>
        /// <param name="content">The content variable.</param>
        /// <param name="files">The documentation files.</param>
        /// <param name="docOptions">The generic documentation options.</param>
        /// <param name="statusReporting">The status bar.</param>
        /// <param name="parentNode">The HTML tree.</param>
        /// <param name="index">The index file.</param>
        private void DumpSubFolders(
            SB content,
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Subfolders are not gated by any option and get no separate index page or grouping
            // node.
            int count = 0;
            SB listContent = new SB();

            foreach (FolderItem folderItem in this.Folders)
            {
                SB linkBuilder = new SB();
                linkBuilder.Append("<TR>\n");
                linkBuilder.Append(HtmlHelper.TableCell(
                    HtmlHelper.MakeHref(folderItem.PageName, folderItem.Name)));

                // Each row shows the subfolder's report, shared dataset and shared data source
                // counts, taken as text from FolderItem.
                linkBuilder.Append(HtmlHelper.TableCell(folderItem.ReportsCount));
                linkBuilder.Append(HtmlHelper.TableCell(folderItem.SharedDataSetsCount));
                linkBuilder.Append(HtmlHelper.TableCell(folderItem.SharedDataSourcesCount));
                linkBuilder.Append("</TR>\n");
                listContent.Append(linkBuilder);
                count++;
                // The subfolder is documented under this folder's own node, passed in as
                // parentNode, so nested folders form a nested TOC.
                folderItem.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // With no subfolders, the flag is true and the total reads 0.
            HtmlHelper.SelectBlock(content, "SUBFOLDERS", count == 0);
            content.Replace("<!--SUBFOLDERS_LIST-->", listContent.ToString());
            content.Replace("<!--TOTAL_SUBFOLDERS-->", count.ToString());
        }

        /// <summary>
        /// Initializes the reporting items by providing a specific path to a folder.
        /// </summary>
        /// <param name="agent">The SSRS agent to pull the items from.</param>
        /// <param name="pathToFolder">The path to the folder.</param>
        private void InitReportingItems(IAgent agent, string pathToFolder)
        {
            // Items are sorted by concrete loader type, and an item that matches none of the four
            // types is skipped. Each new reporting item gets this folder as its SSRS item and no
            // parent reporting item.
            foreach (SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem catalogItem in agent.GetCatalogItemsByPath(pathToFolder))
            {
                if (catalogItem is Folder folder)
                {
                    this.Folders.Add(new FolderItem(folder, this, null));
                }
                else if (catalogItem is DataSource dataSource)
                {
                    this.DataSources.Add(new DataSourceItem(dataSource, this, null));
                }
                else if (catalogItem is Report report)
                {
                    this.Reports.Add(new ReportItem(report, this, null));
                }
                else if (catalogItem is SharedDataSet sharedDataSet)
                {
                    this.SharedDataSets.Add(new DataSetItem(sharedDataSet, this, null));
                }
            }
        }

        /// <summary>
        /// Initializes the reporting items by using the default RootCatalogItems from the SSRS agents.
        /// </summary>
        /// <param name="agent">The SSRS agent to pull the items from.</param>
        private void InitReportingItems(IAgent agent)
        {
            // Uses the same type dispatch as the overload above, but over the agent's root catalog
            // items instead of a path lookup.
            foreach (SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem catalogItem in agent.RootCatalogItems)
            {
                if (catalogItem is Folder folder)
                {
                    this.Folders.Add(new FolderItem(folder, this, null));
                }
                else if (catalogItem is DataSource dataSource)
                {
                    this.DataSources.Add(new DataSourceItem(dataSource, this, null));
                }
                else if (catalogItem is Report report)
                {
                    this.Reports.Add(new ReportItem(report, this, null));
                }
                else if (catalogItem is SharedDataSet sharedDataSet)
                {
                    this.SharedDataSets.Add(new DataSetItem(sharedDataSet, this, null));
                }
            }
        }

        #endregion Methods
    }
}
