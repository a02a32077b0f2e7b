/*
 * Writes the documentation block for one Indicator2008 report item through a DocumentGenerator. It
 * starts with a blank line and the item name as an h6 header, then writes five titled property
 * sections: background image, border, style, general properties and back frame. Each section
 * follows the same order of calls: switch to the secondary header style, write the section title,
 * call GeneratePropertiesStructure, then add one InsertRowInPropertiesTable row per property with
 * a fixed English label. Values are read straight off the item and its nested objects, so the
 * background image, style, the border and all four side borders, visibility, the action chain down
 * to drillthrough, and the back frame style must all be non-null. The generator's current style is
 * state shared by every call, so each title depends on the SetStyle call made just before it.
 */
using System;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.DefinitionStructure;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Collections;
using SSRSLoader.CatalogItemDefinitions.Report.ReportComponents;
using SSRSLoader.Enums;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    #region Class - PageHelperGenerator

    /// <summary>
    /// Page helper generator that will generated required items
    /// </summary>
    internal partial class PageHelperGenerator
    {
        #region Method - PrintItemProperties

        /// <summary>
        /// Method that will call report item specific method for generating output
        /// </summary>
        /// <param name="i">Indicator2008 report item</param>
        /// <param name="generator">Document generruator</param>
        private static void PrintItemProperties(Indicator2008 i, DocumentGenerator generator)
        {
            // Writes a single-space line before the item header, which separates it from whatever
            // the generator wrote earlier.
            generator.WriteLine(" ");

            // The header style must be set before the name goes out, because the generator keeps
            // the last style set and applies it to what follows.
            generator.SetStyle(StyleTypes.Header);

            // The name is wrapped in an h6 element and passed in as HTML rather than written as
            // plain text.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Switches back to the secondary header style for the section title, because the
            // header style set above would otherwise still be in effect.
            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.Write("Background image");

            // Called after the title and before the first row of the section, in the same order as
            // every later section.
            GeneratePropertiesStructure(generator);

            // All four rows read from i.BackgroundImage, so that object must exist even when the
            // item has no image.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.Write("Border");

            GeneratePropertiesStructure(generator);

            // The overall border comes first, followed by bottom, top, left and right. Each side
            // is a separate object under i.Style that is dereferenced, so none of the five border
            // objects may be null.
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

            // Lists the item's own Style values, read from the same i.Style object as the border
            // rows. Twenty-eight rows follow, in roughly alphabetical label order.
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

            // This section mixes plain item properties with values taken from nested Visibility
            // and ActionInfo objects. ZIndex is the only one converted to text before the call.
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", i.AutoLayout, generator);
            // This is the item-level BackgroundColor, which is read separately from
            // i.Style.BackgroundColor in the Style section and from the back frame's background
            // color below. The output therefore holds three "Background color" rows, one in each
            // section.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and ToggleItem both come from i.Visibility, so the item must carry a
            // Visibility object even when it is never hidden.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);
            // Only the single Action under ActionInfo.Actions is documented. The drillthrough
            // report name is read through Action.Drillthrough, so that object must be present even
            // when the action uses a bookmark link or hyperlink instead.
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
            // ZIndex is turned into its string form here, while every other value is passed as
            // read from the item.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            // Only this section gets an extra blank line before its title, which sets the back
            // frame table further apart from the Properties table above it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.Write("Backframe");

            GeneratePropertiesStructure(generator);

            // Every row reads from i.BackFrame.Style, so both BackFrame and its Style must be
            // non-null. The rows cover the same twenty-seven style properties as the Style section
            // except Font family, but in a different order. For example, Color appears after the
            // alignment rows here, while in the Style section it comes right after Calendar.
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
            // A closing blank line ends the item's block, so the next item written to the
            // generator starts on a fresh line.
            generator.WriteLine(" ");
        }

        #endregion
    }

    #endregion
}
