/*
 * Writes one Image2016 report item into a document as a run of headed property tables, all through
 * the same DocumentGenerator. PrintItemProperties first calls CheckNullForProperties to get a set
 * of flags. It then builds each section the same way: set the SecondaryHeader style, write the
 * section title, call GeneratePropertiesStructure, then add rows with InsertRowInPropertiesTable.
 * The flags decide which nested objects of the item are read. Depending on the flag, a section's
 * rows are skipped, filled with empty strings, or the whole section is left out.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Shared.UI.Enums;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.SectionDefinitions;
using System;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Sections are emitted in a fixed order: background image, then border and style only when
        /// isBorder is true, then general properties. The document order follows these calls, so
        /// moving a block moves its section in the output.
        /// </summary>
        private static void PrintItemProperties(Image2016 i, DocumentGenerator generator)
        {
            // Writes a spacer line so this item's block is set apart from what the generator wrote
            // before it; the closing WriteLine does the same at the end.
            generator.WriteLine(" ");

            generator.SetStyle(StyleTypes.Header);
            // The item name is inserted as raw HTML and serves as the heading for all the tables
            // that follow.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // Each out flag guards a nested object before its members are read below, for example
            // isBorderTop before i.Style.TopBorder. The fourth output is discarded because no
            // section here uses it.
            CheckNullForProperties(i, out var backgroundImage,
                                                                          out var isBorder,
                                                                          out var hasLink,
                                                                          out _,
                                                                          out var isBorderWarnings,
                                                                          out var isBorderBottom,
                                                                          out var isBorderTop,
                                                                          out var isBorderLeft,
                                                                          out var isBorderRight);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // The Background image title and table structure are written whatever backgroundImage
            // says. An image without a background image still shows this heading, just with no
            // rows.
            GeneratePropertiesStructure(generator);

            if (backgroundImage)
            {
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // This one flag gates both the Border and the Style sections. When it is false,
            // neither heading is written and i.Style is not read in this method.
            if (isBorder)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);

                generator.Write("Border");
                GeneratePropertiesStructure(generator);

                // Each side has its own flag, and a false flag keeps the row but fills it with an
                // empty string, so all fifteen border rows appear whenever the section is shown.
                // For example, with isBorderTop false and the others true, the three top border
                // rows show empty values while the other twelve show Color, Style and Width.
                InsertRowInPropertiesTable("Border color", isBorderWarnings ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", isBorderWarnings ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", isBorderWarnings ? i.Style.Border.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border color", isBorderBottom ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", isBorderBottom ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", isBorderBottom ? i.Style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", isBorderTop ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", isBorderTop ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", isBorderTop ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", isBorderLeft ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", isBorderLeft ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", isBorderLeft ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", isBorderRight ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", isBorderRight ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", isBorderRight ? i.Style.RightBorder.Width : string.Empty, generator);

                // Starts the Style section with the same sequence as the other sections: style,
                // title, structure, then rows.
                generator.SetStyle(StyleTypes.SecondaryHeader);

                generator.Write("Style");
                GeneratePropertiesStructure(generator);

                // These style rows have no per-value guard, so they rely on i.Style being present
                // whenever isBorder is true.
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

            // The Properties section is written for every image, independent of all the flags.
            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility is dereferenced directly here and again for the toggle item row, so the
            // item must carry a Visibility object for this method to complete.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // hasLink guards the path through ActionInfo.Actions.Action. When it is false, the
            // three link rows stay in the table with empty values rather than being dropped.
            InsertRowInPropertiesTable("Bookmark link", hasLink ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", hasLink ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", hasLink ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is turned into text with ToString, while the other values are passed as they
            // are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            // Closing spacer that separates this item's tables from whatever is written next.
            generator.WriteLine(" ");
        }
    }
}
