/*
 * Wraps one multidimensional cube's loaded metadata and writes its documentation pages. The
 * constructor turns each metadata child list into wrapper objects that point back to this cube.
 * Document then writes one index page per section (actions, dimensions, KPIs, calculations,
 * measure groups, perspectives), each child's own page, and finally the cube page itself. Each
 * section method fills that section's link and count placeholders in the shared cube page builder,
 * so the cube page can only be written after all six have run. Lookup keys and page names come
 * from the database name, "Cubes", the cube name and a section name.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// Typed over the loader's cube metadata, which the base class exposes as Metadata and which
    /// every property and section here reads from.
    /// </summary>
    public class SsasCube :
        SsasDatabaseObject<SSASLoader.MetadataModels.Server.Database.Cube.CubeMetadata>
    {
        /// <summary>
        /// Wraps each metadata child in metadata order, so the section tables and TOC entries later
        /// list items in the same order as the loaded metadata.
        /// </summary>
        public SsasCube(SSASLoader.MetadataModels.Server.Database.Cube.CubeMetadata meta,
            SsasDatabaseMultidimensional database)
            : base(meta, database)
        {
            // Name must be set before the child wrappers are built, because child constructors
            // such as SsasCubeAction read parent.Name to build their lookup key and page name
            // once; moving this below the loops would give them keys without the cube name.
            Name = meta.Name;

            foreach (var item in Metadata.Actions)
                Actions.Add(new SsasCubeAction(this, item));

            foreach (var item in Metadata.Dimensions)
                Dimensions.Add(new SsasCubeDimension(this, item));

            foreach (var item in Metadata.Kpis)
                Kpis.Add(new SsasCubeKpi(this, item));

            foreach (var item in Metadata.MdxScripts)
                Mdxes.Add(new SsasCubeMdx(this, item));

            foreach (var item in Metadata.MeasureGroups)
                MeasureGroups.Add(new SsasCubeMeasureGroup(this, item));

            foreach (var item in Metadata.Perspectives)
                Perspectives.Add(new SsasCubePerspective(this, item));
        }

        /// <summary>
        /// Resolves the data source through the id stored on the cube's data source view metadata;
        /// with no data source view the lookup receives null. The cast assumes Database is the
        /// multidimensional database passed to the constructor. It is recomputed on every read.
        /// </summary>
        public SsasDataSource DataSource
        {
            get => ((SsasDatabaseMultidimensional)Database).GetDataSourceById(Metadata.DataSourceView?.DataSourceId);
        }

        public List<SsasCubeAction> Actions { get; } = new List<SsasCubeAction>();

        /// <summary>
        /// Looks up the data source view by the name in the cube's metadata; like DataSource it
        /// passes null when that metadata is missing and is recomputed on each read, and the cube
        /// list checks the result for null before linking it.
        /// </summary>
        public SsasDataSourceView DataSourceView
        {
            get => ((SsasDatabaseMultidimensional)Database).GetDataSourceViewByName(Metadata.DataSourceView?.Name);
        }

        public List<SsasCubeDimension> Dimensions { get; } = new List<SsasCubeDimension>();

        /// <summary>
        /// With database "Sales" and cube "Orders" this gives "Sales.Cubes.Orders"; the section
        /// pages append ".Actions", ".Dimensions" and so on to it, and the collection's own key
        /// "Sales.Cubes" is its prefix.
        /// </summary>
        public override string DictKey => $"{Database.Name}.Cubes.{Name}";

        public List<SsasCubeKpi> Kpis { get; } = new List<SsasCubeKpi>();

        public List<SsasCubeMdx> Mdxes { get; } = new List<SsasCubeMdx>();

        public List<SsasCubeMeasureGroup> MeasureGroups { get; } = new List<SsasCubeMeasureGroup>();

        public override SsasObjectType ObjectType => SsasObjectType.Cube;

        /// <summary>
        /// Computed on first use and cached; if the server returns null or an empty name, the
        /// lookup is repeated on every access.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                }

                return m_pageName;
            }
        }

        public List<SsasCubePerspective> Perspectives { get; } = new List<SsasCubePerspective>();

        /// <summary>
        /// State and StorageMode are enum text used in the cube list table built by the collection.
        /// </summary>
        public string State => Metadata.State.ToString();

        public string StorageMode => Metadata.StorageMode.ToString();

        /// <summary>
        /// Reports one partial step per cube, pairing with the collection's InitPartial(Count). The
        /// stop flag is checked before any page or TOC node is made, and the exception unwinds the
        /// whole run.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            statusReporting.NextPartial(false, string.Format(strings.SsasDocumentingCube, Name));

            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            // The template holds HTML comment placeholders; each Replace swaps one placeholder for
            // its value, and placeholders left unreplaced stay in the page as comments.
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_cube.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The cube node is added to the parent before the sections run, so every section node
            // and child page nests under it; the index gets the same link under the cube name.
            ChmTocNode node = new ChmTocNode(Name, string.Empty);
            node.File = GetRefer(true);
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // Call order fixes the order of section nodes under the cube in the TOC; properties
            // come first as they add no node. Each section also fills its HREF and TOTAL
            // placeholders in content.
            DumpCubeProperties(content);
            DumpActions(content, files, statusReporting, docOptions, node, index);
            DumpDimensions(content, files, statusReporting, docOptions, node, index);
            DumpKpis(content, files, statusReporting, docOptions, node, index);
            DumpCalculations(content, files, statusReporting, docOptions, node, index);
            DumpMeasureGroups(content, files, statusReporting, docOptions, node, index);
            DumpPerspectives(content, files, statusReporting, docOptions, node, index);

            // Header and footer data: server name, database name and the cube type label, with the
            // last two fields left empty.
            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
                 Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            // Written last because the section methods above fill link and count placeholders in
            // content; writing earlier would leave those placeholders unfilled.
            files.WriteResultFile(Path, content.ToString(), tbContent);
        }

        /// <summary>
        /// Ordinal, case-sensitive match returning the first action with that id, or null when none
        /// matches; a null id matches the first action whose Id is also null.
        /// </summary>
        public SsasCubeAction GetCubeActionById(string actionId)
        {
            return Actions.FirstOrDefault(x => string.Equals(x.Id, actionId, StringComparison.Ordinal));
        }

        /// <summary>
        /// Same first-match ordinal lookup over the cube dimensions.
        /// </summary>
        public SsasCubeDimension GetCubeDimensionById(string dimensionId)
        {
            return Dimensions.FirstOrDefault(x => string.Equals(x.Id, dimensionId, StringComparison.Ordinal));
        }

        /// <summary>
        /// Same first-match ordinal lookup over the KPIs.
        /// </summary>
        public SsasCubeKpi GetCubeKpiById(string kpiId)
        {
            return Kpis.FirstOrDefault(x => string.Equals(x.Id, kpiId, StringComparison.Ordinal));
        }

        /// <summary>
        /// Same first-match ordinal lookup over the measure groups.
        /// </summary>
        public SsasCubeMeasureGroup GetCubeMeasureGroupById(string measureGruopId)
        {
            return MeasureGroups.FirstOrDefault(x => string.Equals(x.Id, measureGruopId, StringComparison.Ordinal));
        }

        /// <summary>
        /// Writes the actions index page and, through each action's Document, one page per action;
        /// it also fills the actions link and count on the cube page.
        /// </summary>
        private void DumpActions(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder actionContent = new StringBuilder(Templates.Instance["ssas_cube_action_index.htm"]);
            actionContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            actionContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The page key extends the cube key, e.g. "Sales.Cubes.Orders.Actions", so each cube
            // gets its own actions page.
            string pageName = Database.Server.GetObjectPageName(DictKey + ".Actions", "Actions");

            // The section node hangs under the cube node and becomes the parent of every action
            // node added in the loop below.
            ChmTocNode node = new ChmTocNode("Actions", string.Empty) { File = GetRefer(true, pageName) };
            index.AddElement("Actions", node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            StringBuilder tdata = new StringBuilder();

            // Each action adds a row with a link to its page, its type and its description, then
            // writes its own page.
            foreach (SsasCubeAction item in Actions)
            {
                StringBuilder tbody = new StringBuilder();
                tbody.Append("<TR>\n");
                tbody.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tbody.Append(HtmlHelper.TableCell(item.Type));
                tbody.Append(HtmlHelper.TableCell(item.Description));
                tbody.Append("</TR>\n");
                tdata.Append(tbody);

                rows++;

                // Documenting inside the loop adds the child TOC nodes in the same order as the
                // table rows.
                item.Document(files, docOptions, statusReporting, node, index);
            }

            // Passes true when the list is empty so the template can choose its block for that
            // case; with zero actions both totals read "0".
            HtmlHelper.SelectBlock(actionContent, "ACTIONS", (rows == 0));
            actionContent.Replace("<!--ACTIONS_LIST-->", tdata.ToString());
            actionContent.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            // With three actions the cube page gets this page name as its link and "3" as the
            // total.
            content.Replace("<!--HREF_ACTIONS-->", pageName);
            content.Replace("<!--TOTAL_ACTIONS-->", rows.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
               Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            // The false form of GetRefer is the file path, while the TOC and index above use the
            // true form of the same page.
            files.WriteResultFile(GetRefer(false, pageName), actionContent.ToString(), tbContent);
        }

        /// <summary>
        /// Writes the calculations index page from the cube's MDX scripts, one row per script with
        /// its calculation property count, and fills the calculations link and TOTAL_MDX on the
        /// cube page.
        /// </summary>
        private void DumpCalculations(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder mdxContent = new StringBuilder(Templates.Instance["ssas_cube_mdx_index.htm"]);
            mdxContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            mdxContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The section is keyed and labelled "Calculations" even though the list is the cube's
            // MDX scripts.
            string pageName = Database.Server.GetObjectPageName(DictKey + ".Calculations", "Calculations");

            ChmTocNode node = new ChmTocNode("Calculations", string.Empty) { File = GetRefer(true, pageName) };
            index.AddElement("Calculations", node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            StringBuilder tdata = new StringBuilder();

            foreach (SsasCubeMdx item in Mdxes)
            {
                StringBuilder tbody = new StringBuilder();
                tbody.Append("<TR>\n");
                tbody.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tbody.Append(HtmlHelper.TableCell(item.CalculationPropertiesCount));
                tbody.Append("</TR>\n");
                tdata.Append(tbody);

                rows++;

                // Each script's page is written under the calculations node, in table order.
                item.Document(files, docOptions, statusReporting, node, index);
            }

            // True when there are no scripts, so the template can choose its empty-list block.
            HtmlHelper.SelectBlock(mdxContent, "MDX", (rows == 0));
            mdxContent.Replace("<!--MDX_LIST-->", tdata.ToString());
            mdxContent.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            content.Replace("<!--HREF_CALCULATIONS-->", pageName);
            content.Replace("<!--TOTAL_MDX-->", rows.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
               Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            files.WriteResultFile(GetRefer(false, pageName), mdxContent.ToString(), tbContent);
        }

        /// <summary>
        /// Fills the cube page's property table, one row per property in the order written here.
        /// </summary>
        private void DumpCubeProperties(StringBuilder content)
        {
            StringBuilder tdata = new StringBuilder();
            tdata.Append(HtmlHelper.MakeRow("Collation", Metadata.Collation, true));
            tdata.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            // Description and IsLoaded are read through the MetadataBase type rather than the cube
            // metadata type.
            tdata.Append(HtmlHelper.MakeRow("Description", ((SSASLoader.MetadataModels.MetadataBase)Metadata).Description, true));
            tdata.Append(HtmlHelper.MakeRow("Default measure", Metadata.DefaultMeasure, true));
            tdata.Append(HtmlHelper.MakeRow("Estimated rows", Metadata.EstimatedRows.ToString(), true));
            tdata.Append(HtmlHelper.MakeRow("Is loaded", ((SSASLoader.MetadataModels.MetadataBase)Metadata).IsLoaded.ToString(), true));
            tdata.Append(HtmlHelper.MakeRow("Language", Metadata.Language.DisplayName, true));
            // Formatted with the current culture, so the same cube yields different date text on
            // machines with different regional settings.
            tdata.Append(HtmlHelper.MakeRow("Last processed", Metadata.LastProcessed.ToString(CultureInfo.CurrentCulture), true));
            tdata.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            tdata.Append(HtmlHelper.MakeRow("Processing mode", Metadata.ProcessingMode.ToString(), true));
            tdata.Append(HtmlHelper.MakeRow("Processing priority", Metadata.ProcessingPriority.ToString(), true));
            tdata.Append(HtmlHelper.MakeRow("Storage mode", Metadata.StorageMode.ToString(), true));
            tdata.Append(HtmlHelper.MakeRow("Visible", Metadata.Visible.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", tdata.ToString());
        }

        /// <summary>
        /// Writes the dimensions index page, one row per cube dimension with attribute count,
        /// hierarchy count, visibility and its database dimensions, and fills the dimensions link
        /// and count on the cube page.
        /// </summary>
        private void DumpDimensions(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder dimContent = new StringBuilder(Templates.Instance["ssas_cube_dim_index.htm"]);
            dimContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            dimContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // Page key e.g. "Sales.Cubes.Orders.Dimensions".
            string pageName = Database.Server.GetObjectPageName(DictKey + ".Dimensions", "Dimensions");

            ChmTocNode node = new ChmTocNode("Dimensions", string.Empty);
            node.File = GetRefer(true, pageName);
            index.AddElement("Dimensions", node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            StringBuilder tdata = new StringBuilder();

            foreach (SsasCubeDimension item in Dimensions)
            {
                StringBuilder tbody = new StringBuilder();
                tbody.Append("<TR>\n");
                tbody.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tbody.Append(HtmlHelper.TableCell(item.AttributeCount));
                tbody.Append(HtmlHelper.TableCell(item.HierarchyCount));
                tbody.Append(HtmlHelper.TableCell(item.Visible));
                tbody.Append(HtmlHelper.TableCell(item.DatabaseDimensions));
                tbody.Append("</TR>\n");
                tdata.Append(tbody);

                rows++;

                // Each dimension's page is written under the dimensions node, in table order.
                item.Document(files, docOptions, statusReporting, node, index);
            }

            // True when the cube has no dimensions, so the template can choose its empty-list
            // block.
            HtmlHelper.SelectBlock(dimContent, "DIMENSIONS", (rows == 0));
            dimContent.Replace("<!--DIMENSIONS_LIST-->", tdata.ToString());
            dimContent.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            content.Replace("<!--HREF_DIMENSIONS-->", pageName);
            content.Replace("<!--TOTAL_DIMENSIONS-->", rows.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
               Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            files.WriteResultFile(GetRefer(false, pageName), dimContent.ToString(), tbContent);
        }

        /// <summary>
        /// Writes the KPIs index page, one row per KPI with its associated measure group and
        /// description, and fills the KPIs link and count on the cube page.
        /// </summary>
        private void DumpKpis(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder kpiContent = new StringBuilder(Templates.Instance["ssas_cube_kpi_index.htm"]);
            kpiContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            kpiContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string pageName = Database.Server.GetObjectPageName(DictKey + ".KPIs", "KPIs");

            ChmTocNode node = new ChmTocNode("KPIs", string.Empty);
            node.File = GetRefer(true, pageName);
            index.AddElement("KPIs", node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            StringBuilder tdata = new StringBuilder();

            foreach (SsasCubeKpi item in Kpis)
            {
                StringBuilder tbody = new StringBuilder();
                tbody.Append("<TR>\n");
                tbody.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tbody.Append(HtmlHelper.TableCell(item.AssociatedMeasureGroup));
                // A null KPI description becomes an empty cell.
                tbody.Append(HtmlHelper.TableCell(item.Description ?? string.Empty));
                tbody.Append("</TR>\n");
                tdata.Append(tbody);

                rows++;

                item.Document(files, docOptions, statusReporting, node, index);
            }

            HtmlHelper.SelectBlock(kpiContent, "KPIS", (rows == 0));
            kpiContent.Replace("<!--KPIS_LIST-->", tdata.ToString());
            kpiContent.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            content.Replace("<!--HREF_KPIS-->", pageName);
            content.Replace("<!--TOTAL_KPIS-->", rows.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
               Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            files.WriteResultFile(GetRefer(false, pageName), kpiContent.ToString(), tbContent);
        }

        /// <summary>
        /// Writes the measure groups index page, one row per group with type, size, rows, state and
        /// dates, and fills the measure groups link and count on the cube page.
        /// </summary>
        private void DumpMeasureGroups(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder groupContent = new StringBuilder(Templates.Instance["ssas_cube_measuregroup_index.htm"]);
            groupContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            groupContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string pageName = Database.Server.GetObjectPageName(DictKey + ".MeasureGroups", "MeasureGroups");

            // The TOC shows "Measure groups" with a space, while the index entry and the page key
            // use "MeasureGroups".
            ChmTocNode node = new ChmTocNode("Measure groups", string.Empty);
            node.File = GetRefer(true, pageName);
            index.AddElement("MeasureGroups", node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            StringBuilder tdata = new StringBuilder();

            foreach (SsasCubeMeasureGroup item in MeasureGroups)
            {
                StringBuilder tbody = new StringBuilder();
                tbody.Append("<TR>\n");
                tbody.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tbody.Append(HtmlHelper.TableCell(item.Type));
                tbody.Append(HtmlHelper.TableCell(item.EstimatedSize));
                tbody.Append(HtmlHelper.TableCell(item.EstimatedRows));
                tbody.Append(HtmlHelper.TableCell(item.State));
                tbody.Append(HtmlHelper.TableCell(item.LastProcessed));
                tbody.Append(HtmlHelper.TableCell(item.LastSchemaUpdate));
                tbody.Append("</TR>\n");
                tdata.Append(tbody);

                rows++;

                // Each group's page is written under the measure groups node, in table order.
                item.Document(files, docOptions, statusReporting, node, index);
            }

            HtmlHelper.SelectBlock(groupContent, "MEASUREGROUPS", (rows == 0));
            groupContent.Replace("<!--MEASUREGROUPS_LIST-->", tdata.ToString());
            groupContent.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            content.Replace("<!--HREF_MEASUREGROUPS-->", pageName);
            content.Replace("<!--TOTAL_MEASUREGROUPS-->", rows.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
               Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            files.WriteResultFile(GetRefer(false, pageName), groupContent.ToString(), tbContent);
        }

        /// <summary>
        /// Writes the perspectives index page, one row per perspective with its default measure,
        /// member counts per kind, load flag and schema date, and fills the perspectives link and
        /// count on the cube page.
        /// </summary>
        private void DumpPerspectives(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder perspContent = new StringBuilder(Templates.Instance["ssas_cube_perspectives_index.htm"]);
            perspContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            perspContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // One string serves as the key suffix, page label, TOC label and index entry, so all
            // four stay the same.
            string collectionName = "Perspectives";
            string pageName = Database.Server.GetObjectPageName(DictKey + "." + collectionName, collectionName);

            ChmTocNode node = new ChmTocNode(collectionName, string.Empty) { File = GetRefer(true, pageName) };
            index.AddElement(collectionName, node.File);
            parentNode.AddChildNode(node);

            int rows = 0;
            StringBuilder tdata = new StringBuilder();

            foreach (SsasCubePerspective item in Perspectives)
            {
                StringBuilder tbody = new StringBuilder();
                tbody.Append("<TR>\n");
                tbody.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tbody.Append(HtmlHelper.TableCell(item.DefaultMeasure));
                tbody.Append(HtmlHelper.TableCell(item.MeasureGroupsCount));
                tbody.Append(HtmlHelper.TableCell(item.DimensionsCount));
                tbody.Append(HtmlHelper.TableCell(item.KpisCount));
                tbody.Append(HtmlHelper.TableCell(item.ActionsCount));
                tbody.Append(HtmlHelper.TableCell(item.CalculationsCount));
                tbody.Append(HtmlHelper.TableCell(item.IsLoaded));
                tbody.Append(HtmlHelper.TableCell(item.LastSchemaUpdate));
                tbody.Append("</TR>\n");
                tdata.Append(tbody);

                rows++;

                item.Document(files, docOptions, statusReporting, node, index);
            }

            // True when there are no perspectives, so the template can choose its empty-list
            // block.
            HtmlHelper.SelectBlock(perspContent, "PERSPECTIVES", (rows == 0));
            perspContent.Replace("<!--PERSPECTIVES_LIST-->", tdata.ToString());
            perspContent.Replace("<!--TOTAL_ROWS-->", rows.ToString());

            content.Replace("<!--HREF_PERSPECTIVES-->", pageName);
            content.Replace("<!--TOTAL_PERSPECTIVES-->", rows.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
               Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            files.WriteResultFile(GetRefer(false, pageName), perspContent.ToString(), tbContent);
        }
    }
}
