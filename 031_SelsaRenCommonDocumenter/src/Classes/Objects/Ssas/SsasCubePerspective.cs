/*
 * Builds the HTML help page for one perspective of a cube. Document copies the perspective page
 * template and fills its image and name markers. It registers a table-of-contents node and an
 * index entry, then runs six Dump methods that each replace their own markers in the same
 * StringBuilder before the page is written to Path. Rows for actions, KPIs and measure groups are
 * resolved through the parent cube's lookup methods so they can link to those objects' pages. Each
 * dimension gets its own section, built from a separate fragment template.
 */
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// Wraps one PerspectiveMetadata together with its owning SsasCube. Its key and page name are
    /// fixed in the constructor from the parent's database and server.
    /// </summary>
    public class SsasCubePerspective : IDocumentableSsasDatabaseObject
    {
        #region Constants

        /// <summary>
        /// Equals the segment written literally into DictKey in the constructor, but the
        /// constructor does not read this constant, so changing one leaves the other as it was.
        /// </summary>
        public const string CollectionName = "Perspectives";

        #endregion

        #region Constructors

        /// <summary>
        /// Name must be read from the metadata before DictKey is built, because the key ends with
        /// it. For database Sales, cube Main and perspective Web the key is
        /// Sales.Cubes.Main.Perspectives.Web. PageName is then requested from the server for that
        /// key, so parent, its Database and its Server must all be non-null here.
        /// </summary>
        public SsasCubePerspective(SsasCube parent,
            PerspectiveMetadata meta)
        {
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Name;

            DictKey = parent.Database.Name + ".Cubes." + parent.Name + ".Perspectives." + Name;
            PageName = parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The count properties return the sizes of the metadata collections as strings. Every item
        /// in those collections yields one row in the Dump methods, so these match the TOTAL values
        /// written to the page.
        /// </summary>
        public string ActionsCount
        {
            get { return Metadata.Actions.Count.ToString(); 
            }
        }

        public string CalculationsCount
        {
            get { return Metadata.Calculations.Count.ToString(); }
        }

        /// <summary>
        /// Formatted with the current culture, so the same metadata renders differently on machines
        /// with different regional settings.
        /// </summary>
        public string DateCreated
        {
            get { return Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture); }
        }

        public string DefaultMeasure
        {
            get { return Metadata.DefaultMeasure; }
        }

        public string DimensionsCount
        {
            get { return Metadata.Dimensions.Count.ToString(); }
        }

        public string IsLoaded
        {
            get { return Metadata.IsLoaded.ToString(); }
        }

        public string KpisCount
        {
            get { return Metadata.Kpis.Count.ToString(); }
        }

        public string LastSchemaUpdate
        {
            get { return Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture); }
        }

        public string MeasureGroupsCount
        {
            get { return Metadata.MeasureGroups.Count.ToString(); }
        }

        /// <summary>
        /// Set only in the constructor; every property and Dump method reads from it.
        /// </summary>
        private PerspectiveMetadata Metadata { get; }

        /// <summary>
        /// GetRefer and Document read Parent.Database.Server at call time. Reassigning Parent after
        /// construction therefore changes paths and lookups, but not the DictKey and PageName
        /// computed in the constructor.
        /// </summary>
        public SsasCube Parent { get; set; }

        public string DictKey { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The TOC node is built from GetRefer(true) and attached to parentNode before the sections
        /// are filled, and the file is written last with the finished content. Each
        /// StringBuilder.Replace works over the whole page, so earlier inserted text that contained
        /// a later marker would be replaced as well.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            //first prepare content
            var content = new StringBuilder(Templates.Instance["ssas_cube_perspective.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The index entry uses the node's File value, so the index and the table of contents
            // point to the same page.
            var treeNode = new ChmTocNode(Name, string.Empty)
            {
                File = GetRefer(true)
            };
            index.AddElement(Name, treeNode.File);
            parentNode.AddChildNode(treeNode);

            //properties
            DumpProperties(content);
            //measure groups
            DumpMeasureGroups(content);
            //dimensions 
            DumpDimensions(content, docOptions);
            //kpis
            DumpKpis(content);
            //actions
            DumpActions(content);
            //calculations
            DumpCalculations(content);

            // The header and footer are built from the server name and the database name, with the
            // type string taken for SsasObjectType.Cube.
            var topBottom = new TopBottomContent(Parent.Database.Server.NameFromMetadata,
                Parent.Database.Name,
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), 
                string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), topBottom);
        }

        /// <summary>
        /// Joins the encoded SSAS segment, the encoded server name and PageName with the delimiter
        /// chosen for isUrl. Path passes false and Url passes true, so the file path and the link
        /// differ only in that separator. PageName is appended without encoding.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);
            var retVal = new StringBuilder(string.Empty);
            string database = "SSAS";
            retVal.Append(DocFiles.EncodeFileName(database));
            retVal.Append(delimiter);
            retVal.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            retVal.Append(delimiter);
            retVal.Append(PageName);
            return retVal.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        /// <summary>
        /// Each perspective action is looked up by ActionId on the parent cube. When no cube action
        /// matches, the row is still written with an empty link and blank cells, so the total
        /// counts references rather than resolved actions.
        /// </summary>
        private void DumpActions(StringBuilder content)
        {
            int iNumRecords = 0;
            var dataBuilder = new StringBuilder();
            foreach (var curAction in Metadata.Actions)
            {
                var parentRow = new StringBuilder();
                parentRow.Append("<TR>\n");
                SsasCubeAction objAction = Parent.GetCubeActionById(curAction.ActionId);
                string href = objAction != null ? objAction.PageName : string.Empty;
                string objName = objAction != null ? objAction.Name : string.Empty;
                string objType = objAction != null ? objAction.Type : string.Empty;
                string objDescr = objAction != null ? objAction.Description : string.Empty;
                parentRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(href, objName)));
                parentRow.Append(HtmlHelper.TableCell(objType));
                parentRow.Append(HtmlHelper.TableCell(objDescr));
                parentRow.Append("</TR>\n");

                //finaly add to data
                dataBuilder.Append(parentRow);
                ++iNumRecords;
            }

            // The last argument is true exactly when no rows were produced. It is passed with the
            // block name before the list and total markers are filled.
            HtmlHelper.SelectBlock(content, "ACTIONS", iNumRecords == 0);
            content.Replace("<!--ACTIONS_LIST-->", dataBuilder.ToString());
            content.Replace("<!--TOTAL_ACTIONS-->", iNumRecords.ToString());
        }

        /// <summary>
        /// Calculations need no lookup: name and type come straight from the perspective metadata,
        /// one row per calculation, in metadata order.
        /// </summary>
        private void DumpCalculations(StringBuilder content)
        {
            int iNumRecords = 0;
            var dataBuilder = new StringBuilder();
            foreach (var curCalculation in Metadata.Calculations)
            {
                var parentRow = new StringBuilder();
                parentRow.Append("<TR>\n");
                parentRow.Append(HtmlHelper.TableCell(curCalculation.Name));
                parentRow.Append(HtmlHelper.TableCell(curCalculation.Type.ToString()));
                parentRow.Append("</TR>\n");

                //finaly add to data
                dataBuilder.Append(parentRow);
                ++iNumRecords;
            }

            HtmlHelper.SelectBlock(content, "CALCULATIONS", iNumRecords == 0);
            content.Replace("<!--CALCULATIONS_LIST-->", dataBuilder.ToString());
            content.Replace("<!--TOTAL_CALCULATIONS-->", iNumRecords.ToString());
        }

        /// <summary>
        /// Each dimension gets a fresh copy of the fragment template. The copy is filled with an
        /// attribute table, a hierarchy table and a link to the cube dimension's page, and the
        /// fragments are concatenated in metadata order.
        /// </summary>
        private void DumpDimensions(StringBuilder content, DocOptions docOptions)
        {
            var fragmentDatabuilder = new StringBuilder();
            int iNumRecords = 0;
            foreach (var curDimension in Metadata.Dimensions)
            {
                var fragmentDataRow = new StringBuilder(Templates.Instance["ssas_fragment_perspective_dimension.htm"]);
                fragmentDataRow.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
                fragmentDataRow.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
                // PDIDX is replaced with the zero-based position before the dimension name is
                // inserted, so a name containing that text is left unchanged. With two dimensions
                // the fragments receive 0 and 1, keeping that value distinct per fragment.
                fragmentDataRow.Replace("PDIDX", iNumRecords.ToString());
                fragmentDataRow.Replace("<!--DIM_NAME-->", curDimension.CubeDimension.Name);

                //first we dump Perspective - CubeDIMENSION - Attribute(s)
                int iNumRec = 0;
                var attributeDataBuilder = new StringBuilder();
                foreach (var curDimAttribute in curDimension.Attributes)
                {
                    var parentRow = new StringBuilder();
                    parentRow.Append("<TR>\n");
                    parentRow.Append(HtmlHelper.TableCell(curDimAttribute.Attribute.Name));
                    parentRow.Append(HtmlHelper.TableCell(curDimAttribute.Attribute.Type.ToString()));
                    parentRow.Append(HtmlHelper.TableCell(curDimAttribute.Attribute.Description));
                    parentRow.Append("</TR>\n");
                    attributeDataBuilder.Append(parentRow);
                    ++iNumRec;
                }
                HtmlHelper.SelectBlock(fragmentDataRow, "ATTRIBUTES", iNumRec == 0);
                fragmentDataRow.Replace("<!--ATTRIBUTES_LIST-->", attributeDataBuilder.ToString());
                fragmentDataRow.Replace("<!--TOTAL_ATTRIBUTES-->", iNumRec.ToString());
                //then we dump Perspective - CubeDIMENSION - HierarchieS
                iNumRec = 0;
                var hierarchieDataBuilder = new StringBuilder();
                foreach (var curHierarchy in curDimension.Hierarchies)
                {
                    var parentRow = new StringBuilder();
                    parentRow.Append("<TR>\n");
                    parentRow.Append(HtmlHelper.TableCell(curHierarchy.Hierarchy.Name));
                    parentRow.Append(HtmlHelper.TableCell(curHierarchy.Hierarchy.Description));
                    parentRow.Append("</TR>\n");
                    hierarchieDataBuilder.Append(parentRow);
                    ++iNumRec;
                }
                HtmlHelper.SelectBlock(fragmentDataRow, "HIERARCHIES", iNumRec == 0);
                fragmentDataRow.Replace("<!--HIERARCHIES_LIST-->", hierarchieDataBuilder.ToString());
                fragmentDataRow.Replace("<!--TOTAL_HIERARCHIES-->", iNumRec.ToString());

                // An unresolved CubeDimensionId leaves the link target empty, but the fragment is
                // still emitted and counted.
                var objDimension = Parent.GetCubeDimensionById(curDimension.CubeDimensionId);
                string hrefDim = objDimension != null ? objDimension.PageName : string.Empty;

                fragmentDataRow.Replace("<!--DIMENSION_HREF-->", hrefDim);
                
                //finaly add to data
                fragmentDatabuilder.Append(fragmentDataRow);
                ++iNumRecords;
            }

            // The same concatenated fragments fill both the fragment marker and DIMENSIONS_LIST.
            // With two dimensions, TOTAL_DIMENSIONS becomes 2.
            content.Replace("<!--FRAGMENT_DIMENSION_LIST-->", fragmentDatabuilder.ToString());
            
            HtmlHelper.SelectBlock(content, "DIMENSIONS", iNumRecords == 0);
            content.Replace("<!--DIMENSIONS_LIST-->", fragmentDatabuilder.ToString());
            content.Replace("<!--TOTAL_DIMENSIONS-->", iNumRecords.ToString());
        }

        /// <summary>
        /// Follows the DumpActions pattern with two columns. A KPI id with no match on the cube
        /// produces an empty linked name and an empty description, and the row still counts.
        /// </summary>
        private void DumpKpis(StringBuilder content)
        {
            int iNumRecords = 0;
            var dataBuilder = new StringBuilder();
            foreach (var curKpi in Metadata.Kpis)
            {
                var parentRow = new StringBuilder();
                parentRow.Append("<TR>\n");
                SsasCubeKpi objKpi = Parent.GetCubeKpiById(curKpi.KpiId);
                string href = objKpi != null ? objKpi.PageName : string.Empty;
                string objName = objKpi != null ? objKpi.Name : string.Empty;
                string objDescr = objKpi != null ? objKpi.Description : string.Empty;
                parentRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(href, objName)));
                parentRow.Append(HtmlHelper.TableCell(objDescr));
                parentRow.Append("</TR>\n");

                //finaly add to data
                dataBuilder.Append(parentRow);
                ++iNumRecords;
            }

            HtmlHelper.SelectBlock(content, "KPIS", iNumRecords == 0);
            content.Replace("<!--KPIS_LIST-->", dataBuilder.ToString());
            content.Replace("<!--TOTAL_KPIS-->", iNumRecords.ToString());
        }

        /// <summary>
        /// Measure groups are resolved by MeasureGroupId through the parent cube and shown as link,
        /// type and description. The cells are blank when the lookup returns null.
        /// </summary>
        private void DumpMeasureGroups(StringBuilder content)
        {
            int iNumRecords = 0;
            var dataBuilder = new StringBuilder();
            foreach (var curMeasureGroup in Metadata.MeasureGroups)
            {
                var parentRow = new StringBuilder();
                parentRow.Append("<TR>\n");
                SsasCubeMeasureGroup objMGroup = Parent.GetCubeMeasureGroupById(curMeasureGroup.MeasureGroupId);
                string href = objMGroup != null ? objMGroup.PageName : string.Empty;
                string objName = objMGroup != null ? objMGroup.Name : string.Empty;
                string objType = objMGroup != null ? objMGroup.Type : string.Empty;
                string objDescr = objMGroup != null ? objMGroup.Description : string.Empty;
                parentRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(href, objName)));
                parentRow.Append(HtmlHelper.TableCell(objType));
                parentRow.Append(HtmlHelper.TableCell(objDescr));
                parentRow.Append("</TR>\n");

                //finaly add to data
                dataBuilder.Append(parentRow);
                ++iNumRecords;
            }

            HtmlHelper.SelectBlock(content, "MEASUREGROUPS", iNumRecords == 0);
            content.Replace("<!--MEASUREGROUPS_LIST-->", dataBuilder.ToString());
            content.Replace("<!--TOTAL_MEASUREGROUPS-->", iNumRecords.ToString());
        }

        /// <summary>
        /// Fills PROPERTY_LIST with five name/value rows. Description is passed straight from the
        /// metadata, while the dates go through the culture-formatted properties.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var data = new StringBuilder();
            data.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            data.Append(HtmlHelper.MakeRow("Default measure", DefaultMeasure, true));
            data.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            data.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            data.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));

            content.Replace("<!--PROPERTY_LIST-->", data.ToString());
        }

        #endregion
    }
}
