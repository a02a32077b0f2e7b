/*
 * Documents one measure-group partition as an HTML help page, following the same pattern as
 * measures. The owning measure group builds each instance from metadata and calls Document while
 * it lists partitions. Besides the flat metadata values, the partition resolves its data source
 * and data source view through the multidimensional database object, so its page can link to their
 * pages. Timestamps are formatted with the current culture, so the same metadata renders
 * differently under different regional settings. The dictionary key and page name are fixed in the
 * constructor, before any link or file path is built from them.
 */
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Objects;
using SSASLoader.MetadataModels.MetadataCollections.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;

// ReSharper disable once CheckNamespace
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeMeasureGroupPartition : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "Partitions";

        public SsasCubeMeasureGroupPartition(SsasCubeMeasureGroup parent, PartitionMetadata meta)
        {
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Name;
            // For database Sales, cube Cube1, group MG and partition P1, the key is
            // Sales.Cubes.Cube1.MeasureGroups.MG.Partitions.P1.
            DictKey =
                parent.Parent.Database.Name + ".Cubes." + parent.Parent.Name + ".MeasureGroups."
                + Parent.Name + ".Partitions." + Name;

            PageName = parent.Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        public string BindingType => string.Empty;

        /// <summary>
        /// Casting to object makes the null test a plain reference comparison, which bypasses any
        /// equality operator the metadata type defines. The double cast through object compiles
        /// whatever Database's declared type is. It throws InvalidCastException at run time if the
        /// database is not a SsasDatabaseMultidimensional. The lookup is by Id and runs again on
        /// every read of this property.
        /// </summary>
        public SsasDataSource DataSource => (object)Metadata.DataSource != null
            ? ((SsasDatabaseMultidimensional)(object)Parent.Parent.Database).GetDataSourceById(
                Metadata.DataSource.Id)
            : null;

        /// <summary>
        /// Unlike the data source, the view is matched by Name rather than Id. A null metadata
        /// reference or a failed lookup both yield null.
        /// </summary>
        public SsasDataSourceView DataSourceView => (object)Metadata.DataSourceView != null
            ? ((SsasDatabaseMultidimensional)(object)Parent.Parent.Database).GetDataSourceViewByName(
                Metadata.DataSourceView.Name)
            : null;

        /// <summary>
        /// The same timestamp prints with day and month in a different order, for example, under
        /// en-US and de-DE.
        /// </summary>
        public string DateCreated => Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture);

        public string Description => Metadata.Description;

        public string EstimatedRows => Metadata.EstimatedRows.ToString();

        public string EstimatedSize => Metadata.EstimatedSize.ToString();

        public string IsLoaded => Metadata.IsLoaded.ToString();

        public string LastSchemaUpdate =>
            Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture);

        private PartitionMetadata Metadata { get; }

        public SsasCubeMeasureGroup Parent { get; set; }

        public string ProactiveCachingEnabled => Metadata.ProactiveCaching.Enabled.ToString();

        public string ProcessingMode => Metadata.ProcessingMode.ToString();

        public string ProcessingPriority => Metadata.ProcessingPriority.ToString();

        public string State => Metadata.State.ToString();

        public string StorageMode => Metadata.StorageMode.ToString();

        public string TableSource =>
            string.Empty;

        public string Type => Metadata.Type.ToString();

        public string DictKey { get; }

        public void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            StringBuilder content =
                new StringBuilder(Templates.Instance["ssas_cube_measuregroup_partition.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            // The URL form of the reference goes into the TOC node and the index entry. The node
            // hangs under the Partitions node that DumpPartitions passes in.
            ChmTocNode objectNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, objectNode.File);
            parentNode.AddChildNode(objectNode);

            DumpProperties(content);

            TopBottomContent top =
                new TopBottomContent(
                    Parent.Parent.Database.Server.NameFromMetadata,
                    Parent.Parent.Database.Name,
                    SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube),
                    string.Empty,
                    string.Empty);

            // The page is written at the Path form only after DumpProperties has filled the
            // PROPERTY_LIST marker.
            files.WriteResultFile(Path, content.ToString(), top);
        }

        /// <summary>
        /// The layout is SSAS, a delimiter, the encoded server name, a delimiter, then PageName;
        /// isUrl only picks the delimiter.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delim = SqlObject.GetDelimiter(isUrl);
            StringBuilder ret = new StringBuilder(string.Empty);

            const string category = "SSAS";

            ret.Append(DocFiles.EncodeFileName(category));
            ret.Append(delim);

            ret.Append(DocFiles.EncodeFileName(Parent.Parent.Database.Server.NameFromMetadata));
            ret.Append(delim);

            ret.Append(PageName);

            return ret.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        /// <summary>
        /// Emits the property rows in a fixed order and substitutes them for the PROPERTY_LIST
        /// marker. Each link row shows the object's Name and points at its PageName.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Binding type", BindingType, true));

            // A view that is missing from the metadata, or not found by the lookup, drops the row
            // entirely. Each read of DataSourceView here repeats the lookup, up to three times per
            // call.
            if (DataSourceView != null)
            {
                properties.Append(HtmlHelper.MakeRow(
                    "Data source view",
                    HtmlHelper.MakeHref(DataSourceView.PageName, DataSourceView.Name),
                    true));
            }

            // The data source gets the same treatment: no row when the property is null, and one
            // lookup for each of the three reads.
            if (DataSource != null)
            {
                properties.Append(HtmlHelper.MakeRow(
                    "Data source",
                    HtmlHelper.MakeHref(DataSource.PageName, DataSource.Name),
                    true));
            }


            properties.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            properties.Append(HtmlHelper.MakeRow("Description", Description, true));
            properties.Append(HtmlHelper.MakeRow("Estimated rows", EstimatedRows, true));
            properties.Append(HtmlHelper.MakeRow("Estimated size", EstimatedSize, true));
            properties.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            properties.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            properties.Append(HtmlHelper.MakeRow("Proactive caching enabled", ProactiveCachingEnabled, true));
            properties.Append(HtmlHelper.MakeRow("Processing mode", ProcessingMode, true));
            properties.Append(HtmlHelper.MakeRow("Processing priority", ProcessingPriority, true));
            properties.Append(HtmlHelper.MakeRow("Storage mode", StorageMode, true));
            properties.Append(HtmlHelper.MakeRow("Table source", TableSource, true));
            properties.Append(HtmlHelper.MakeRow("Type", Type, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
    }
}
