/*
 * Wraps one shared dataset from the report server catalog and renders it as an HTML page in the
 * generated help. Each property reads the nested dataset metadata inside a catch-all. If any link
 * in that chain is missing, the property returns an empty string or an empty list instead of
 * throwing. Document fills the ssrs_dataset.htm template. It adds a table-of-contents node and an
 * index entry, then the private Dump methods replace the property, parameter, field and query
 * markers. The page is then written to the item's Path. The folder page also reads ParameterCount
 * and SharedDataSourceReference for its dataset table.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems
{
	using System;
    using System.Collections.Generic;
    using System.Linq;
    using Base;
    using Enums;
    using global::SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces.ReportingItems;
    using global::SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
    using global::SelsaRen.Common.Documenter.Classes.Options;
    using Helpers;
	using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;
	using SSRSLoader.Interfaces.CatalogItems;
	using SSRSLoader.CatalogItems;
	using SB = System.Text.StringBuilder;

	/// <summary>
    /// Represents a dataset item from a report.
    /// </summary>
    public class DataSetItem : ReportingItem<ISharedDataSet>
    {
        /// <summary>
        /// Creates a new instance of a dataset item.
        /// </summary>
        /// <param name="baseMetadata">The metadata from a dataset.</param>
        /// <param name="parentSsrsItem">The SSRS item.</param>
        /// <param name="parent">The parent reporting item.</param>
        public DataSetItem(
            ISharedDataSet baseMetadata,
            SsrsItem parentSsrsItem,
            IReportingItem<SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem> parent = null)
            : base(baseMetadata, parentSsrsItem, parent)
        {
            this.ItemType = SsrsItemType.Dataset;
        }

        /// <summary>
        /// The catalog path of the item.
        /// </summary>
        public string DataSetPath
        {
            get
            {
                // Any exception while reading the path, including one from a null Metadata, is
                // swallowed and shows up as an empty cell.
                try
                {
                    return this.Metadata.Path;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The data source set of the dataset.
        /// </summary>
        public string DataSource
        {
            get
            {
                // If Definition, DataSet or Query is null, the catch returns an empty string, so
                // the Data source row still renders.
                try
                {
                    return this.Metadata.Definition.DataSet.Query.DataSourceName;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private IEnumerable<IDataSetField> Fields
        {
            get
            {
                // Returns an empty list when the chain cannot be read, so DumpFields produces zero
                // rows rather than failing.
                try
                {
                    return this.Metadata.Definition.DataSet.Fields;
                }
                catch
                {
                    return new List<IDataSetField>();
                }
            }
        }

        /// <summary>
        /// The count of parameters in the dataset.
        /// </summary>
        public string ParameterCount
        {
            get
            {
                // The count is returned as text so it can go straight into a table cell. Two
                // parameters give "2" and none give "0". An unreadable chain gives an empty
                // string, and that includes a null Parameters sequence, which makes Count throw.
                try
                {
                    int count = this.Metadata.Definition.DataSet.Query.Parameters.Count();
                    return count.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private IEnumerable<IDataSetQueryParameter> Parameters {
            get
            {
                // Uses the same fallback as Fields: an unreadable chain becomes an empty list, so
                // DumpParameters writes no rows and reports a total of 0.
                try
                {
                    return this.Metadata.Definition.DataSet.Query.Parameters;
                }
                catch
                {
                    return new List<IDataSetQueryParameter>();
                }
            }
        }

        /// <summary>
        /// The T-SQL query to be ran.
        /// </summary>
        public string Query
        {
            get
            {
                // CommandText is the raw query text; when it is empty, DumpQuery inserts nothing
                // and flags the query block as empty.
                try
                {
                    return this.Metadata.Definition.DataSet.Query.CommandText;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The shared datasource reference.
        /// </summary>
        public string SharedDataSourceReference
        {
            get
            {
                // Read from the dataset's shared-dataset element rather than from the query, and
                // shown in the folder's dataset table; any failure yields an empty string.
                try
                {
                    return this.Metadata.Definition.DataSet.SharedDataSet.SharedDataSetReference;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Documents the dataset item.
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
            // The builder is a copy of the template text, so each Replace changes only this page
            // and never the string held by Templates.
            var content = new SB(Templates.Instance["ssrs_dataset.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", this.Name);
            // The TOC node and the index entry both point at the URL form of the reference, while
            // the page itself is written to Path below.
            var node = new ChmTocNode(this.Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(this.Name, node.File);
            parentNode.AddChildNode(node);
            // Each Dump method replaces only its own markers, so these four calls fill separate
            // sections of the same builder.
            this.DumpProperties(content);
            this.DumpParameters(content);
            this.DumpFields(content);
            this.DumpQuery(content);
            // All five header and footer parts are empty strings.
            TopBottomContent topBottomContent = new TopBottomContent(
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);

            files.WriteResultFile(this.Path, content.ToString(), topBottomContent);
        }

        /// <summary>
        /// Dumps the fields into the content variable.
        /// </summary>
        /// <param name="content">The content variable.</param>
        private void DumpFields(SB content)
        {
            int count = 0;
            SB listContent = new SB();

            // Builds one table row per field with the name, data field and type name. With three
            // fields the list holds three rows and TOTAL_FIELDS becomes "3".
            foreach (IDataSetField field in this.Fields)
            {
                SB linkBuilder = new SB();
                linkBuilder.Append("<TR>\n");
                linkBuilder.Append(HtmlHelper.TableCell(field.Name));
                linkBuilder.Append(HtmlHelper.TableCell(field.DataField));
                linkBuilder.Append(HtmlHelper.TableCell(field.TypeName));
                linkBuilder.Append("</TR>\n");
                listContent.Append(linkBuilder);
                count++;
            }

            // The flag is true only when no field rows were built; the same count then fills the
            // total marker.
            HtmlHelper.SelectBlock(content, "FIELDS", count == 0);
            content.Replace("<!--FIELDS_LIST-->", listContent.ToString());
            content.Replace("<!--TOTAL_FIELDS-->", count.ToString());
        }

        /// <summary>
        /// Dumps the parameters into the content variable.
        /// </summary>
        /// <param name="content">The content variable.</param>
        private void DumpParameters(SB content)
        {
            int count = 0;
            SB listContent = new SB();

            // Each parameter row has five cells; Nullable, OmitFromQuery and ReadOnly are
            // converted with ToString before being placed in a cell.
            foreach (IDataSetQueryParameter parameter in this.Parameters)
            {
                SB linkBuilder = new SB();
                linkBuilder.Append("<TR>\n");
                linkBuilder.Append(HtmlHelper.TableCell(parameter.Name));
                linkBuilder.Append(HtmlHelper.TableCell(parameter.DbType));
                linkBuilder.Append(HtmlHelper.TableCell(parameter.Nullable.ToString()));
                linkBuilder.Append(HtmlHelper.TableCell(parameter.OmitFromQuery.ToString()));
                linkBuilder.Append(HtmlHelper.TableCell(parameter.ReadOnly.ToString()));
                linkBuilder.Append("</TR>\n");
                listContent.Append(linkBuilder);
                count++;
            }

            // The flag is true when no parameter rows were built, which is also the case when
            // Parameters fell back to an empty list.
            HtmlHelper.SelectBlock(content, "PARAMETERS", count == 0);
            content.Replace("<!--PARAMETERS_LIST-->", listContent.ToString());
            content.Replace("<!--TOTAL_PARAMETERS-->", count.ToString());
        }

        /// <summary>
        /// Dumps the properties into the content variable.
        /// </summary>
        /// <param name="content">The content variable.</param>
        private void DumpProperties(SB content)
        {
            var htmlString = new SB();
            // Only two rows are shown; a value that could not be read appears as an empty cell
            // because the properties return empty strings.
            htmlString.Append(HtmlHelper.MakeRow("Path", this.DataSetPath, true));
            htmlString.Append(HtmlHelper.MakeRow("Data source", this.DataSource, true));
            content.Replace("<!--PROPERTY_LIST-->", htmlString.ToString());
        }

        /// <summary>
        /// Dumps the query into the content variable.
        /// </summary>
        /// <param name="content">The content variable.</param>
        private void DumpQuery(SB content)
        {
            string query = this.Query;

            // Only a non-empty query is colour-coded as T-SQL and wrapped in a block; an empty one
            // is inserted as-is.
            if (!string.IsNullOrEmpty(query))
            {
                query = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(query));
            }

            content.Replace("<!--QUERY-->", query);
            // The emptiness check runs on the value after wrapping, so it matches what was
            // actually inserted into the page.
            HtmlHelper.SelectBlock(content, "QUERY", string.IsNullOrEmpty(query));
        }
    }
}
