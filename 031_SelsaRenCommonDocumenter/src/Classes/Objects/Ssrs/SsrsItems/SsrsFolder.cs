/*
 * Builds the documentation for one SSRS folder: the constructor reads the folder's direct catalog
 * children through an agent and sorts them into four lists, and Document renders them as HTML
 * pages and help-tree nodes. Document fills the folder page first. It then hands the same page
 * builder to each Dump method in turn, and each method replaces only its own placeholders.
 * Reports, shared datasets and data sources each also get an index page of their own, written only
 * when that list has entries. Subfolders are documented in place, so the walk down the folder tree
 * recurses through FolderItem.Document.
 */
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader;
using SSRSLoader.CatalogItems;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems
{
    public class SsrsFolder : SsrsItem
    {
        public List<ReportingItem<IDataSource>> DataSources { get; protected set; }
        public List<ReportingItem<IFolder>> Folders { get; protected set; }
        public List<ReportingItem<IReport>> Reports { get; protected set; }
        public List<ReportingItem<ISharedDataSet>> SharedDataSets { get; protected set; }

        /// <summary>
        /// ItemUri is set by the base constructor from path, so Name and the agent both depend on
        /// that call running first.
        /// </summary>
        public SsrsFolder(string path, SsrsInstance parent)
            : base(SsrsItemType.Folder, parent, path)
        {
            // DirectoryInfo only takes the last path segment as the display name, so a path ending
            // in "/Sales/Monthly" gives "Monthly".
            Name = new DirectoryInfo(ItemUri).Name;
            IAgent agent = AgentFactory.Construct(new AgentConfiguration { Uri = ItemUri });
            // All four lists must exist before InitReportingItems runs, because it adds to them
            // directly.
            Folders = new List<ReportingItem<IFolder>>();
            DataSources = new List<ReportingItem<IDataSource>>();
            SharedDataSets = new List<ReportingItem<ISharedDataSet>>();
            Reports = new List<ReportingItem<IReport>>();
            InitReportingItems(agent);
        }

        /// <summary>
        /// The order of the Dump calls sets where each section's child nodes appear in the help
        /// tree: subfolders, then Reports, Datasets and Datasources.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            var content = new StringBuilder(Templates.Instance["ssrs_folder.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The folder's own node is built before any Dump call, because every section and
            // subfolder attaches its nodes beneath it.
            var selfNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, selfNode.File);
            parentNode.AddChildNode(selfNode);

            // Each Dump call works on the one content builder and replaces its own markers, so the
            // folder page is only complete after all of them have run.
            DumpProperties(content);
            DumpSubFolders(content, files, docOptions, statusReporting, selfNode, index);
            DumpReports(content, files, docOptions, statusReporting, selfNode, index);
            DumpSharedDataSets(content, files, docOptions, statusReporting, selfNode, index);
            DumpSharedDataSources(content, files, docOptions, statusReporting, selfNode, index);

            var footer = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            // The folder page is written last, once every section has substituted its rows and
            // totals.
            files.WriteResultFile(Path, content.ToString(), footer);
        }

        /// <summary>
        /// Looks a data source up by bare name by adding the ".rds" extension the stored names
        /// carry, so "Sales" matches an item named "Sales.rds". It returns null when nothing
        /// matches, or when the match is not a DataSourceItem.
        /// </summary>
        public DataSourceItem GetSharedDataSourceByName(string name)
        {
            string nameWithExtension = name + ".rds";
            return DataSources.FirstOrDefault(e => e.Name == nameWithExtension) as DataSourceItem;
        }

        /// <summary>
        /// Reports whether this folder or any folder below it holds a data source, dataset or
        /// report. Subfolders alone do not count, so a tree of empty folders returns false.
        /// </summary>
        public bool HasAnyItems()
        {
            bool anyItems = DataSources.Any() || SharedDataSets.Any() || Reports.Any();

            // Direct content short-circuits the answer, so the recursive walk runs only for
            // folders with no items of their own.
            if (anyItems)
            {
                return true;
            }

            foreach (var folder in Folders)
            {
                // Only entries that are FolderItem are asked, and each one recurses through its
                // own subfolders.
                if (folder is FolderItem item)
                {
                    anyItems |= item.HasAnyItems();
                }
            }

            return anyItems;
        }

        private void DumpProperties(StringBuilder content)
        {
            var table = new StringBuilder();
            // The property table has a single row, holding the full item URI.
            table.Append(HtmlHelper.MakeRow("Full path", ItemUri, true));

            content.Replace("<!--PROPERTY_LIST-->", table.ToString());
        }

        /// <summary>
        /// The rows built here serve twice: as the list on a separate Reports index page and as the
        /// reports section of the folder page. Each report is documented under a "Reports" node, so
        /// reports sit one level below the folder in the help tree.
        /// </summary>
        private void DumpReports(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var reportsContent = new StringBuilder(Templates.Instance["ssrs_reports_index.htm"]);
            int count = 0;
            var list = new StringBuilder();

            // With no reports, no index page or tree node is made. Count stays 0, so the folder
            // page gets an empty list, a total of "0" and SelectBlock called with true.
            if (Reports.Any())
            {
                reportsContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                reportsContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

                // The key combines this folder's DictKey with ".Reports", so each folder gets its
                // own reports page name from the instance.
                string selfRef = Parent.GetObjectPageName($"{DictKey}.Reports", "Reports");
                // The same selfRef gives the link (GetRefer with true) and, further down, the
                // written file name (GetRefer with false), so the two stay in step.
                var selfNode = new ChmTocNode("Reports", string.Empty) { File = SsrsItemUtil.GetRefer(true, selfRef) };
                index.AddElement("Reports", selfNode.File);
                parentNode.AddChildNode(selfNode);

                // The foreach casts each entry to ReportItem, which is the type InitReportingItems
                // stores.
                foreach (ReportItem item in Reports)
                {
                    var row = new StringBuilder();
                    row.Append("<TR>\n");
                    row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                    row.Append(HtmlHelper.TableCell(item.Description));
                    row.Append("</TR>\n");
                    list.Append(row);
                    count++;

                    // Each report writes its own page during the loop, as a child of the Reports
                    // node, before this index page is written.
                    item.Document(files, docOptions, statusReporting, selfNode, index);
                }

                // Example: three reports give count 3, so SelectBlock gets false and TOTAL_REPORTS
                // becomes "3".
                HtmlHelper.SelectBlock(reportsContent, "REPORTS", count == 0);
                reportsContent.Replace("<!--REPORTS_LIST-->", list.ToString());
                reportsContent.Replace("<!--TOTAL_REPORTS-->", count.ToString());

                var footer = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(SsrsItemUtil.GetRefer(false, selfRef), reportsContent.ToString(), footer);
            }

            // These placeholders are filled even when there are no reports, so the folder page
            // never keeps the raw REPORTS markers.
            HtmlHelper.SelectBlock(content, "REPORTS", count == 0);
            content.Replace("<!--REPORTS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_REPORTS-->", count.ToString());
        }

        private void DumpSharedDataSets(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // When shared datasets are turned off in the options, the method returns before
            // touching content. No dataset pages or nodes are made, and the folder page's DATASETS
            // markers are left as the template has them.
            if (!docOptions.SsrsOptions.SharedDatasets)
            {
                return;
            }

            var datasetsContent = new StringBuilder(Templates.Instance["ssrs_datasets_index.htm"]);
            int count = 0;
            var list = new StringBuilder();

            if (SharedDataSets.Any())
            {
                datasetsContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                datasetsContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

                string selfRef = Parent.GetObjectPageName($"{DictKey}.Datasets", "Datasets");
                var selfNode = new ChmTocNode("Datasets", string.Empty) { File = SsrsItemUtil.GetRefer(true, selfRef) };
                index.AddElement("Datasets", selfNode.File);
                parentNode.AddChildNode(selfNode);

                // Each row shows the dataset's parameter count and the shared data source it
                // references, next to a link to its page.
                foreach (DataSetItem item in SharedDataSets)
                {
                    var row = new StringBuilder();
                    row.Append("<TR>\n");
                    row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                    row.Append(HtmlHelper.TableCell(item.ParameterCount));
                    row.Append(HtmlHelper.TableCell(item.SharedDataSourceReference));
                    row.Append("</TR>\n");
                    list.Append(row);
                    count++;

                    item.Document(files, docOptions, statusReporting, selfNode, index);
                }

                HtmlHelper.SelectBlock(datasetsContent, "DATASETS", count == 0);
                datasetsContent.Replace("<!--DATASETS_LIST-->", list.ToString());
                datasetsContent.Replace("<!--TOTAL_DATASETS-->", count.ToString());

                var footer = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(SsrsItemUtil.GetRefer(false, selfRef), datasetsContent.ToString(), footer);
            }

            HtmlHelper.SelectBlock(content, "DATASETS", count == 0);
            content.Replace("<!--DATASETS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_DATASETS-->", count.ToString());
        }

        private void DumpSharedDataSources(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Follows the same option gate as the datasets section, using the SharedDataSources
            // flag.
            if (!docOptions.SsrsOptions.SharedDataSources)
            {
                return;
            }

            var datasourcesContent = new StringBuilder(Templates.Instance["ssrs_datasource_index.htm"]);
            int count = 0;
            var list = new StringBuilder();

            if (DataSources.Any())
            {
                datasourcesContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                datasourcesContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

                string selfRef = Parent.GetObjectPageName($"{DictKey}.Datasources", "Datasources");
                var selfNode = new ChmTocNode("Datasources", string.Empty) { File = SsrsItemUtil.GetRefer(true, selfRef) };
                index.AddElement("Datasources", selfNode.File);
                parentNode.AddChildNode(selfNode);

                // Each data source row adds only its type after the link, and every source is
                // documented under the "Datasources" node.
                foreach (DataSourceItem item in DataSources)
                {
                    var row = new StringBuilder();
                    row.Append("<TR>\n");
                    row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                    row.Append(HtmlHelper.TableCell(item.DataSourceType));
                    row.Append("</TR>\n");
                    list.Append(row);
                    count++;

                    item.Document(files, docOptions, statusReporting, selfNode, index);
                }

                HtmlHelper.SelectBlock(datasourcesContent, "DATASOURCES", count == 0);
                datasourcesContent.Replace("<!--DATASOURCES_LIST-->", list.ToString());
                datasourcesContent.Replace("<!--TOTAL_DATASOURCES-->", count.ToString());

                var footer = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(SsrsItemUtil.GetRefer(false, selfRef), datasourcesContent.ToString(), footer);
            }

            HtmlHelper.SelectBlock(content, "DATASOURCES", count == 0);
            content.Replace("<!--DATASOURCES_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_DATASOURCES-->", count.ToString());
        }

        /// <summary>
        /// Unlike the other sections, subfolders get no index page or grouping node. Each one is
        /// added straight under the node passed in, which Document sets to this folder's node.
        /// </summary>
        private void DumpSubFolders(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            int count = 0;
            var list = new StringBuilder();

            foreach (FolderItem item in Folders)
            {
                var row = new StringBuilder();
                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                // The counts come from each FolderItem, so the row shows that subfolder's own
                // totals.
                row.Append(HtmlHelper.TableCell(item.ReportsCount));
                row.Append(HtmlHelper.TableCell(item.SharedDataSetsCount));
                row.Append(HtmlHelper.TableCell(item.SharedDataSourcesCount));
                row.Append("</TR>\n");
                list.Append(row);
                count++;

                // Recursion happens here: each subfolder documents its whole subtree before the
                // next row is built.
                item.Document(files, docOptions, statusReporting, parentNode, index);
            }

            HtmlHelper.SelectBlock(content, "SUBFOLDERS", count == 0);
            content.Replace("<!--SUBFOLDERS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_SUBFOLDERS-->", count.ToString());
        }

        /// <summary>
        /// Only the agent's root items are read, which are the direct children of ItemUri. Deeper
        /// levels are loaded by each FolderItem.
        /// </summary>
        private void InitReportingItems(IAgent agent)
        {
            foreach (ICatalogItem item in agent.RootCatalogItems)
            {
                // Folders and data sources are tested first. Any other item is then checked
                // against Report and SharedDataSet, and items that match none of the four types
                // are skipped.
                if (item is Folder folder)
                {
                    // Each wrapper gets this folder as its parent, which is how subfolders and
                    // items reach back to shared state such as GetSharedDataSourceByName.
                    Folders.Add(new FolderItem(folder, this, null));
                }
                else if (item is DataSource dataSource)
                {
                    DataSources.Add(new DataSourceItem(dataSource, this, null));
                }
                else
                {
                    if (item is Report report)
                    {
                        Reports.Add(new ReportItem(report, this, null));
                    }

                    if (item is SharedDataSet sharedDataSet)
                    {
                        SharedDataSets.Add(new DataSetItem(sharedDataSet, this, null));
                    }
                }
            }
        }
    }
}
