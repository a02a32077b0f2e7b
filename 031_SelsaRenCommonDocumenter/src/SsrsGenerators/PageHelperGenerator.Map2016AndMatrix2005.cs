/*
 * Writes documentation for two report item types, Map2016 and Matrix2005, through two overloads of
 * PrintItemProperties that the compiler picks by the item's static type. Each overload writes a
 * spacer line and an h6 heading with the item name, then a series of sections built the same way:
 * a secondary-header title, a properties table from GeneratePropertiesStructure, and rows added by
 * InsertRowInPropertiesTable, each with a label and a value. The map overload first gets a set of
 * flags from CheckNullForProperties and uses them to skip whole sections or leave single rows
 * empty. The matrix overload reads every nested object directly and always prints all three of its
 * sections.
 */
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Element;
using System;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Helper for report pages
    /// </summary>
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Prints the item properties.
        /// </summary>
        /// <param name="i">I.</param>
        /// <param name="generator">The generator.</param>
        private static void PrintItemProperties(Map2016 i, DocumentGenerator generator)
        {
            // This leading blank line, together with the one at the end, keeps this item's block
            // apart from whatever the generator wrote before it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The header style is set before the HTML is inserted so the heading takes that style.
            // The item name is joined into the markup as it stands.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // All nine flags come from one call made before any output, so every later test reads
            // the same view of which parts of the map exist. Each flag either decides whether a
            // section is printed at all or whether a row gets a value or an empty string.
            CheckNullForProperties(i, out var isBackgroundImageNotNull, out var isBoderNotNull, out var isActionInfoNotNull,
                out var isItem2016BaseNotNull, out var isItem2016BaseBorderNotNull, out var isItem2016BaseBottomBorderNotNull, out var isItem2016BaseTopBorderNotNull,
                out var isItem2016BaseLeftBorderNotNull, out var isItem2016BaseRightBorderNotNull);

            // When this flag is false, the whole Background image section is left out, title
            // included, rather than printed with empty rows.
            if (isBackgroundImageNotNull)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);
                // These four rows come in the same order as in the matrix overload, so both item
                // types list their background image properties alike.
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // The Style section also sits inside this block. So when isBoderNotNull is false, the
            // document shows neither Border nor Style for this map, and i.Style is read below only
            // on this path.
            if (isBoderNotNull)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                // Each group of three rows has its own flag. A group whose flag is false still
                // prints its labels with empty values, so the table always holds fifteen border
                // rows. For example, when only isItem2016BaseTopBorderNotNull is true, the three
                // Top rows carry values and the other twelve show empty text.
                InsertRowInPropertiesTable("Border color", isItem2016BaseBorderNotNull ? i.Style.Border.Color: string.Empty, generator);
                InsertRowInPropertiesTable("Border style", isItem2016BaseBorderNotNull ? i.Style.Border.Style: string.Empty, generator);
                InsertRowInPropertiesTable("Border width", isItem2016BaseBorderNotNull ? i.Style.Border.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border color", isItem2016BaseBottomBorderNotNull ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", isItem2016BaseBottomBorderNotNull ? i.Style.BottomBorder.Style: string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", isItem2016BaseBottomBorderNotNull ? i.Style.BottomBorder.Width: string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", isItem2016BaseTopBorderNotNull ? i.Style.TopBorder.Color: string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", isItem2016BaseTopBorderNotNull ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", isItem2016BaseTopBorderNotNull ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", isItem2016BaseLeftBorderNotNull ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", isItem2016BaseLeftBorderNotNull ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", isItem2016BaseLeftBorderNotNull ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", isItem2016BaseRightBorderNotNull ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", isItem2016BaseRightBorderNotNull ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", isItem2016BaseRightBorderNotNull ? i.Style.RightBorder.Width : string.Empty, generator);

                // A second table starts here. Because GeneratePropertiesStructure is called again,
                // the rows that follow belong to the Style table and not to the Border table
                // above.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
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

            // Properties is printed with no condition, after any optional sections, so every map
            // gets at least its heading and this table.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // The AntiAliasing, TileLanguage, ShadowIntensity and TextAntiAliasingQuality rows
            // appear only for the map. The matrix Properties table has none of them.
            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Page name", i.PageName, generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Tile language", i.TileLanguage, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);
            // These three rows always appear. When isActionInfoNotNull is false, each row gets an
            // empty string instead of reading through ActionInfo, Actions and Action, and through
            // Drillthrough for the report name.
            InsertRowInPropertiesTable("Bookmark link", isActionInfoNotNull ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", isActionInfoNotNull ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", isActionInfoNotNull ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is converted with ToString before it goes into the row, while the other
            // values in this table are passed as they are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The closing blank line keeps this item apart from the next one written to the same
            // generator.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Prints the item properties.
        /// </summary>
        /// <param name="i">I.</param>
        /// <param name="generator">The generator.</param>
        private static void PrintItemProperties(Matrix2005 i, DocumentGenerator generator)
        {
            // The matrix version uses the same heading pattern but takes no flags.
            // BackgroundImage, Style and Visibility are read directly, and every section is
            // written for every matrix.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // Background image comes first, as it does for the map, but with no condition. It is
            // printed even when all its values are empty.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // The matrix Style table has no shadow, hatch or text effect rows, and no Border
            // section comes before it. The rows list only what this overload reads from i.Style.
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

            // As in the map overload, Properties comes last. A new GeneratePropertiesStructure
            // call starts its table so the rows below do not fall into the Style table.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            // Dataset name is a row this overload has and the map overload lacks. Layout direction
            // and Keep together at the end of the table are also matrix-only.
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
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
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Layout direction", i.LayoutDirection, generator);
            // KeepTogether is converted with ToString, as ZIndex is, so the row shows whatever
            // text that conversion produces.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            // Ends the matrix block with a blank line, as the map overload does, so consecutive
            // items stay apart in the output.
            generator.WriteLine(" ");
        }
    }
}
