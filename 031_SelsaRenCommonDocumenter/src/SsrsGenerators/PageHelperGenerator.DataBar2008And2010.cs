/*
 * Writes the property sheet of a data bar report item into a document, with one overload for
 * DataBar2008 and one for DataBar2010 that emit the same layout. Each method writes a blank line,
 * the item name as an h6 heading, and then four titled sections: Background image, Border, Style
 * and Properties. Each section is opened by a secondary-header title and a
 * GeneratePropertiesStructure call, then filled by InsertRowInPropertiesTable calls that each pass
 * a label and a value. All output goes through the DocumentGenerator passed in, and the style set
 * by SetStyle stays in effect until the next SetStyle. The compiler chooses which overload runs
 * from the static type of the item argument at the call site.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.DataSets;
using SelsaRen.Common.Documenter.Helpers;

#pragma warning disable 219

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {

        #region SSRS MS Word Generator
        /// <summary>
        /// Documents a DataBar2008 item. It dereferences BackgroundImage, Style and its five border
        /// objects, Visibility, and the ActionInfo chain down to Drillthrough without any null
        /// checks, so each of them must be present or a NullReferenceException is thrown partway
        /// through. Output written before the failing row stays in the document. Rows come out in
        /// exactly the order of the calls below.
        /// </summary>
        private static void PrintItemProperties(DataBar2008 i, DocumentGenerator generator)
        {
            // The single-space line separates this item's block from whatever was written before
            // it. The closing WriteLine at the end of the method does the same for whatever
            // follows.
            generator.WriteLine(" ");
            // The Header style must be set before InsertHtml so that the heading picks it up. The
            // style then persists until the SetStyle call for the first section.
            generator.SetStyle(StyleTypes.Header);
            // The item name is concatenated directly into the markup without encoding. For
            // example, the name DataBar1 becomes the string <h6>DataBar1</h6>.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // Every section starts with the same three steps in the same order: SecondaryHeader
            // style, title text, then GeneratePropertiesStructure. Rows are inserted only after
            // these steps.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            // This section has fifteen rows. The shared Border comes first, then Bottom, Top, Left
            // and Right, each giving color, style and width in that order.
            GeneratePropertiesStructure(generator);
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
            // This row reads the background color from the item's Style object. The "Background
            // color" row in the Properties section reads the item's own BackgroundColor, so the
            // same label can show two different values.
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
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // The Properties section mixes direct item fields with values pulled through
            // Visibility and ActionInfo.Actions.Action. Only one Action is read here, together
            // with its Drillthrough report name.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // Bookmark link, Hyperlink and Report name all come from the same Action object.
            // Action must therefore be non-null, and Drillthrough must be non-null for the Report
            // name row.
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
            // ZIndex is converted with ToString before it is passed, while every other value is
            // passed as it is.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Documents a DataBar2010 item with the same sections, labels and row order as the
        /// DataBar2008 overload. It also has the same requirement that every nested object it reads
        /// is non-null. A change to one overload's layout has to be repeated here, or the two item
        /// types will be documented differently.
        /// </summary>
        private static void PrintItemProperties(DataBar2010 i, DocumentGenerator generator)
        {
            // The leading blank line separates this item from earlier output. The trailing
            // WriteLine at the end of the method separates it from later output.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The raw item name goes between h6 tags. For example, the name Bar2010 produces
            // <h6>Bar2010</h6>.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // SecondaryHeader is set again before each section title because SetStyle state
            // carries over between calls.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            // The Border rows list the shared Border first, then Bottom, Top, Left and Right, each
            // as color, style, width: five groups of three, fifteen rows in total.
            GeneratePropertiesStructure(generator);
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
            // The Style section lists twenty-eight properties of the item's Style object, from
            // background and font settings through padding, shadow, text and writing mode.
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
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // This reads the item-level BackgroundColor, which is a different source from the
            // Style.BackgroundColor row in the Style section.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and the toggle item both come from Visibility, so Visibility must be non-null
            // here.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // These three rows read through ActionInfo.Actions.Action, and the last one also reads
            // through Drillthrough. Each link in that chain must be non-null.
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
            // As in the 2008 overload, ZIndex is turned into a string here before it is inserted.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The trailing blank line closes this item's block before the next output.
            generator.WriteLine(" ");
        }  
        #endregion
    }
}
