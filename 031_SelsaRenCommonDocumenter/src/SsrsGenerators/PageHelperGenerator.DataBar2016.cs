/*
 * Writes the documentation block for one data bar report item through a DocumentGenerator: a
 * heading with the item's name, optional background image, border and style tables, and then a
 * general properties table. CheckNullForProperties supplies boolean flags up front. Those flags
 * decide which optional tables appear and whether the nested border and action objects are read at
 * all. Every table follows the same sequence: set the secondary header style, write a title, call
 * GeneratePropertiesStructure, then add rows with InsertRowInPropertiesTable in a fixed order.
 */
namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    #region Using

    using SelsaRen.Common.Documenter.Helpers;
    using SSRSLoader.CatalogItemDefinitions.Report.Items;

    #endregion Using

    internal partial class PageHelperGenerator
    {
        #region Internal methods
        /// <summary>
        /// Print data bar properties
        /// </summary>
        /// <param name="i">Data bar item</param>
        /// <param name="generator">Pdf generator</param>
        private static void PrintItemProperties(DataBar2016 i, DocumentGenerator generator)
        {
            // A blank line separates this item's block from whatever the generator wrote before
            // it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The item name is concatenated straight into an h6 element, so the generator receives
            // it as HTML markup rather than plain text.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // All flags are computed once, before anything below reads the nested objects. Each
            // later section or ternary checks its matching flag, including the one spelled
            // tsyleBottomBorder. The itemStyle flag is produced here but not read again in this
            // method.
            CheckNullForProperties(i, out bool styleBackgroundImage, out bool styleBorder, out bool itemActionInfo, out bool itemStyle, out bool itemStyleBorder,
                out bool tsyleBottomBorder, out bool styleTopBorder, out bool styleLeftBorder, out bool styleRightBorder);

            // The background image table is written only when its flag is set. When the flag is
            // clear, the whole table is left out rather than written with empty rows.
            if (styleBackgroundImage)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                // Rows must come after GeneratePropertiesStructure and after the title. The same
                // order is used for every table in this method.
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }
            // The Style table further down sits inside this block. It is therefore written only
            // when the border flag is set, and i.Style is read directly there without a separate
            // check.
            if (styleBorder)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                // The three border rows always appear. When itemStyleBorder is false each cell
                // gets string.Empty and i.Style.Border is not touched, so the table keeps the same
                // row count either way.
                InsertRowInPropertiesTable("Border color", itemStyleBorder ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", itemStyleBorder ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", itemStyleBorder ? i.Style.Border.Width : string.Empty, generator);

                // The bottom, top, left and right groups repeat that pattern, each guarded by its
                // own flag. For example, with only styleTopBorder set, nine of the twelve side
                // rows are empty and only the top color, style and width come from the item.
                InsertRowInPropertiesTable("Bottom border color", tsyleBottomBorder ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", tsyleBottomBorder ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", tsyleBottomBorder ? i.Style.BottomBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Top border color", styleTopBorder ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", styleTopBorder ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", styleTopBorder ? i.Style.TopBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Left border color", styleLeftBorder ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", styleLeftBorder ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", styleLeftBorder ? i.Style.LeftBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Right border color", styleRightBorder ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", styleRightBorder ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", styleRightBorder ? i.Style.RightBorder.Width : string.Empty, generator);

                // A second table begins here without leaving the border block. Its header and
                // structure call repeat the table-opening sequence.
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
                InsertRowInPropertiesTable("Text decoration", i.Style.TextDecoration, generator);
                InsertRowInPropertiesTable("Text effect", i.Style.TextEffect, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", i.Style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Vertical align", i.Style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Writing mode", i.Style.WritingMode, generator);
            }
            // This table is written unconditionally. It therefore appears even when every optional
            // section above was skipped.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and ToggleItem are read from i.Visibility without a flag guard, unlike the
            // border and action values.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            // The row label keeps the spelling "Toogle item", and that text is what appears in the
            // generated document.
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);

            // The action rows follow the same keep-the-row, blank-the-value rule. When
            // itemActionInfo is false all three show empty cells, and the chain through
            // Actions.Action and Drillthrough is not evaluated.
            InsertRowInPropertiesTable("Bookmark link", itemActionInfo ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", itemActionInfo ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", itemActionInfo ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);

            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is converted with ToString before being passed, unlike the other values,
            // which are handed to InsertRowInPropertiesTable as they are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // A closing blank line separates this item from the next block written to the same
            // generator.
            generator.WriteLine(" ");
        }
        #endregion Internal methods
    }
}
