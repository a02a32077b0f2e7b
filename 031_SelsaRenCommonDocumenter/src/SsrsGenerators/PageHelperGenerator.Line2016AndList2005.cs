/*
 * Writes the documentation section for two kinds of report item, a line and a list, into a
 * DocumentGenerator as a small heading followed by titled property tables. Each overload opens
 * with a blank line and an h6 heading carrying the item's name. It then emits one or more tables,
 * each started by a secondary-header title and GeneratePropertiesStructure and filled through
 * InsertRowInPropertiesTable with one label and one value per row. The line overload first asks
 * CheckNullForProperties which nested parts are present and uses those flags to skip whole
 * sections or to put empty strings into rows, while the list overload reads its nested parts
 * without checks. The generator is shared state, so the order of calls is the order of the output.
 */
using System;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Models;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Band;
using SelsaRen.Common.Shared;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Documents a line item: a heading, then optional Background image and Border-plus-Style
        /// tables, then a Properties table. Missing nested parts are handled through the presence
        /// flags rather than by dropping individual rows, so each table that is written keeps a
        /// fixed set of rows.
        /// </summary>
        private static void PrintItemProperties(Line2016 i, DocumentGenerator generator)
        {
            // A blank line first separates this item from whatever the generator wrote before it
            // in the same document.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // InsertHtml is used here instead of Write so the name appears as an h6 heading under
            // the Header style set on the line before.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // Fills one flag per nested part of the item; the branches and conditional rows below
            // read these flags instead of testing the nested objects themselves.
            CheckNullForProperties(i, out bool isBackgroundImageNotNull,
                out bool isBorderNotNull,
                out bool isActionInfoNotNull,
                out bool isStyleNotNull,
                out bool isItemBorderNotNull,
                out bool isItemBottomBorderNotNull,
                out bool isItemTopBorderNotNull,
                out bool isItemLeftBorderNotNull,
                out bool isItemRightBorderNotNull
                );

            // The whole Background image table, title included, is left out when the flag is
            // false, because its four rows read BackgroundImage directly.
            if (isBackgroundImageNotNull)
            {
                // Every table in this method opens the same way: secondary-header style, a title
                // written as text, then GeneratePropertiesStructure. The rows are added after
                // that, in the order they appear in the output.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }
            if (isBorderNotNull)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                // Each side of the border has its own flag, and a missing side still gets its
                // three rows with empty values, so this table always has fifteen rows. For
                // example, with only a top border set, the three Top rows carry its color, style
                // and width and the other twelve rows are empty.
                InsertRowInPropertiesTable("Border color", isItemBorderNotNull ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", isItemBorderNotNull ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", isItemBorderNotNull ? i.Style.Border.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border color", isItemBottomBorderNotNull ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", isItemBottomBorderNotNull ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", isItemBottomBorderNotNull ? i.Style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", isItemTopBorderNotNull ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", isItemTopBorderNotNull ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", isItemTopBorderNotNull ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", isItemLeftBorderNotNull ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", isItemLeftBorderNotNull ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", isItemLeftBorderNotNull ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", isItemRightBorderNotNull ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", isItemRightBorderNotNull ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", isItemRightBorderNotNull ? i.Style.RightBorder.Width : string.Empty, generator);

                // The Style table sits inside the border branch, so it is written only when
                // isBorderNotNull is true. With that flag false, the output goes straight from
                // Background image, if present, to Properties.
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
                InsertRowInPropertiesTable("Text direction", i.Style.TextDecoration, generator);
                InsertRowInPropertiesTable("Text effect", i.Style.TextEffect, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", i.Style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Vertical align", i.Style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Writing mode", i.Style.WritingMode, generator);

            }
            // The Properties table is written for every line item, whatever the flags say.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility is read here with no flag guarding it, so the item has to carry a
            // Visibility object for this method to finish.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The three action rows share one flag. When it is false, all three get empty values;
            // when it is true, the full chain from ActionInfo through Actions and Action is read,
            // and the Report name row goes on to read Drillthrough.
            InsertRowInPropertiesTable("Bookmark link", isActionInfoNotNull ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", isActionInfoNotNull ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", isActionInfoNotNull ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is turned into text with ToString, while the other values are handed over as
            // they are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            // A trailing blank line separates this item from whatever the generator writes next.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Documents a list item with three tables, always written in the order Background image,
        /// Style, Properties. No presence check is made, so BackgroundImage, Style and Visibility
        /// are all read directly and must be set on the item for the method to finish.
        /// </summary>
        private static void PrintItemProperties(List2005 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");


            // Unlike the line item, the list item gets its Background image table unconditionally,
            // even when every value in it is empty.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // This Style table has fewer rows than the line item's: there are no hatch type,
            // shadow or text effect rows.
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

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // Compared with the line item, this table adds a Dataset name row and has no action
            // rows.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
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
            // As in the line item, ZIndex is converted with ToString while every other value is
            // passed as read.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // Two blank lines end a list item, one more than a line item gets.
            generator.WriteLine(" ");
            generator.WriteLine(" ");
        }
    }
}
