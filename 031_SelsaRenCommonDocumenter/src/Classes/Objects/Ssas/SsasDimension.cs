/*
 * Wraps one multidimensional dimension's metadata and turns it into help pages: a property page
 * for the dimension, plus index pages for its attributes and hierarchies, whose items also write
 * their own pages. The constructor builds the attribute and hierarchy wrappers once from the
 * metadata. Document then fills the dimension template through DumpProperties, DumpAttributes and
 * DumpHierarchies, which all replace placeholders in the same StringBuilder, and writes the
 * finished page last. Table-of-contents nodes are nested so that item pages sit under their index
 * node, which sits under the dimension node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.Dimension;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// The Attributes and Hierarchies lists are filled only in the constructor; the Document pass
    /// and GetDimensionAttributeById read them afterwards.
    /// </summary>
    public class SsasDimension : SsasDatabaseObject<DimensionMetadata>
    {
        public List<SsasDimensionAttribute> Attributes { get; } = new List<SsasDimensionAttribute>();
        public List<SsasDimensionHierarchy> Hierarchies { get; } = new List<SsasDimensionHierarchy>();

        public SsasDimension(DimensionMetadata meta, SsasDatabaseMultidimensional database) : base(meta,database)
        {
            // Name must be set before the loops below, because each SsasDimensionAttribute
            // constructor builds its DictKey and page name from Parent.Name; assigning it later
            // would produce attribute keys without the dimension name.
            Name = meta.Name;

            // One wrapper per metadata attribute, in metadata order, which is also the row order
            // on the attributes index page.
            foreach (var attributeMeta in Metadata.Attributes)
                Attributes.Add(new SsasDimensionAttribute(this, attributeMeta));

            // One wrapper per metadata hierarchy, in metadata order, which is also the row order
            // on the hierarchies index page.
            foreach (var hierarchyMeta in Metadata.Hierarchies)
                Hierarchies.Add(new SsasDimensionHierarchy(this, hierarchyMeta));
        }

        #region Properties

        public string AttributeAllMemberName => Metadata.AttributeAllMemberName;
        /// <summary>
        /// Counts the metadata collection rather than the Attributes list; the two match because
        /// the list is built from that collection in the constructor.
        /// </summary>
        public string AttributesCount => Metadata.Attributes.Count.ToString();
        public string Collation => Metadata.Collation;
        public string CurrentStorageMode => Metadata.CurrentStorageMode.ToString();
        public string CurrentStringStoresCompatibilityLevel => Metadata.CurrentStringStoresCompatibilityLevel.ToString();
        /// <summary>
        /// Resolves the metadata's data source view reference by name to the database's documented
        /// object, or returns null when the dimension has none. The dimensions table and the
        /// key-column links treat null as "no link target". The cast relies on Database being the
        /// SsasDatabaseMultidimensional passed to the constructor, and every read repeats the
        /// lookup.
        /// </summary>
        public SsasDataSourceView DataSourceView
        {
            get
            {
                if (Metadata.DataSourceView != null)
                    return ((SsasDatabaseMultidimensional)Database).GetDataSourceViewByName(Metadata.DataSourceView.Name);
                return null;
            }
        }
        public string Description => Metadata.Description;
        /// <summary>
        /// Example: database Sales and dimension Date give "Sales.Dimensions.Date"; the attribute
        /// and hierarchy index keys append ".Attributes" and ".Hierarchies" to this.
        /// </summary>
        public override string DictKey => Database.Name + ".Dimensions." + Name;
        public string HierarchiesCount => Metadata.Hierarchies.Count.ToString();
        public string Id => Metadata.Id;
        public string IsLinked => Metadata.IsLinked.ToString();
        public string IsLoaded => Metadata.IsLoaded.ToString();
        public string IsParentChild => Metadata.IsParentChild.ToString();
        public string Language => Metadata.Language.ToString();
        /// <summary>
        /// Formatted with the current culture, so the same timestamp renders differently depending
        /// on the machine's regional settings.
        /// </summary>
        public string LastProcessed => Metadata.LastProcessed.ToString(System.Globalization.CultureInfo.CurrentCulture);
        public string MdxMissingMemberMode => Metadata.MdxMissingMemberMode.ToString();
        public override SsasObjectType ObjectType => SsasObjectType.Dimension;
        /// <summary>
        /// Looked up from the server by DictKey on first read and then cached. An empty result is
        /// not kept, so the lookup runs again on the next read.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                return m_pageName;
            }
        }
        public string ProcessingGroup => Metadata.ProcessingGroup.ToString();
        public string ProcessingMode => Metadata.ProcessingMode.ToString();
        public string ProcessingPriority => Metadata.ProcessingPriority.ToString();
        public string ProcessingRecommendation => Metadata.ProcessingRecommendation.ToString();
        public string ProcessingState => Metadata.ProcessingState.ToString();
        public string StorageMode => Metadata.StorageMode.ToString();
        public string StringStoresCompatibilityLevel => Metadata.StringStoresCompatibilityLevel.ToString();
        public string Type => Metadata.Type.ToString();
        public string UnknownMember => Metadata.UnknownMember.ToString();
        public string UnknownMemberName => Metadata.UnknownMemberName;
        public string WriteEnabled => Metadata.WriteEnabled.ToString();

        #endregion

        /// <summary>
        /// Loads the template, registers a TOC node and index entry, fills properties, attributes
        /// and hierarchies, and writes the page last, because the Dump methods still replace
        /// placeholders in sbHtml. The URL form of the reference goes into the TOC, and Path is the
        /// file that gets written.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var sbHtml = new StringBuilder(Templates.Instance["ssas_dimension.htm"]);
            sbHtml.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sbHtml.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            sbHtml.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, string.Empty);
            node.File = GetRefer(true);
            index.AddElement(Name, node.File);
            // The node is attached to the parent before the children are documented, and the Dump
            // methods add their index nodes under it. The TOC therefore nests dimension, then
            // Attributes or Hierarchies, then each item.
            parentNode.AddChildNode(node);

            DumpProperties(sbHtml);
            DumpAttributes(sbHtml, files, statusReporting, docOptions, node, index);
            // Status progress and the stop check happen inside DumpHierarchies, so a stop request
            // is noticed only after this dimension's attribute pages have been written.
            DumpHierarchies(sbHtml, files, statusReporting, docOptions, node, index);
            TopBottomContent topbottom = new TopBottomContent(Database.Server.NameFromMetadata,
                Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Dimension), string.Empty, string.Empty);
            files.WriteResultFile(Path, sbHtml.ToString(), topbottom);
        }

        /// <summary>
        /// Matches Id ordinally and case-sensitively, and returns the first match or null when none
        /// exists; DumpRelationships in SsasDimensionAttribute turns null into an empty link.
        /// </summary>
        public SsasDimensionAttribute GetDimensionAttributeById(string attributeId)
        {
            return Attributes.FirstOrDefault(x => string.Equals(x.Id, attributeId, StringComparison.Ordinal));
        }

        #region Private methods

        /// <summary>
        /// Builds the attributes index page, documents each attribute as it goes, and back-fills
        /// the link and count placeholders of the dimension page passed in as content.
        /// </summary>
        private void DumpAttributes(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            var sbHtml = new StringBuilder(Templates.Instance["ssas_dimension_attributes_index.htm"]);
            sbHtml.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sbHtml.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The index page gets its own key, for example "Sales.Dimensions.Date.Attributes", so
            // its page name is separate from the dimension's.
            string refer = Database.Server.GetObjectPageName(DictKey + ".Attributes", "Attributes");
            ChmTocNode node = new ChmTocNode("Attributes", string.Empty);
            node.File = GetRefer(true, refer);
            index.AddElement("Attributes", node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            var sb = new StringBuilder();
            foreach (SsasDimensionAttribute attribute in Attributes)
            {
                var sbTr = new StringBuilder();
                sbTr.Append("<TR>\n");
                // Each row links to the attribute's page name, which the attribute fixed in its
                // constructor.
                sbTr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(attribute.PageName, attribute.Name)));
                sbTr.Append(HtmlHelper.TableCell(attribute.Usage));
                sbTr.Append(HtmlHelper.TableCell(attribute.Type));
                sbTr.Append(HtmlHelper.TableCell(attribute.IsAggregatable));
                sbTr.Append(HtmlHelper.TableCell(attribute.Description));
                sbTr.Append("</TR>\n");
                sb.Append(sbTr);

                rows++;
                // Each attribute writes its own page here, with its TOC node under the Attributes
                // node created above.
                attribute.Document(files, docOptions, statusReporting, node, index);
            }

            // The empty flag goes to SelectBlock before the list and count placeholders are
            // filled. With no attributes, rows stays 0 and the list placeholder becomes an empty
            // string.
            HtmlHelper.SelectBlock(sbHtml, "ATTRIBUTES", rows == 0);
            sbHtml.Replace("<!--ATTRIBUTES_LIST-->", sb.ToString());
            sbHtml.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            // These placeholders belong to the dimension template rather than the index template,
            // which is why Document must call this method before it writes its own page.
            content.Replace("<!--HREF_ATTRIBUTES-->", refer);
            content.Replace("<!--TOTAL_ATTRIBUTES-->", rows.ToString());

            var bottomtop = new TopBottomContent(Database.Server.NameFromMetadata,
                Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);
            // The index file is written after all attribute pages, at the path form of the same
            // reference that the TOC node holds as a URL.
            files.WriteResultFile(GetRefer(false, refer), sbHtml.ToString(), bottomtop);
        }

        /// <summary>
        /// Follows the same pattern as DumpAttributes for hierarchies, and also advances status
        /// progress once per dimension.
        /// </summary>
        private void DumpHierarchies(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            // One partial step per dimension. SsasDimensionCollection sizes the partial range with
            // its Count, so the steps line up with the dimensions. A pending stop request raises
            // UserBrokenProcessException before this dimension's hierarchy pages are written.
            statusReporting.NextPartial(false, string.Format(strings.SsasDocumentingDimension, Name));
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var sbHtml = new StringBuilder(Templates.Instance["ssas_dimension_hierarchies_index.htm"]);
            sbHtml.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sbHtml.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // Keyed as DictKey plus ".Hierarchies", for example
            // "Sales.Dimensions.Date.Hierarchies".
            string refer = Database.Server.GetObjectPageName(DictKey + ".Hierarchies", "Hierarchies");
            ChmTocNode node = new ChmTocNode("Hierarchies", string.Empty);
            node.File = GetRefer(true, refer);
            index.AddElement("Hierarchies", node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            var sb = new StringBuilder();
            foreach (SsasDimensionHierarchy hierarchy in Hierarchies)
            {
                var sbTr = new StringBuilder();
                sbTr.Append("<TR>\n");
                sbTr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(hierarchy.PageName, hierarchy.Name)));
                sbTr.Append(HtmlHelper.TableCell(hierarchy.LevelsCount));
                sbTr.Append(HtmlHelper.TableCell(hierarchy.ProcessingState));
                sbTr.Append(HtmlHelper.TableCell(hierarchy.StructureType));
                sbTr.Append("</TR>\n");
                sb.Append(sbTr);

                rows++;
                // Each hierarchy writes its own page under the Hierarchies node.
                hierarchy.Document(files, docOptions, statusReporting, node, index);
            }

            HtmlHelper.SelectBlock(sbHtml, "HIERARCHIES", rows == 0);
            sbHtml.Replace("<!--HIERARCHIES_LIST-->", sb.ToString());
            sbHtml.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            // Fills the dimension page's hierarchy link and count, so it must run before Document
            // writes that page.
            content.Replace("<!--HREF_HIERARCHIES-->", refer);
            content.Replace("<!--TOTAL_HIERARCHIES-->", rows.ToString());

            var bottomtop = new TopBottomContent(Database.Server.NameFromMetadata,
                Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, refer), sbHtml.ToString(), bottomtop);
        }

        /// <summary>
        /// Fills the property table of the dimension template; the rows always appear in this fixed
        /// order, whatever their values.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Attribute all member name", AttributeAllMemberName, true));
            sb.Append(HtmlHelper.MakeRow("Collation", Collation, true));
            sb.Append(HtmlHelper.MakeRow("Current storage mode", CurrentStorageMode, true));
            sb.Append(HtmlHelper.MakeRow("Current string stores compatibility level", CurrentStringStoresCompatibilityLevel, true));
            sb.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            sb.Append(HtmlHelper.MakeRow("Description", Description, true));
            sb.Append(HtmlHelper.MakeRow("Is linked", IsLinked, true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            sb.Append(HtmlHelper.MakeRow("Language", Language, true));
            sb.Append(HtmlHelper.MakeRow("Last processed", LastProcessed, true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            sb.Append(HtmlHelper.MakeRow("Mdx missing member mode", MdxMissingMemberMode, true));
            sb.Append(HtmlHelper.MakeRow("Processing group", ProcessingGroup, true));
            sb.Append(HtmlHelper.MakeRow("Processing mode", ProcessingMode, true));
            sb.Append(HtmlHelper.MakeRow("Processing priority", ProcessingPriority, true));
            sb.Append(HtmlHelper.MakeRow("Processing recommendation", ProcessingRecommendation, true));
            sb.Append(HtmlHelper.MakeRow("Processing state", ProcessingState, true));
            sb.Append(HtmlHelper.MakeRow("Storage mode", StorageMode, true));
            sb.Append(HtmlHelper.MakeRow("String stores compatibility level", StringStoresCompatibilityLevel, true));
            sb.Append(HtmlHelper.MakeRow("Type", Type, true));
            sb.Append(HtmlHelper.MakeRow("Unknown member", UnknownMember, true));
            sb.Append(HtmlHelper.MakeRow("Unknown member name", UnknownMemberName, true));
            sb.Append(HtmlHelper.MakeRow("Write enabled", WriteEnabled, true));

            // Runs before the attribute and hierarchy sections, and only the property placeholder
            // is touched here.
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        #endregion
    }
}
