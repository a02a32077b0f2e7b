/*
 * Writes a documentation block for two kinds of report item, a custom report item and a gauge
 * panel, into a DocumentGenerator. Each overload emits a heading from the item's name, then a
 * series of sections. Each section is opened by a secondary-header label and a call to
 * GeneratePropertiesStructure, followed by label/value rows added with InsertRowInPropertiesTable.
 * The custom-item overload first asks CheckNullForProperties which nested objects are present,
 * then skips or blanks the sections and rows that depend on them, while the gauge-panel overload
 * reads every nested object directly. The generator is the shared state: styles and rows land in
 * it in call order, so the sequence of calls decides the layout of the output.
 */
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using System;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generate the page properties
    /// </summary>
    internal partial class PageHelperGenerator
    {
        #region Items

        /// <summary>
        /// Documents a custom report item as a heading, an optional Background image section,
        /// optional Border and Style sections, and a Properties section that is always written.
        /// Overload resolution uses the static type of the argument, so this body runs only when
        /// the compiler sees a CustomReportItem2016 at the call site.
        /// </summary>
        private static void PrintItemProperties(CustomReportItem2016 i, DocumentGenerator generator)
        {
            // A blank line before the heading separates this item's block from whatever was
            // written before it; the matching WriteLine at the end closes the block.
            generator.WriteLine(" ");
            // The Header style is set before the h6 markup is inserted, so the heading is emitted
            // in that style; the item's name goes straight into the markup.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml($"<h6>{i.Name}</h6>");

            // One call computes every presence flag used below, so the rest of the method branches
            // only on booleans instead of testing nested objects itself. Being out parameters, all
            // nine flags are assigned before this call returns and before any row is written.
            CheckNullForProperties(i, out bool hasBackgroundItem, out bool hasBorder, out bool hasActionInfo, out bool hasStyle, out bool hasEveryBorder,
                out bool hasBottomBorder, out bool hasTopBorder, out bool hasLeftBorder, out bool hasRightBorder);

            // When the flag is false, the whole Background image section, heading included, is
            // left out rather than printed with empty values.
            if (hasBackgroundItem)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                // Opens the row structure for this section; the four rows that follow belong to
                // it, so any new row must be added after this call and before the next section
                // heading.
                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // Both the Border and the Style sections sit inside this branch, so when hasBorder is
            // false neither section appears, even if some style values are set.
            if (hasBorder)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);

                // Each side's three rows are always written, but a false flag for that side
                // substitutes string.Empty, so all fifteen border rows stay in place. For example,
                // if only the top border is present, the three Top rows carry values and the other
                // twelve show blank.
                InsertRowInPropertiesTable("Border color", hasEveryBorder ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", hasEveryBorder ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", hasEveryBorder ? i.Style.Border.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border color", hasBottomBorder ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", hasBottomBorder ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", hasBottomBorder ? i.Style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", hasTopBorder ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", hasTopBorder ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", hasTopBorder ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", hasLeftBorder ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", hasLeftBorder ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", hasLeftBorder ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", hasRightBorder ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", hasRightBorder ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", hasRightBorder ? i.Style.RightBorder.Width : string.Empty, generator);

                // The Style section reads i.Style with no further check and is reached only
                // through the hasBorder branch above, so it is printed only when that flag is set.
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

            // The Properties section is written for every custom item, whatever the presence flags
            // say.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            // The order of these calls is the order of the rows in the output table, so a new row
            // goes where it should appear.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility has no presence flag here and is dereferenced directly, so it must be
            // non-null for this call to complete.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The three action rows walk ActionInfo down to Action, and on to Drillthrough for the
            // report name. When hasActionInfo is false they fall back to string.Empty, so the rows
            // still appear with blank values.
            InsertRowInPropertiesTable("Bookmark link", hasActionInfo ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", hasActionInfo ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", hasActionInfo ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator); 
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and Height are joined with " x " into a single value; for example, 10cm and
            // 5cm give "10cm x 5cm".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // ZIndex is turned into its text form before it is passed as the row value.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Type", i.Type, generator);

            // The trailing blank line separates this item's block from the next one written to the
            // generator.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Documents a gauge panel with the same heading and sections as the custom item. Here
        /// every section is printed unconditionally, and each nested object is dereferenced without
        /// a check: BackgroundImage, Style with its five borders, Visibility, and ActionInfo
        /// through Drillthrough. All of them must be non-null when this is called. The Properties
        /// section also adds gauge-specific rows after ZIndex.
        /// </summary>
        private static void PrintItemProperties(GaugePanel2008 i, DocumentGenerator generator)
        {
            // As in the custom-item overload, a blank line before the heading separates this block
            // from earlier output.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml($"<h6>{i.Name}</h6>");
            // The Background image heading and its four rows are written for every gauge panel; no
            // presence flag decides whether the section appears.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            // Each GeneratePropertiesStructure call opens the structure that the rows after it
            // fill, so a section's heading, this call and its rows must stay in this order.
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);

            // Each border side is read directly with no string.Empty fallback, so the shared
            // Border and all four side objects must exist for these fifteen rows to be written.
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

            // Here the Style section stands on its own rather than being nested inside a border
            // condition, so it is always written after the Border section.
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

            // The Properties section repeats the common rows in the same order as the custom-item
            // overload, so both item types produce tables with the same leading rows.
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
            // The action rows follow the full chain to Drillthrough.ReportName with no presence
            // test, so ActionInfo, Actions, Action and Drillthrough must all be set.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and Height are joined into one value the same way as for the custom item, e.g.
            // 4in and 3in give "4in x 3in".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The rows from here on are specific to gauge panels; they come after the common rows,
            // so the shared part of the table lines up with the custom-item output.
            InsertRowInPropertiesTable("Anti aliasing", i.AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", i.AutoLayout, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", i.ShadowIntensity, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", i.TextAntiAliasingQuality, generator);

            // The closing blank line ends the gauge panel's block before the next item is written.
            generator.WriteLine(" ");
        }

        #endregion
    }
}
