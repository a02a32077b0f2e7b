/*
 * Renders one partition of a tabular table as an HTML help page. The constructor builds the key
 * and the page name from the parent table. The read-only properties turn partition metadata into
 * display strings: the data source is resolved by id through the parent tabular database, and the
 * query text comes from the source's attributes. Document fills the ssas_table_partition.htm
 * template, registers a table-of-contents node and an index entry, and writes the property rows
 * and a coloured query block. It then saves the page under the path form of GetRefer.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.UserInterface;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    public class SsasTablePartition : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "Partitions";

        public SsasTablePartition(SsasTable parent, PartitionMetadata meta)
        {
            Parent = parent;
            Metadata = meta;

            Name = Metadata.Name;
            DictKey = Parent.DictKey + ".Partitions." + Name;
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        /// <summary>
        /// Returns null when the metadata has no data source. Otherwise it casts Parent.Database to
        /// SsasDatabaseTabular, so it needs the parent table to belong to a tabular database, and
        /// looks the connection up by id on every access.
        /// </summary>
        public SsasConnection DataSource => Metadata.DataSource == null ?
            null : ((SsasDatabaseTabular)Parent.Database).GetConnectionById(Metadata.DataSource.Id);

        /// <summary>
        /// The timestamps use the current culture, so the same partition renders differently under
        /// different regional settings.
        /// </summary>
        public string DateCreated =>
            Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture);

        public string IsLoaded => Metadata.IsLoaded.ToString();

        public string LastProcessed =>
            Metadata.LastProcessed.ToString(CultureInfo.CurrentCulture);

        public string LastSchemaUpdate =>
            Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture);

        private PartitionMetadata Metadata { get; }

        public SsasTable Parent { get; set; }

        public string ProactiveCachingEnabled => Metadata.ProactiveCaching.Enabled.ToString();

        public string ProcessingMode => Metadata.ProcessingMode.ToString();

        public string ProcessingPriority => Metadata.ProcessingPriority.ToString();

        /// <summary>
        /// Takes the value of the source's second attribute, at index 1. A missing source, a
        /// missing attribute list, fewer than two attributes or a null value all give an empty
        /// string. For example, attributes [a, b] return b's value.
        /// </summary>
        public string QueryDefinition
        {
            get
            {
                var result = string.Empty;
                if (Metadata.Source != null && Metadata.Source.Attributes != null)
                {
                    if (Metadata.Source.Attributes?.Count > 1)
                        result = Metadata.Source.Attributes[1].Value ?? string.Empty;
                }
                return result;
            }
        }

        public string State => Metadata.State.ToString();

        public string StorageMode => Metadata.StorageMode.ToString();

        public string Type => Metadata.Type.ToString();

        public string DictKey { get; }

        public void Document(DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var sPartition = new StringBuilder(Templates.Instance["ssas_table_partition.htm"]);
            sPartition.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sPartition.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            sPartition.Replace("<!--NAMEHEADER-->", Name);

            // Add new node in chm file
            var node = new ChmTocNode(Name, "")
            { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(sPartition);
            DumpQueryDefinition(sPartition);

            var topBottomContent = new TopBottomContent(
                Parent.Database.Server.NameFromMetadata, Parent.Database.Name,
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);

            files.WriteResultFile(Path, sPartition.ToString(), topBottomContent);
        }

        public string GetRefer(bool isUrl)
        {
            var delim = SqlObject.GetDelimiter(isUrl);
            var result = new StringBuilder(string.Empty);
            // SSAS
            var speciesCaption = "SSAS";
            result.Append(DocFiles.EncodeFileName(speciesCaption));
            result.Append(delim);
            // MyServer
            result.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            result.Append(delim);
            result.Append(PageName);
            return result.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        #region Supporting methods

        /// <summary>
        /// Six common rows come first, then the ASSL-only caching and priority rows, three more
        /// common rows, and finally the TMSL-only data view row. With no data source, the link cell
        /// is empty and neither language block is written.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            // Properties
            var properties = new StringBuilder();
            var dataSource = string.Empty;
            // DataSource is read three times here, and each read repeats the connection lookup by
            // id.
            if (DataSource != null)
            {
                dataSource = HtmlHelper.MakeHref(DataSource.PageName, DataSource.Name);
            }
            properties.Append(HtmlHelper.MakeRow("Data source", dataSource, true));
            properties.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            properties.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            properties.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            properties.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            properties.Append(HtmlHelper.MakeRow("Last processed", LastProcessed, true));
            
            // The language is read from the data source's parent, not from the table. The null
            // check on DataSource comes first, so a partition without a data source skips both
            // language blocks.
            if (Metadata.DataSource != null && Metadata.DataSource.Parent.ScriptingLanguage == "ASSL")
            {
                properties.Append(HtmlHelper.MakeRow("Proactive caching enabled", ProactiveCachingEnabled, true));
                properties.Append(HtmlHelper.MakeRow("Processing priority", ProcessingPriority, true));
            }

            properties.Append(HtmlHelper.MakeRow("Processing mode", ProcessingMode, true));
            properties.Append(HtmlHelper.MakeRow("Storage mode", StorageMode, true));
            properties.Append(HtmlHelper.MakeRow("Type", Type, true));
            
            if (Metadata.DataSource != null && Metadata.DataSource.Parent.ScriptingLanguage == "TMSL")
            {
                properties.Append(HtmlHelper.MakeRow("Data view", Metadata.DataView, true));
            }

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }

        /// <summary>
        /// An empty query clears the QUERY placeholder instead of producing an empty code block.
        /// Non-empty text is colour-coded as T-SQL and wrapped as a DDL block.
        /// </summary>
        private void DumpQueryDefinition(StringBuilder content)
        {
            // Script
            var queryDefinition = QueryDefinition ?? string.Empty;

            // Query definition
            if (!string.IsNullOrEmpty(queryDefinition))
            {
                queryDefinition = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(queryDefinition));
            }
            content.Replace("<!--QUERY-->", queryDefinition);
        }

        #endregion Supporting methods
    }
}
