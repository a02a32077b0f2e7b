/*
 * Writes the documentation section for one sparkline report item, with one overload for the 2010
 * definition and one for the 2016 definition. Each overload writes a small heading with the item
 * name, then labelled property tables for background image, style, general properties and chart
 * border skin. Each table follows the same three steps: set the secondary-header style and write a
 * label, call GeneratePropertiesStructure, then call InsertRowInPropertiesTable once per row. All
 * of these go to the shared DocumentGenerator in document order. The 2016 overload also consults
 * CheckNullForProperties before the first two tables and wraps the border-skin table in a try
 * block.
 */
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Formatting;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.ReportElements;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.CatalogItemDefinitions;
using System.Linq.Expressions;


namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
		#region Item2010

        /// <summary>
        /// Documents a 2010 sparkline by reading its sub-objects with no null checks, so
        /// BackgroundImage, Style, Visibility and ChartBorderSkin must all be non-null. A null one
        /// raises a NullReferenceException and stops output partway, after the heading and any
        /// earlier tables have already been written.
        /// </summary>
        private static void PrintItemProperties(Sparkline2010 i, DocumentGenerator generator)
        {
            // A blank line before the heading separates this item's section from whatever the
            // generator emitted before it.
            generator.WriteLine(" ");
            // The Header style is selected before the heading. Every later section selects
            // SecondaryHeader again before writing its label, so none of them relies on the style
            // left by an earlier step.
            generator.SetStyle(StyleTypes.Header);
            // The item name is concatenated straight into an h6 element, so Name "Spark1" gives
            // <h6>Spark1</h6> and a null Name gives an empty h6 element.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            generator.SetStyle(StyleTypes.SecondaryHeader);

            // The order here is label, then GeneratePropertiesStructure, then rows, and each
            // section below repeats it. The rows are written after the structure call in exactly
            // the sequence of the calls.
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            
            // These four rows read the BackgroundImage sub-object. The values are passed as read
            // from the model, with no conversion in this method.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);

            // The style rows are in alphabetical order of their labels, unlike the chart border
            // skin rows further down. The two lists also differ in content: this one includes Font
            // family, and the border-skin one adds hatch type, text effect, shadow color and
            // shadow offset.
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


            // The general properties table is written in both overloads with no guard. It reads
            // Visibility for two of its rows, so Visibility must be non-null when this section is
            // reached.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and the toggle item come from the nested Visibility object, but they are
            // listed among the item's own fields in the same table.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and Height are joined into one row. For example, Width "5cm" and Height "2cm"
            // give "5cm x 2cm", and a null Width gives " x 2cm" because string concatenation
            // treats null as empty.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // A blank line separates the properties table from the chart border skin section that
            // follows.
            generator.WriteLine(" ");


            // Every row of the chart border skin table reads through ChartBorderSkin.Style, except
            // the last row, which reads the ChartBorderSkin property of the ChartBorderSkin object
            // itself.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Chart border skin");
            GeneratePropertiesStructure(generator);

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
            InsertRowInPropertiesTable("Chart border skin", i.ChartBorderSkin.ChartBorderSkin, generator);

            // The trailing blank line separates this sparkline's output from whatever the caller
            // writes next.
            generator.WriteLine(" ");
        }
        #endregion

		#region Item 2016

        /// <summary>
        /// Documents a 2016 sparkline with the same sections and rows as the 2010 overload. The
        /// background image and style tables are written only when CheckNullForProperties sets
        /// their flags, and the border-skin table runs inside a try block.
        /// </summary>
        private static void PrintItemProperties(Sparkline2016 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // CheckNullForProperties reports through nine out flags. This method consults only
            // printBackImage and printStyle, so the properties table and the border-skin table are
            // written whatever the other flags hold.
            CheckNullForProperties(i, out bool printBackImage, out bool printStyle, out bool printChartBorderSkin, out bool printLights, out bool printToolbarItems, out bool printCodeModules, out bool printClassInstances, out bool printEmbeddedImages, out bool printCustomProperties);

            // When printBackImage is false, the whole background image section is skipped,
            // including its label and structure call, so no empty section heading appears.
            if (printBackImage)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);

                generator.Write("Background image");
                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // Style follows the same rule: a false printStyle omits the label, the structure call
            // and all twenty-four style rows.
            if (printStyle)
            {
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
                InsertRowInPropertiesTable("Text direction", i.Style.TextDecoration, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", i.Style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Vertical align", i.Style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Writing mode", i.Style.WritingMode, generator);
            }


            // This table has no flag guard, so Visibility is read directly. A null Visibility
            // throws here, outside the try block below, and the border-skin section is then never
            // written.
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
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            generator.WriteLine(" ");

            #region Chart 2016

            // The try block covers the whole border-skin section, including its label and
            // structure call. Any exception inside it, such as one from a null ChartBorderSkin or
            // Style, is caught and discarded. Rows already written stay in the document, the
            // closing blank line is skipped, and the method returns normally.
            try
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Chart border skin");
                GeneratePropertiesStructure(generator);

                // Each row dereferences ChartBorderSkin.Style. If either is null, this first row
                // throws, leaving only the label and table structure from the lines above in the
                // document.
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
                // This last row needs ChartBorderSkin to be non-null but not its Style. It is
                // still reached only after every Style row above has succeeded.
                InsertRowInPropertiesTable("Chart border skin", i.ChartBorderSkin.ChartBorderSkin, generator);

                // Because this blank line sits inside the try block, it is written only when every
                // border-skin row succeeded.
                generator.WriteLine(" ");
            }
            catch
            {

            }
            #endregion
        }
        #endregion

    }
}
