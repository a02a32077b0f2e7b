/*
 * Writes the documentation section for one Chart2010 report item through a DocumentGenerator. It
 * starts with a header holding the item name, then writes four property tables: background image,
 * border, style and general properties. Each table is opened by a secondary header and
 * GeneratePropertiesStructure, then filled row by row with InsertRowInPropertiesTable. Last come
 * optional tables of chart titles and chart legends. The generator carries state between calls:
 * SetStyle, SaveStyle and RestoreStyle change its current style, and each table row is built in
 * order as InsertCell and Write pairs closed by EndRow, between StartTable and EndTable.
 */
using System;
using System.Linq;
using System.Net;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader;
using Index = SelsaRen.Common.Documenter.Classes.Objects.Index;
using SelsaRen.Common.Documenter.DependencyExplorerGenerators;
using SelsaRen.Common.Documenter.Types;
using SSRSLoader.CatalogItemDefinitions.Report.Actions.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Actions.v2016;
using SSRSLoader.CatalogItemDefinitions.Report.Actions.v2005;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016.Chart;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        #region Build connection of items and their sources, set actions and visibility
        /// <summary>
        /// Reads every nested object of the chart without checks: BackgroundImage, Style and its
        /// four side borders, Visibility, and the ActionInfo.Actions.Action.Drillthrough chain, as
        /// well as ChartTitles and ChartLegends. So all of them must be non-null, or the language
        /// raises NullReferenceException partway through the output, after earlier sections have
        /// already been written.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Chart2010 i,
           DocumentGenerator generator)
        {
            //item name
            generator.WriteLine(" ");
            // The header style is set before the raw HTML insert, so the item name heading takes
            // that style.
            generator.SetStyle(StyleTypes.Header);
            // The name is HTML-encoded because it is spliced into markup; a name such as "A<B" is
            // written as "A&lt;B" and shows as text instead of breaking the h6 element.
            generator.InsertHtml("<h6>" + WebUtility.HtmlEncode(i.Name) + "</h6>"); 

            // Each property section follows the same three steps: secondary header style, section
            // title, then GeneratePropertiesStructure; only after that are its rows inserted.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator); 
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // The whole-border values come first, then bottom, top, left and right, each giving
            // color, style and width, for fifteen rows in all.
            InsertRowInPropertiesTable("Border color", i.Style.Border.Color, generator);
            InsertRowInPropertiesTable("Border style", i.Style.Border.Style, generator);
            InsertRowInPropertiesTable("Border width", i.Style.Border.Width, generator);
            InsertRowInPropertiesTable("Bottom border color", i.Style.BottomBorder.Color, generator);
            InsertRowInPropertiesTable("Bottom border style", i.Style.BottomBorder.Style, generator);
            InsertRowInPropertiesTable("Bottom border width", i.Style.BottomBorder.Width, generator);
            InsertRowInPropertiesTable("Top border color", i.Style.TopBorder.Color, generator);
            InsertRowInPropertiesTable("Top border style", i.Style.TopBorder.Style, generator);
            InsertRowInPropertiesTable("Top border width", i.Style.TopBorder.Width, generator);
            InsertRowInPropertiesTable("Left border color", i.Style.LeftBorder.Color, generator);
            InsertRowInPropertiesTable("Left border style", i.Style.LeftBorder.Style, generator);
            InsertRowInPropertiesTable("Left border width", i.Style.LeftBorder.Width, generator);
            InsertRowInPropertiesTable("Right border color", i.Style.RightBorder.Color, generator);
            InsertRowInPropertiesTable("Right border style", i.Style.RightBorder.Style, generator);
            InsertRowInPropertiesTable("Right border width", i.Style.RightBorder.Width, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // Text and layout settings come from the item's Style object, and each setting is
            // passed through as it is.
            InsertRowInPropertiesTable("Background color", i.Style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient end color", i.Style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background gradient type", i.Style.BackgroundGradientType, generator);
            InsertRowInPropertiesTable("Background hatch type", i.Style.BackgroundHatchType, generator);
            InsertRowInPropertiesTable("Calendar", i.Style.Calendar, generator);
            InsertRowInPropertiesTable("Color", i.Style.Color, generator);
            InsertRowInPropertiesTable("Direction", i.Style.Direction, generator);
            InsertRowInPropertiesTable("Font family", i.Style.FontFamily, generator);
            InsertRowInPropertiesTable("Font size", i.Style.FontSize, generator);
            InsertRowInPropertiesTable("Font style", i.Style.FontStyle, generator);
            InsertRowInPropertiesTable("Font weight", i.Style.FontWeight, generator);
            InsertRowInPropertiesTable("Format", i.Style.Format, generator);
            InsertRowInPropertiesTable("Language", i.Style.Language, generator);
            InsertRowInPropertiesTable("Line height", i.Style.LineHeight, generator);
            InsertRowInPropertiesTable("Numeral language", i.Style.NumeralLanguage, generator);
            InsertRowInPropertiesTable("Numeral variant", i.Style.NumeralVariant, generator);
            InsertRowInPropertiesTable("Padding bottom", i.Style.PaddingBottom, generator);
            InsertRowInPropertiesTable("Padding left", i.Style.PaddingLeft, generator);
            InsertRowInPropertiesTable("Padding right", i.Style.PaddingRight, generator);
            InsertRowInPropertiesTable("Padding top", i.Style.PaddingTop, generator);
            InsertRowInPropertiesTable("Shadow color", i.Style.ShadowColor, generator);
            InsertRowInPropertiesTable("Shadow offset", i.Style.ShadowOffset, generator);
            InsertRowInPropertiesTable("Text align", i.Style.TextAlign, generator);
            InsertRowInPropertiesTable("Text direction", i.Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Text effect", i.Style.TextEffect, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", i.Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Vertical align", i.Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Writing mode", i.Style.WritingMode, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // This general section mixes direct chart properties with values reached through
            // Visibility and ActionInfo.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and the toggle item are both read from the Visibility object.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The bookmark link, hyperlink and drillthrough report name are all read from the
            // single Action under ActionInfo.Actions.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is the only value converted with ToString before being handed to the row
            // helper; every other value is passed as read.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            // The blank line separates the property tables from the optional chart tables that
            // follow.
            generator.WriteLine(" ");
            // With an empty ChartTitles collection, Any returns false and nothing of this part is
            // written, not even the header, so no empty table appears.
            if (i.ChartTitles.Any())
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Chart titles");
                generator.WriteLine(" ");
                generator.SetStyle(StyleTypes.TableCaption);
                // The table has four equal columns of 25 each, one per header cell written below,
                // and 95 is given as the width of the table as a whole.
                generator.StartTable(new[]
                            {
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true)
                            }, new WidthDescription(95,true));
                // The TableCaption style is saved before the first InsertCell and restored right
                // after it, so the caption style is still current when the header texts are
                // written.
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Caption");
                generator.InsertCell();
                generator.Write("Position");
                generator.InsertCell();
                generator.Write("Orientation");
                generator.EndRow();
                // A second SaveStyle holds the caption state while the data rows switch to the
                // Table style; the RestoreStyle after EndTable brings it back, keeping the save
                // and restore calls paired.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // One row is written per title, with its four cells in the same order as the
                // header: name, caption, position and text orientation. Two titles therefore give
                // three rows counting the header.
                foreach (ChartTitleType chartTitle in i.ChartTitles)
                {
                    generator.InsertCell();
                    generator.Write(chartTitle.Name);
                    generator.InsertCell();
                    generator.Write(chartTitle.Caption);
                    generator.InsertCell();
                    generator.Write(chartTitle.Position);
                    generator.InsertCell();
                    generator.Write(chartTitle.TextOrientation);
                    generator.EndRow();
                }

                // The table is ended before the style is restored, so the final data row is closed
                // while still in the Table style.
                generator.EndTable();
                generator.RestoreStyle();
            }

            // The legends table repeats the titles table: the same guard, the same column widths,
            // the same style save and restore pairs, and a different set of header texts.
            if (i.ChartLegends.Any())
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Chart legends");
                generator.WriteLine(" ");
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[]
                            {
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true)
                            }, new WidthDescription(95, true));
                // The same save, insert and restore step as in the titles table keeps the caption
                // style current for the legend header cells.
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Legend title");
                generator.InsertCell();
                generator.Write("Position");
                generator.InsertCell();
                generator.Write("Layout");
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // One row per legend: name, legend title, position and layout, matching the header
                // cells above.
                foreach (ChartLegendType chartLegend in i.ChartLegends)
                {
                    generator.InsertCell();
                    generator.Write(chartLegend.Name);
                    generator.InsertCell();
                    generator.Write(chartLegend.ChartLegendTitle);
                    generator.InsertCell();
                    generator.Write(chartLegend.Position);
                    generator.InsertCell();
                    generator.Write(chartLegend.Layout);
                    generator.EndRow();
                }

                // EndTable and RestoreStyle close the legends table in the same order as the
                // titles table, so the style returns to what it was before the table.
                generator.EndTable();
                generator.RestoreStyle();
            }

            // The closing blank line marks the end of this chart's section, whether or not the
            // titles or legends tables were written.
            generator.WriteLine(" ");
        }
        #endregion
    }
}
