/*
 * Renders one chart item from a report definition into the generated document as a run of labelled
 * sections. Four property groups (background image, border, style, general properties) each follow
 * the same sequence: a secondary-header caption, a call to GeneratePropertiesStructure, then one
 * InsertRowInPropertiesTable call per label and value. After them, optional four-column tables
 * list the chart's titles and legends. Styling is stateful on the generator, so each block sets
 * its style before writing and uses SaveStyle/RestoreStyle pairs to move between caption and table
 * styles.
 */
using SelsaRen.Common.Documenter.Helpers;
using System;
using System.Linq;


namespace SelsaRen.Common.Documenter.SsrsGenerators
{
	internal partial class PageHelperGenerator
	{
        /// <summary>
        /// Writes the whole chart section through the shared generator. It reads nested members
        /// such as BackgroundImage, Style.Border and Visibility without null checks, so a chart
        /// object whose nested parts are null throws NullReferenceException partway through, after
        /// earlier output has already been written.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Chart2008 i, DocumentGenerator generator)
        {
            // The blank line separates this chart from whatever the generator wrote before it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The chart name goes in as an h6 heading under the Header style set just above, and
            // InsertHtml receives the string as built here.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Each group switches back to SecondaryHeader because the previous group's row writing
            // may have left the generator in another style.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);

            // Labels are passed unchanged to the shared row helper, so the text shown in the
            // document is exactly these literals.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);

            // All four sides and the overall border are read from Style, so every border
            // sub-object must be present on the loaded item.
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

            // This group reads text and layout styling from the same Style object that supplied
            // the border rows.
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

            // General item properties are listed in this fixed order, and each row takes its value
            // straight from the chart or its Visibility and ActionInfo members.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The action rows reach four levels deep, through ActionInfo, Actions, Action and
            // Drillthrough, and all of them must be non-null for these reads to succeed.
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
            // ZIndex is the only value here converted with ToString before being passed, so the
            // row helper receives text for it like the other rows.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The trailing blank line closes the properties area before the optional tables.
            generator.WriteLine(" ");

            // The titles table is written only when the chart has at least one title.
            // Enumerable.Any throws ArgumentNullException if the collection itself is null.
            if (i.ChartTitles.Any())
            {
                if (!i.ChartTitles.Any())
                {
                    return;
                }

                // The caption is followed by a blank line so the table starts on its own line.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Chart titles");
                generator.WriteLine(" ");

                generator.SetStyle(StyleTypes.TableCaption);
                // The four 25-wide columns add up to 100, so each of Name, Caption, Position and
                // Orientation gets an equal quarter.
                generator.StartTable(new[] { new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true) },
                    new WidthDescription(95, true));

                // The TableCaption style set above is saved before the first header cell is opened
                // and restored right after. The header row is therefore written in caption style.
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

                // Saving again before switching to Table keeps TableCaption available, so the
                // RestoreStyle after EndTable returns to it.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                // One body row is written per title, so a chart with 2 titles produces a header
                // row plus 2 data rows, each with exactly four cells before EndRow.
                foreach (var title in i.ChartTitles)
                {
                    generator.InsertCell();
                    generator.Write(title.Name);
                    generator.InsertCell();
                    generator.Write(title.Caption);
                    generator.InsertCell();
                    generator.Write(title.Position);
                    generator.InsertCell();
                    generator.Write(title.TextOrientation);
                    generator.EndRow();
                }

                // EndTable runs before RestoreStyle, which keeps the body style in effect until
                // the table is closed.
                generator.EndTable();
                generator.RestoreStyle();
            }

            // The legends check does not depend on the titles block, so a chart with legends but
            // no titles still gets its legends table.
            if (i.ChartLegends.Any())
            {
                if (!i.ChartLegends.Any())
                {
                    return;
                }

                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Chart legends");
                generator.WriteLine(" ");

                // The legends table reuses the titles table's layout: four equal columns and the
                // same caption style.
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[] { new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true) },
                    new WidthDescription(95, true));

                // The SaveStyle, InsertCell, RestoreStyle sequence matches the titles table, so
                // the legend header row also uses caption style.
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
                foreach (var legend in i.ChartLegends)
                {
                    generator.InsertCell();
                    generator.Write(legend.Name);
                    generator.InsertCell();
                    // The cast to object makes the compiler choose the object overload of Write
                    // for the legend title, instead of any more specific overload.
                    generator.Write((object)legend.ChartLegendTitle);
                    generator.InsertCell();
                    generator.Write(legend.Position);
                    generator.InsertCell();
                    generator.Write(legend.Layout);
                    generator.EndRow();
                }

                generator.EndTable();
                generator.RestoreStyle();
            }

            // A final blank line ends the chart section, whether or not either table was written.
            generator.WriteLine(" ");
        }
    }
}
