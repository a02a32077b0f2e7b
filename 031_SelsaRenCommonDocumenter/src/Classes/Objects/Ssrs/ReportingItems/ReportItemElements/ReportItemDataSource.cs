/*
 * Renders one data source of a report as an HTML help page and registers it in the CHM table of
 * contents and index. When the shared data source it references can be found, the page links to
 * it. The shared item is found by name through the parent report, first through Parent as a
 * FolderItem, then through ParentSsrsItem as an SsrsFolder. The connection string and data source
 * type come from that shared item, while the security type and single-transaction flag come from
 * the report's own metadata. Each getter turns an exception into an empty string.
 */
using System;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements
{
    public class ReportItemDataSource : IDocumentableSsrsItem
    {
        public ReportItemDataSource(IDataSource metadata, ReportItem parent)
        {
            Metadata = metadata;
            ParentReport = parent;
        }

        #region Properties

        /// <summary>
        /// Empty whenever no shared data source was found, because access on the null item throws
        /// and the catch returns an empty string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                try
                {
                    return ReferencedSharedDataSourceItem.ConnectionString;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string DataSourceType
        {
            get
            {
                try
                {
                    return ReferencedSharedDataSourceItem.DataSourceType;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private IDataSource Metadata { get; }

        public ReportItem ParentReport { get; set; }

        public string ReferencedDataSource
        {
            get
            {
                try
                {
                    return Metadata.ReferencedDataSource;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The lookup runs again on every read, with no caching; DumpProperties, DataSourceType,
        /// ConnectionString and the page-name property each start their own lookup. It returns null
        /// when the parent is neither folder type, when no item with that name is found, or when
        /// the lookup throws.
        /// </summary>
        private DataSourceItem ReferencedSharedDataSourceItem
        {
            get
            {
                try
                {
                    // When Parent is a FolderItem, its answer is returned even if it is null, and
                    // the SsrsFolder lookup is not tried.
                    FolderItem parentFolder = ParentReport.Parent as FolderItem;
                    if (parentFolder != null)
                    {
                        return parentFolder.GetSharedDataSourceByName(Metadata.ReferencedDataSource);
                    }

                    SsrsFolder parent = ParentReport.ParentSsrsItem as SsrsFolder;
                    if (parent != null)
                    {
                        return parent.GetSharedDataSourceByName(Metadata.ReferencedDataSource);
                    }

                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        private string ReferencedSharedDataSourceItemPageName
        {
            get
            {
                try
                {
                    return ReferencedSharedDataSourceItem.PageName;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string SecurityType
        {
            get
            {
                try
                {
                    return Metadata.SecurityType;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Rendered with bool.ToString as "True" or "False", and empty only when reading the
        /// metadata throws.
        /// </summary>
        public string UseSingleTransaction
        {
            get
            {
                try
                {
                    bool value = Metadata.UseSingleTransaction;
                    return value.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        #region IDocumentableSsrsItem

        public string DictKey
        {
            // For example, parent key "Folder.Report" and data source "Main" give
            // "Folder.Report.DataSource.Main".
            get { return ParentReport.DictKey + ".DataSource." + Name; }
        }

        /// <summary>
        /// This follows the same flow as the data set page, but fills only the property list.
        /// </summary>
        public void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder report = new StringBuilder(Templates.Instance["ssrs_datasource.htm"]);

            report.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            report.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            report.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };

            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(report);

            TopBottomContent topBottom = new TopBottomContent(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);

            files.WriteResultFile(Path, report.ToString(), topBottom);
        }

        public string GetRefer(bool isUrl)
        {
            return SsrsItemUtil.GetRefer(isUrl, PageName);
        }

        public SsrsItemType ItemType { get; private set; }

        public string Name
        {
            get { return Metadata.Name; }
        }

        private string m_pageName = string.Empty;

        /// <summary>
        /// Fetched once through DictKey and Name, then cached; an empty result counts as not
        /// fetched and starts another lookup.
        /// </summary>
        public string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = ParentReport.ParentSsrsItem.Parent.GetObjectPageName(DictKey, Name);
                }

                return m_pageName;
            }
        }

        public string Path
        {
            get { return GetRefer(false); }
        }

        public string Url
        {
            get { return GetRefer(true); }
        }

        #endregion

        /// <summary>
        /// Dump report item connection properties to a string builder
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            string referencedSharedDataSource = string.Empty;
            // If a shared item was found, the name becomes a link to that item's page; otherwise
            // the referenced name is shown as plain text.
            if (ReferencedSharedDataSourceItem != null)
            {
                referencedSharedDataSource = HtmlHelper.MakeHref(ReferencedSharedDataSourceItemPageName, ReferencedDataSource);
            }
            else
            {
                referencedSharedDataSource = ReferencedDataSource;
            }

            properties.Append(HtmlHelper.MakeRow("Referenced data source", referencedSharedDataSource, true));
            properties.Append(HtmlHelper.MakeRow("Security type", SecurityType, true));
            properties.Append(HtmlHelper.MakeRow("Data source type", DataSourceType, true));
            properties.Append(HtmlHelper.MakeRow("Connection string", ConnectionString, true));
            properties.Append(HtmlHelper.MakeRow("Use single transaction", UseSingleTransaction, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
    }
}
