/*
 * Renders one KPI of an SSAS cube as an HTML help page. The constructor builds a dictionary key
 * from the database, cube and KPI names, and gets the page name from the server. GetRefer joins
 * that page name with the server name to give the output path and the link URL. Document loads the
 * cube-dimension template and fills its image, name, property, attribute and hierarchy markers
 * from the wrapped metadata. It then adds the page to the help table of contents and index and
 * writes the file. The string properties turn metadata values into text for those table rows.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeDimension:
        IDocumentableSsasDatabaseObject
    {
        #region Constructor

        /// <summary>
        /// Parent must already have its Database, and that database its Server, because the key and
        /// page name come from them here. For a database Sales, cube Orders and dimension Date, the
        /// key is Sales.Cubes.Orders.Dimensions.Date. GetObjectPageName receives that key together
        /// with Name.
        /// </summary>
        public SsasCubeDimension(SsasCube parent, SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeDimensionMetadata metadata)
        {
            Parent = parent;
            Metadata = metadata;
            Name = Metadata.Name;
            DictKey = parent.Database.Name + ".Cubes." + parent.Name + ".Dimensions." + Name;
            // PageName is worked out once and stored; GetRefer, Path and Url all reuse it instead
            // of asking the server again.
            PageName = parent.Database.Server.GetObjectPageName(DictKey, Name);
        }
        #endregion

        #region Fields

        private const string DimensionCollectionName = "Dimensions";

        #endregion

        #region Properties

        /// <summary>
        /// All member aggregation usage
        /// </summary>
        public string AllMemberAggregationUsage
        {
            // Enum values are turned into text with ToString, so the page shows the enum member
            // name rather than a number.
            get { return Metadata.AllMemberAggregationUsage.ToString(); }
        }

        /// <summary>
        /// Attribute count
        /// </summary>
        public string AttributeCount
        {
            // Reads the count of the attribute collection. DumpAttributes counts the same
            // collection again while it writes rows.
            get { return Metadata.Attributes.Count.ToString(); }
        }

        /// <summary>
        /// Database dimension
        /// </summary>
        public string DatabaseDimensions
        {
            // Name of the database dimension this cube dimension refers to, read through the
            // Dimension reference on the metadata.
            get { return Metadata.Dimension.Name; }
        }

        /// <summary>
        /// Dimension id
        /// </summary>
        public string DimensionId
        {
            get { return Metadata.DimensionId; }
        }

        /// <summary>
        /// Hierarchies count
        /// </summary>
        public string HierarchyCount
        {
            get { return Metadata.Hierarchies.Count.ToString(); }
        }

        /// <summary>
        /// Hierarchy unique name style
        /// </summary>
        public string HierarchyUniqueNameStyle
        {
            get { return Metadata.HierarchyUniqueNameStyle.ToString(); }
        }

        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            get { return Metadata.Id; }
        }

        /// <summary>
        /// Member unique name style
        /// </summary>
        public string MemberUniqueNameStyle
        {
            get { return Metadata.MemberUniqueNameStyle.ToString(); }
        }

        /// <summary>
        /// Cube dimension metadata
        /// </summary>
        private SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeDimensionMetadata Metadata { get; }

        /// <summary>
        /// Parent cube
        /// </summary>
        public SsasCube Parent { get; set; }

        /// <summary>
        /// Visible
        /// </summary>
        public string Visible
        {
            get { return Metadata.Visible.ToString(); }
        }

        #endregion

        #region IDocumentableSsasObject

        public string DictKey { get; }

        /// <summary>
        /// Document cube dimension
        /// </summary>
        public void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The template is looked up by file name. Each Replace below swaps one HTML comment
            // marker for generated text, so a marker missing from the template just leaves its
            // value off the page.
            System.Text.StringBuilder content = new System.Text.StringBuilder(Templates.Instance["ssas_cube_dim.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The table-of-contents entry and the index entry both point at the URL form of the
            // reference. The file itself is written to the path form further down.
            ChmTocNode child = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, child.File);
            parentNode.AddChildNode(child);

            // Properties, attributes and hierarchies each fill their own markers in the same
            // builder, which is then written out in one piece.
            DumpProperties(content);
            DumpAttributes(content);
            DumpHierarchies(content);

            // The header and footer get the server name from the metadata, the database name and
            // an object-type string, with the last two arguments left empty.
            files.WriteResultFile(Path, content.ToString(), new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSourceView), string.Empty, string.Empty));
        }

        /// <summary>
        /// Builds "SSAS", then the encoded server name, then the page name, joined by the delimiter
        /// that GetDelimiter returns for isUrl. Path passes false and Url passes true, so the two
        /// results differ only in that delimiter. PageName is appended as it is, without
        /// EncodeFileName.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char d = SqlObject.GetDelimiter(isUrl);
            System.Text.StringBuilder result = new System.Text.StringBuilder(string.Empty);

            string parentNodeName = "SSAS";
            result.Append(DocFiles.EncodeFileName(parentNodeName));
            result.Append(d);
            result.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            result.Append(d);
            result.Append(PageName);

            return result.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }
        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        #endregion

        #region Dump Object Data

        /// <summary>
        /// Dump attributes
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpAttributes(System.Text.StringBuilder content)
        {
            int attributesCount = 0;
            System.Text.StringBuilder attributesList = new System.Text.StringBuilder();

            // Writes one table row per attribute. The cells hold the attribute name, aggregation
            // usage, hierarchy enabled, visible and optimized state, and the description.
            foreach (SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeAttribute.CubeAttributeMetadata attribute
                in Metadata.Attributes)
            {
                System.Text.StringBuilder rowContent = new System.Text.StringBuilder();
                rowContent.Append("<TR>\n");
                rowContent.Append(HtmlHelper.TableCell(attribute.Attribute.Name));
                rowContent.Append(HtmlHelper.TableCell(attribute.AggregationUsage.ToString()));
                rowContent.Append(HtmlHelper.TableCell(attribute.AttributeHierarchyEnabled.ToString()));
                rowContent.Append(HtmlHelper.TableCell(attribute.AttributeHierarchyVisible.ToString()));
                rowContent.Append(HtmlHelper.TableCell(attribute.AttributeHierarchyOptimizedState.ToString()));
                rowContent.Append(HtmlHelper.TableCell(attribute.Attribute.Description));
                rowContent.Append("</TR>\n");
                attributesList.Append(rowContent);
                attributesCount++;
            }

            // The flag passed to SelectBlock is true only when the dimension has no attributes.
            // With zero attributes the list marker becomes empty and the total marker becomes 0.
            // The marker names keep the ATRIBUTES spelling and must match the template.
            HtmlHelper.SelectBlock(content, "ATRIBUTES", attributesCount == 0);
            content.Replace("<!--ATRIBUTES_LIST-->", attributesList.ToString());
            content.Replace("<!--TOTAL_ATRIBUTES-->", attributesCount.ToString());
        }

        /// <summary>
        /// Dump hierarchies
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpHierarchies(System.Text.StringBuilder content)
        {
            int hierarchiesCount = 0;
            System.Text.StringBuilder hierarchiesList = new System.Text.StringBuilder();

            // Writes one row per hierarchy, with cells for the name, enabled, visible, optimized
            // state and description.
            foreach (SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeHierarchy.CubeHierarchyMetadata hierarchy
                in Metadata.Hierarchies)
            {
                System.Text.StringBuilder rowContent = new System.Text.StringBuilder();
                rowContent.Append("<TR>\n");
                rowContent.Append(HtmlHelper.TableCell(hierarchy.Hierarchy.Name));
                rowContent.Append(HtmlHelper.TableCell(hierarchy.Enabled.ToString()));
                rowContent.Append(HtmlHelper.TableCell(hierarchy.Visible.ToString()));
                rowContent.Append(HtmlHelper.TableCell(hierarchy.OptimizedState.ToString()));
                rowContent.Append(HtmlHelper.TableCell(hierarchy.Hierarchy.Description));
                rowContent.Append("</TR>\n");
                hierarchiesList.Append(rowContent);
                hierarchiesCount++;
            }

            // Works like the attribute section: the flag is true only when no hierarchy row was
            // written, and the total is the number of rows written.
            HtmlHelper.SelectBlock(content, "HIERARCHIES", hierarchiesCount == 0);
            content.Replace("<!--HIERARCHIES_LIST-->", hierarchiesList.ToString());
            content.Replace("<!--TOTAL_HIERARCHIES-->", hierarchiesCount.ToString());
        }

        /// <summary>
        /// Dump properties
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpProperties(System.Text.StringBuilder content)
        {
            // Writes five property rows. AttributeCount, HierarchyCount, DatabaseDimensions and Id
            // are not among them.
            System.Text.StringBuilder propertyList = new System.Text.StringBuilder();
            propertyList.Append(HtmlHelper.MakeRow("All member aggregation usage", AllMemberAggregationUsage, true));
            propertyList.Append(HtmlHelper.MakeRow("Dimension Id", DimensionId, true));
            propertyList.Append(HtmlHelper.MakeRow("Hierarchy unique name style", HierarchyUniqueNameStyle, true));
            propertyList.Append(HtmlHelper.MakeRow("Member unique name style", MemberUniqueNameStyle, true));
            propertyList.Append(HtmlHelper.MakeRow("Visible", Visible, true));

            content.Replace("<!--PROPERTY_LIST-->", propertyList.ToString());
        }

        #endregion
    }
}
