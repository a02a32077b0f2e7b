/*
 * Renders a documentation block for a tablix report item, with one overload for the Tablix2008
 * definition type and one for Tablix2010. Each overload writes a heading holding the item name,
 * then four captioned sections: background image, border, style and general properties. Each
 * section's values go to the generator as label and value pairs through
 * InsertRowInPropertiesTable. Before any section's rows, the code sets the secondary header style,
 * writes the caption and calls GeneratePropertiesStructure, so the generator's current style and
 * output position are state shared by every call in sequence. The two overloads emit the same rows
 * in the same order, except that the 2010 one adds a page name row.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;
using SSRSLoader;
using SSRSLoader.CatalogItemDefinitions.Report.Items;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// PageHelper generator
    /// </summary>
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Print item properties
        /// </summary>
        /// <param name="i">Item</param>
        /// <param name="generator">Generator</param>
        private static void PrintItemProperties(
            SSRSLoader.CatalogItemDefinitions.Report.Items.Tablix2008 i,
            DocumentGenerator generator)
        {
            // Writes a line holding a single space to set this block apart from whatever the
            // generator emitted before it. The matching WriteLine at the end of the method closes
            // the block the same way.
            generator.WriteLine(" ");
            // The header style is chosen before the heading markup is inserted. The next SetStyle
            // call, for the first section caption, switches it to the secondary header style.
            generator.SetStyle(StyleTypes.Header);
            // Name is concatenated straight into the h6 markup. A null Name yields an empty
            // heading, because C# string concatenation treats null as an empty string.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Every section keeps the same order: secondary header style, caption text,
            // GeneratePropertiesStructure, then its rows. Output is written in sequence, so a row
            // moved above the structure call would land after the previous section's content
            // instead of under this caption.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            // All four background image rows read through BackgroundImage, so the item needs that
            // object set. Member access on a null reference throws NullReferenceException, which
            // ends the whole block partway through.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // Border rows cover the general border first, then the bottom, top, left and right
            // edges, each as color, style and width. That gives fifteen rows under the Border
            // caption.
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
            // These rows read the same Style object the border section used. Its background color
            // is distinct from the item-level BackgroundColor row written later in the Properties
            // section.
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
            // The Properties section puts several groups under one caption and one structure call:
            // identity and visibility rows, action rows, position and size rows, then
            // tablix-specific rows. The blank lines between groups in the code produce no output.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden here and ToggleItem two rows below both come from the Visibility object,
            // which must be present for either row to be written.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);

            // Action rows walk ActionInfo.Actions.Action and, for the report name, on into
            // Drillthrough. Every object on that path is dereferenced, so each must be non-null
            // for these three rows to appear.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);

            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and Height are joined by string concatenation into one row value. For example,
            // 6in and 2in give "6in x 2in". A null string on either side contributes nothing, so a
            // null width with height 2in gives " x 2in".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // ZIndex and several of the tablix values below are converted with ToString before
            // being passed. The other rows hand their values over directly.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            // From here on the rows describe the tablix itself rather than generic report item
            // layout: its dataset, direction, header handling and page break behaviour.
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Layout direction", i.LayoutDirection, generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Fixed columns headers", i.FixedColumnHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Fixed row headers", i.FixedRowHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Groups before row headers", i.GroupsBeforeRowHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            // Break location is read through the PageBreak object, which, like the other nested
            // lookups, must be set for this row to be written.
            InsertRowInPropertiesTable("Break location", i.PageBreak.BreakLocation, generator);
            InsertRowInPropertiesTable("Report column headers", i.RepeatColumnHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Report row headers", i.RepeatRowHeaders.ToString(), generator);
            // Ends the block with the same single-space line used at its start. This leaves the
            // generator positioned after the item for whatever the caller writes next.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Print item properties
        /// </summary>
        /// <param name="i">Item</param>
        /// <param name="generator">Generator</param>
        private static void PrintItemProperties(
            SSRSLoader.CatalogItemDefinitions.Report.Items.Tablix2010 i,
            DocumentGenerator generator)
        {
            // Produces the same block as the Tablix2008 overload, read from a Tablix2010
            // definition. Only the page name row differs, so rows added to or reordered in one
            // overload need the same change in the other to keep the documents alike.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // As in the 2008 overload, a null Name leaves the h6 heading empty rather than
            // failing.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Sections follow the same style, caption, structure call and rows order as the other
            // overload. Each caption must come after the style is set and before
            // GeneratePropertiesStructure.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            // The background image rows depend on BackgroundImage being non-null, just like the
            // nested lookups in the border and style sections that follow.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // The fifteen border rows match the 2008 overload's layout: the general border, then
            // bottom, top, left and right, each with color, style and width.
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
            // Style rows read Style's own background color, separate from the item-level
            // BackgroundColor row in the Properties section below.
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
            // Identity, visibility, action, position, size and tablix rows all share this single
            // Properties caption and structure call.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);

            // The drillthrough report name dereferences ActionInfo, Actions, Action and
            // Drillthrough in turn. A null at any step throws, and no later rows are written.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);

            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // The size row concatenates Width, " x " and Height. For example, 8in and 3in give
            // "8in x 3in", and a null string on either side just drops out of the result.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Layout direction", i.LayoutDirection, generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            // Page name is the only row this overload writes that the Tablix2008 overload lacks.
            // It sits between the no rows message and the fixed header rows.
            InsertRowInPropertiesTable("Page name", i.PageName, generator);
            InsertRowInPropertiesTable("Fixed columns headers", i.FixedColumnHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Fixed row headers", i.FixedRowHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Groups before row headers", i.GroupsBeforeRowHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            // PageBreak must be set for the break location row, as with the other nested lookups
            // in this method.
            InsertRowInPropertiesTable("Break location", i.PageBreak.BreakLocation, generator);
            InsertRowInPropertiesTable("Report column headers", i.RepeatColumnHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Report row headers", i.RepeatRowHeaders.ToString(), generator);
            // Closes the block with a single-space line, mirroring the one written before the
            // heading.
            generator.WriteLine(" ");
        }
    }
}
