/*
 * Writes the documentation section for two kinds of report item, a 2016 chart and a 2005 data bar,
 * into a DocumentGenerator. Each overload writes an h6 heading with the item name, then one or
 * more property tables. Each table is opened by GeneratePropertiesStructure and filled by
 * InsertRowInPropertiesTable calls. The chart overload first gets flags from
 * CheckNullForProperties and uses them to decide which background, border and action values it
 * reads. When the chart has titles or legends, it adds a four-column table for each. Both
 * overloads depend on the generator's current style, which SetStyle changes and
 * SaveStyle/RestoreStyle preserve around table rows.
 */
using System;
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using ChartItems2016 = SSRSLoader.CatalogItemDefinitions.Report.Items.Chart2016;
using DataBarItems2005 = SSRSLoader.CatalogItemDefinitions.Report.Items.DataBar2005;
using WidthDescription = SelsaRen.Common.Documenter.Helpers.WidthDescription;


namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    partial class PageHelperGenerator
    {

        #region Chart Control

        /// <summary>
        /// Writes a chart item in a fixed order: heading, an optional background-image table,
        /// optional border and style tables, the properties table, an optional titles table, an
        /// optional legends table, and a closing blank line.
        /// </summary>
        private static void PrintItemProperties(ChartItems2016 i, DocumentGenerator generator)
        {
            // The leading blank line separates this item from whatever the generator wrote before
            // it.
            generator.WriteLine(" ");
            generator.SetStyle(Helpers.StyleTypes.Header);
            // The heading goes in through InsertHtml as an h6 element, not through Write, so the
            // item name appears at heading level in the output.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            //grouping. General, conditional and style
            CheckNullForProperties(i, out bool background, out bool border, out bool actions, out bool visibility, out bool defaultBorder, out bool bottom, out bool top, out bool left, out bool right);

            // The background flag from CheckNullForProperties gates the whole background-image
            // table, so i.BackgroundImage is read only when it is true.
            if (background)
            {
                generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                // GeneratePropertiesStructure opens the table that the following
                // InsertRowInPropertiesTable calls fill, so it must come right after the section
                // title.
                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }   //if Background is not empty
            // The border flag gates both the border table and the Style table below it, so a chart
            // with border false gets neither section.
            if (border)
            {
                generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                // Each border row reads its value only when its own side flag is set, and writes
                // an empty value otherwise, so all fifteen rows always appear. For example, if
                // only top is true, the three top rows show values and the other twelve rows are
                // blank.
                InsertRowInPropertiesTable("Border color", defaultBorder ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", defaultBorder ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", defaultBorder ? i.Style.Border.Width : string.Empty, generator);
                // The bottom, top, left and right rows follow the same pattern as the default
                // border, each guarded by its own flag from CheckNullForProperties.
                InsertRowInPropertiesTable("Bottom border color", bottom ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", bottom ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", bottom ? i.Style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", top ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", top ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", top ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", left ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", left ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", left ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", right ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", right ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", right ? i.Style.RightBorder.Width : string.Empty, generator);

                // This Style section sits inside the border block, so it is written only when
                // border is true, and it always follows the border table.
                generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
                // Every Style row reads i.Style directly, relying on the same border flag that
                // allowed i.Style.Border to be read above.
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
            }

            //Properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // The Properties section is written for every chart, whatever the flags, and starts
            // its own table through GeneratePropertiesStructure.
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The three action rows reach through ActionInfo.Actions.Action only when actions is
            // true, and Report name also goes into Drillthrough. When actions is false, the rows
            // are still written with empty values.
            InsertRowInPropertiesTable("Bookmark link", actions ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", actions ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", actions ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is turned into text with ToString before it is passed, unlike the other
            // values, which are passed as they are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);


            #region ChartTitles
            // Any from System.Linq means the titles section, heading included, is skipped entirely
            // when the chart has no titles.
            if (i.ChartTitles.Any())
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Chart titles");
                generator.WriteLine(" ");
                // The caption style is set before StartTable. StartTable gets four column widths
                // of 25 and an overall width of 95, so every row below must have exactly four
                // cells.
                generator.SetStyle(StyleTypes.TableCaption);

                //Print table on doc
                generator.StartTable(new WidthDescription[] { new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true) },
                                     new WidthDescription(95, true));
                #region Create headers

                // The current caption style is saved before the first header cell is inserted and
                // restored right after it, so the header text is written in the TableCaption style
                // set above.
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
                // EndRow closes the header row after its four InsertCell/Write pairs, matching the
                // four column widths.
                generator.EndRow();
                #endregion

                #region Table entries

                // The caption style is saved and Table style is used for the data rows. The
                // RestoreStyle after EndTable brings back the saved style once the table is
                // closed.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // One row is written per title, in collection order, with name, caption, position
                // and text orientation in the same column order as the headers.
                foreach (ChartTitleType item in i.ChartTitles)
                {
                    generator.InsertCell();
                    generator.Write(item.Name);
                    generator.InsertCell();
                    generator.Write(item.Caption);
                    generator.InsertCell();
                    generator.Write(item.Position);
                    generator.InsertCell();
                    generator.Write(item.TextOrientation);
                    generator.EndRow();
                }

                // EndTable must come before RestoreStyle so that the whole table body, including
                // its closing, is written in Table style.
                generator.EndTable();
                generator.RestoreStyle();
                #endregion
            }
            #endregion

            #region ChartLegends Legends
            // Legends use the same layout and style handling as the titles table, and are skipped
            // when the chart has no legends.
            if (i.ChartLegends.Any())
            {
                // Writing headers  
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Chart legends");
                generator.WriteLine(" ");
                generator.SetStyle(StyleTypes.TableCaption);

                // The same four 25-wide columns and overall width of 95 are used as for titles, so
                // the two tables line up in the output.
                generator.StartTable(new WidthDescription[] { new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true) },
                                     new WidthDescription(95, true));
                #region Create headers

                // As in the titles table, the saved caption style is restored after the first
                // cell, so the header row keeps TableCaption style.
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
                #endregion

                #region Table entries

                // Data rows switch to Table style and the saved style is restored after EndTable.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // One row per legend, in collection order, with name, legend title, position and
                // layout under the matching headers.
                foreach (ChartLegendType item in i.ChartLegends)
                {

                    generator.InsertCell();
                    generator.Write(item.Name);
                    generator.InsertCell();
                    generator.Write(item.ChartLegendTitle);
                    generator.InsertCell();
                    generator.Write(item.Position);
                    generator.InsertCell();
                    generator.Write(item.Layout);
                    generator.EndRow();
                }

                // The table is closed before the style is restored, the same order used for
                // titles.
                generator.EndTable();
                generator.RestoreStyle();
                #endregion
            }
            #endregion
            
            // The trailing blank line ends the chart's section before the next item is written.
            generator.WriteLine(" ");
        }
        #endregion
        #region DataBar Control

        /// <summary>
        /// Writes a data bar item with no presence checks: the background image, Style and
        /// Visibility are read directly. The Style table has fewer rows than the chart's, and the
        /// item has no action rows and no title or legend tables.
        /// </summary>
        private static void PrintItemProperties(DataBarItems2005 i, DocumentGenerator generator)
        {
            // As in the chart overload, a blank line and an h6 heading with the item name open the
            // section.
            generator.WriteLine(" ");
            generator.SetStyle(Helpers.StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // The background-image table is always opened here, unlike the chart, which writes it
            // only when the background flag is set.
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            // The Style section follows the background image unconditionally, so both tables
            // appear for every data bar.
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);

            // Each Style row reads i.Style directly; the list leaves out hatch type, shadow and
            // text effect, which the chart writes.
            InsertRowInPropertiesTable("Background color", i.Style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient end color", i.Style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background gradient type", i.Style.BackgroundGradientType, generator);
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
            InsertRowInPropertiesTable("Text align", i.Style.TextAlign, generator);
            InsertRowInPropertiesTable("Text direction", i.Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", i.Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Vertical align", i.Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Writing mode", i.Style.WritingMode, generator);

            //Properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // The Properties table matches the chart's, minus the three action rows, so rows keep
            // the same labels and order where both have them.
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // As in the chart, ZIndex is turned into text with ToString before it is passed.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            
            // The closing blank line separates this data bar from the next item written.
            generator.WriteLine(" ");
        }
        #endregion
    }
}
