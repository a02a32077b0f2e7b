/*
 * Holds the documentable dimensions of one multidimensional database and writes the Dimensions
 * index page. The constructor loads one SsasDimension per metadata dimension. Document then sets
 * up progress reporting, adds the Dimensions TOC node, and for each dimension appends a table row
 * and documents that dimension at once, writing the index page last.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    internal class SsasDimensionCollection : SsasBaseCollection<SsasDimension>
    {
        public const string CollectionName = "Dimensions";
        public const string NodeName = "Dimensions";

        private string m_pageName;

        public SsasDimensionCollection(SsasDatabaseMultidimensional database) : base(database)
        {
            ReloadMetadata();
        }

        /// <summary>
        /// Example: database Sales gives "Sales.Dimensions", the prefix of every SsasDimension key.
        /// </summary>
        public override string DictKey => Database.Name + ".Dimensions";
        public override string DocumentingString => strings.SsasDocumentingDimensions;
        /// <summary>
        /// Looked up on first read and cached; an empty result is looked up again next time.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Database.Server.GetObjectPageName(DictKey, "Dimensions");
                return m_pageName;
            }
        }
        public override SsasObjectType Type => SsasObjectType.Dimension;

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The partial range is Count, and each SsasDimension advances it once in
            // DumpHierarchies, so progress reaches the end with the last dimension.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();
          

            StringBuilder sbHtml = new StringBuilder(Templates.Instance["ssas_dimensions.htm"]);
            sbHtml.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sbHtml.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode node = new ChmTocNode("Dimensions", string.Empty);
            // The TOC gets the URL form and the file is written at Path.
            node.File = Url;
            index.AddElement("Dimensions", node.File);
            parentNode.AddChildNode(node);

            StringBuilder sb = new StringBuilder();
            int rows = 0;
            foreach (SsasDimension dim in this)
            {
                StringBuilder sbTr = new StringBuilder();
                sbTr.Append("<TR>\n");
                sbTr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dim.PageName, dim.Name)));

                SsasDataSourceView dsv = dim.DataSourceView;
                // A dimension without a data source view gets an empty link cell.
                string dsvPageName = dsv != null ? dsv.PageName : string.Empty;
                string dsvName = dsv != null ? dsv.Name : string.Empty;
                sbTr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dsvPageName, dsvName)));
                
                sbTr.Append(HtmlHelper.TableCell(dim.AttributesCount));
                sbTr.Append(HtmlHelper.TableCell(dim.HierarchiesCount));
                sbTr.Append(HtmlHelper.TableCell(dim.Type));
                sbTr.Append(HtmlHelper.TableCell(dim.Description ?? string.Empty));
                sbTr.Append("</TR>\n");
                sb.Append(sbTr);

                rows++;

                // Each dimension's pages and their children are written before this index page.
                dim.Document(files, docOptions, statusReporting, node, index);
            }

            // The empty flag is set before the list and total are filled in.
            HtmlHelper.SelectBlock(sbHtml, "DIMENSIONS", rows == 0);
            sbHtml.Replace("<!--DIMENSIONS_LIST-->", sb.ToString());
            sbHtml.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            var topbottom = new TopBottomContent(Database.Server.NameFromMetadata,
                Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Dimension), string.Empty, string.Empty);
            files.WriteResultFile(Path, sbHtml.ToString(), topbottom);
        }

        public SsasDimension GetDimension(string name)
        {
            return this[name];
        }

        /// <summary>
        /// Appends one wrapper per metadata dimension, in metadata order; the cast matches the
        /// constructor's SsasDatabaseMultidimensional parameter.
        /// </summary>
        public override void ReloadMetadata()
        {
            foreach (var dim in Database.Metadata.Dimensions)
                Add(new SsasDimension(dim, (SsasDatabaseMultidimensional)Database));
        }
    }
}
