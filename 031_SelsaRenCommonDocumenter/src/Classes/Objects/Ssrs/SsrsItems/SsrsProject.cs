/*
 * Reads a report project file, keeps the catalog items it lists, and renders them as HTML help
 * pages. The constructor points a catalog agent at the project's folder. It filters the agent's
 * root items through the names in the project XML, sorts them into data sources, reports and
 * shared datasets by type, then fills empty report dataset queries from matching shared datasets.
 * Document later writes the project page and, for each kind that has items (and, for datasets and
 * data sources, is enabled in the options), an index page and a table-of-contents node under which
 * each child item documents itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using DataSet = SSRSLoader.CatalogItemDefinitions.Common.DataSet;
using DataSource = SSRSLoader.CatalogItems.DataSource;
using Report = SSRSLoader.CatalogItems.Report;
using SharedDataSet = SSRSLoader.CatalogItems.SharedDataSet;
using System.IO;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems
{
    public class SsrsProject : SsrsItem
    {
        /// <summary>
        /// Holds only DataSourceItem instances, since InitReportingItems adds nothing else;
        /// GetSharedDataSourceByName and DumpSharedDataSources cast elements back to
        /// DataSourceItem.
        /// </summary>
        public List<ReportingItem<IDataSource>> DataSources { get; protected set; }
        /// <summary>
        /// Holds only ReportItem instances; CheckDataSetQueries and DumpReports cast each element
        /// to ReportItem.
        /// </summary>
        public List<ReportingItem<IReport>> Reports { get; protected set; }
        /// <summary>
        /// Holds only DataSetItem instances; CheckDataSetQueries and DumpSharedDataSets cast each
        /// element to DataSetItem.
        /// </summary>
        public List<ReportingItem<ISharedDataSet>> SharedDataSets { get; protected set; }
        public SsrsProject(string path, SsrsInstance parent) 
            : base(SsrsItemType.Project, parent, path)
        {
            // ItemUri is the project file path, so a project at C:\Work\Sales\Sales.rptproj gets
            // the Name Sales.rptproj and an agent Uri of C:\Work\Sales.
            Name = System.IO.Path.GetFileName(ItemUri);
            string pathToProject = System.IO.Path.GetDirectoryName(ItemUri);
            // The agent reads catalog items from the project's folder, not from the project file;
            // the file's listing only filters them afterwards.
            IAgent agent = AgentFactory.Construct(new AgentConfiguration { Uri = pathToProject });
            agent.RootCatalogItems.Any();
            // The lists must exist before InitReportingItems adds to them, and CheckDataSetQueries
            // must run last because it reads both Reports and SharedDataSets.
            DataSources = new List<ReportingItem<IDataSource>>();
            SharedDataSets = new List<ReportingItem<ISharedDataSet>>();
            Reports = new List<ReportingItem<IReport>>();
            InitReportingItems(agent);
            CheckDataSetQueries();
        }
        /// <summary>
        /// Each Dump step replaces its placeholders in content and documents its child items under
        /// myNode, so every Dump call has to run before content is written to Path at the end.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder content = new StringBuilder(Templates.Instance["ssrs_project.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            var myNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, myNode.File);
            parentNode.AddChildNode(myNode);

            DumpProperties(content);
            DumpReports(content, files, docOptions, statusReporting, myNode, index);
            DumpSharedDataSets(content, files, docOptions, statusReporting, myNode, index);
            DumpSharedDataSources(content, files, docOptions, statusReporting, myNode, index);

            var paging = new TopBottomContent(string.Empty,string.Empty,string.Empty, string.Empty,string.Empty);
            files.WriteResultFile(Path, content.ToString(), paging);
        }
        /// <summary>
        /// Appends .rds and compares with case-sensitive equality, so "Main" finds an item named
        /// "Main.rds" but not "main.rds" or "Main". Returns null when nothing matches, and the as
        /// cast also gives null for an element that isn't a DataSourceItem.
        /// </summary>
        public DataSourceItem GetSharedDataSourceByName(string name)
        {
            string nameWithExtension = name + ".rds";
            var dataSource = DataSources.FirstOrDefault(e => e.Name == nameWithExtension);
            return dataSource as DataSourceItem;
        }
        /// <summary>
        /// Keeps the agent's order among listed items and wraps each by its concrete type; an item
        /// of any other type is dropped without error.
        /// </summary>
        protected void InitReportingItems(IAgent agent)
        {
            var items = ReadFromProject(ItemUri, agent.RootCatalogItems);
            foreach (var item in items)
            {
                switch (item)
                {
                    case DataSource dataSource:
                        DataSources.Add(new DataSourceItem(dataSource, this));
                        break;
                    case Report report:
                        Reports.Add(new ReportItem(report, this));
                        break;
                    case SharedDataSet shareDataSet:
                        SharedDataSets.Add(new DataSetItem(shareDataSet, this));
                        break;
                }
            }
        }
        /// <summary>
        /// For each report dataset with a null or empty Query, copies the Query of the first shared
        /// dataset whose Name without extension equals the dataset's Name. For example, a dataset
        /// "Orders" picks up the query of "Orders.rsd". Datasets that already have a query, or find
        /// no match, keep what they had.
        /// </summary>
        private void CheckDataSetQueries()
        {
            var reportDataSets = Reports.Cast<ReportItem>().Select(r => r.DataSets);
            foreach (var dataSet in reportDataSets)
            {
                foreach (var item in dataSet)
                {
                    if (string.IsNullOrEmpty(item.Query))
                    {
                        var shareDataSet = SharedDataSets.FirstOrDefault(q => System.IO.Path.GetFileNameWithoutExtension(q.Name) == item.Name);
                        if (shareDataSet != null)
                        {
                            item.Query = ((DataSetItem)shareDataSet).Query;
                        }
                    }
                }
            }
        }
        private void DumpProperties(StringBuilder content)
        {
            var tempBuilder = new StringBuilder();
            tempBuilder.Append(HtmlHelper.MakeRow("Full path", ItemUri, true));

            content.Replace("<!--PROPERTY_LIST-->", tempBuilder.ToString());
        }
        /// <summary>
        /// Reports are listed regardless of options. With reports present, it writes a separate
        /// index page and TOC node and documents each report under that node. The same rows and
        /// total go onto the project page. With none, the project page gets an empty list and a
        /// total of 0, and no index page or node is made.
        /// </summary>
        private void DumpReports(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder reportsIndexTemplate = new StringBuilder(Templates.Instance["ssrs_reports_index.htm"]);
            int reportsCount = 0;
            StringBuilder reportsIndexContent = new StringBuilder();

            #region Make contents for Reports index
            if (Reports.Any())
            {
                reportsIndexTemplate.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                reportsIndexTemplate.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                // The same filename feeds both the node's link and the written index file, so the
                // TOC entry and the page match.
                var filename = Parent.GetObjectPageName(DictKey + ".Reports", "Reports");

                var myNode = new ChmTocNode("Reports", string.Empty) { File = SsrsItemUtil.GetRefer(true, filename) };
                index.AddElement("Reports", myNode.File);
                parentNode.AddChildNode(myNode);

                // Each report's own pages and TOC nodes are produced inside this loop, before the
                // index page itself is written.
                foreach (ReportItem report in Reports)
                {
                    var tempBuilder = new StringBuilder();
                    tempBuilder.Append("<TR>\n");
                    tempBuilder.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(report.PageName, report.Name)));
                    tempBuilder.Append(HtmlHelper.TableCell(report.Description));
                    tempBuilder.Append("</TR>\n");

                    reportsIndexContent.Append(tempBuilder);

                    reportsCount++;

                    report.Document(files, docOptions, statusReporting, myNode, index);
                }
                HtmlHelper.SelectBlock(reportsIndexTemplate, "REPORTS", reportsCount == 0);
                reportsIndexTemplate.Replace("<!--REPORTS_LIST-->", reportsIndexContent.ToString());
                reportsIndexTemplate.Replace("<!--TOTAL_REPORTS-->", reportsCount.ToString());

                var paging = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(SsrsItemUtil.GetRefer(false, filename), reportsIndexTemplate.ToString(), paging);
            }
            #endregion

            // These run whether or not the block above ran, so the project page's report
            // placeholders are filled in both cases.
            HtmlHelper.SelectBlock(content, "REPORTS", reportsCount == 0);
            content.Replace("<!--REPORTS_LIST-->", reportsIndexContent.ToString());
            content.Replace("<!--TOTAL_REPORTS-->", reportsCount.ToString());
        }
        /// <summary>
        /// When SharedDatasets is off, it returns at once: no index page, no TOC node, no child
        /// pages, and the project page's DATASETS placeholders are left as they are.
        /// </summary>
        private void DumpSharedDataSets(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            if (!docOptions.SsrsOptions.SharedDatasets)
            {
                return;
            }

            StringBuilder sharedDataSetsIndexTemplate = new StringBuilder(Templates.Instance["ssrs_datasets_index.htm"]);
            int sharedDataSetCount = 0;
            StringBuilder sharedDataSetsIndexContent = new StringBuilder();

            #region Make contents for Shared data sets index
            if (SharedDataSets.Any())
            {
                sharedDataSetsIndexTemplate.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                sharedDataSetsIndexTemplate.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                var filename = Parent.GetObjectPageName(DictKey + ".Datasets", "Datasets");

                var myNode = new ChmTocNode("Datasets", string.Empty) { File = SsrsItemUtil.GetRefer(true, filename) };
                index.AddElement("Datasets", myNode.File);
                parentNode.AddChildNode(myNode);

                foreach (DataSetItem dataSet in SharedDataSets)
                {
                    var tempBuilder = new StringBuilder();
                    tempBuilder.Append("<TR>\n");
                    // Each row shows the linked name, the parameter count and the referenced
                    // shared data source.
                    tempBuilder.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dataSet.PageName, dataSet.Name)));
                    tempBuilder.Append(HtmlHelper.TableCell(dataSet.ParameterCount));
                    tempBuilder.Append(HtmlHelper.TableCell(dataSet.SharedDataSourceReference));
                    tempBuilder.Append("</TR>\n");

                    sharedDataSetsIndexContent.Append(tempBuilder);

                    sharedDataSetCount++;

                    dataSet.Document(files, docOptions, statusReporting, myNode, index);
                }

                HtmlHelper.SelectBlock(sharedDataSetsIndexTemplate, "DATASETS", sharedDataSetCount == 0);
                sharedDataSetsIndexTemplate.Replace("<!--DATASETS_LIST-->", sharedDataSetsIndexContent.ToString());
                sharedDataSetsIndexTemplate.Replace("<!--TOTAL_DATASETS-->", sharedDataSetCount.ToString());

                var paging = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(SsrsItemUtil.GetRefer(false, filename), sharedDataSetsIndexTemplate.ToString(), paging);
            }
            #endregion

            HtmlHelper.SelectBlock(content, "DATASETS", sharedDataSetCount == 0);
            content.Replace("<!--DATASETS_LIST-->", sharedDataSetsIndexContent.ToString());
            content.Replace("<!--TOTAL_DATASETS-->", sharedDataSetCount.ToString());
        }
        /// <summary>
        /// Works like DumpSharedDataSets but is gated by SharedDataSources, and its rows show each
        /// data source's type.
        /// </summary>
        private void DumpSharedDataSources(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            if (!docOptions.SsrsOptions.SharedDataSources)
            {
                return;
            }

            StringBuilder sharedDataSourceIndexTemplate = new StringBuilder(Templates.Instance["ssrs_datasource_index.htm"]);
            int dataSourcesCount = 0;
            StringBuilder dataSourcesIndexContent = new StringBuilder();
            #region Make contents for Data sources index
            if (DataSources.Any())
            {
                sharedDataSourceIndexTemplate.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                sharedDataSourceIndexTemplate.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                var filename = Parent.GetObjectPageName(DictKey + ".Datasources", "Datasources");

                var myNode = new ChmTocNode("Datasources", string.Empty) { File = SsrsItemUtil.GetRefer(true, filename) };
                index.AddElement("Datasources", myNode.File);
                parentNode.AddChildNode(myNode);

                foreach (DataSourceItem dataSource in DataSources)
                {
                    var tempBuilder = new StringBuilder();
                    tempBuilder.Append("<TR>\n");
                    tempBuilder.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dataSource.PageName, dataSource.Name)));
                    tempBuilder.Append(HtmlHelper.TableCell(dataSource.DataSourceType));
                    tempBuilder.Append("</TR>\n");

                    dataSourcesIndexContent.Append(tempBuilder);

                    dataSourcesCount++;

                    dataSource.Document(files, docOptions, statusReporting, myNode, index);
                }
                HtmlHelper.SelectBlock(sharedDataSourceIndexTemplate, "DATASOURCES", dataSourcesCount == 0);
                sharedDataSourceIndexTemplate.Replace("<!--DATASOURCES_LIST-->", dataSourcesIndexContent.ToString());
                sharedDataSourceIndexTemplate.Replace("<!--TOTAL_DATASOURCES-->", dataSourcesCount.ToString());

                var paging = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                files.WriteResultFile(SsrsItemUtil.GetRefer(false, filename), sharedDataSourceIndexTemplate.ToString(), paging);
            }
            #endregion

            HtmlHelper.SelectBlock(content, "DATASOURCES", dataSourcesCount == 0);
            content.Replace("<!--DATASOURCES_LIST-->", dataSourcesIndexContent.ToString());
            content.Replace("<!--TOTAL_DATASOURCES-->", dataSourcesCount.ToString());
        }
        /// <summary>
        /// Returns the catalog items whose file names appear in the project file. A name such as
        /// "Sales.Monthly.rdl" matches the report "Sales.Monthly" and no data source of that name.
        /// </summary>
        private static List<ICatalogItem> ReadFromProject(string fullPath, IEnumerable<ICatalogItem> items)
        {
            List<ICatalogItem> newItems = new List<ICatalogItem>();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load fetches no external DTDs or entities that the file refers to.
            // Load throws on a missing file or malformed XML, and that exception reaches the
            // constructor.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(fullPath);

            List<string> dataSources = new List<string>();
            List<string> datasets = new List<string>();
            List<string> reports = new List<string>();

            // These absolute paths need a root element named Project in no namespace; if the file
            // declares a default namespace, none of them match and the result is empty.
            var dataSourceNames = xmlDoc.SelectNodes("/Project/DataSources/ProjectItem/Name");
            var datasetNames = xmlDoc.SelectNodes("/Project/DataSets/ProjectItem/Name");
            var reportNames = xmlDoc.SelectNodes("/Project/Reports/ProjectItem/Name");

            // GetFileName drops any folder part, so an entry "Shared\Main.rds" is matched as
            // "Main.rds".
            if (dataSourceNames != null)
            {
                foreach (XmlNode node in dataSourceNames)
                {
                    // A name with no dot is kept whole.
                    var name = System.IO.Path.GetFileName(node.InnerText);
                    dataSources.Add(name);
                }
            }
            if (datasetNames != null)
            {
                foreach (XmlNode node in datasetNames)
                {
                    var name = System.IO.Path.GetFileName(node.InnerText);
                    datasets.Add(name);
                }
            }
            if (reportNames != null)
            {
                foreach (XmlNode node in reportNames)
                {
                    var name = System.IO.Path.GetFileName(node.InnerText);
                    reports.Add(name);
                }
            }

            // A file listed twice is kept once; a data source and a report both named "Sales"
            // differ by their extensions.
            var listedNames = new HashSet<string>(dataSources.Concat(datasets).Concat(reports));

            // The result follows the order of items, not of the project file. Names compare
            // case-sensitively, so "sales.rdl" in the file doesn't match an item "Sales" with
            // extension ".rdl". Listed names with no catalog item are simply left over.
            foreach (var item in items)
            {
                // A listed name is taken out when its first catalog item goes through, so later
                // items with the same name are skipped.
                if (listedNames.Remove(item.Name + item.FileExtension))
                {
                    newItems.Add(item);
                }
            }
            return newItems;
        }
    }
}
