/*
 * Writes a documentation section for one SSRS table item, either the 2005 or the 2010 table model,
 * through a shared DocumentGenerator. Each PrintItemProperties overload emits the table's name as
 * an HTML heading, then a series of titled sections, each made of a secondary-header title, a
 * GeneratePropertiesStructure call and a run of label/value rows. The compiler picks the overload
 * from the static type of the item, so a caller holding a Table2005 or Table2010 gets the matching
 * layout. Both overloads read nested objects without null checks, so the loaded item must have all
 * of them filled in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Dependency;
using SSRSLoader.CatalogItemDefinitions.Report.Base;
using SSRSLoader.CatalogItemDefinitions;
using SSRSLoader.CatalogItemDefinitions.DataSource;
using SelsaRen.Common.Shared;
using SSRSLoader;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Documents a 2005 table in three sections: background image, style and general
        /// properties. It must not be called with a null item, because the very first use of i.Name
        /// would throw before any output is produced.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Table2005 i, DocumentGenerator generator)
        {
            // A single-space line before and after the item separates this item's block from
            // whatever the generator wrote before and writes next.
            generator.WriteLine(" ");
            // The Header style is set before the heading is inserted, so the heading takes that
            // style; the later SetStyle(SecondaryHeader) calls switch it back for each section
            // title.
            generator.SetStyle(StyleTypes.Header);
            // The item name is joined straight into the markup, so a table named Sales becomes
            // "<h6>Sales</h6>".
            generator.InsertHtml("<h6>"+i.Name+"</h6>");
            /*Background image*/
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // Every section follows the same order: set the style, write the title, call
            // GeneratePropertiesStructure, then add rows. The rows of a section come only after
            // its own GeneratePropertiesStructure call, so moving a row above that call would
            // place it in the previous section.
            GeneratePropertiesStructure(generator);
            // BackgroundImage is dereferenced four times with no check; a null background image
            // throws NullReferenceException and leaves the document cut off after the section
            // title.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            /*Style*/
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // Style must also be non-null. The 2005 layout has no border section, so only these
            // flat style values are listed here.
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
            /*Properties*/
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // Rows are written in call order, so this sequence is the order the reader sees.
            // Item-level values are mixed with values taken from the nested Visibility object.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility is read here and again two rows later, so it must be non-null as well.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // The two values are joined into a single cell. A width of "5in" and a height of "2in"
            // give "5in x 2in". A null string on either side is treated as empty by C#
            // concatenation, so a missing width gives " x 2in".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // Unlike the other rows, ZIndex and KeepTogether are converted to text here with
            // ToString before being passed in.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            // Closes the item block with the same spacer line used at its start.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Documents a 2010 table. It uses the same steps as the 2005 overload, but adds a border
        /// section, more style rows and three action rows, giving four sections instead of three.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Table2010 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            /*Background image*/
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            /*Border*/
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // The border section goes between the background image and style sections, so the 2010
            // output has a different section order than the 2005 output.
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // Border, BottomBorder, TopBorder, LeftBorder and RightBorder are each read without a
            // check. All five must exist on Style, even for sides that have no border of their
            // own.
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
            /*Style*/
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // This section repeats the 2005 style rows and adds background hatch type, shadow
            // color, shadow offset and text effect at their alphabetical positions.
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
            /*Properties*/
            generator.SetStyle(StyleTypes.SecondaryHeader);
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
            // Each of these three rows walks ActionInfo, Actions and Action, and the third row
            // also walks Drillthrough. A null at any link throws, so the loaded item must supply
            // this whole chain for the method to finish.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // The size is built from width and height in the same way as in the 2005 overload.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            // The closing spacer line keeps the 2010 output shaped the same as the 2005 output at
            // both ends.
            generator.WriteLine(" ");
        }
    }
}
