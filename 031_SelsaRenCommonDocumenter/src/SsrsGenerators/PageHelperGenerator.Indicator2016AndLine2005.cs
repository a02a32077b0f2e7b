/*
 * Writes the documentation section for two kinds of SSRS report item, an indicator and a line,
 * into a shared DocumentGenerator. Each item gets an h6 heading with its name, followed by titled
 * property tables. Every table follows the same sequence: set the secondary header style, write
 * the title, call GeneratePropertiesStructure, then add rows through InsertRowInPropertiesTable.
 * The rows of each table are written right after that table's own structure call, so these calls
 * must stay in this order. The indicator overload checks flags before reading optional nested
 * members and also writes a backframe table. The line overload reads every member directly.
 */
namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Class that is used for helping generating SSRS page. 
    /// </summary>
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Prints SSRS indicator properties in document
        /// </summary>
        /// <param name="i">SSRS indicator that is being print</param>
        /// <param name="generator">Instance of <see cref="DocumentGenerator"/></param>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Indicator2016 i, DocumentGenerator generator)
        {
            // The blank line keeps this item's heading apart from whatever the generator wrote
            // before it. The line overload opens the same way, so consecutive items stay visually
            // separated.
            generator.WriteLine(" ");
            generator.SetStyle(Helpers.StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // Only the flags used below are kept, and one out value is discarded with the
            // underscore. The three flags whose names start with "eachHas" decide whether whole
            // tables or action rows are written. The five per-side border flags decide whether
            // each border row reads its nested value or falls back to an empty string.
            CheckNullForProperties(i, out bool eachHasBackgroundImage, out bool eachHasBorder, out bool eachHasActionInfo, out _, out bool hasBorder, out bool hasBottomBorder, out bool hasTopBorder, out bool hasLeftBorder, out bool hasRightBorder);
            // When this flag is false, the whole background image table is left out, and
            // i.BackgroundImage is never read. The line overload has no such flag and always reads
            // i.BackgroundImage.
            if (eachHasBackgroundImage)
            {
                generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }
            // The Style table is written inside this block, so an indicator without the border
            // flag gets neither the Border table nor the Style table. In that case the output goes
            // straight from the heading, or the background image table, to the Properties table.
            if (eachHasBorder)
            {
                generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);

                // Each border row is always written. When a side's flag is false, the row's value
                // is string.Empty and the nested border object is not touched. For example, with
                // hasTopBorder false the three top-border rows still appear with empty values. The
                // table therefore always holds fifteen rows: five border groups times colour,
                // style and width.
                InsertRowInPropertiesTable("Border color", hasBorder ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", hasBorder ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", hasBorder ? i.Style.Border.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Bottom border color", hasBottomBorder ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", hasBottomBorder ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", hasBottomBorder ? i.Style.BottomBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Top border color", hasTopBorder ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", hasTopBorder ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", hasTopBorder ? i.Style.TopBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Left border color", hasLeftBorder ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", hasLeftBorder ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", hasLeftBorder ? i.Style.LeftBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Right border color", hasRightBorder ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", hasRightBorder ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", hasRightBorder ? i.Style.RightBorder.Width : string.Empty, generator);

                // This second table reuses the same header-and-structure sequence. It starts a new
                // structure right after the last border row, so the rows that follow go into the
                // Style table and not the Border table.
                generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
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

            // The Properties table is written for every indicator, whatever the flags were. This
            // means the members read directly here, such as i.Visibility and the size and position
            // values, are used without any flag check.
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", i.AutoLayout, generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);
            // The three action rows share one guard, eachHasActionInfo. When it is false, all
            // three rows are written with empty values and neither i.ActionInfo nor anything below
            // it is read. When it is true, each row follows the full chain; the report name row
            // goes one level further, through Drillthrough.
            InsertRowInPropertiesTable("Bookmark link", eachHasActionInfo ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", eachHasActionInfo ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", eachHasActionInfo ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is turned into text with ToString here, unlike the other values, which are
            // passed as they are. The same conversion appears at the end of the line overload.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // This blank line closes the Properties table before the optional Backframe section
            // starts.
            generator.WriteLine(" ");

            // Any exception raised while writing the Backframe section is discarded by the empty
            // catch below, and the method then returns normally. If reading i.BackFrame or its
            // Style throws partway through, the header, the structure and any rows already
            // inserted stay in the document. The remaining rows and the closing blank line are not
            // written.
            try

            {
                generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
                generator.Write("Backframe");
                GeneratePropertiesStructure(generator);

                // Every row in this table reads through i.BackFrame.Style directly. No flag is
                // checked first, so the surrounding try block is the only thing that handles a
                // missing backframe.
                InsertRowInPropertiesTable("Background color", i.BackFrame.Style.BackgroundColor, generator);
                InsertRowInPropertiesTable("Background gradient type", i.BackFrame.Style.BackgroundGradientType, generator);
                InsertRowInPropertiesTable("Background gradient end color", i.BackFrame.Style.BackgroundGradientEndColor, generator);
                InsertRowInPropertiesTable("Background hatch type", i.BackFrame.Style.BackgroundHatchType, generator);
                InsertRowInPropertiesTable("Font style", i.BackFrame.Style.FontStyle, generator);
                InsertRowInPropertiesTable("Font size", i.BackFrame.Style.FontSize, generator);
                InsertRowInPropertiesTable("Font weight", i.BackFrame.Style.FontWeight, generator);
                InsertRowInPropertiesTable("Format", i.BackFrame.Style.Format, generator);
                InsertRowInPropertiesTable("Text decoration", i.BackFrame.Style.TextDecoration, generator);
                InsertRowInPropertiesTable("Text align", i.BackFrame.Style.TextAlign, generator);
                InsertRowInPropertiesTable("Text effect", i.BackFrame.Style.TextEffect, generator);
                InsertRowInPropertiesTable("Vertical align", i.BackFrame.Style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Color", i.BackFrame.Style.Color, generator);
                InsertRowInPropertiesTable("Shadow color", i.BackFrame.Style.ShadowColor, generator);
                InsertRowInPropertiesTable("Shadow offset", i.BackFrame.Style.ShadowOffset, generator);
                InsertRowInPropertiesTable("Padding left", i.BackFrame.Style.PaddingLeft, generator);
                InsertRowInPropertiesTable("Padding right", i.BackFrame.Style.PaddingRight, generator);
                InsertRowInPropertiesTable("Padding top", i.BackFrame.Style.PaddingTop, generator);
                InsertRowInPropertiesTable("Padding bottom", i.BackFrame.Style.PaddingBottom, generator);
                InsertRowInPropertiesTable("Line height", i.BackFrame.Style.LineHeight, generator);
                InsertRowInPropertiesTable("Direction", i.BackFrame.Style.Direction, generator);
                InsertRowInPropertiesTable("Writing mode", i.BackFrame.Style.WritingMode, generator);
                InsertRowInPropertiesTable("Language", i.BackFrame.Style.Language, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", i.BackFrame.Style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Calendar", i.BackFrame.Style.Calendar, generator);
                InsertRowInPropertiesTable("Numeral language", i.BackFrame.Style.NumeralLanguage, generator);
                InsertRowInPropertiesTable("Numeral variant", i.BackFrame.Style.NumeralVariant, generator);
                // This blank line is reached only when all backframe rows were written without an
                // exception.
                generator.WriteLine(" ");
            }

            catch { }
        }
        /// <summary>
        /// Prints SSRS line object properties in document
        /// </summary>
        /// <param name="i">SSRS line object that is being print</param>
        /// <param name="generator">Instance of <see cref="DocumentGenerator"/></param>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Line2005 i, DocumentGenerator generator)
        {
            // The line item gets the same heading as the indicator but none of the flag handling.
            // Its Background image and Style tables are always written, and i.BackgroundImage,
            // i.Style and i.Visibility are read without any check. Any exception from those reads
            // reaches the caller, because this overload has no try block. It also writes no action
            // rows and no backframe table.
            generator.WriteLine(" ");
            generator.SetStyle(Helpers.StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Unlike the indicator overload, this table is written for every line item, so it
            // always appears between the heading and the Style table.
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            // The line's Style table has fewer rows than the indicator's. It leaves out background
            // hatch type, shadow colour, shadow offset and text effect, and writes the others in
            // the same relative order.
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);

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

            // Compared with the indicator's Properties table, this one has no anti aliasing, auto
            // layout, dataset name, no rows message, shadow intensity or text quality rows, and no
            // action rows. The shared rows keep the same labels and order.
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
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
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The closing blank line ends the line item's last table. It separates this item from
            // whatever the caller writes next.
            generator.WriteLine(" ");
        }
    }
}
