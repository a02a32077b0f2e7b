/*
 * Builds the documentation for one cube measure group: its own property page, an index page of its
 * measures, an index page of its partitions, and through those lists a page per measure and per
 * partition. The constructor wraps every measure and partition in the metadata as child objects
 * that point back to this group. The children derive their keys and links from the group, cube,
 * database and server. Document fills the group template and registers a TOC node. DumpMeasures
 * and DumpPartitions then write their index and child pages under new Measures and Partitions
 * nodes, filling count and link markers on this page as they go. Dimension usage becomes a table
 * resolved through the cube and the database.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Objects;
using SSASLoader.MetadataModels.MetadataCollections.Server.Database;
using SSASLoader.MetadataModels.MetadataCollections.Server.Database.Cube.MeasureGroup;
using SSASLoader.MetadataModels.MetadataCollections.Server.Database.Cube.MeasureGroup.Measure;
using SSASLoader.MetadataModels.MetadataCollections.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.MetadataCollections.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Measure;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension;

// ReSharper disable once CheckNamespace
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeMeasureGroup : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "MeasureGroups";

        /// <summary>
        /// Filled once in the constructor in metadata order. DumpMeasures walks this list, so both
        /// the table rows and the TOC children follow that order.
        /// </summary>
        public List<SsasCubeMeasureGroupMeasure> Measures { get; } =
            new List<SsasCubeMeasureGroupMeasure>();

        public List<SsasCubeMeasureGroupPartition> Partitions { get; } =
            new List<SsasCubeMeasureGroupPartition>();

        public SsasCubeMeasureGroup(SsasCube parent, MeasureGroupMetadata meta)
        {
            // Parent and Name must be set before the loops below, because each child's constructor
            // reads this group's Name and Parent chain to build its own key and page name.
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Name;
            // For database Sales, cube Cube1 and group MG, the key is
            // Sales.Cubes.Cube1.MeasureGroups.MG. The child keys and index keys all extend it.
            DictKey = parent.Database.Name + ".Cubes." + parent.Name + ".MeasureGroups." + Name;
            PageName = parent.Database.Server.GetObjectPageName(DictKey, Name);

            foreach (MeasureMetadata measure in Metadata.Measures)
            {
                Measures.Add(new SsasCubeMeasureGroupMeasure(this, measure));
            }

            foreach (PartitionMetadata part in Metadata.Partitions)
            {
                Partitions.Add(new SsasCubeMeasureGroupPartition(this, part));
            }
        }

        public string DataAggregation => Metadata.DataAggregation.ToString();

        /// <summary>
        /// Formatted with the current culture, as are LastProcessed and LastSchemaUpdate below, so
        /// output varies with the machine's regional settings.
        /// </summary>
        public string DateCreated =>
            Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture);

        public string Description => Metadata.Description;

        public string EstimatedRows => Metadata.EstimatedRows.ToString();

        public string EstimatedSize => Metadata.EstimatedSize.ToString();

        public string Id => Metadata.Id;

        public string IgnoreUnrelatedDimensions => Metadata.IgnoreUnrelatedDimensions.ToString();

        public string IsLinked => Metadata.IsLinked.ToString();

        public string IsLoaded => Metadata.IsLoaded.ToString();

        public string LastProcessed =>
            Metadata.LastProcessed.ToString(CultureInfo.CurrentCulture);

        public string LastSchemaUpdate =>
            Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture);

        private MeasureGroupMetadata Metadata { get; }

        public SsasCube Parent { get; set; }

        public string ProactiveCachingEnabled => Metadata.ProactiveCaching.Enabled.ToString();

        public string ProcessingMode => Metadata.ProcessingMode.ToString();

        public string ProcessingPriority => Metadata.ProcessingPriority.ToString();

        public string State => Metadata.State.ToString();

        public string StorageLocation => Metadata.StorageLocation;

        public string StorageMode => Metadata.StorageMode.ToString();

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
                new StringBuilder(Templates.Instance["ssas_cube_measuregroup.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            // objectNode is passed on to DumpMeasures and DumpPartitions, so their Measures and
            // Partitions nodes, and every child page's node, nest under this group's node.
            ChmTocNode objectNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, objectNode.File);
            parentNode.AddChildNode(objectNode);

            DumpProperties(content);

            // Both calls must run before the page is written, because they replace the HREF and
            // TOTAL markers in content. Measures runs first, so its node precedes the Partitions
            // node in the TOC. Each call also writes its child pages and its index page before the
            // group page exists.
            DumpMeasures(content, files, statusReporting, docOptions, objectNode, index);
            DumpPartitions(content, files, statusReporting, docOptions, objectNode, index);
            DumpDimensionUsage(content);

            TopBottomContent top =
                new TopBottomContent(
                    Parent.Database.Server.NameFromMetadata,
                    Parent.Database.Name,
                    SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube),
                    string.Empty,
                    string.Empty);

            // The group page is written last, after all measure, partition and index pages.
            files.WriteResultFile(Path, content.ToString(), top);
        }

        /// <summary>
        /// The layout is SSAS, a delimiter, the encoded server name, a delimiter, then this group's
        /// PageName; isUrl only picks the delimiter.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delim = SqlObject.GetDelimiter(isUrl);
            StringBuilder ret = new StringBuilder(string.Empty);

            const string category = "SSAS";

            ret.Append(DocFiles.EncodeFileName(category));
            ret.Append(delim);

            ret.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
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
        /// Same layout as GetRefer(bool), but the page name is supplied by the caller. It is used
        /// for the Measures and Partitions index pages, which have no object of their own.
        /// </summary>
        public string GetRefer(bool isUrl, string pageName)
        {
            char delim = SqlObject.GetDelimiter(isUrl);
            StringBuilder ret = new StringBuilder(string.Empty);

            const string category = "SSAS";

            ret.Append(DocFiles.EncodeFileName(category));
            ret.Append(delim);

            ret.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            ret.Append(delim);

            ret.Append(pageName);

            return ret.ToString();
        }

        /// <summary>
        /// Renders one four-cell row per regular dimension in the metadata. The cells are the cube
        /// dimension link, the database dimension link, and that dimension's last processed and
        /// last schema update values.
        /// </summary>
        private void DumpDimensionUsage(StringBuilder content)
        {
            int totalCount = 0;
            StringBuilder dimensionUsageList = new StringBuilder();
            try
            {
                foreach (RegularMeasureGroupDimensionMetadata dimensionUsage in Metadata.Dimensions)
                {
                    StringBuilder tableRow = new StringBuilder();
                    tableRow.Append("<TR>\n");

                    // The cube dimension is found on the parent cube by the usage's
                    // CubeDimensionId. If none is found, the link is built from an empty page name
                    // and empty text.
                    SsasCubeDimension cuDim = Parent.GetCubeDimensionById(dimensionUsage.CubeDimensionId);
                    string cubePageName = cuDim != null ? cuDim.PageName : string.Empty;
                    string cubeName = cuDim != null ? cuDim.Name : string.Empty;
                    tableRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(cubePageName, cubeName)));

                    // The database dimension is found by the Id of the usage's Dimension, through
                    // the same cast via object used for partitions. That cast throws if the
                    // database is not multidimensional, and the exception falls into the catch
                    // below like any other in this loop.
                    SsasDimension diEx = ((SsasDatabaseMultidimensional)(object)Parent.Database)
                        .GetDimensionById(dimensionUsage.Dimension.Id);
                    string dimPageName = diEx != null ? diEx.PageName : string.Empty;
                    string dimName = diEx != null ? diEx.Name : string.Empty;
                    tableRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dimPageName, dimName)));

                    // With no database dimension, both date cells are empty strings, while the row
                    // is still emitted and counted.
                    string lastProcessed = diEx != null ? diEx.LastProcessed : string.Empty;
                    tableRow.Append(HtmlHelper.TableCell(lastProcessed));

                    string lastSchemaUpdate = diEx != null ? diEx.LastSchemaUpdate : string.Empty;
                    tableRow.Append(HtmlHelper.TableCell(lastSchemaUpdate));

                    tableRow.Append("</TR>\n");

                    // The row is appended only once it is complete, and the count changes in the
                    // same step. If an exception leaves the loop, rows finished earlier stay and
                    // are counted, and the row in progress is dropped.
                    dimensionUsageList.Append(tableRow);
                    totalCount++;
                }
            }
            catch
            {
                // ignored
            }

            // The flag is true when no row was produced, whether the metadata had no dimensions or
            // the first one failed.
            HtmlHelper.SelectBlock(content, "DIMENSIONUSAGE", (totalCount == 0));

            content.Replace("<!--DIMENSIONUSAGE_LIST-->", dimensionUsageList.ToString());
            content.Replace("<!--TOTAL_DIMENSIONUSAGE-->", totalCount.ToString());
        }

        /// <summary>
        /// Writes the measures index page, plus a row and a page for each measure. The index page
        /// name comes from the key DictKey + ".Measures". For group key
        /// Sales.Cubes.Cube1.MeasureGroups.MG that is Sales.Cubes.Cube1.MeasureGroups.MG.Measures,
        /// which differs from each measure's key by the missing trailing measure name.
        /// </summary>
        private void DumpMeasures(
            StringBuilder content,
            DocFiles files,
            StatusReporting statusReporting,
            DocOptions docOptions,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            StringBuilder measuresHtm =
                new StringBuilder(Templates.Instance["ssas_cube_measuregroup_measures_index.htm"]);
            measuresHtm.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            measuresHtm.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string measurePageName =
                Parent.Database.Server.GetObjectPageName(DictKey + ".Measures", "Measures");

            // The Measures node gets the URL form of the index page's reference, built through the
            // overload that takes a page name.
            ChmTocNode objectNode =
                new ChmTocNode("Measures", string.Empty)
                {
                    File = GetRefer(true, measurePageName)
                };

            index.AddElement("Measures", objectNode.File);
            // The node is attached under the group node from Document. Each measure's Document
            // then attaches its own node under this one.
            parentNode.AddChildNode(objectNode);

            int totalCount = 0;
            StringBuilder measuresList = new StringBuilder();
            foreach (SsasCubeMeasureGroupMeasure measure in Measures)
            {
                StringBuilder tableRow = new StringBuilder();
                tableRow.Append("<TR>\n");
                // The row links to the measure's own page by PageName, with the measure's Name as
                // the link text.
                tableRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(measure.PageName, measure.Name)));
                tableRow.Append(HtmlHelper.TableCell(measure.Source));
                tableRow.Append(HtmlHelper.TableCell(measure.Visible));
                tableRow.Append(HtmlHelper.TableCell(measure.Description));
                tableRow.Append("</TR>\n");

                measuresList.Append(tableRow);
                totalCount++;

                // Each measure's page is written inside the loop, so all measure pages exist
                // before the index page is written below.
                measure.Document(files, docOptions, statusReporting, objectNode, index);
            }

            // With no measures the count stays 0 and the flag is true. The index page still gets
            // written and a TOC node still exists.
            HtmlHelper.SelectBlock(measuresHtm, "MEASURES", totalCount == 0);
            measuresHtm.Replace("<!--MEASURES_LIST-->", measuresList.ToString());
            measuresHtm.Replace("<!--TOTAL_ROWS-->", totalCount.ToString());

            // These two replacements fill markers on the group page, not the index page. The group
            // page links to the index by the bare page name, not the full reference.
            content.Replace("<!--HREF_MEASURES-->", measurePageName);
            content.Replace("<!--TOTAL_MEASURES-->", totalCount.ToString());

            TopBottomContent measuresTop =
                new TopBottomContent(
                    Parent.Database.Server.NameFromMetadata,
                    Parent.Database.Name,
                    SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube),
                    string.Empty,
                    string.Empty);

            // The index page is written at the Path form built from its own page name.
            files.WriteResultFile(
                GetRefer(false, measurePageName),
                measuresHtm.ToString(),
                measuresTop);
        }

        /// <summary>
        /// Follows the same steps as DumpMeasures for partitions. It uses the key DictKey +
        /// ".Partitions", for example Sales.Cubes.Cube1.MeasureGroups.MG.Partitions. Each row has
        /// eight cells: link, binding type, estimated size, estimated rows, storage mode, state,
        /// last schema update and creation date.
        /// </summary>
        private void DumpPartitions(
            StringBuilder content,
            DocFiles files,
            StatusReporting statusReporting,
            DocOptions docOptions,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            StringBuilder partitionsHtm = new StringBuilder(
                Templates.Instance["ssas_cube_measuregroup_partitions_index.htm"]);
            partitionsHtm.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            partitionsHtm.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string partitionsPageName =
                Parent.Database.Server.GetObjectPageName(DictKey + ".Partitions", "Partitions");

            ChmTocNode objectNode =
                new ChmTocNode("Partitions", string.Empty)
                {
                    File = GetRefer(true, partitionsPageName)
                };

            index.AddElement("Partitions", objectNode.File);
            // The Partitions node goes under the group node, after the Measures node that
            // DumpMeasures added first.
            parentNode.AddChildNode(objectNode);

            int totalCount = 0;
            StringBuilder partitionsList = new StringBuilder();
            foreach (SsasCubeMeasureGroupPartition partition in Partitions)
            {
                StringBuilder tableRow = new StringBuilder();
                tableRow.Append("<TR>\n");
                tableRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(partition.PageName, partition.Name)));
                tableRow.Append(HtmlHelper.TableCell(partition.BindingType));
                tableRow.Append(HtmlHelper.TableCell(partition.EstimatedSize));
                tableRow.Append(HtmlHelper.TableCell(partition.EstimatedRows));
                tableRow.Append(HtmlHelper.TableCell(partition.StorageMode));
                tableRow.Append(HtmlHelper.TableCell(partition.State));
                tableRow.Append(HtmlHelper.TableCell(partition.LastSchemaUpdate));
                tableRow.Append(HtmlHelper.TableCell(partition.DateCreated));
                tableRow.Append("</TR>\n");

                partitionsList.Append(tableRow);
                totalCount++;

                // Each partition's page is written here. Writing it resolves the partition's data
                // source and view through the database.
                partition.Document(files, docOptions, statusReporting, objectNode, index);
            }

            // With no partitions the count is 0 and the flag is true; the index page and its TOC
            // node are still produced.
            HtmlHelper.SelectBlock(partitionsHtm, "PARTITIONS", totalCount == 0);
            partitionsHtm.Replace("<!--PARTITIONS_LIST-->", partitionsList.ToString());
            partitionsHtm.Replace("<!--TOTAL_ROWS-->", totalCount.ToString());

            // Like the measures markers, these two fill the group page with the bare index page
            // name and the partition count.
            content.Replace("<!--HREF_PARTITIONS-->", partitionsPageName);
            content.Replace("<!--TOTAL_PARTITIONS-->", totalCount.ToString());

            TopBottomContent partitionsTop =
                new TopBottomContent(
                    Parent.Database.Server.NameFromMetadata,
                    Parent.Database.Name,
                    SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube),
                    string.Empty,
                    string.Empty);

            files.WriteResultFile(
                GetRefer(false, partitionsPageName),
                partitionsHtm.ToString(),
                partitionsTop);
        }

        /// <summary>
        /// Emits sixteen rows in a fixed order into the PROPERTY_LIST marker. StorageLocation and
        /// Description are passed as the raw metadata strings; the other values are converted with
        /// ToString or a culture-aware format.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            properties.Append(HtmlHelper.MakeRow("Data aggregation", DataAggregation, true));
            properties.Append(HtmlHelper.MakeRow("Description", Description, true));
            properties.Append(HtmlHelper.MakeRow("Estimated rows", EstimatedRows, true));
            properties.Append(HtmlHelper.MakeRow("Estimated size", EstimatedSize, true));
            properties.Append(HtmlHelper.MakeRow("Ignore unrelated dimensions", IgnoreUnrelatedDimensions, true));
            properties.Append(HtmlHelper.MakeRow("Is linked", IsLinked, true));
            properties.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            properties.Append(HtmlHelper.MakeRow("Last processed", LastProcessed, true));
            properties.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            properties.Append(HtmlHelper.MakeRow("Proactive caching enabled", ProactiveCachingEnabled, true));
            properties.Append(HtmlHelper.MakeRow("Processing mode", ProcessingMode, true));
            properties.Append(HtmlHelper.MakeRow("Processing priority", ProcessingPriority, true));
            properties.Append(HtmlHelper.MakeRow("Storage mode", StorageMode, true));
            properties.Append(HtmlHelper.MakeRow("Storage location", StorageLocation, true));
            properties.Append(HtmlHelper.MakeRow("Type", Type, true));
            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
    }
}
