/*
 * Writes the documentation block for one indicator report item into a DocumentGenerator, as part
 * of the partial PageHelperGenerator class. PrintItemProperties is its only method: it writes a
 * spacer line, then an h6 heading holding the item's name, then five captioned groups (background
 * image, borders, style, general properties and back frame). Each group follows the same order:
 * set the secondary header style, write the caption, call GeneratePropertiesStructure, then add
 * one InsertRowInPropertiesTable call per property, each passing a fixed label, the value read
 * from the indicator and the same generator. All output goes through the one generator passed in,
 * so the order of the calls here is the order of the output.
 */
using System;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.InternalStructureWriters;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generates Page for SSRS Report
    /// </summary>
    internal partial class PageHelperGenerator
    {
        #region SSRS generation methods

        /// <summary>
        ///  Prints properties of an indicator item.
        /// </summary>
        /// <param name="i">Item</param>
        /// <param name="generator">Generator</param>
        private static void PrintItemProperties(Indicator2010 i, DocumentGenerator generator)
        {
            // A lone space is written as a line before anything else so the heading does not run
            // into whatever the generator wrote last.
            generator.WriteLine(" ");

            // The style is set before the heading is inserted, and each later section resets the
            // style in the same way before writing its caption.
            generator.SetStyle(StyleTypes.Header);
            // The item name is joined straight into the h6 markup, so an indicator named Gauge1
            // produces "<h6>Gauge1</h6>".
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Caption for the first group; the rows that follow are added right after the
            // GeneratePropertiesStructure call for this caption.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // These four rows read from i.BackgroundImage with no null check, so that object must
            // be set or the first row throws a NullReferenceException.
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            // The border group reads five separate border objects on i.Style: the general Border
            // and the Bottom, Top, Left and Right borders, each giving color, style and width.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // Style and each of its border objects are dereferenced directly, so every one of them
            // must be present for this group to finish.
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

            // The style group lists text, font, padding, shadow and background settings from
            // i.Style, the same object the border rows used.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // This row comes from the style object; the item's own BackgroundColor is listed
            // separately in the properties group, so the two values can differ.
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

            // The general group mixes values read from the indicator itself with values reached
            // through nested objects (Visibility and ActionInfo).
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", i.AutoLayout, generator);
            // Read from the indicator directly, not from i.Style as in the style group.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and ToggleItem both come from i.Visibility, which must not be null.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);
            // The three action rows follow the chain ActionInfo.Actions.Action, and the report
            // name goes one level deeper through Drillthrough, so every link in that chain must
            // exist.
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
            // ZIndex is the only value here passed through ToString before it reaches
            // InsertRowInPropertiesTable; every other value is passed as it is read.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // A blank line is written only after this group and after the back frame group; the
            // first three groups follow one another with no spacer.
            generator.WriteLine(" ");

            // The back frame group repeats most of the style rows, but in a different order and
            // read from i.BackFrame.Style instead of i.Style.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Backframe");
            GeneratePropertiesStructure(generator);
            // BackFrame and its Style are dereferenced directly, so an indicator without a back
            // frame object would throw on this row.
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
            // A closing spacer line ends the indicator's block, so the next item written by the
            // generator starts on its own line.
            generator.WriteLine(" ");
        }
        #endregion
    }
}
