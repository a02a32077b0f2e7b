/*
 * Renders one report data set as an HTML help page and hooks it into the CHM table of contents and
 * index. Document loads the data set template, fills its placeholders through the Dump methods,
 * and writes the page to the path built from PageName. The properties read the loader's IDataSet
 * metadata and turn any exception into an empty string or an empty list, so a data set whose
 * query, fields or filters cannot be read still renders. ParentReport must be set before DictKey,
 * PageName, Path or Url are read, since each of them goes through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements
{
    /// <summary>
    /// Wraps one data set of a report; the metadata is fixed at construction, and the parent report
    /// supplies the key prefix and the page-name lookup.
    /// </summary>
    public class ReportItemDataSet : IDocumentableSsrsItem
    {
        public ReportItemDataSet(IDataSet metadata, ReportItem parent)
        {
            Metadata = metadata;

            ParentReport = parent;
        }

        #region Properties
       
        /// <summary>
        /// Reads the query's command type, or returns an empty string when reaching the query
        /// throws.
        /// </summary>
        public string CommandType
        {
            get
            {
                try
                {
                    return Metadata.Query.CommandType;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string DataSourceName
        {
            get
            {
                try
                {
                    return Metadata.Query.DataSourceName;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Field count as text, e.g. "3" for three fields; any failure while reaching or counting
        /// the fields gives an empty string rather than "0", so the value in the row stays blank.
        /// </summary>
        public string FieldCount
        {
            get
            {
                try
                {
                    int count = Metadata.Fields.Count();
                    return count.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Feeds DumpFields; if reading the fields throws, it falls back to an empty list, so the
        /// loop there builds no rows.
        /// </summary>
        private IEnumerable<IDataSetField> Fields
        {
            get
            {
                try
                {
                    return Metadata.Fields;
                }
                catch
                {
                    return new List<IDataSetField>();
                }
            }
        }

        public string FilterCount
        {
            get
            {
                try
                {
                    int count = Metadata.Filters.Count();
                    return count.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private IEnumerable<IDataSetFilter> Filters
        {
            get
            {
                try
                {
                    return Metadata.Filters;
                }
                catch
                {
                    return new List<IDataSetFilter>();
                }
            }
        }

        private IDataSet Metadata { get; }

        private IEnumerable<IDataSetQueryParameter> Parameters
        {
            get
            {
                try
                {
                    return Metadata.Query.Parameters;
                }
                catch
                {
                    return new List<IDataSetQueryParameter>();
                }
            }
        }

        public string ParametersCount
        {
            get
            {
                try
                {
                    int count = Metadata.Query.Parameters.Count();
                    return count.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public ReportItem ParentReport { get; set; }

        /// <summary>
        /// The getter reads the command text from the metadata once and caches it in m_query, and
        /// an explicit set overrides it. If the command text is null, the cache stays null and the
        /// metadata is read again on the next access.
        /// </summary>
        public string Query
        {
            get
            {
                try
                {
                    if (m_query == null)
                    {
                        m_query = Metadata.Query.CommandText;
                    }

                    return m_query;
                }
                catch
                {
                    return string.Empty;
                }
            }

            set
            {
                m_query = value;
            }
        }

        /// <summary>
        /// Name of the shared data set this data set points to, or empty when reaching it throws.
        /// </summary>
        public string ReferencedSharedDataSet
        {
            get
            {
                try
                {
                    return Metadata.SharedDataSet.SharedDataSetReference;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        #region IDocumentableSsrsItem

        /// <summary>
        /// This is the key under which the parent's page-name lookup knows the item, e.g. parent
        /// key "Folder.Report" and data set "Sales" give "Folder.Report.DataSet.Sales".
        /// </summary>
        public string DictKey
        {
            get { return ParentReport.DictKey + ".DataSet." + Name; }
        }

        /// <summary>
        /// The TOC node is created and registered before the Dump calls, and the page is written
        /// last, once every placeholder has been replaced.
        /// </summary>
        public void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Every later Replace and SelectBlock call edits this one builder in place.
            StringBuilder report = new StringBuilder(Templates.Instance["ssrs_report_dataset.htm"]);

            report.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            report.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            report.Replace("<!--NAMEHEADER-->", Name);

            // The TOC node's file is the Url form of the page reference, while the file written at
            // the end uses the Path form.
            ChmTocNode node = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };

            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(report);
            DumpParameters(report);
            DumpFields(report);
            DumpFilters(report);
            DumpQuery(report);

            // The written page gets empty header and footer content.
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
        /// The value is looked up once through the parent report's ParentSsrsItem.Parent, using
        /// DictKey and Name. The empty string marks it as not yet fetched, so an empty result is
        /// looked up again on each read.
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

        /// <summary>
        /// Path and Url differ only in the flag passed to SsrsItemUtil.GetRefer: Path names the
        /// file to write and Url is the link target.
        /// </summary>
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
        /// Backing cache for Query; it stays null until the first successful read or an explicit
        /// set.
        /// </summary>
        private string m_query;

        /// <summary>
        /// Adds the list of report data set fields
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpFields(StringBuilder content)
        {
            // Each row has six cells, but only the name, data field and type name are filled; the
            // last three cells stay blank.
            int totalFields = 0;
            StringBuilder fieldsSb = new StringBuilder();
            foreach (IDataSetField dsField in Fields)
            {
                StringBuilder sbField = new StringBuilder();
                sbField.Append("<TR>\n");
                sbField.Append(HtmlHelper.TableCell(dsField.Name));
                sbField.Append(HtmlHelper.TableCell(dsField.DataField));
                sbField.Append(HtmlHelper.TableCell(dsField.TypeName));
                sbField.Append(HtmlHelper.TableCell(String.Empty));
                sbField.Append(HtmlHelper.TableCell(String.Empty));
                sbField.Append(HtmlHelper.TableCell(String.Empty));
                sbField.Append("</TR>\n");
                fieldsSb.Append(sbField);
                totalFields++;
            }

            // The flag passed is true when no field rows were built; a data set whose fields could
            // not be read gives an empty list and a total of "0".
            HtmlHelper.SelectBlock(content, "FIELDS", totalFields == 0);
            content.Replace("<!--FIELDS_LIST-->", fieldsSb.ToString());
            content.Replace("<!--TOTAL_FIELDS-->", totalFields.ToString());
        }

        /// <summary>
        /// Adds the list of report data set filters
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpFilters(StringBuilder content)
        {
            int totalFilters = 0;
            StringBuilder filtersSb = new StringBuilder();
            foreach (IDataSetFilter filter in Filters)
            {
                StringBuilder sbFilter = new StringBuilder();
                sbFilter.Append("<TR>\n");
                sbFilter.Append(HtmlHelper.TableCell(filter.Expression));
                sbFilter.Append(HtmlHelper.TableCell(filter.Operator));
                sbFilter.Append("</TR>\n");
                filtersSb.Append(sbFilter);
                totalFilters++;
            }

            // This follows the same pattern as the field list: each filter row holds the filter's
            // expression and operator, and the count fills TOTAL_FILTERS.
            HtmlHelper.SelectBlock(content, "FILTERS", totalFilters == 0);
            content.Replace("<!--FILTERS_LIST-->", filtersSb.ToString());
            content.Replace("<!--TOTAL_FILTERS-->", totalFilters.ToString());
        }

        /// <summary>
        /// Adds the list of report data set parameters
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpParameters(StringBuilder content)
        {
            int totalParams = 0;
            StringBuilder paramsSb = new StringBuilder();

            // Each query parameter adds a single-cell row holding only its name.
            foreach (IDataSetQueryParameter p in Parameters)
            {
                StringBuilder sbParam = new StringBuilder();
                sbParam.Append("<TR>\n");
                sbParam.Append(HtmlHelper.TableCell(p.Name));
                sbParam.Append("</TR>\n");
                paramsSb.Append(sbParam);
                totalParams++;
            }

            HtmlHelper.SelectBlock(content, "PARAMETERS", totalParams == 0);
            content.Replace("<!--PARAMETERS_LIST-->", paramsSb.ToString());
            content.Replace("<!--TOTAL_PARAMETERS-->", totalParams.ToString());
        }

        /// <summary>
        /// Dump report data set properties to a string builder
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpProperties(StringBuilder content)
        {
            // A row shows an empty value when the matching property caught an exception.
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Data source name", DataSourceName, true));
            properties.Append(HtmlHelper.MakeRow("Referenced data set", ReferencedSharedDataSet, true));
            properties.Append(HtmlHelper.MakeRow("Command type", CommandType, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }

        /// <summary>
        /// Dumps the query text definition to a string builder
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpQuery(StringBuilder content)
        {
            // Reading Query may cache the command text in m_query as a side effect.
            string query = Query;
            if (!string.IsNullOrEmpty(query))
            {
                // Only non-empty text is colour-coded as T-SQL and wrapped in a DDL block; a blank
                // query passes through unchanged.
                query = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(query));
            }

            content.Replace("<!--QUERY-->", query);
            // The query block's flag is set after the placeholder replacement and is true when
            // there is no query text to show.
            HtmlHelper.SelectBlock(content, "QUERY", String.IsNullOrEmpty(query));
        }
    }
}
