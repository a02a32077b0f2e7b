/*
 * Wraps one dimension attribute and writes its help page: a property table, a table of key columns
 * linked to data source view tables, and a table of relationships to other attributes of the same
 * dimension. The constructor fixes the name, dictionary key and page name up front from the parent
 * dimension, so the parent's Name and Database must already be set. Document fills the template
 * through three Dump methods and writes the page at the path from GetRefer. The parent dimension
 * supplies both the data source view used for table links and the by-Id lookup for related
 * attributes.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute.AttributeRelationship;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasDimensionAttribute : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "Attributes";

        /// <summary>
        /// Example: database Sales, dimension Date and attribute Year give DictKey
        /// "Sales.Dimensions.Date.Attributes.Year". Unlike SsasDimension, the page name is looked
        /// up once here and stored, so it stays fixed for the object's lifetime.
        /// </summary>
        public SsasDimensionAttribute(SsasDimension parent, DimensionAttributeMetadata meta) : base()
        {
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Name;
            DictKey = Parent.Database.Name + ".Dimensions." + Parent.Name + ".Attributes." + Name;
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        public string AttributeHierarchyDisplayFolder => Metadata.AttributeHierarchyDisplayFolder;
        public string AttributeHierarchyEnabled => Metadata.AttributeHierarchyEnabled.ToString();
        public string AttributeHierarchyOptimizedState => Metadata.AttributeHierarchyOptimizedState.ToString();
        public string AttributeHierarchyOrdered => Metadata.AttributeHierarchyOrdered.ToString();
        public string AttributeHierarchyProcessingState => Metadata.AttributeHierarchyProcessingState.ToString();
        public string AttributeHierarchyVisible => Metadata.AttributeHierarchyVisible.ToString();
        public string Description => Metadata.Description;
        public string DiscretizationBucketCount => Metadata.DiscretizationBucketCount.ToString();
        public string DiscretizationMethod => Metadata.DiscretizationMethod.ToString();
        public string EstimatedCount => Metadata.EstimatedCount.ToString();
        public string GroupingBehavior => Metadata.GroupingBehavior.ToString();
        public string Id => Metadata.Id;
        public string InstanceSelection => Metadata.InstanceSelection.ToString();
        public string IsAggregatable => Metadata.IsAggregatable.ToString();
        public string KeyUniquenessGuarantee => Metadata.KeyUniquenessGuarantee.ToString();
        public string MemberNamesUnique => Metadata.MemberNamesUnique.ToString();
        public string MembersWithData => Metadata.MembersWithData.ToString();
        /// <summary>
        /// Private, so other classes read the attribute only through the string properties.
        /// </summary>
        private DimensionAttributeMetadata Metadata { get; }
        public string OrderBy => Metadata.OrderBy.ToString();
        public string OrderByAttribute => "fix this";
        /// <summary>
        /// The constructor sets this and every later step depends on it: key building, server
        /// lookup, data source view and related-attribute lookups all go through Parent.
        /// </summary>
        public SsasDimension Parent { get; set; }
        public string ProcessingState => Metadata.ProcessingState.ToString();
        public string RootMemberIf => Metadata.RootMemberIf.ToString();
        public string Source => string.Empty;
        public string Type => Metadata.Type.ToString();
        public string Usage => Metadata.Usage.ToString();
        #region Interface Implementation
        /// <summary>
        /// Set once in the constructor, so later renames of Parent or Name do not change it.
        /// </summary>
        public string DictKey { get; }

        /// <summary>
        /// Called from SsasDimension.DumpAttributes with that dimension's Attributes node as
        /// parentNode, so this page's TOC entry sits under it.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var sbHtml = new StringBuilder(Templates.Instance["ssas_dimension_attribute.htm"]);
            sbHtml.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sbHtml.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            sbHtml.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, string.Empty);
            node.File = GetRefer(true);
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // All three Dump methods replace placeholders in sbHtml, so they must run before the
            // page is written below.
            DumpProperties(sbHtml);
            DumpKeyColumns(sbHtml);
            DumpRelationships(sbHtml);
            // The header uses the dimension type string together with the parent's server and
            // database names.
            TopBottomContent topbottom = new TopBottomContent(Parent.Database.Server.NameFromMetadata,
                Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Dimension), string.Empty, string.Empty);
            files.WriteResultFile(Path, sbHtml.ToString(), topbottom);
        }

        /// <summary>
        /// Joins "SSAS", the encoded server name and PageName with the delimiter for the chosen
        /// form. For example, server Srv1 and page name P give "SSAS", d, the encoded "Srv1", d,
        /// "P", where d comes from GetDelimiter. PageName is appended as stored, without
        /// EncodeFileName. Path and Url are the two forms of this value.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delim = SqlObject.GetDelimiter(isUrl);
            StringBuilder refer = new StringBuilder(string.Empty);
            const string serverType = "SSAS";
            refer.Append(DocFiles.EncodeFileName(serverType));
            refer.Append(delim);
            refer.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            refer.Append(delim);
            refer.Append(PageName);

            return refer.ToString();
        }
        public string Name { get; }
        public SsasObjectType ObjectType { get; private set; }
        /// <summary>
        /// Fixed by the constructor from the server lookup on DictKey, so it matches the link that
        /// the dimension's attributes index writes.
        /// </summary>
        public string PageName { get; }
        public string Path => GetRefer(false);
        public string Url => GetRefer(true);
        #endregion
        #region Private methods

        /// <summary>
        /// Lists each key column as "[table].[column]", with the table part linked to the data
        /// source view table page when one can be found.
        /// </summary>
        private void DumpKeyColumns(StringBuilder content)
        {
            int rows = 0;
            StringBuilder sb = new StringBuilder();
            foreach (SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata col in Metadata.KeyColumns)
            {
                StringBuilder sbTr = new StringBuilder();
                sbTr.Append("<TR>\n");
                
                // DataSourceView resolves by name on every read, so this lookup repeats for each
                // key column.
                SsasDataSourceView dsv = Parent.DataSourceView;
                string tablePageName = string.Empty;
                // With no data source view, or no table of that name in it, tablePageName stays
                // empty and the table name is still passed to MakeHref with an empty page.
                if (dsv != null)
                {
                    SsasDataSourceViewTable table = dsv.GetTableByTableName(col.TableName);
                    tablePageName = table?.PageName ?? string.Empty;
                }

                var tableRef = "[" + HtmlHelper.MakeHref(tablePageName, col.TableName) + "].[" + col.ColumnName + "]";
                sbTr.Append(HtmlHelper.TableCell(tableRef));
                sbTr.Append(HtmlHelper.TableCell(col.DataSize.ToString()));
                sbTr.Append(HtmlHelper.TableCell(col.DataType.ToString()));
                // Format may be null; it is shown as an empty cell.
                sbTr.Append(HtmlHelper.TableCell(col.Format ?? string.Empty));
                sbTr.Append(HtmlHelper.TableCell(col.NullProcessing.ToString()));
                sbTr.Append(HtmlHelper.TableCell(col.Trimming.ToString()));
                sbTr.Append("</TR>\n");
                sb.Append(sbTr);

                rows++;
            }

            // Applied to the attribute template itself; with no key columns, the block gets the
            // empty flag and the total shows 0.
            HtmlHelper.SelectBlock(content, "KEYCOLS", rows == 0);
            content.Replace("<!--KEYCOLS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_KEYCOLS-->", rows.ToString());
        }

        /// <summary>
        /// Fills the attribute's property table in a fixed row order, whatever the values.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Attribute hierarchy enabled", AttributeHierarchyEnabled, true));
            sb.Append(HtmlHelper.MakeRow("Attribute hierarchy optimized state", AttributeHierarchyOptimizedState, true));
            sb.Append(HtmlHelper.MakeRow("Attribute hierarchy ordered", AttributeHierarchyOrdered, true));
            sb.Append(HtmlHelper.MakeRow("Attribute hierarchy processing state", AttributeHierarchyProcessingState, true));
            sb.Append(HtmlHelper.MakeRow("Attribute hierarchy display folder", AttributeHierarchyDisplayFolder, true));
            sb.Append(HtmlHelper.MakeRow("Attribute hierarchy visible", AttributeHierarchyVisible, true));
            sb.Append(HtmlHelper.MakeRow("Discretization bucket count", DiscretizationBucketCount, true));
            sb.Append(HtmlHelper.MakeRow("Discretization method", DiscretizationMethod, true));
            sb.Append(HtmlHelper.MakeRow("Estimated count", EstimatedCount, true));
            sb.Append(HtmlHelper.MakeRow("Grouping behavior", GroupingBehavior, true));
            sb.Append(HtmlHelper.MakeRow("Instance selection", InstanceSelection, true));
            sb.Append(HtmlHelper.MakeRow("Is aggregatable", IsAggregatable, true));
            sb.Append(HtmlHelper.MakeRow("Key uniqueness guarantee", KeyUniquenessGuarantee, true));
            sb.Append(HtmlHelper.MakeRow("Member names unique", MemberNamesUnique, true));
            sb.Append(HtmlHelper.MakeRow("Members with data", MembersWithData, true));
            sb.Append(HtmlHelper.MakeRow("Order by", OrderBy, true));
            sb.Append(HtmlHelper.MakeRow("Order by attribute", "/", true));
            sb.Append(HtmlHelper.MakeRow("Processing state", ProcessingState, true));
            sb.Append(HtmlHelper.MakeRow("Root member if", RootMemberIf, true));
            sb.Append(HtmlHelper.MakeRow("Type", Type, true));
            sb.Append(HtmlHelper.MakeRow("Usage", Usage, true));
            
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        /// <summary>
        /// Lists this attribute's relationships and resolves each target by AttributeId among the
        /// parent dimension's attributes.
        /// </summary>
        private void DumpRelationships(StringBuilder content)
        {
            int rows = 0;
            StringBuilder sb = new StringBuilder();
            foreach (AttributeRelationshipMetadata r in Metadata.AttributeRelationships)
            {
                StringBuilder sbTr = new StringBuilder();
                sbTr.Append("<TR>\n");

                // Only attributes of the same dimension are searched, using an ordinal Id match.
                SsasDimensionAttribute attribute = Parent.GetDimensionAttributeById(r.AttributeId);
                string attributePageName = string.Empty;
                string attributeName = string.Empty;
                // When the Id matches no attribute, the page and name stay empty, so the first
                // cell is an empty link while the other columns still show the relationship's
                // values.
                if (attribute != null)
                {
                    attributePageName = attribute.PageName;
                    attributeName = attribute.Name;
                }

                sbTr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(attributePageName, attributeName)));
                sbTr.Append(HtmlHelper.TableCell(r.Cardinality.ToString()));
                sbTr.Append(HtmlHelper.TableCell(r.Optionality.ToString()));
                sbTr.Append(HtmlHelper.TableCell(r.OverrideBehavior.ToString()));
                sbTr.Append(HtmlHelper.TableCell(r.RelationshipType.ToString()));
                sbTr.Append(HtmlHelper.TableCell(r.Visible.ToString()));
                sbTr.Append("</TR>\n");
                sb.Append(sbTr);

                rows++;
            }
            // With no relationships, rows is 0, the empty flag is set and the list placeholder
            // becomes an empty string.
            HtmlHelper.SelectBlock(content, "ATTRIBUTERELS", rows == 0);
            content.Replace("<!--ATTRIBUTERELS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_ATTRIBUTERELS-->", rows.ToString());
        }
        #endregion
    }
}
