/*
 * Writes one gauge report item into the generated document as a heading with the item's name,
 * followed by five titled property tables: background image, border, style, general properties and
 * back frame. Each table follows the same sequence on the shared generator: switch to the
 * secondary header style, write the section title, call GeneratePropertiesStructure, then add one
 * labelled row per value through InsertRowInPropertiesTable. The generator is stateful, so the
 * order of these calls decides what ends up under each title and in which style. Values are passed
 * straight from the loaded report definition.
 */
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.UI;
using System;
using System.Drawing;
using System.Windows.Forms;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {

        /// <summary>
        /// Overload of PrintItemProperties for Gauge2010 items, so overload resolution on the
        /// static item type picks it. Every nested object it reads (BackgroundImage, Style and its
        /// four side borders, Visibility, ActionInfo.Actions.Action.Drillthrough, BackFrame.Style)
        /// must be non-null, or member access throws NullReferenceException before the rest of the
        /// item is written.
        /// </summary>
        private static void PrintItemProperties(Gauge2010 i, DocumentGenerator generator)
        {
            // Blank line separating this item from whatever the generator wrote before it.
            generator.WriteLine(" ");
            // The header style is set before the name is inserted, so the h6 heading is written
            // under that style rather than the previous one.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + (i).Name + "</h6>");
            // SetStyle changes the generator's current style, so each section title has to reset
            // it after the rows of the previous table.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // Called after the section title and before its rows, so each table's rows come after
            // its own title; moving this call or the title would shift rows under the wrong
            // heading.
            GeneratePropertiesStructure(generator);
            // Background image values: repeat mode, MIME type, source and value, passed unchanged
            // as read from the item.
            InsertRowInPropertiesTable("Background repeat", (i).BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", (i).BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", (i).BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", (i).BackgroundImage.Value, generator);
            // The same title, structure and rows sequence repeats for the border section.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // The general border comes first, then bottom, top, left and right, each with color,
            // style and width, giving fifteen rows.
            InsertRowInPropertiesTable("Border color", (i).Style.Border.Color, generator);
            InsertRowInPropertiesTable("Border style", (i).Style.Border.Style, generator);
            InsertRowInPropertiesTable("Border width", (i).Style.Border.Width, generator);
            InsertRowInPropertiesTable("Bottom border color", (i).Style.BottomBorder.Color, generator);
            InsertRowInPropertiesTable("Bottom border style", (i).Style.BottomBorder.Style, generator);
            InsertRowInPropertiesTable("Bottom border width", (i).Style.BottomBorder.Width, generator);
            InsertRowInPropertiesTable("Top border color", (i).Style.TopBorder.Color, generator);
            InsertRowInPropertiesTable("Top border style", (i).Style.TopBorder.Style, generator);
            InsertRowInPropertiesTable("Top border width", (i).Style.TopBorder.Width, generator);
            InsertRowInPropertiesTable("Left border color", (i).Style.LeftBorder.Color, generator);
            InsertRowInPropertiesTable("Left border style", (i).Style.LeftBorder.Style, generator);
            InsertRowInPropertiesTable("Left border width", (i).Style.LeftBorder.Width, generator);
            InsertRowInPropertiesTable("Right border color", (i).Style.RightBorder.Color, generator);
            InsertRowInPropertiesTable("Right border style", (i).Style.RightBorder.Style, generator);
            InsertRowInPropertiesTable("Right border width", (i).Style.RightBorder.Width, generator);
            // Style section of the gauge item itself, distinct from the back frame style written
            // later.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // Style values in a fixed order, from background and colors through font, format,
            // language, padding and shadow to alignment and writing mode.
            InsertRowInPropertiesTable("Background color", (i).Style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient end color", (i).Style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background gradient type", (i).Style.BackgroundGradientType, generator);
            InsertRowInPropertiesTable("Background hatch type", (i).Style.BackgroundHatchType, generator);
            InsertRowInPropertiesTable("Calendar", (i).Style.Calendar, generator);
            InsertRowInPropertiesTable("Color", (i).Style.Color, generator);
            InsertRowInPropertiesTable("Direction", (i).Style.Direction, generator);
            InsertRowInPropertiesTable("Font family", (i).Style.FontFamily, generator);
            InsertRowInPropertiesTable("Font size", (i).Style.FontSize, generator);
            InsertRowInPropertiesTable("Font style", (i).Style.FontStyle, generator);
            InsertRowInPropertiesTable("Font weight", (i).Style.FontWeight, generator);
            InsertRowInPropertiesTable("Format", (i).Style.Format, generator);
            InsertRowInPropertiesTable("Language", (i).Style.Language, generator);
            InsertRowInPropertiesTable("Line height", (i).Style.LineHeight, generator);
            InsertRowInPropertiesTable("Numeral language", (i).Style.NumeralLanguage, generator);
            InsertRowInPropertiesTable("Numeral variant", (i).Style.NumeralVariant, generator);
            InsertRowInPropertiesTable("Padding bottom", (i).Style.PaddingBottom, generator);
            InsertRowInPropertiesTable("Padding left", (i).Style.PaddingLeft, generator);
            InsertRowInPropertiesTable("Padding right", (i).Style.PaddingRight, generator);
            InsertRowInPropertiesTable("Padding top", (i).Style.PaddingTop, generator);
            InsertRowInPropertiesTable("Shadow color", (i).Style.ShadowColor, generator);
            InsertRowInPropertiesTable("Shadow offset", (i).Style.ShadowOffset, generator);
            InsertRowInPropertiesTable("Text align", (i).Style.TextAlign, generator);
            InsertRowInPropertiesTable("Text direction", (i).Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Text effect", (i).Style.TextEffect, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", (i).Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Vertical align", (i).Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Writing mode", (i).Style.WritingMode, generator);
            // General properties section, mixing direct gauge members with values taken from
            // nested Visibility and ActionInfo objects.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // Rendering and layout flags come first, then naming, data binding and document map
            // values.
            InsertRowInPropertiesTable("Anti aliasing", (i).AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", (i).AutoLayout, generator);
            InsertRowInPropertiesTable("Background color", (i).BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", (i).Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", (i).DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", (i).DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", (i).DataSetName, generator);
            InsertRowInPropertiesTable("Document map label", (i).DocumentMapLabel, generator);
            // Hidden and ToggleItem are read from the Visibility object rather than from the gauge
            // directly.
            InsertRowInPropertiesTable("Hidden", (i).Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", (i).Name, generator);
            InsertRowInPropertiesTable("No rows message", (i).NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", (i).ShadowIntensity, generator);
            InsertRowInPropertiesTable("Toogle item", (i).Visibility.ToggleItem, generator);
            // The three action rows all read one Action object under ActionInfo.Actions; only its
            // bookmark link, hyperlink and drillthrough report name are written.
            InsertRowInPropertiesTable("Bookmark link", (i).ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", (i).ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", (i).ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Height", (i).Height, generator);
            InsertRowInPropertiesTable("Label", (i).Label, generator);
            InsertRowInPropertiesTable("Left", (i).Left, generator);
            InsertRowInPropertiesTable("Repeat with", (i).RepeatWith, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", (i).TextAntiAliasingQuality, generator);
            InsertRowInPropertiesTable("Tooltip", (i).ToolTip, generator);
            InsertRowInPropertiesTable("Top", (i).Top, generator);
            InsertRowInPropertiesTable("Width", (i).Width, generator);
            // ZIndex is the only value in this method converted with ToString before being passed
            // to InsertRowInPropertiesTable.
            InsertRowInPropertiesTable("ZIndex", (i).ZIndex.ToString(), generator);
            // Blank line after the general properties table so the back frame section starts
            // visibly apart from it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // Back frame section, covering only the frame's Style values and no border or
            // background image rows.
            generator.Write("Backframe");
            GeneratePropertiesStructure(generator);
            // Same style fields as the item's own Style section, listed in a different order,
            // starting with background color and gradient.
            InsertRowInPropertiesTable("Background color", (i).BackFrame.Style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient type", (i).BackFrame.Style.BackgroundGradientType, generator);
            InsertRowInPropertiesTable("Background gradient end color", (i).BackFrame.Style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background hatch type", (i).BackFrame.Style.BackgroundHatchType, generator);
            InsertRowInPropertiesTable("Font style", (i).BackFrame.Style.FontStyle, generator);
            InsertRowInPropertiesTable("Font size", (i).BackFrame.Style.FontSize, generator);
            InsertRowInPropertiesTable("Font weight", (i).BackFrame.Style.FontWeight, generator);
            InsertRowInPropertiesTable("Format", (i).BackFrame.Style.Format, generator);
            InsertRowInPropertiesTable("Text decoration", (i).BackFrame.Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Text align", (i).BackFrame.Style.TextAlign, generator);
            InsertRowInPropertiesTable("Text effect", (i).BackFrame.Style.TextEffect, generator);
            InsertRowInPropertiesTable("Vertical align", (i).BackFrame.Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Color", (i).BackFrame.Style.Color, generator);
            InsertRowInPropertiesTable("Shadow color", (i).BackFrame.Style.ShadowColor, generator);
            InsertRowInPropertiesTable("Shadow offset", (i).BackFrame.Style.ShadowOffset, generator);
            InsertRowInPropertiesTable("Padding left", (i).BackFrame.Style.PaddingLeft, generator);
            InsertRowInPropertiesTable("Padding right", (i).BackFrame.Style.PaddingRight, generator);
            InsertRowInPropertiesTable("Padding top", (i).BackFrame.Style.PaddingTop, generator);
            InsertRowInPropertiesTable("Padding bottom", (i).BackFrame.Style.PaddingBottom, generator);
            InsertRowInPropertiesTable("Line height", (i).BackFrame.Style.LineHeight, generator);
            InsertRowInPropertiesTable("Direction", (i).BackFrame.Style.Direction, generator);
            InsertRowInPropertiesTable("Writing mode", (i).BackFrame.Style.WritingMode, generator);
            InsertRowInPropertiesTable("Language", (i).BackFrame.Style.Language, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", (i).BackFrame.Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Calendar", (i).BackFrame.Style.Calendar, generator);
            InsertRowInPropertiesTable("Numeral language", (i).BackFrame.Style.NumeralLanguage, generator);
            InsertRowInPropertiesTable("Numeral variant", (i).BackFrame.Style.NumeralVariant, generator);
            // Trailing blank line so the next item written by the generator does not run directly
            // into this item's last table.
            generator.WriteLine(" ");
        }
    }
}
