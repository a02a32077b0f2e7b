/*
 * Wraps one tabular column's attribute metadata and writes its documentation page, with a TOC
 * entry and index entry under the owning table's Columns node. The constructor derives the
 * dictionary key and page name immediately from the parent table, so the parent's DictKey and
 * Database must already be available. GetRefer turns that page name into the file path or URL that
 * Document uses. Display properties turn missing or nullable metadata values into empty strings,
 * and DumpProperties picks extra rows based on the database's scripting language.
 */
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeAttribute;
using SSASLoader.MetadataModels.Server.Database.Dimension.Relationship;
using System;
using System.Text;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute.AttributeRelationship;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    public class SsasTableColumn : IDocumentableSsasDatabaseObject
    {
        #region Constructors

        public const string CollectionName = "Columns";
        /// <summary>
        /// For example, table key "Sales.Tables.Customer" and column "Id" give DictKey
        /// "Sales.Tables.Customer.Columns.Id". The page name is fetched once here and never
        /// recomputed, unlike the table's lazily cached PageName.
        /// </summary>
        public SsasTableColumn(SsasTable parent, CubeAttributeMetadata meta)
        {
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Attribute.Name;
            DictKey = Parent.DictKey + ".Columns." + Name;
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }


        #endregion

        #region Properties

        private CubeAttributeMetadata Metadata { get; }

        public SsasTable Parent { get; set; }
        /// <summary>
        /// Returns an empty string when the attribute has no data type.
        /// </summary>
        public string DataType => Metadata.Attribute.DataType != null ? Metadata.Attribute.DataType.ToString() : string.Empty;
        public string Description => Metadata.Attribute.Description ?? string.Empty;
        public string Format => Metadata.Attribute.Format ?? string.Empty;
        public string Id => Metadata.Attribute.Id;
        /// <summary>
        /// "True" exactly when the attribute has a default member, otherwise "False".
        /// </summary>
        public string IsDefaultFieldSet => (Metadata.Attribute.DefaultMember != null).ToString();
        /// <summary>
        /// IsExpression and RowIdentifier are nullable. A missing value gives an empty string;
        /// otherwise the text is "True" or "False".
        /// </summary>
        public string IsExpression => Metadata.Attribute.IsExpression.HasValue ? Metadata.Attribute.IsExpression.ToString() : string.Empty;
        public string RowIdentifier => Metadata.Attribute.RowIdentifier.HasValue ? Metadata.Attribute.RowIdentifier.ToString() : string.Empty;
        #endregion

        #region Interface implementation

        /// <summary>
        /// Called by SsasTable.DumpColumns with the Columns TOC node as parent. Unlike the table's
        /// Document, it reports no progress and does not check the stop flag.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            //get name of the template file
            //dump content of the file
            //create and cut content sectors
            //make some html replacements
            //write file
            var content = new StringBuilder(Templates.Instance["ssas_table_column.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode tableColumnNode = new ChmTocNode(Name, String.Empty);
            tableColumnNode.File = GetRefer(true);

            index.AddElement(Name, tableColumnNode.File);

            parentNode.AddChildNode(tableColumnNode); //adding to the parent node
            DumpProperties(content);
            DumpRelationships(content);


            TopBottomContent templateTop = new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), templateTop);
        }

        /// <summary>
        /// Joins "SSAS", the encoded server name and PageName with the delimiter that
        /// SqlObject.GetDelimiter picks for isUrl, so Path and Url differ only in that separator.
        /// PageName is appended as it is, without EncodeFileName.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);
            StringBuilder refer = new StringBuilder(string.Empty);
            string category = "SSAS";
            refer.Append(DocFiles.EncodeFileName(category));
            refer.Append(delimiter);
            refer.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            refer.Append(delimiter);
            refer.Append(PageName);

            return refer.ToString();
        }

        public string DictKey { get; }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        #endregion

        #region Private methods

        /// <summary>
        /// Data type always comes first. ASSL adds Format and the default-field flag before the
        /// common Is expression and Description rows. TMSL appends its source and modelling rows
        /// after those common rows. For TMSL, calling ToString on a nullable RowIdentifier with no
        /// value gives an empty string, the same as the RowIdentifier property.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder html = new StringBuilder();
            html.Append(HtmlHelper.MakeRow("Data type", DataType, true));
            if (Metadata.ParentDatabase.ScriptingLanguage == "ASSL")
            {
                html.Append(HtmlHelper.MakeRow("Format", Format, true));
                html.Append(HtmlHelper.MakeRow("Is default field set", IsDefaultFieldSet, true));
            }
            html.Append(HtmlHelper.MakeRow("Is expression", IsExpression, true));
            html.Append(HtmlHelper.MakeRow("Description", Description, true));
            if (Metadata.ParentDatabase.ScriptingLanguage == "TMSL")
            {
                html.Append(HtmlHelper.MakeRow("Data Category", Metadata.Attribute.DataCategory, true));
                html.Append(HtmlHelper.MakeRow("Default image",Metadata.Attribute.DefaultImage.ToString(), true));
                html.Append(HtmlHelper.MakeRow("Default label", Metadata.Attribute.DefaultLabel.ToString(), true));
                html.Append(HtmlHelper.MakeRow("Hidden", Metadata.Attribute.Hidden.ToString(), true));
                html.Append(HtmlHelper.MakeRow("Keep unique rows", Metadata.Attribute.KeepUniqueRows.ToString(), true));
                html.Append(HtmlHelper.MakeRow("Nullable", Metadata.Attribute.Nullable.ToString(), true));
                html.Append(HtmlHelper.MakeRow("Row identifier", Metadata.Attribute.RowIdentifier.ToString(), true));
                html.Append(HtmlHelper.MakeRow("Source schema name", Metadata.Attribute.SourceSchemaName, true));
                html.Append(HtmlHelper.MakeRow("Source table name", Metadata.Attribute.SourceTableName, true));
                html.Append(HtmlHelper.MakeRow("Source column name", Metadata.Attribute.SourceColumnName, true));
                html.Append(HtmlHelper.MakeRow("Summarize by", Metadata.Attribute.SummarizeBy, true));
                html.Append(HtmlHelper.MakeRow("Unique", Metadata.Attribute.Unique.ToString(), true));
            }

            content.Replace("<!--PROPERTY_LIST-->", html.ToString());
        }

        /// <summary>
        /// Replaces the relationship block, list and total placeholders on the column page.
        /// SelectBlock receives whether rowCounter is zero.
        /// </summary>
        private void DumpRelationships(StringBuilder content)
        {
            int rowCounter = 0;
            StringBuilder rows = new StringBuilder();

            foreach (AttributeRelationshipMetadata item in Metadata.Attribute.AttributeRelationships)
            {
            }

            HtmlHelper.SelectBlock(content, "RELATIONSHIPS", rowCounter == 0);
            content.Replace("<!--RELATIONSHIPS_LIST-->", rows.ToString());
            content.Replace("<!--TOTAL_RELATIONSHIPS-->", rowCounter.ToString());
        }
        #endregion
    }
}
