/*
 * Represents one perspective of a tabular model and writes its page listing the tables and columns
 * it includes. The counts come from the perspective's dimension and attribute metadata, and
 * PageName is looked up lazily from the server by DictKey. DumpTables builds one fragment per
 * perspective dimension. When the owning database can resolve the dimension to a table and an
 * attribute to a column, it links them to their own pages; otherwise the column shows as plain
 * text and the table link is empty.
 */
using System.ComponentModel;
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveAttribute;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    public class SsasPerspective : SsasDatabaseObject<PerspectiveMetadata>
    {
        public SsasPerspective(PerspectiveMetadata meta, SsasDatabaseTabular database) : base(meta, database)
        {
            Name = meta.Name;
        }

        /// <summary>
        /// A null attribute list counts as zero; for example, dimensions with 3, null and 2
        /// attributes give "5".
        /// </summary>
        public string ColumnCount => Metadata.Dimensions.Sum(dimension => dimension.Attributes?.Count ?? 0).ToString();
        public override string DictKey => Database.Name + ".Perspectives." + Name;
        /// <summary>
        /// Shown as the text "True" or "False".
        /// </summary>
        public string IsLoaded => Metadata.IsLoaded.ToString();
        public override SsasObjectType ObjectType => SsasObjectType.Perspective;

        public override string PageName
        {
            get
            {
                // The page name is cached after the first lookup, and an empty result is looked up
                // again on the next read.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                }
                return m_pageName;
            }
        }
        /// <summary>
        /// Each perspective dimension is shown as one table, so this is the number of dimensions.
        /// </summary>
        public string TableCount => Metadata.Dimensions.Count.ToString();

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // This perspective is reported to progress before the cancel check; a cancel ends the
            // whole run.
            statusReporting.NextPartial(false,string.Format(Properties.strings.SsasDocumentingPerspective, Name));
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var content = new StringBuilder(Templates.Instance["ssas_perspective_tabular.htm"]);

            // image dir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // namehdr
            content.Replace("<!--NAMEHEADER-->", Name);

            var node = new ChmTocNode(Name);
            node.File = Url;

            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // Must run before DumpTables only in the sense that the two fill separate
            // placeholders; the order does not change the output.
            DumpProperties(content);

            // tables and columns
            DumpTables(content, docOptions);

            var topBottomShape = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Connection));
            files.WriteResultFile(Path, content.ToString(), topBottomShape);
        }

        #region PRIVATE METHODS

        private void DumpProperties(StringBuilder content)
        {
            var sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            sb.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        /// <summary>
        /// Concatenates one filled table fragment per dimension into FRAGMENT_TABLE_LIST, then sets
        /// the TABLES block and the table total.
        /// </summary>
        private void DumpTables(StringBuilder content, DocOptions docOptions)
        {
            var frag1 = new StringBuilder();

            var totaltables = 0;

            foreach (var dimension in Metadata.Dimensions)
            {
                // A fresh copy of the fragment template is taken for each dimension, so
                // placeholders are replaced in that copy only.
                var frag2 = new StringBuilder(Templates.Instance["ssas_fragment_perspective_table.htm"]);

                // image dir
                frag2.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                frag2.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

                // Replaces the bare token TABIDX with the zero-based position of the table, so the
                // second table gets "1".
                frag2.Replace("TABIDX", totaltables.ToString());
                frag2.Replace("<!--TABLE_NAME-->", dimension.CubeDimension.Name);

                var totalcolumns = 0;

                var sb = new StringBuilder();


                // The dimension id is matched ordinally against table ids; table stays null when
                // none matches, and then every column in this fragment is left unlinked.
                var table = ((SsasDatabaseTabular)Database).GetTableById(dimension.CubeDimensionId);
                string tableHref = table != null ? table.PageName : string.Empty;

                foreach (var attribute in dimension.Attributes)
                {
                    var tmpItem = new StringBuilder();

                    tmpItem.Append("<TR>\n");
                    // The default cell is the attribute's plain name, used when either the table
                    // or the column cannot be resolved.
                    string columnHref = attribute.Attribute.Name;
                    if (table != null)
                    {
                        // The column is looked up by the attribute id; a null result keeps the
                        // plain name.
                        var column = table.GetTableColumnById(attribute.AttributeId);

                        if (column != null)
                        {
                            var columnName = column.Name;
                            columnHref = HtmlHelper.MakeHref(column.PageName, columnName);
                        }
                    }

                    tmpItem.Append(HtmlHelper.TableCell(columnHref));
                    tmpItem.Append(HtmlHelper.TableCell(attribute.Attribute.Type.ToString()));
                    tmpItem.Append(HtmlHelper.TableCell(attribute.Attribute.Description));
                    tmpItem.Append("</TR>\n");

                    sb.Append(tmpItem);

                    totalcolumns += 1;
                }

                // Whether this table has no columns decides the COLUMNS block, before the rows and
                // the count are inserted.
                HtmlHelper.SelectBlock(frag2, "COLUMNS", totalcolumns == 0);
                frag2.Replace("<!--COLUMNS_LIST-->", sb.ToString());
                frag2.Replace("<!--TOTAL_COLUMNS-->", totalcolumns.ToString());
                // The href is empty when the dimension did not resolve to a table.
                frag2.Replace("<!--TABLE_HREF-->", tableHref);

                frag1.Append(frag2);

                // The counter doubles as the next TABIDX value and as the final table total.
                totaltables += 1;
            }

            content.Replace("<!--FRAGMENT_TABLE_LIST-->", frag1.ToString());

            HtmlHelper.SelectBlock(content, "TABLES", totaltables == 0);
            content.Replace("<!--TOTAL_TABLES-->", totaltables.ToString());
        }
        #endregion PRIVATE METHODS
    }
}
