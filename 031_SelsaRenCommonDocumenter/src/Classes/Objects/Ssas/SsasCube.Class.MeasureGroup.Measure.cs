/*
 * Turns one cube measure's metadata into an HTML help page and registers that page in the table of
 * contents and the index. The measure group creates each instance in its constructor, passing
 * itself as parent, and later calls Document once per measure while it builds its Measures list.
 * The constructor derives a dotted dictionary key from the database, cube, group and measure
 * names, and asks the server for a page name. GetRefer joins that page name with the category and
 * the server name, so Path and Url differ only in the delimiter. Enum and flag values from the
 * metadata are rendered with ToString.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Objects;
using SSASLoader.MetadataModels.MetadataCollections.Server.Database.Cube.MeasureGroup.Measure;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Measure;

// ReSharper disable once CheckNamespace
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeMeasureGroupMeasure : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "Measures";

        public SsasCubeMeasureGroupMeasure(SsasCubeMeasureGroup parent, MeasureMetadata meta)
        {
            // Parent is assigned first because the key below reads Parent.Name, which is the
            // owning group's name. Name must be set before DictKey, and DictKey before PageName.
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Name;
            // For database Sales, cube Cube1, group MG and measure Amount, the key is
            // Sales.Cubes.Cube1.MeasureGroups.MG.Measures.Amount.
            DictKey = parent.Parent.Database.Name + ".Cubes." + parent.Parent.Name
                      + ".MeasureGroups." + Parent.Name + ".Measures." + Name;
            // The server maps the key to a page file name. Every link to this measure uses this
            // PageName, including the row in the group's measures list.
            PageName = parent.Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        public string AggregateFunction => Metadata.AggregateFunction.ToString();

        public string DataType => Metadata.DataType.ToString();

        public string Description => Metadata.Description;

        public string DisplayFolder => Metadata.DisplayFolder;

        public string FormatString => Metadata.FormatString;

        public string IsLinked => Metadata.IsLinked.ToString();

        private MeasureMetadata Metadata { get; }

        public SsasCubeMeasureGroup Parent { get; set; }

        public string Source => string.Empty;

        public string Visible => Metadata.Visible.ToString();

        public string DictKey { get; }

        public void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Each Replace on the template rewrites every occurrence of its marker in place, so a
            // marker that appears twice is filled twice.
            StringBuilder content =
                new StringBuilder(Templates.Instance["ssas_cube_measuregroup_measure.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            // The TOC node and the index entry point at the URL form of the reference, while the
            // file itself is written at the Path form. The node goes under whatever node the
            // caller passes; in DumpMeasures that is the group's Measures node.
            ChmTocNode objectNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, objectNode.File);
            parentNode.AddChildNode(objectNode);

            DumpProperties(content);

            // The page header carries the server name, the database name and the cube type string,
            // not a measure-specific type.
            TopBottomContent top =
                new TopBottomContent(
                    Parent.Parent.Database.Server.NameFromMetadata,
                    Parent.Parent.Database.Name,
                    SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube),
                    string.Empty,
                    string.Empty);

            files.WriteResultFile(Path, content.ToString(), top);
        }

        /// <summary>
        /// The result is SSAS, a delimiter, the encoded server name, a delimiter, then the page
        /// name. isUrl only chooses the delimiter. The page name is appended as it came from
        /// GetObjectPageName, without EncodeFileName.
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
        /// The rows are built in a fixed order, and the whole block replaces the PROPERTY_LIST
        /// marker. Description has no row here; it appears only in the group's measures list.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Aggregate function", AggregateFunction, true));
            properties.Append(HtmlHelper.MakeRow("Data type", DataType, true));
            properties.Append(HtmlHelper.MakeRow("Format string", FormatString, true));
            properties.Append(HtmlHelper.MakeRow("Is linked", IsLinked, true));
            properties.Append(HtmlHelper.MakeRow("Source", Source, true));
            properties.Append(HtmlHelper.MakeRow("Visible", Visible, true));
            properties.Append(HtmlHelper.MakeRow("Display folder", DisplayFolder, true));
            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
    }
}
