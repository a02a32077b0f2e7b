/*
 * Writes the properties of an SSRS image report item into a generated document. There is one
 * overload for the Image2008 item type and one for Image2010, and both bodies make the same calls
 * in the same order. Each run writes a single-space line and the item name as an h6 heading. It
 * then writes four sections: Background image, Border, Style and Properties. Each section is
 * opened by setting the SecondaryHeader style, writing a label and calling
 * GeneratePropertiesStructure, and is filled by InsertRowInPropertiesTable rows. The generator
 * passed in carries all output state between these calls.
 */
using System;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {

        /// <summary>
        /// Print Image2008 properties
        /// </summary>
        /// <param name="i">SSRS Image report items</param>
        static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Image2008 i, DocumentGenerator generator)
        {
            // A line holding a single space is written first, and another is written last, so the
            // item's output is framed by these two lines.
            generator.WriteLine(" ");
            // The Header style is set before the heading HTML is inserted, so it is the style in
            // effect on the generator when InsertHtml runs. The name is joined into the tag text
            // as it stands, so an item named Logo yields <h6>Logo</h6>.
            generator.SetStyle(Helpers.StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // Every section below repeats three steps in this order: switch the generator to
            // SecondaryHeader, write the label text, then call GeneratePropertiesStructure before
            // any row of that section is added.
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            // Background image values are read through i.BackgroundImage with no null check. If
            // that property is null, reading BackgroundRepeat throws NullReferenceException, and
            // the output written so far ends at this section's label and structure call.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // Rows follow a fixed order: the all-sides Border first, then Bottom, Top, Left and
            // Right, each as color, style and width. Only the label text names the side, so keep
            // each label paired with its property when reordering.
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
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // The Style section reads only members of i.Style, while the later Properties section
            // reads members of the item itself. Background color therefore appears twice in the
            // output, once from each source.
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
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // From here the rows read the item's own members, plus its Visibility and ActionInfo
            // objects, rather than its Style.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility is read here for Hidden and again two rows down for ToggleItem, so a null
            // Visibility throws at this row, before Name is written.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The action rows walk ActionInfo.Actions.Action, and the report name goes one step
            // further through Drillthrough. A null at any link of that chain throws
            // NullReferenceException at the first row that reaches it, leaving the rows already
            // written in place.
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
            // ZIndex is the only value converted with ToString() before the call; every other row
            // passes the member as it is. For a ZIndex of 3, the value passed is the string "3".
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The closing single-space line is written after the last row of the Properties
            // section.
            generator.WriteLine(" ");

        }

        /// <summary>
        /// Print Image2010 properties
        /// </summary>
        /// <param name="i">SSRS Image report items</param>
        static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Image2010 i, DocumentGenerator generator)
        {
            // This is the Image2010 body. C# picks between the two overloads by the static type of
            // the argument, so a caller holding an Image2010 reaches this body. Its steps match
            // the Image2008 body, so a change to one section's rows needs the same change here to
            // keep both item types documented alike.
            generator.WriteLine(" ");
            generator.SetStyle(Helpers.StyleTypes.Header);
            // A null Name concatenates as an empty string in C#, so the heading becomes <h6></h6>
            // rather than throwing.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // The structure call comes after the label and before the four background-image rows,
            // the same position it holds in every section of both overloads.
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // There are fifteen Border rows in all: three attributes for each of the five border
            // objects on i.Style. Because all of them go through Style, a null Style fails here,
            // at the first border row.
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
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // Twenty-eight rows follow, each reading one member of i.Style. Adding a Style member
            // to the documentation means adding its row here and in the Image2008 body.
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
            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // This section mixes members of the item itself with members reached through
            // Visibility and ActionInfo. Name is printed here as a row as well as in the heading.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The three action rows share the path ActionInfo.Actions.Action, so a single null
            // object along it stops the method at the first of them.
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
            // ZIndex again goes through ToString() before being passed; for a ZIndex of 12, the
            // table receives "12".
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // A final single-space line ends the item's output, matching the one written at the
            // start.
            generator.WriteLine(" ");

        }
    }
}
