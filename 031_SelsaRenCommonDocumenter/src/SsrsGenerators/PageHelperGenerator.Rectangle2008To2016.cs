/*
 * Writes the documentation block for a report rectangle, with one PrintItemProperties overload for
 * each rectangle schema type: 2008, 2010 and 2016. Each overload writes a spacer line, then the
 * item name as a level-six heading, then titled sections whose rows come from
 * InsertRowInPropertiesTable once GeneratePropertiesStructure has opened the section. The 2008 and
 * 2010 overloads always write the background image, style and general property sections. The 2016
 * overload first gets flags from CheckNullForProperties and leaves out the image or style section
 * when its flag is false. All output goes through the shared DocumentGenerator passed in, so the
 * order of the SetStyle, Write and table calls sets the layout of the resulting document, and the
 * compiler picks the overload from the static type of the rectangle argument.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.ExtendedProperties;
using SelsaRen.Common.Documenter.ExtendedProperties.ReferentialIntegrityProperties;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Shared;
using SSRSLoader;
using SSRSLoader.CatalogItemDefinitions;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Print rectangle item properties
        /// </summary>
        /// <param name="i">Rectangle2008</param>
        /// <param name="generator">DocumentGenerator</param>
        private static void PrintItemProperties(Rectangle2008 i, DocumentGenerator generator)
        {
            // A blank line separates this rectangle's block from whatever the generator wrote
            // before it, and the matching WriteLine at the end closes the block the same way, so
            // consecutive rectangles don't run together.
            generator.WriteLine(" ");

            //  Item name
            generator.SetStyle(StyleTypes.Header);
            // The header style is set just before the heading is sent out. The name is
            // concatenated straight into the h6 markup, so a rectangle named Rect1 produces the
            // markup <h6>Rect1</h6>.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            //  Background image
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // Every section repeats the same order: secondary header style, the section title
            // text, GeneratePropertiesStructure, and only then its rows. Moving a row above the
            // GeneratePropertiesStructure call would put it outside this section's structure.
            GeneratePropertiesStructure(generator);
            // These rows read BackgroundImage members directly, with no flag check on whether the
            // image object is present, whereas the 2016 overload decides whether to write this
            // section from a flag.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            //  Style
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // One row is written for each Style member, in the fixed order shown, with the display
            // label first and the Style value passed through as it is.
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

            //  Properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // This section mixes values read from the rectangle itself with two read from its
            // Visibility object, Hidden and ToggleItem.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Link to child", i.LinkToChild, generator);
            // KeepTogether, OmitBorderOnPageBreak and PageBreak are turned into text with ToString
            // before being passed, whereas the other members in this section go to
            // InsertRowInPropertiesTable as they are.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            InsertRowInPropertiesTable("Page break", i.PageBreak.ToString(), generator);
            // Width and height share a single row joined by string concatenation. For example, a
            // width of 5in and a height of 2in give the cell text 5in x 2in.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);


            // Closing spacer line, matching the one written at the start of the method.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Print rectangle item properties
        /// </summary>
        /// <param name="i">Rectangle2010</param>
        /// <param name="generator">DocumentGenerator</param>
        private static void PrintItemProperties(Rectangle2010 i, DocumentGenerator generator)
        {
            // This is the same output sequence as the 2008 overload, applied to the 2010 rectangle
            // type. Only the parameter type differs, so a layout change made in one overload has
            // to be copied here for the two document formats to stay alike.
            generator.WriteLine(" ");

            //  Item name
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            //  Background image
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // The section structure is opened before the background image rows, just as in the
            // other overloads; the rows read BackgroundImage without a flag check.
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            //  Style
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // The style rows follow the same label order as the 2008 overload, so rectangles from
            // either schema produce tables with matching rows.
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

            //  Properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // Visibility is read for Hidden and ToggleItem here, alongside members read directly
            // from the rectangle.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Link to child", i.LinkToChild, generator);
            // These three members are converted with ToString before being passed, as in the 2008
            // overload.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            InsertRowInPropertiesTable("Page break", i.PageBreak.ToString(), generator);
            // The size cell is built as width, the text " x ", then height, giving the same format
            // as the other overloads.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);


            // A trailing spacer ends the block for this rectangle.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Print rectangle item properties
        /// </summary>
        /// <param name="i">Rectangle2016</param>
        /// <param name="generator">DocumentGenerator</param>
        private static void PrintItemProperties(Rectangle2016 i, DocumentGenerator generator)
        {
            // The start is the same as the older overloads: a spacer line, the header style, and
            // the name heading. The difference is what follows, where sections are written
            // depending on flags.
            generator.WriteLine(" ");

            //  Item name
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // The flags are declared without values because the out parameters of
            // CheckNullForProperties must assign every one of them before that call returns.
            bool imageNotNull, styleNotNull, propPageBreakDisabled, propPageBreakStart, propPageBreakEnd, width, height, propKeepTogether, textAlignNotNull; 
            // CheckNullForProperties works out these flags from the rectangle. Of them,
            // imageNotNull and styleNotNull decide below whether the background image and style
            // sections are written at all.
            CheckNullForProperties(i, out imageNotNull, out styleNotNull, out propPageBreakDisabled, out propPageBreakStart, out propPageBreakEnd, out width, out height, out propKeepTogether, out textAlignNotNull);

            // When imageNotNull is false, the whole section is skipped, including its header,
            // title and GeneratePropertiesStructure call. The document then simply has no
            // Background image part for this rectangle, rather than an empty table.
            if (imageNotNull)
            {
                //  Background image
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // The style section is gated in the same way by styleNotNull. If the flag is false,
            // nothing from Style is read and none of its rows are written.
            if (styleNotNull)
            {
                //  Style
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
                // These rows use the same labels and order as the 2008 and 2010 overloads, so the
                // style table looks the same whenever it appears.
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
            }

            //  Properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // The properties section is written in every case, whatever the flags above say. It
            // reads Visibility and the rectangle's own members with no gating.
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
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Link to child", i.LinkToChild, generator);
            // As in the older overloads, these three members are converted with ToString before
            // they are passed in as row values.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            InsertRowInPropertiesTable("Page break", i.PageBreak.ToString(), generator);
            // The size row joins Width and Height with " x " between them, as in the other two
            // overloads.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);


            // A closing spacer line ends the 2016 block, matching the opening one.
            generator.WriteLine(" ");
        }
    }
}
