/*
 * Documents a single mining model column on its own page. Its key extends the parent model's key,
 * so page names stay distinct for same-named columns in different models. The page shows the
 * column's properties, including links back to the parent model and to the mining structure passed
 * in. It also shows a table built from the column metadata's own `Columns` collection. `Document`
 * is called from the parent model's `DumpColumns`.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel.MiningModelColumn;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{

    public class SsasMiningModelColumn : IDocumentableSsasDatabaseObject
    {
        #region Fields

        public const string CollectionName = "MiningModelColumns";

        #endregion

        #region Constructors

        /// <summary>
        /// `parent.DictKey` must already be set when this runs; `SsasMiningModel` assigns it before
        /// creating its columns. `parentMiningStructure` is kept only for the link on this page,
        /// while the server is reached through `parent.Parent`.
        /// </summary>
        public SsasMiningModelColumn(SsasMiningModel parent, SsasMiningStructure parentMiningStructure, MiningModelColumnMetadata meta)
        {
            this.Parent = parent;
            this.ParentMiningStructure = parentMiningStructure;
            this.Metadata = meta;

            this.Name = Metadata.Name;
            // Example: model key `Sales.MiningStructures.Churn.MiningModels.Tree` and column Age
            // give `Sales.MiningStructures.Churn.MiningModels.Tree.MiningModelColumns.Age`.
            this.DictKey = Parent.DictKey + ".MiningModelColumns." + this.Name;
            this.PageName = Parent.Parent.Database.Server.GetObjectPageName(DictKey, this.Name);
        }

        #endregion

        #region Properties

        public string Description => Metadata.Description;

        public string Filter => Metadata.Filter;

        public string Id => Metadata.Id;

        public string IsNestedTable => Metadata.IsNestedTable.ToString();

        private MiningModelColumnMetadata Metadata { get; }

        public SsasMiningModel Parent { get; set; }

        public SsasMiningStructure ParentMiningStructure { get; set; }

        public string Usage => Metadata.Usage;

        #endregion

        #region IDocumentableSsasDatabaseObject implementation

        public string DictKey { get; }

        /// <summary>
        /// Follows the same template, TOC and index steps as the model page. This node is added
        /// under the node the model passes in.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_miningmodel_column.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", this.Name);

            var node = new ChmTocNode(this.Name, string.Empty)
            {
                File = this.GetRefer(true)
            };
            index.AddElement(this.Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(content);

            DumpColumns(content, files, docOptions, node, index);

            // The footer names the server and database of the model's structure, read through
            // `Parent.Parent`.
            var footerLeftLink = new TopBottomContent(Parent.Parent.Database.Server.NameFromMetadata, Parent.Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SelsaRen.Common.Documenter.Classes.Objects.Ssas.SsasObjectType.MiningStructure), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), footerLeftLink);
        }

        /// <summary>
        /// The server name comes through `Parent.Parent`, so this page lands in the same SSAS
        /// server folder as its model.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);
            StringBuilder sb = new StringBuilder(string.Empty);

            var databaseDir = "SSAS";
            sb.Append(DocFiles.EncodeFileName(databaseDir));
            sb.Append(delimiter);

            sb.Append(DocFiles.EncodeFileName(Parent.Parent.Database.Server.NameFromMetadata));
            sb.Append(delimiter);
            sb.Append(this.PageName);

            return sb.ToString();
        }

        public string Name { get; }

        public SelsaRen.Common.Documenter.Classes.Objects.Ssas.SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }

        public string Path => this.GetRefer(false);

        public string Url => this.GetRefer(true);

        #endregion

        #region Private methods

        /// <summary>
        /// Rows come directly from the metadata's sub-column list and hold plain text with no
        /// links. `totalColumns` counts those rows, and a zero count is passed to `SelectBlock` for
        /// the COLUMNS block.
        /// </summary>
        private void DumpColumns(StringBuilder content, DocFiles files, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            int totalColumns = 0;

            StringBuilder sb = new StringBuilder();

            foreach (var column in Metadata.Columns)
            {
                var row = new StringBuilder();
                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(column.Name));
                row.Append(HtmlHelper.TableCell(column.IsNestedTable.ToString()));
                row.Append(HtmlHelper.TableCell(column.Usage));
                row.Append(HtmlHelper.TableCell(column.Filter));
                row.Append(HtmlHelper.TableCell(column.Description));
                row.Append("</TR>\n");

                sb.Append(row);

                totalColumns++;
            }

            HtmlHelper.SelectBlock(content, "COLUMNS", totalColumns == 0);
            content.Replace("<!--COLUMNS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_ROWS-->", totalColumns.ToString());
        }

        /// <summary>
        /// The parent links use bare page names. Per both `GetRefer` methods, the model page lies
        /// in the same server folder as this page.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(HtmlHelper.MakeRow("Is nested table", this.IsNestedTable, true));

            var parentModel = HtmlHelper.MakeHref(Parent.PageName, Parent.Name);
            sb.Append(HtmlHelper.MakeRow("Parent mining model", parentModel, true));

            string parentMiningStructerPageLink = HtmlHelper.MakeHref(ParentMiningStructure.PageName, ParentMiningStructure.Name);
            sb.Append(HtmlHelper.MakeRow("Parent mining structure", parentMiningStructerPageLink, true));
            sb.Append(HtmlHelper.MakeRow("Usage", this.Usage, true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        #endregion
    }
}
