/*
 * Writes a documentation block for a gauge panel report item. There is one overload for the 2010
 * schema type and one for the 2016 schema type. Each overload writes the item name as a small HTML
 * heading, then up to four titled sections: "Background image", "Border", "Style" and
 * "Properties". Each section is a SecondaryHeader title, then a call to
 * GeneratePropertiesStructure, then one row per property through InsertRowInPropertiesTable. The
 * 2010 overload reads every nested object directly. The 2016 overload first asks
 * CheckNullForProperties which nested objects exist, then skips whole sections or writes empty
 * cells for the missing parts.
 */
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.CatalogItemDefinitions.Report.Items;


namespace SelsaRen.Common.Documenter.SsrsGenerators {
    internal partial class PageHelperGenerator {
        #region Methods
        /// <summary>
        /// Documents a 2010 gauge panel by writing all four sections in fixed order. It reads
        /// BackgroundImage, Style and its five border objects, Visibility, and the ActionInfo chain
        /// down to Drillthrough without any checks. Each of these must therefore be non-null when
        /// this overload is called, or the first missing one ends the method partway through the
        /// output.
        /// </summary>
        private static void PrintItemProperties(GaugePanel2010 i,
            DocumentGenerator generator) {
            // The single-space line separates this item's block from whatever the generator wrote
            // before it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The name goes through InsertHtml wrapped in h6 tags rather than through Write, so it
            // becomes a heading element in the output. The Header style is set just before it.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");

            // Each section follows the same sequence: switch to SecondaryHeader, write the title,
            // call GeneratePropertiesStructure, then add rows. The rows follow their own title
            // because calls are issued in this sequence.
            GeneratePropertiesStructure(generator);
            // These four rows cover the background image and come straight from i.BackgroundImage.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat,
                generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");

            GeneratePropertiesStructure(generator);
            // The first three rows come from the shared Border object. The next twelve give
            // colour, style and width for bottom, top, left and right, in that order.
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
            // The Style section lists text, font, padding, shadow and layout settings from
            // i.Style, one row per property, in the order shown.
            InsertRowInPropertiesTable("Background color", i.Style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient end color",
                i.Style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background gradient type",
                i.Style.BackgroundGradientType, generator);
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
            // The Properties section mixes values held on the panel itself with values read from
            // Visibility and from the first action in ActionInfo.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and ToggleItem both come from the Visibility object rather than from the
            // panel.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The three action rows walk ActionInfo, then Actions, then Action. Report name goes
            // one level further into Drillthrough, so that object must also exist.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and height are joined into one cell. For example, a Width of "4in" and a
            // Height of "2in" give "4in x 2in". A null operand in C# string concatenation becomes
            // an empty string, so a missing height gives "4in x ".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // ZIndex is converted with ToString before being passed, unlike the other values,
            // which are passed as they are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", i.AutoLayout, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);
            // The trailing single-space line closes the item block, so the next item's output
            // starts separated from this one.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Documents a 2016 gauge panel with the same sections and labels as the 2010 overload. The
        /// difference is that the nested objects are checked first. Sections or cells whose source
        /// object is missing are left out or written as empty strings. The Properties section is
        /// always written.
        /// </summary>
        private static void PrintItemProperties(GaugePanel2016 i,
            DocumentGenerator generator) {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // CheckNullForProperties reports through out flags which nested parts of the panel can
            // be read. The fourth flag is discarded because nothing below depends on it. The
            // remaining flags gate the background image section, the border and style sections,
            // the action rows, and each border side.
            CheckNullForProperties(i,
                out var backgroundImage,
                out var border,
                out var action,
                out _,
                out var allBorders,
                out var bottomBorder,
                out var topBorder,
                out var leftBorder,
                out var rightBorder);
            // The whole Background image section, title included, is written only when the
            // background image flag is set. When it is false, no title or table appears for it.
            if (backgroundImage) {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");

                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat",
                    i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // This block holds both the Border and the Style sections. A false border flag
            // therefore drops both titles and tables, even though the Style rows do not read any
            // border object.
            if (border) {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");

                GeneratePropertiesStructure(generator);
                // Each border row is still written when its own flag is false, but with
                // string.Empty as the value. The table keeps all fifteen rows in fixed positions.
                // For example, a panel with only a bottom border shows three filled bottom rows
                // and twelve empty ones.
                InsertRowInPropertiesTable("Border color",
                    allBorders ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style",
                    allBorders ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width",
                    allBorders ? i.Style.Border.Width : string.Empty, generator);
                // The bottom, top, left and right rows each use their own side flag. One side can
                // be filled while the shared Border rows are empty.
                InsertRowInPropertiesTable("Bottom border color",
                    bottomBorder ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style",
                    bottomBorder ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width",
                    bottomBorder ? i.Style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color",
                    topBorder ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style",
                    topBorder ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width",
                    topBorder ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color",
                    leftBorder ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style",
                    leftBorder ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width",
                    leftBorder ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color",
                    rightBorder ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style",
                    rightBorder ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width",
                    rightBorder ? i.Style.RightBorder.Width : string.Empty, generator);

                // The Style section is written inside the border block, right after the border
                // rows. It reads i.Style directly, with no other flag checked.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");

                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background color", i.Style.BackgroundColor, generator);
                InsertRowInPropertiesTable("Background gradient end color",
                    i.Style.BackgroundGradientEndColor, generator);
                InsertRowInPropertiesTable("Background gradient type",
                    i.Style.BackgroundGradientType, generator);
                InsertRowInPropertiesTable("Background hatch type", i.Style.BackgroundHatchType,
                    generator);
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

            // Properties is written whatever the flags say. Only the three action rows below vary
            // with them.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");

            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility is read here without any flag, so in this overload it must be non-null
            // when the method runs.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // When the action flag is false, the three action rows still appear, with empty
            // values. Rows are not dropped, so this section always has the same number of rows as
            // in the 2010 overload.
            InsertRowInPropertiesTable("Bookmark link",
                action ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink",
                action ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name",
                action ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // The size uses the same "width x height" joining as the 2010 overload. An example is
            // "10cm x 3cm".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", i.AutoLayout, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);
            // The closing single-space line matches the 2010 overload, so both versions give the
            // same spacing between consecutive items.
            generator.WriteLine(" ");
        }

        #endregion
    }
}
