/*
 * Writes the documentation for two kinds of report item, a 2016 list and a 2010 map, through a
 * DocumentGenerator. Each method starts with a blank line and an h6 heading holding the item's
 * name. It then writes groups of property rows, each led by a secondary-header caption. Every
 * group follows the same order: SetStyle(SecondaryHeader), a caption written with Write, then
 * GeneratePropertiesStructure, and only after that the InsertRowInPropertiesTable calls that fill
 * rows. The list method first calls CheckNullForProperties and uses its flags to decide which
 * groups appear and which cells stay empty. The map method reads every nested object directly,
 * without those checks.
 */
using SelsaRen.Common.Documenter.DocumentGenerators;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.CatalogItemDefinitions;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Sections;
using SSRSLoader.CatalogItemDefinitions.Report.Sections.Options;
using System;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Print parameters
        /// </summary>
        /// <param name="i"> 2016 version of list </param>
        /// <param name="generator"></param>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.List2016 i, DocumentGenerator generator)
        {
            #region print 2016 list properites

            // Writes a blank line first so this item's heading is set apart from whatever the
            // generator wrote just before it.
            generator.WriteLine(" ");
            // The Header style is set before the heading HTML goes in, so the h6 is written under
            // the header style and not under whatever style the previous item left active.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // Fills one flag for each optional part of the item: background image, border, custom
            // properties, and one flag for each border side. The fifth output is discarded because
            // this method never uses it. All later choices about whether to skip a group or blank
            // a cell come from these flags.
            CheckNullForProperties(i,
                                out bool isBackroundImage,
                                out bool isBorder,
                                out bool isCustomProperties,
                                out _,
                                out bool isDefaultBorder,
                                out bool isBottomBorder,
                                out bool isTopBorder,
                                out bool isLeftBorder,
                                out bool isRightBorder);
            // The whole background image group is written only when the flag is true. When it is
            // false there is no caption and no table, rather than a table of empty rows.
            if (isBackroundImage)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // This condition covers both the Border group and the Style group below it, because
            // the Style table sits inside the same block. When isBorder is false, neither group is
            // written for the list.
            if (isBorder)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);

                // Every side's rows are written even when that side is absent; only the value
                // becomes string.Empty. The border table therefore always has fifteen rows. For
                // example, if only the default border is set, the first three rows carry values
                // and the remaining twelve are blank. Each flag guards the read of its own nested
                // border object.
                InsertRowInPropertiesTable("Border color", isDefaultBorder ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", isDefaultBorder ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", isDefaultBorder ? i.Style.Border.Width : string.Empty, generator);
                // Bottom, top, left and right follow the same pattern as the default border: three
                // rows each (color, style, width), each gated by that side's own flag.
                InsertRowInPropertiesTable("Bottom border color", isBottomBorder ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", isBottomBorder ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", isBottomBorder ? i.Style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", isTopBorder ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", isTopBorder ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", isTopBorder ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", isLeftBorder ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", isLeftBorder ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", isLeftBorder ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", isRightBorder ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", isRightBorder ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", isRightBorder ? i.Style.RightBorder.Width : string.Empty, generator);

                // Starts a new table for the general style values. The caption and
                // GeneratePropertiesStructure must come before the first row so these rows land in
                // their own table and not in the border table.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
                // The style values are read straight from i.Style with no further checks, in a
                // fixed order that sets the row order in the output.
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

            // The general properties group is outside every flag check, so it is written for each
            // list whatever the earlier flags were.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // These rows pass item values as they stand. Only the action rows further down are
            // blanked through a flag.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and ToggleItem are read through i.Visibility directly, with no flag guarding
            // that object.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Layout direction", i.LayoutDirection, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The three action rows are always present. Their values are read through the
            // ActionInfo chain only when isCustomProperties is true. When it is false, all three
            // cells are empty strings, and the Drillthrough object is never touched.
            InsertRowInPropertiesTable("Bookmark link", isCustomProperties ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", isCustomProperties ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", isCustomProperties ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is the only value converted with ToString before it is passed. Every other
            // row takes the property value as it is.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // A closing blank line ends the list's section so the next item starts on a fresh
            // line.
            generator.WriteLine(" ");
            #endregion
    }


        /// <summary>
        /// Print parameters
        /// </summary>
        /// <param name="i"> Map2010 </param>
        /// <param name="generator"></param>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Map2010 i, DocumentGenerator generator)
        {
            #region print 2010 map properties

            // Opens the map's section the same way as the list: blank line, then header style,
            // then the h6 heading with the item's name.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
                // No flags are computed for the map, so the background image group is always
                // written. Its four rows are read directly from i.BackgroundImage.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

                // The border group is also unconditional. All fifteen rows come straight from the
                // nested border objects under i.Style, with no per-side blanking as in the list
                // version.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);

                // Rows go in a fixed order: default border, then bottom, top, left and right, each
                // with color, style and width. This matches the list's row order, so both item
                // kinds produce tables laid out the same way.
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

                // For the map, the Style group is not nested under any condition, so it always
                // follows the border group.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
                // The style rows use the same labels and the same order as the list's style table,
                // read directly from i.Style.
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


            // The general properties group for the map adds map-specific rows (anti aliasing,
            // shadow intensity, page name, text anti aliasing quality) to the rows the list also
            // has.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility is read directly here as well; both Hidden and ToggleItem come from the
            // same object.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Page name", i.PageName, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);
            // Unlike the list, the action rows read the ActionInfo, Actions, Action and
            // Drillthrough chain unconditionally, so every object along that chain is reached for
            // each map.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            // The position and size rows (height, left, top, width) and the label, repeat and
            // tooltip rows are passed as they stand, as in the list version.
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex again goes through ToString, the same as in the list, before it is written
            // into the table.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // A closing blank line ends the map's section, matching the list method so items
            // written one after another stay separated.
            generator.WriteLine(" ");
            #endregion
        }
    }
}
