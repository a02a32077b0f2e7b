/*
 * Writes a documentation section for a sparkline report item, for both the Sparkline2005 and
 * Sparkline2008 types, into a DocumentGenerator as a name heading followed by labelled property
 * tables. Each overload emits a spacer line and an h6 heading with the item name. Then, for each
 * property group, it switches to the secondary-header style, writes the group title, calls
 * GeneratePropertiesStructure, and appends one row per property with InsertRowInPropertiesTable.
 * The calls must stay in that order, because each row lands in the table most recently opened. The
 * 2008 overload adds a fourth group for the chart border skin.
 */
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.SsrsGenerators;

using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    partial class PageHelperGenerator
    {
        /// <summary>
        /// Documents a Sparkline2005 item in three groups: background image, style and general
        /// properties. The item's BackgroundImage, Style and Visibility members are dereferenced
        /// directly, so each must be non-null or a NullReferenceException is thrown partway
        /// through, after earlier output has already been written.
        /// </summary>
        static void PrintItemProperties(Sparkline2005 i, DocumentGenerator generator)
        {
            // Opens the section with a spacer line, so consecutive items printed by these
            // overloads do not run together.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The item name is concatenated straight into an h6 element and passed through
            // InsertHtml, so the markup is emitted as written rather than as plain text.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");

            // The title written just above must come before this call so that it heads the table
            // that the following rows fill.
            GeneratePropertiesStructure(generator);

            // The four background-image rows read sub-properties of i.BackgroundImage and pass
            // each value through as-is.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            // The style is set again before each group title because the rows written in between
            // may have changed the active style.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);

            // Style rows follow one fixed label order; the 2008 overload repeats this block line
            // for line, so a change here usually needs the same change there.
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
            InsertRowInPropertiesTable("Text decoration", i.Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", i.Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Vertical align", i.Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Writing mode", i.Style.WritingMode, generator);

            // The third group holds the report-item properties that sit directly on the sparkline
            // rather than on its style or image.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and the toggle item both come from i.Visibility rather than from the item
            // itself, so that member must also be present.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Link to child", i.LinkToChild, generator);
            // KeepTogether is the only value here converted with ToString before it is passed in,
            // while the other rows pass their values unchanged.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            // Width and height are combined into one row by string concatenation. For example,
            // Width "5cm" and Height "1cm" give "5cm x 1cm", and if both are null the row reads
            // just " x ", because C# treats null as empty in concatenation.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);

            // A closing spacer line ends the item's section, matching the one written at the
            // start.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Documents a Sparkline2008 item with the same first three groups as the 2005 overload,
        /// plus a chart-border-skin table. It reads i.ChartBorderSkin and its Style as well, so
        /// those must be non-null in addition to BackgroundImage, Style and Visibility.
        /// </summary>
        static void PrintItemProperties(Sparkline2008 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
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
            InsertRowInPropertiesTable("Text decoration", i.Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", i.Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Vertical align", i.Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Writing mode", i.Style.WritingMode, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            // Unlike the 2005 overload, this properties group has no "Link to child" or "Keep
            // together" rows; the list ends with the size row.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Same width-by-height concatenation as in the 2005 overload. For example, "10cm" and
            // "2cm" give "10cm x 2cm".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // The spacer line separates the properties table from the chart-border-skin group that
            // follows. In the 2005 overload, the equivalent line is the method's last output.
            generator.WriteLine(" ");

            // The fourth group is specific to this overload and follows the same sequence of
            // style, title, then structure before its rows.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Chart border skin");
            GeneratePropertiesStructure(generator);

            // Border-skin style rows are listed in a different order from the item's style group
            // above. They also include background hatch type, text effect, shadow color and shadow
            // offset, which that group does not show.
            InsertRowInPropertiesTable("Background color", i.ChartBorderSkin.Style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient type", i.ChartBorderSkin.Style.BackgroundGradientType, generator);
            InsertRowInPropertiesTable("Background gradient end color", i.ChartBorderSkin.Style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background hatch type", i.ChartBorderSkin.Style.BackgroundHatchType, generator);
            InsertRowInPropertiesTable("Font style", i.ChartBorderSkin.Style.FontStyle, generator);
            InsertRowInPropertiesTable("Font size", i.ChartBorderSkin.Style.FontSize, generator);
            InsertRowInPropertiesTable("Font weight", i.ChartBorderSkin.Style.FontWeight, generator);
            InsertRowInPropertiesTable("Format", i.ChartBorderSkin.Style.Format, generator);
            InsertRowInPropertiesTable("Text decoration", i.ChartBorderSkin.Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Text align", i.ChartBorderSkin.Style.TextAlign, generator);
            InsertRowInPropertiesTable("Text effect", i.ChartBorderSkin.Style.TextEffect, generator);
            InsertRowInPropertiesTable("Vertical align", i.ChartBorderSkin.Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Color", i.ChartBorderSkin.Style.Color, generator);
            InsertRowInPropertiesTable("Shadow color", i.ChartBorderSkin.Style.ShadowColor, generator);
            InsertRowInPropertiesTable("Shadow offset", i.ChartBorderSkin.Style.ShadowOffset, generator);
            InsertRowInPropertiesTable("Padding left", i.ChartBorderSkin.Style.PaddingLeft, generator);
            InsertRowInPropertiesTable("Padding right", i.ChartBorderSkin.Style.PaddingRight, generator);
            InsertRowInPropertiesTable("Padding top", i.ChartBorderSkin.Style.PaddingTop, generator);
            InsertRowInPropertiesTable("Padding bottom", i.ChartBorderSkin.Style.PaddingBottom, generator);
            InsertRowInPropertiesTable("Line height", i.ChartBorderSkin.Style.LineHeight, generator);
            InsertRowInPropertiesTable("Direction", i.ChartBorderSkin.Style.Direction, generator);
            InsertRowInPropertiesTable("Writing mode", i.ChartBorderSkin.Style.WritingMode, generator);
            InsertRowInPropertiesTable("Language", i.ChartBorderSkin.Style.Language, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", i.ChartBorderSkin.Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Calendar", i.ChartBorderSkin.Style.Calendar, generator);
            InsertRowInPropertiesTable("Numeral language", i.ChartBorderSkin.Style.NumeralLanguage, generator);
            InsertRowInPropertiesTable("Numeral variant", i.ChartBorderSkin.Style.NumeralVariant, generator);
            // The skin's own type value, read from ChartBorderSkin.ChartBorderSkin, is written
            // last, after all of its style rows.
            InsertRowInPropertiesTable("Chart border skin", i.ChartBorderSkin.ChartBorderSkin, generator);

            // A final spacer line closes the 2008 item's section.
            generator.WriteLine(" ");
        }
    }
}
