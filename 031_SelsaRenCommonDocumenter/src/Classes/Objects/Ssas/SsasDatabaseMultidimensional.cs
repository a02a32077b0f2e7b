/*
 * Documents a multidimensional SSAS database. The constructor registers one child collection for
 * each of six object types. Document writes the database page and, under its TOC node, the pages
 * of the collections that the SSAS options enable. The database page lists details from the
 * metadata plus an index that links to all six collections with their counts, whether or not each
 * was documented. Lookup helpers let child objects find data sources, data source views and
 * dimensions of this database by id or name.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasDatabaseMultidimensional : SsasDatabase
    {
        #region Constructors

        /// <summary>
        /// All six types are registered here, and the Total properties, DumpObjectIndex and the
        /// lookups depend on that: indexing the SortedList with a type that was never added throws
        /// KeyNotFoundException. Each collection receives this database as its owner.
        /// </summary>
        public SsasDatabaseMultidimensional(DatabaseMetadata databaseMetadata, SsasInstance server) : base(databaseMetadata, server)
        {
            m_objectCollections.Add(SsasObjectType.DataSource, new SsasDataSourceCollection(this));
            m_objectCollections.Add(SsasObjectType.DataSourceView, new SsasDataSourceViewCollection(this));
            m_objectCollections.Add(SsasObjectType.Cube, new SsasCubeCollection(this));
            m_objectCollections.Add(SsasObjectType.Dimension, new SsasDimensionCollection(this));
            m_objectCollections.Add(SsasObjectType.MiningStructure, new SsasMiningStructureCollection(this));
            m_objectCollections.Add(SsasObjectType.Role, new SsasRoleCollection(this));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Counts are read from the registered collections at call time rather than from the
        /// metadata.
        /// </summary>
        private int TotalCubes => m_objectCollections[SsasObjectType.Cube].Count;

        private int TotalDataSources => m_objectCollections[SsasObjectType.DataSource].Count;

        private int TotalDataSourceViews => m_objectCollections[SsasObjectType.DataSourceView].Count;

        private int TotalDimensions => m_objectCollections[SsasObjectType.Dimension].Count;

        private int TotalMiningStructures => m_objectCollections[SsasObjectType.MiningStructure].Count;

        private int TotalRoles => m_objectCollections[SsasObjectType.Role].Count;

        #endregion

        #region Methods

        /// <summary>
        /// The database node is attached to parentNode first and passed as the parent to every
        /// collection, so child pages nest under it. The collections write their files before this
        /// page, which is written last.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var treeNode = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };
            parentNode.AddChildNode(treeNode);

            var databaseContent = new StringBuilder(Templates.Instance["ssas_db.htm"]);
            //and add proper image path
            databaseContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            // Both image markers are replaced before the database name, so name text matching an
            // image marker would not be rewritten.
            databaseContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            databaseContent.Replace("<!--DBNAME-->", Name);

            //Dump extended properties
            HtmlHelper.PrepareMainExtPropertyString(databaseContent, DatabaseDescription, files, true);

            //Dump database details
            DumpDbDetails(databaseContent);

            //Dump object index as per check box
            DumpObjectIndex(databaseContent);

            //continue to dump
            SsasOptions ssasDocOptions = docOptions.SsasOptions;

            //data source
            if (ssasDocOptions.DataSources)
            {
                // Each flag in the SSAS options decides only whether that collection's pages are
                // produced. The object index filled above links to all six collections regardless
                // of these flags.
                DatabaseObjects[SsasObjectType.DataSource].Document(files, docOptions, statusReporting, treeNode,
                    index);
            }

            //data source view
            if (ssasDocOptions.DataSourceViews)
            {
                DatabaseObjects[SsasObjectType.DataSourceView].Document(files, docOptions, statusReporting, treeNode,
                    index);
            }

            //cube
            if (ssasDocOptions.Cubes)
            {
                DatabaseObjects[SsasObjectType.Cube].Document(files, docOptions, statusReporting, treeNode,
                    index);
            }

            //dimension
            if (ssasDocOptions.Dimensions)
            {
                DatabaseObjects[SsasObjectType.Dimension].Document(files, docOptions, statusReporting, treeNode,
                    index);
            }

            //mining structure
            if (ssasDocOptions.MiningStructures)
            {
                DatabaseObjects[SsasObjectType.MiningStructure].Document(files, docOptions, statusReporting, treeNode,
                    index);
            }

            //roles
            if (ssasDocOptions.MultidimensionalRoles)
            {
                // Roles are controlled by the MultidimensionalRoles flag.
                DatabaseObjects[SsasObjectType.Role].Document(files, docOptions, statusReporting, treeNode,
                    index);
            }

            //first create footer
            var topBottom = new TopBottomContent(ServerName, Name, string.Empty, string.Empty, string.Empty);
            //at the end, write whole content
            files.WriteResultFile(Path, databaseContent.ToString(), topBottom);
        }

        /// <summary>
        /// Linear search that compares ids with ordinal, case-sensitive string.Equals. It returns
        /// the first match, or null when none matches; a null id matches a data source whose Id is
        /// null. Cast throws if the collection holds an item of another type.
        /// </summary>
        public SsasDataSource GetDataSourceById(string dataSourceId)
        {
            return DatabaseObjects[SsasObjectType.DataSource].Cast<SsasDataSource>()
                .FirstOrDefault(ds => string.Equals(ds.Id, dataSourceId));
        }

        /// <summary>
        /// Data source views are matched by Name rather than by id, with the same first-match,
        /// null-if-none rule.
        /// </summary>
        public SsasDataSourceView GetDataSourceViewByName(string dataSourceViewName)
        {
            return DatabaseObjects[SsasObjectType.DataSourceView].Cast<SsasDataSourceView>()
                .FirstOrDefault(dsv => string.Equals(dsv.Name, dataSourceViewName));
        }

        /// <summary>
        /// Dimensions are matched by Id with the same ordinal comparison and first-match,
        /// null-if-none result.
        /// </summary>
        public SsasDimension GetDimensionById(string dimensionId)
        {
            return DatabaseObjects[SsasObjectType.Dimension].Cast<SsasDimension>()
                .FirstOrDefault(dim => string.Equals(dim.Id, dimensionId));
        }
        /// <summary>
        /// The dates use the current culture, so their text follows the machine's regional
        /// settings. Metadata.Language must be set, because its Name is read directly.
        /// </summary>
        private void DumpDbDetails(StringBuilder content)
        {
            var data = new StringBuilder();
            data.Append(HtmlHelper.MakeRow("Name", Name, true));
            data.Append(HtmlHelper.MakeRow("Collation", Metadata.Collation, true));
            data.Append(HtmlHelper.MakeRow("Creation date",
                Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture), true));
            data.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            data.Append(HtmlHelper.MakeRow("Estimated size", Metadata.EstimatedSize.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Language", Metadata.Language.Name, true));
            data.Append(HtmlHelper.MakeRow("Last processed", Metadata.LastProcessed.ToString(CultureInfo.CurrentCulture), true));
            data.Append(HtmlHelper.MakeRow("Last update", Metadata.LastUpdate.ToString(CultureInfo.CurrentCulture), true));
            data.Append(HtmlHelper.MakeRow("Last schema update", Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture), true));
            data.Append(HtmlHelper.MakeRow("Processing priority", Metadata.ProcessingPriority.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Aggregation prefix", Metadata.AggregationPrefix, true));
            data.Append(HtmlHelper.MakeRow("Db storage location", Metadata.DbStorageLocation, true));
            data.Append(HtmlHelper.MakeRow("Model type", Metadata.ModelType, true));
            data.Append(HtmlHelper.MakeRow("Compatibility level", Metadata.CompatibilityLevel.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Direct query mode", Metadata.DirectQueryMode.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Read write mode", Metadata.ReadWriteMode.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Storage engine used", Metadata.StorageEngineUsed.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Is loaded", Metadata.IsLoaded.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Visible", Metadata.Visible.ToString(), true));
            data.Append(HtmlHelper.MakeRow("State", Metadata.State.ToString(), true));

            // The whole details table goes into the single DBDETAILS marker in one replacement.
            content.Replace("<!--DBDETAILS-->", data.ToString());
        }

        /// <summary>
        /// Each collection contributes its PageName as the link target and its Count as the total.
        /// Every lookup relies on the six types registered in the constructor.
        /// </summary>
        private void DumpObjectIndex(StringBuilder content)
        {
            content.Replace("<!--HREF_DATASOURCES-->", DatabaseObjects[SsasObjectType.DataSource].PageName);
            content.Replace("<!--TOTAL_DATASOURCES-->", TotalDataSources.ToString());
            content.Replace("<!--HREF_DATASOURCEVIEWS-->", DatabaseObjects[SsasObjectType.DataSourceView].PageName);
            content.Replace("<!--TOTAL_DATASOURCEVIEWS-->", TotalDataSourceViews.ToString());
            content.Replace("<!--HREF_CUBES-->", DatabaseObjects[SsasObjectType.Cube].PageName);
            content.Replace("<!--TOTAL_CUBES-->", TotalCubes.ToString());
            content.Replace("<!--HREF_DIMENSIONS-->", DatabaseObjects[SsasObjectType.Dimension].PageName);
            content.Replace("<!--TOTAL_DIMENSIONS-->", TotalDimensions.ToString());
            content.Replace("<!--HREF_MININGSTRUCTURES-->", DatabaseObjects[SsasObjectType.MiningStructure].PageName);
            content.Replace("<!--TOTAL_MININGSTRUCTURES-->", TotalMiningStructures.ToString());
            content.Replace("<!--HREF_ROLES-->", DatabaseObjects[SsasObjectType.Role].PageName);
            content.Replace("<!--TOTAL_ROLES-->", TotalRoles.ToString());
        }

        #endregion
    }
}
