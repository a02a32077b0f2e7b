/*
 * Documents one mining model and its columns. The constructor derives the model's key and page
 * name through the server and wraps each column's metadata in an `SsasMiningModelColumn`, so
 * column page names exist as soon as the model is built. `Document` writes the model page and adds
 * its TOC node under the supplied parent. `DumpColumns` lists each column in a table and also
 * calls that column's `Document` with the model's node as parent, so column pages nest beneath the
 * model in the TOC. Column pages are therefore written before the model page itself.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{

    public class SsasMiningModel: IDocumentableSsasDatabaseObject
    {
        #region Fields

        public const string CollectionName = "MiningModels";

        #endregion

        #region Constructors

        /// <summary>
        /// `DictKey` and `PageName` are assigned before the column loop. This order is required
        /// because each column's constructor builds its key from `Parent.DictKey`.
        /// </summary>
        public SsasMiningModel(SsasMiningStructure parent, MiningModelMetadata meta)
        {
            this.Parent = parent;
            this.Metadata = meta;

            this.Name = Metadata.Name;
            // Example: database Sales, structure Churn and model Tree give
            // `Sales.MiningStructures.Churn.MiningModels.Tree`.
            this.DictKey = Parent.Database.Name + ".MiningStructures." + Parent.Name + ".MiningModels." + this.Name;
            this.PageName = Parent.Database.Server.GetObjectPageName(DictKey, this.Name);

            // Columns are wrapped in metadata order, and that order is kept in the column table
            // and in the TOC.
            foreach (SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel.MiningModelColumn.MiningModelColumnMetadata columnMetadata in Metadata.Columns)
            {
                this.Columns.Add(new SsasMiningModelColumn(this, parent, columnMetadata));
            }
        }

        #endregion

        #region Properties

        public string Algorithm => Metadata.Algorithm;

        public string AllowDrillThrough => Metadata.AllowDrillThrough.ToString();

        public string Collation => Metadata.Collation;

        public string ColumnsCount => Metadata.Columns.Count.ToString();

        /// <summary>
        /// The timestamps use `CultureInfo.CurrentCulture`, so the rendered dates depend on the
        /// locale of the machine producing the documentation.
        /// </summary>
        public string DateCreated => Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture);

        public string Description => Metadata.Description;

        public string Id => Metadata.Id;

        public string IsLoaded => Metadata.IsLoaded.ToString();

        public string Language => Metadata.Language.ToString();

        public string LastProcessed => Metadata.LastProcessed.ToString(CultureInfo.CurrentCulture);

        public string LastSchemaUpdate => Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture);

        private MiningModelMetadata Metadata { get; }

        public SsasMiningStructure Parent { get; set; }

        /// <summary>
        /// The list is created by its initializer before the constructor body runs, so it is ready
        /// when the constructor fills it.
        /// </summary>
        public List<SsasMiningModelColumn> Columns { get; } = new List<SsasMiningModelColumn>();

        #endregion

        #region IDocumentableSsasDatabaseObject implementation

        public string DictKey { get; }

        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_miningmodel.htm"]);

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

            // The model's own node is passed on so that each column's TOC entry becomes its child.
            DumpColumns(content, files, statusReporting, docOptions, node, index);

            var footerLeftLink = new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SelsaRen.Common.Documenter.Classes.Objects.Ssas.SsasObjectType.MiningStructure), string.Empty, string.Empty);
            // Written after `DumpColumns`, so all column pages already exist when the model page
            // is saved.
            files.WriteResultFile(Path, content.ToString(), footerLeftLink);
        }

        /// <summary>
        /// Same layout as the other SSAS objects: the encoded SSAS folder, the encoded server name
        /// and `PageName`, joined by the delimiter chosen by `isUrl`.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);
            StringBuilder sb = new StringBuilder(string.Empty);

            var databaseDir = "SSAS";
            sb.Append(DocFiles.EncodeFileName(databaseDir));
            sb.Append(delimiter);

            sb.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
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
        /// For each wrapped column, this emits a row that links to the column's page, then
        /// documents that column. `totalColumns` ends equal to `Columns.Count`.
        /// </summary>
        private void DumpColumns(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            int totalColumns = 0;

            StringBuilder sb = new StringBuilder();

            foreach (var column in Columns)
            {
                var row = new StringBuilder();
                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(column.PageName, column.Name)));
                row.Append(HtmlHelper.TableCell(column.IsNestedTable));
                row.Append(HtmlHelper.TableCell(column.Usage));
                row.Append(HtmlHelper.TableCell(column.Filter));
                row.Append(HtmlHelper.TableCell(column.Description));
                row.Append("</TR>\n");

                sb.Append(row);

                totalColumns++;

                // Documenting inside the loop keeps the TOC child order the same as the table row
                // order.
                column.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // The block is selected by whether the model has no columns, before the list and count
            // markers are filled.
            HtmlHelper.SelectBlock(content, "COLUMNS", totalColumns == 0);
            content.Replace("<!--COLUMNS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_ROWS-->", totalColumns.ToString());
        }

        /// <summary>
        /// Nine property rows in a fixed order. The description is read straight from the metadata,
        /// which gives the same value as the `Description` property.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(HtmlHelper.MakeRow("Algorithm", this.Algorithm, true));
            sb.Append(HtmlHelper.MakeRow("Allow drill through", this.AllowDrillThrough, true));
            sb.Append(HtmlHelper.MakeRow("Collation", this.Collation, true));
            sb.Append(HtmlHelper.MakeRow("Date created", this.DateCreated, true));
            sb.Append(HtmlHelper.MakeRow("Description", this.Metadata.Description, true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", this.IsLoaded, true));
            sb.Append(HtmlHelper.MakeRow("Language", this.Language, true));
            sb.Append(HtmlHelper.MakeRow("Last processed", this.LastProcessed, true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", this.LastSchemaUpdate, true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        #endregion
    }
}
