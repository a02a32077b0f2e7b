/*
 * Turns one report chart's metadata into an HTML help page. The metadata may be any of four chart
 * definition types: Chart2005, Chart2008, Chart2010 or Chart2016. Each property getter switches on
 * the runtime type of Metadata and turns the matching fields into a display string. An
 * unrecognised type or any exception gives an empty string, so a missing piece of metadata leaves
 * a blank cell instead of stopping generation. Document loads the chart template, registers the
 * page in the table of contents and the index, and then calls six Dump methods. Each Dump method
 * fills its own placeholders in the shared StringBuilder before the finished page is written to
 * Path.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Delegates;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    /// <summary>
    /// Page item for a chart. Base members such as Metadata, Name, Url and Path are used here to
    /// read the definition and to place the generated page.
    /// </summary>
    internal class Chart : PageItemBase
    {
        /// <summary>
        /// The metadata, owning report and parent item are passed straight to the base class.
        /// Metadata is later tested against the concrete chart types, so it must be one of them for
        /// most values to be filled.
        /// </summary>
        public Chart(IChart metadata, ReportItem parentReport, IPageItem parentItem)
            : base(metadata, parentReport, parentItem)
        {
            // PageItemType is set so code working through the base type can tell this item is a
            // chart without testing the class.
            PageItemType = PageItemType.Chart;
        }

        /// <summary>
        /// Default border colour taken from Border.Color.Default, which exists with the same path
        /// in all four chart types.
        /// </summary>
        public string BorderColorDefault
        {
            get
            {
                try
                {
                    // The pattern cases are tested top to bottom and the first match wins. Adding
                    // a new chart type therefore means adding a case here and in every sibling
                    // getter and Dump method.
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            return chart2005.Border.Color.Default;
                        case Chart2008 chart2008:
                            return chart2008.Border.Color.Default;
                        case Chart2010 chart2010:
                            return chart2010.Border.Color.Default;
                        case Chart2016 chart2016:
                            return chart2016.Border.Color.Default;
                        // Reached when Metadata is another IChart implementation or null. A null
                        // value matches no type pattern, so no exception is thrown here.
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Default border style, read the same way as the colour but from Border.Style.Default. It
        /// has the same empty-string fallback.
        /// </summary>
        public string BorderStyleDefault
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            return chart2005.Border.Style.Default;
                        case Chart2008 chart2008:
                            return chart2008.Border.Style.Default;
                        case Chart2010 chart2010:
                            return chart2010.Border.Style.Default;
                        case Chart2016 chart2016:
                            return chart2016.Border.Style.Default;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Only Chart2005 carries a chart-level Type. The other three types are matched explicitly
        /// and deliberately give an empty string, and DumpValues shows a type per series for them
        /// instead.
        /// </summary>
        public string ChartType
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            return chart2005.Type;
                        // A discard pattern is used because the value is not read. The case exists
                        // only so the type is recognised and given an empty result.
                        case Chart2008 _:
                            return string.Empty;
                        case Chart2010 _:
                            return string.Empty;
                        case Chart2016 _:
                            return string.Empty;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Name of the dataset feeding the chart. It is read from DataSetName, which has the same
        /// name in all four types.
        /// </summary>
        public string DataSetName
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            return chart2005.DataSetName;
                        case Chart2008 chart2008:
                            return chart2008.DataSetName;
                        case Chart2010 chart2010:
                            return chart2010.DataSetName;
                        case Chart2016 chart2016:
                            return chart2016.DataSetName;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Position formatted as "top, left". For example, Top "1in" and Left "2.5in" give "1in,
        /// 2.5in".
        /// </summary>
        public string Location
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            // String concatenation treats null as empty, so a chart with neither
                            // Top nor Left gives ", " rather than an empty string. Only an
                            // exception reaches the catch.
                            return chart2005.Top + ", " + chart2005.Left;
                        case Chart2008 chart2008:
                            return chart2008.Top + ", " + chart2008.Left;
                        case Chart2010 chart2010:
                            return chart2010.Top + ", " + chart2010.Left;
                        case Chart2016 chart2016:
                            return chart2016.Top + ", " + chart2016.Left;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Caption shown when the chart has no data. Chart2005 has no ChartNoDataMessage, so it
        /// always gives an empty string.
        /// </summary>
        public string NoDataMessage
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 _:
                            return string.Empty;
                        case Chart2008 chart2008:
                            // A missing ChartNoDataMessage throws a NullReferenceException here,
                            // which the catch below turns into an empty string.
                            return chart2008.ChartNoDataMessage.Caption;
                        case Chart2010 chart2010:
                            return chart2010.ChartNoDataMessage.Caption;
                        case Chart2016 chart2016:
                            return chart2016.ChartNoDataMessage.Caption;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The message shown when the dataset returns no rows. Chart2005 stores it as NoRows, while
        /// the later types use NoRowsMessage.
        /// </summary>
        public string NoRowsMessage
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            return chart2005.NoRows;
                        case Chart2008 chart2008:
                            return chart2008.NoRowsMessage;
                        case Chart2010 chart2010:
                            return chart2010.NoRowsMessage;
                        case Chart2016 chart2016:
                            return chart2016.NoRowsMessage;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Palette name copied as stored in each chart type's Palette field.
        /// </summary>
        public string Palette
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            return chart2005.Palette;
                        case Chart2008 chart2008:
                            return chart2008.Palette;
                        case Chart2010 chart2010:
                            return chart2010.Palette;
                        case Chart2016 chart2016:
                            return chart2016.Palette;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Dimensions formatted as "width, height", for example "6in, 4in". As in Location, null
        /// parts become empty text around the separator.
        /// </summary>
        public string Size
        {
            get
            {
                try
                {
                    switch (Metadata)
                    {
                        case Chart2005 chart2005:
                            return chart2005.Width + ", " + chart2005.Height;
                        case Chart2008 chart2008:
                            return chart2008.Width + ", " + chart2008.Height;
                        case Chart2010 chart2010:
                            return chart2010.Width + ", " + chart2010.Height;
                        case Chart2016 chart2016:
                            return chart2016.Width + ", " + chart2016.Height;
                        default:
                            return string.Empty;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// ZIndex is read through the interface type of Metadata, so no switch on the concrete type
        /// is needed.
        /// </summary>
        public string ZIndex
        {
            get
            {
                try
                {
                    // ToString gives the value's text form, for example "3". A null Metadata
                    // throws here and falls to the catch, giving an empty string.
                    return Metadata.ZIndex.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Builds and writes the chart's page. The template is loaded first, the navigation entries
        /// are registered, each section is filled and the file is written last, so every
        /// placeholder is replaced before the text leaves memory.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The template is looked up by file name in the shared Templates instance. Copying it
            // into a new StringBuilder means the replacements below change only this page's text.
            var sbContent = new StringBuilder(Templates.Instance["ssrs_item_chart.htm"]);
            sbContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sbContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            // StringBuilder.Replace changes every occurrence, so a placeholder that appears
            // several times in the template is filled everywhere at once.
            sbContent.Replace("<!--NAMEHEADER-->", Name);

            // The TOC node and the index entry both point at Url, so either navigation path opens
            // the same page.
            var tocNode = new ChmTocNode(Name, string.Empty) { File = Url };
            index.AddElement(Name, tocNode.File);
            parentNode.AddChildNode(tocNode);

            // Each Dump call replaces a separate set of placeholders, and the calls do not depend
            // on each other's results. Of the six, only DumpProperties reads through the guarded
            // getters; the others read the metadata directly.
            DumpProperties(sbContent);
            DumpTitles(sbContent);
            DumpLegends(sbContent);
            DumpValues(sbContent);
            DumpCategoryGroups(sbContent);
            DumpSeriesGroups(sbContent);

            // All five parts of the top and bottom content are empty, so WriteResultFile gets the
            // page body with nothing added around it.
            var emptyTopContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(Path, sbContent.ToString(), emptyTopContent);
        }

        /// <summary>
        /// Lists every category grouping expression as a one-cell table row and fills the
        /// CATEGORYGROUPS section and its total.
        /// </summary>
        private void DumpCategoryGroups(StringBuilder content)
        {
            // At most one of these casts is non-null, because as gives null when the type does not
            // match. The if/else chain below then runs exactly one branch, or none for another
            // chart type.
            var metadataChart2005 = Metadata as Chart2005;
            var metadataChart2008 = Metadata as Chart2008;
            var metadataChart2010 = Metadata as Chart2010;
            var metadataChart2016 = Metadata as Chart2016;

            // rowCount stays 0 when no branch runs or every collection is empty. The 0 both
            // selects the empty form of the section and becomes the displayed total.
            var rowCount = 0;
            var sbListItems = new StringBuilder();

            if (metadataChart2005 != null)
            {
                // Flattens the expressions of every category grouping into one sequence. For
                // example, groupings with [A] and [B, C] give three rows and rowCount 3. There is
                // no try here, so a null grouping part throws out of Document.
                var groups = metadataChart2005.CategoryGroupings.SelectMany(cg => cg.DynamicCategories.Grouping.GroupExpressions);
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }
            else if (metadataChart2008 != null)
            {
                // In the newer formats, groups hang off the members of ChartCategoryHierarchy.
                // Each member's Group.GroupExpressions is flattened, so every expression becomes
                // its own row.
                var groups = metadataChart2008.ChartCategoryHierarchy.ChartMembers.SelectMany(chartMember => chartMember.Group.GroupExpressions).ToList();
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }
            else if (metadataChart2010 != null)
            {
                var groups = metadataChart2010.ChartCategoryHierarchy.ChartMembers.SelectMany(chartMember => chartMember.Group.GroupExpressions).ToList();
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }
            else if (metadataChart2016 != null)
            {
                var groups = metadataChart2016.ChartCategoryHierarchy.ChartMembers.SelectMany(chartMember => chartMember.Group.GroupExpressions).ToList();
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }

            // Passes HtmlHelper.SelectBlock the block name and whether no rows were produced. The
            // list and total placeholders are replaced after this call.
            HtmlHelper.SelectBlock(content, "CATEGORYGROUPS", rowCount == 0);
            content.Replace("<!--CATEGORYGROUPS_LIST-->", sbListItems.ToString());
            // The total is written as plain text, for example "3" for the three-row case above.
            content.Replace("<!--TOTAL_CATEGORYGROUPS-->", rowCount.ToString());
        }

        /// <summary>
        /// Fills the LEGENDS section with one four-cell row per legend: name, title caption,
        /// position and layout.
        /// </summary>
        private void DumpLegends(StringBuilder content)
        {
            var metadataChart2005 = Metadata as Chart2005;
            var metadataChart2008 = Metadata as Chart2008;
            var metadataChart2010 = Metadata as Chart2010;
            var metadataChart2016 = Metadata as Chart2016;

            var rowCount = 0;
            var sbListItems = new StringBuilder();
            // Chart2005 has a single Legend and no legend name or title. This branch therefore
            // always produces exactly one row, with the name "Default" and an empty caption.
            if(metadataChart2005 != null)
            {
                var name = "Default";
                var caption = string.Empty;
                var position = metadataChart2005.Legend.Position;
                var layout = metadataChart2005.Legend.Layout;

                var sbListItem = new StringBuilder();
                sbListItem.Append("<TR>\n");
                sbListItem.Append(HtmlHelper.TableCell(name));
                sbListItem.Append(HtmlHelper.TableCell(caption));
                sbListItem.Append(HtmlHelper.TableCell(position));
                sbListItem.Append(HtmlHelper.TableCell(layout));
                sbListItem.Append("</TR>\n");
                sbListItems.Append(sbListItem);
                rowCount++;
            }
            else if (metadataChart2008 != null)
            {
                // For the later formats, each entry in ChartLegends gives one row. An empty
                // collection leaves rowCount at 0.
                foreach (var chartLegend in metadataChart2008.ChartLegends)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Name));
                    // ChartLegendTitle is read without a guard, so a legend without a title throws
                    // out of this method and out of Document.
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.ChartLegendTitle.Caption));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Position));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Layout));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }
            else if (metadataChart2010 != null)
            {
                foreach (var chartLegend in metadataChart2010.ChartLegends)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.ChartLegendTitle.Caption));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Position));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Layout));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }
            else if (metadataChart2016 != null)
            {
                foreach (var chartLegend in metadataChart2016.ChartLegends)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.ChartLegendTitle.Caption));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Position));
                    sbListItem.Append(HtmlHelper.TableCell(chartLegend.Layout));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }

            // Same finishing steps as the other sections: the block is chosen from whether the
            // list is empty, then the rows and the count are inserted.
            HtmlHelper.SelectBlock(content, "LEGENDS", rowCount == 0);
            content.Replace("<!--LEGENDS_LIST-->", sbListItems.ToString());
            content.Replace("<!--TOTAL_LEGENDS-->", rowCount.ToString());
        }

        /// <summary>
        /// Builds the property table from the guarded getters, plus Name from the base item. Every
        /// getter returns a string and catches its own exceptions, so this method gets an empty
        /// value instead of an exception.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var sbListItems = new StringBuilder();
            // Rows appear in the page in the order appended here.
            sbListItems.Append(HtmlHelper.MakeRow("Border color default", BorderColorDefault, true));
            sbListItems.Append(HtmlHelper.MakeRow("Border style default", BorderStyleDefault, true));
            sbListItems.Append(HtmlHelper.MakeRow("Dataset name", DataSetName, true));
            sbListItems.Append(HtmlHelper.MakeRow("Chart type", ChartType, true));
            sbListItems.Append(HtmlHelper.MakeRow("Location (top, left)", Location, true));
            sbListItems.Append(HtmlHelper.MakeRow("Name", Name, true));
            sbListItems.Append(HtmlHelper.MakeRow("No data message", NoDataMessage, true));
            sbListItems.Append(HtmlHelper.MakeRow("No rows message", NoRowsMessage, true));
            sbListItems.Append(HtmlHelper.MakeRow("Palette", Palette, true));
            sbListItems.Append(HtmlHelper.MakeRow("Size (width, height)", Size, true));
            // ZIndex is the only property read through the interface rather than a per-type
            // switch.
            sbListItems.Append(HtmlHelper.MakeRow("ZIndex", ZIndex, true));

            // Unlike the list sections, the property table is never selected as empty. It always
            // has its eleven rows, even when every value is blank.
            content.Replace("<!--PROPERTY_LIST-->", sbListItems.ToString());
        }

        /// <summary>
        /// Fills the SERIESGROUPS section with one row per series grouping expression. It mirrors
        /// DumpCategoryGroups but reads the series side of the chart.
        /// </summary>
        private void DumpSeriesGroups(StringBuilder content)
        {
            var metadataChart2005 = Metadata as Chart2005;
            var metadataChart2008 = Metadata as Chart2008;
            var metadataChart2010 = Metadata as Chart2010;
            var metadataChart2016 = Metadata as Chart2016;

            var rowCount = 0;
            var sbListItems = new StringBuilder();

            if (metadataChart2005 != null)
            {
                // Chart2005 keeps series groups in SeriesGroupings, each with
                // DynamicSeries.Grouping. All of their expressions are flattened into one sequence
                // of rows.
                var groups = metadataChart2005.SeriesGroupings.SelectMany(cg => cg.DynamicSeries.Grouping.GroupExpressions);
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }
            else if (metadataChart2008 != null)
            {
                // The newer formats read ChartSeriesHierarchy members, just as the category
                // version reads ChartCategoryHierarchy.
                var groups = metadataChart2008.ChartSeriesHierarchy.ChartMembers.SelectMany(chartMember => chartMember.Group.GroupExpressions).ToList();
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }
            else if (metadataChart2010 != null)
            {
                var groups = metadataChart2010.ChartSeriesHierarchy.ChartMembers.SelectMany(chartMember => chartMember.Group.GroupExpressions).ToList();
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }
            else if (metadataChart2016 != null)
            {
                var groups = metadataChart2016.ChartSeriesHierarchy.ChartMembers.SelectMany(chartMember => chartMember.Group.GroupExpressions).ToList();
                foreach (var group in groups)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(group));
                    sbListItems.Append(sbListItem);

                    rowCount++;
                }
            }

            // The empty flag decides the SERIESGROUPS block before the list and total placeholders
            // are replaced.
            HtmlHelper.SelectBlock(content, "SERIESGROUPS", rowCount == 0);
            content.Replace("<!--SERIESGROUPS_LIST-->", sbListItems.ToString());
            content.Replace("<!--TOTAL_SERIESGROUPS-->", rowCount.ToString());
        }

        /// <summary>
        /// Fills the TITLES section with four-cell rows: name, caption, position and text
        /// orientation.
        /// </summary>
        private void DumpTitles(StringBuilder content)
        {
            var metadataChart2005 = Metadata as Chart2005;
            var metadataChart2008 = Metadata as Chart2008;
            var metadataChart2010 = Metadata as Chart2010;
            var metadataChart2016 = Metadata as Chart2016;

            var rowCount = 0;
            var sbListItems = new StringBuilder();

            // Chart2005 has a single unnamed Title, so this branch always gives one row. Its name
            // and orientation cells are left empty so the row keeps the same four columns as the
            // later formats.
            if(metadataChart2005 != null)
            {
                var caption = metadataChart2005.Title.Caption;
                var position = metadataChart2005.Title.Position;

                var sbListItem = new StringBuilder();
                sbListItem.Append("<TR>\n");
                sbListItem.Append(HtmlHelper.TableCell(string.Empty));
                sbListItem.Append(HtmlHelper.TableCell(caption));
                sbListItem.Append(HtmlHelper.TableCell(position));
                sbListItem.Append(HtmlHelper.TableCell(string.Empty));
                sbListItem.Append("</TR>\n");
                sbListItems.Append(sbListItem);
                rowCount++;
            }
            else if (metadataChart2008 != null)
            {
                // One row per title in ChartTitles. An empty collection gives 0 rows and the empty
                // form of the block.
                foreach (var chartTitle in metadataChart2008.ChartTitles)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Caption));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Position));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.TextOrientation));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }
            else if (metadataChart2010 != null)
            {
                foreach (var chartTitle in metadataChart2010.ChartTitles)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Caption));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Position));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.TextOrientation));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }
            else if (metadataChart2016 != null)
            {
                foreach (var chartTitle in metadataChart2016.ChartTitles)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Caption));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.Position));
                    sbListItem.Append(HtmlHelper.TableCell(chartTitle.TextOrientation));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }

            // Chooses the TITLES block from the empty flag, then inserts the rows and the count.
            HtmlHelper.SelectBlock(content, "TITLES", rowCount == 0);
            content.Replace("<!--TITLES_LIST-->", sbListItems.ToString());
            content.Replace("<!--TOTAL_TITLES-->", rowCount.ToString());
        }

        /// <summary>
        /// Fills the VALUES section with one six-cell row per series: name, type, first X value,
        /// first Y value, value axis and category axis.
        /// </summary>
        private void DumpValues(StringBuilder content)
        {
            var metadataChart2005 = Metadata as Chart2005;
            var metadataChart2008 = Metadata as Chart2008;
            var metadataChart2010 = Metadata as Chart2010;
            var metadataChart2016 = Metadata as Chart2016;

            var rowCount = 0;
            var sbListItems = new StringBuilder();

            if (metadataChart2005 != null)
            {
                // In Chart2005, ChartData is iterated directly as the series list. There is no
                // series name, type or axis name here, so those four cells stay empty.
                foreach (var chartSeries in metadataChart2005.ChartData)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(string.Empty));
                    sbListItem.Append(HtmlHelper.TableCell(string.Empty));
                    // Both values start empty, so any failure inside the try still leaves a
                    // printable cell.
                    var valueX = string.Empty;
                    var valueY = string.Empty;
                    try
                    {
                        // Only the first data value of the first data point is shown.
                        // FirstOrDefault returns null on an empty sequence, and the resulting
                        // NullReferenceException is swallowed, leaving valueX empty.
                        valueX = chartSeries.DataPoints.FirstOrDefault().DataValues.FirstOrDefault().Value;
                        valueY = string.Empty;
                    }
                    catch
                    {

                    }
                    sbListItem.Append(HtmlHelper.TableCell(valueX));
                    sbListItem.Append(HtmlHelper.TableCell(valueY));

                    sbListItem.Append(HtmlHelper.TableCell(string.Empty));
                    sbListItem.Append(HtmlHelper.TableCell(string.Empty));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }

            }
            else if (metadataChart2008 != null)
            {
                // The later formats keep their series in ChartData.ChartSeriesCollection, which
                // exposes a name, type and axis names for each series.
                foreach (var chartSeres in metadataChart2008.ChartData.ChartSeriesCollection)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.Type));
                    var valueX = string.Empty;
                    var valueY = string.Empty;
                    try
                    {
                        // X is assigned before Y is read. If the read of Y throws, the X value
                        // already shown is kept and only Y stays empty.
                        valueX = chartSeres.ChartDataPoints.FirstOrDefault().ChartDataPointValues.X;
                        valueY = chartSeres.ChartDataPoints.FirstOrDefault().ChartDataPointValues.Y;
                    }
                    catch
                    {

                    }
                    sbListItem.Append(HtmlHelper.TableCell(valueX));
                    sbListItem.Append(HtmlHelper.TableCell(valueY));

                    // The axis names are read outside the try, so they are not covered by the
                    // swallowing catch above.
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.ValueAxisName));
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.CategoryAxisName));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }
            else if (metadataChart2010 != null)
            {
                foreach (var chartSeres in metadataChart2010.ChartData.ChartSeriesCollection)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.Type));
                    var valueX = string.Empty;
                    var valueY = string.Empty;
                    try
                    {
                        // Same first-point lookup as in the 2008 branch. A series with no data
                        // points gives empty X and Y cells.
                        valueX = chartSeres.ChartDataPoints.FirstOrDefault().ChartDataPointValues.X;
                        valueY = chartSeres.ChartDataPoints.FirstOrDefault().ChartDataPointValues.Y;
                    }
                    catch
                    {

                    }
                    sbListItem.Append(HtmlHelper.TableCell(valueX));
                    sbListItem.Append(HtmlHelper.TableCell(valueY));

                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.ValueAxisName));
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.CategoryAxisName));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }
            else if (metadataChart2016 != null)
            {
                foreach (var chartSeres in metadataChart2016.ChartData.ChartSeriesCollection)
                {
                    var sbListItem = new StringBuilder();
                    sbListItem.Append("<TR>\n");
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.Name));
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.Type));
                    var valueX = string.Empty;
                    var valueY = string.Empty;
                    try
                    {
                        // Same first-point lookup for Chart2016. Only the first point is shown,
                        // however many points the series has.
                        valueX = chartSeres.ChartDataPoints.FirstOrDefault().ChartDataPointValues.X;
                        valueY = chartSeres.ChartDataPoints.FirstOrDefault().ChartDataPointValues.Y;
                    }
                    catch
                    {

                    }
                    sbListItem.Append(HtmlHelper.TableCell(valueX));
                    sbListItem.Append(HtmlHelper.TableCell(valueY));

                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.ValueAxisName));
                    sbListItem.Append(HtmlHelper.TableCell(chartSeres.CategoryAxisName));
                    sbListItem.Append("</TR>\n");
                    sbListItems.Append(sbListItem);
                    rowCount++;
                }
            }

            // The empty flag selects the VALUES block. The row list and the series count then
            // replace their placeholders, for example "2" for a chart with two series.
            HtmlHelper.SelectBlock(content, "VALUES", rowCount == 0);
            content.Replace("<!--VALUES_LIST-->", sbListItems.ToString());
            content.Replace("<!--TOTAL_VALUES-->", rowCount.ToString());
        }
    }
}
