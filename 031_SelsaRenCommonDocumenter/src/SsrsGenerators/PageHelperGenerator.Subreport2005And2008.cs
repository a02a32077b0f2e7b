/*
 * Writes the documentation entry for one subreport item, with one overload for each of two report
 * schema variants. Each overload writes the item name as a heading and then a series of captioned
 * sections. In each section, GeneratePropertiesStructure runs first and InsertRowInPropertiesTable
 * then adds one labelled row per property value. An optional parameters table comes last. The
 * DocumentGenerator is stateful, so SetStyle, SaveStyle and RestoreStyle change its current style,
 * and StartTable, InsertCell, EndRow and EndTable must be called in that nesting order.
 */
using SelsaRen.Common.Documenter.Helpers;
using System.Linq;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Class responsible for generating general sections
    /// </summary>
    internal partial class PageHelperGenerator 
    {
        /// <summary>
        /// Overload for the older subreport variant, picked by the compiler from the static type of
        /// i; it covers background image, style and general properties, then parameters if there
        /// are any.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Subreport2005 i, DocumentGenerator generator)
        {
            // Writes a blank line so the heading does not run into whatever the generator wrote
            // before this item.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The item name is placed inside an h6 element written as raw HTML, using the Header
            // style set just above.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            ///BackgroundImage
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // Every section follows the same order: set the SecondaryHeader style, write the
            // caption, call GeneratePropertiesStructure, then add rows; rows added before the
            // structure call would not follow their caption.
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            // The background image rows read through i.BackgroundImage, so that object must be
            // non-null; a null one throws NullReferenceException after the heading is written,
            // leaving partial output.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            ///Style
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // Each style row reads a member of i.Style, so Style must be non-null for this section
            // and for any section after it to be written.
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

            ///Properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // General item properties come from the item itself; Hidden and the toggle item come
            // from i.Visibility, which must therefore be non-null.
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
            // Width and Height are joined into one cell with " x " between them, so "3in" and
            // "2in" give "3in x 2in"; string concatenation turns a null operand into an empty
            // string, so two nulls give " x ".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // ZIndex is passed as its text form, so a value of 5 appears as "5".
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Report name", i.ReportName, generator);
            InsertRowInPropertiesTable("Merge transactions", i.MergeTransactions.ToString(), generator);
            // Any throws ArgumentNullException if Parameters is null; with an empty list the
            // method returns here and writes no Parameters caption or table, so any code meant for
            // every subreport must go above this check.
            if (!i.Parameters.Any<SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.ParameterType>())
                return;
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Parameters");
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.TableCaption);
            // The three column widths are 40, 30 and 30, adding up to 100, and the table itself
            // gets 95; the column count of three must match the three cells written in each row
            // below.
            generator.StartTable(new WidthDescription[3]
            {
        new WidthDescription(40, true),
        new WidthDescription(30.0, true),
        new WidthDescription(30.0, true)
            }, new WidthDescription(95.0, true));
            // The style is saved before the first header cell opens and restored right after, so
            // the header texts are written in the TableCaption style set above whatever InsertCell
            // does to the current style.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Omit");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();
            // This second save pairs with the RestoreStyle after EndTable; the body rows use the
            // Table style, and the saved style is brought back once the table is closed.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            // Each parameter becomes one row of three cells in list order: name, omit and value; a
            // row is only finished by EndRow, so every parameter must write exactly three cells.
            foreach (SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.ParameterType parameter in i.Parameters)
            {
                generator.InsertCell();
                generator.Write(parameter.Name);
                generator.InsertCell();
                generator.Write(parameter.Omit);
                generator.InsertCell();
                generator.Write(parameter.Value);
                generator.EndRow();
            }

            // The table is closed before the style is restored, so the Table style stays in force
            // until the last row is ended.
            generator.EndTable();
            generator.RestoreStyle();
        }
        /// <summary>
        /// Overload for the newer subreport variant. It follows the same steps as the one above but
        /// adds a border section, more style rows such as hatch type, shadow and text effect,
        /// action links, and the no-rows message, keep-together and omit-border flags.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Subreport2008 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // Same heading step as the older overload: a blank line, then the name in an h6
            // element written with the Header style.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            ///Background image
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            ///Border
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // The border section lists color, style and width for the general border and then for
            // the bottom, top, left and right borders, which is fifteen rows; each side object
            // under i.Style must be non-null.
            generator.Write("Border");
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

            ///Style
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // This style list is the older overload's list plus background hatch type, shadow
            // color, shadow offset and text effect, in the same order otherwise.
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

            ///Properties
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
            // The three action rows read one Action through ActionInfo.Actions, and the
            // drillthrough report name goes one level deeper, so ActionInfo, Actions, Action and
            // Drillthrough must all be non-null to reach the rows after them.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and Height are joined into one cell as in the older overload, giving for
            // example "4cm x 1cm".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Report name", i.ReportName, generator);
            // KeepTogether, OmitBorderOnPageBreak and MergeTransactions are turned into text with
            // ToString before being written as rows.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            InsertRowInPropertiesTable("Merge transactions", i.MergeTransactions.ToString(), generator);
            // Same early exit as the older overload, using the newer parameter type: an empty list
            // returns without a Parameters section, and a null list throws.
            if (!i.Parameters.Any<SSRSLoader.CatalogItemDefinitions.Report.Details.v2008.ParameterType>())
                return;
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Parameters");
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.TableCaption);
            // The parameters table layout matches the older overload exactly: three columns of 40,
            // 30 and 30 inside a width of 95.
            generator.StartTable(new WidthDescription[3]
            {
        new WidthDescription(40, true),
        new WidthDescription(30.0, true),
        new WidthDescription(30.0, true)
            }, new WidthDescription(95.0, true));
            // The first save and restore pair keeps the header texts in the TableCaption style;
            // the second save, before the body rows, is undone only after EndTable.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Omit");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            // Each parameter writes its name, omit value and value into three cells and then ends
            // the row, in list order.
            foreach (SSRSLoader.CatalogItemDefinitions.Report.Details.v2008.ParameterType parameter in i.Parameters)
            {
                generator.InsertCell();
                generator.Write(parameter.Name);
                generator.InsertCell();
                generator.Write(parameter.Omit);
                generator.InsertCell();
                generator.Write(parameter.Value);
                generator.EndRow();
            }

            // Closing the table before restoring the style matches the older overload and leaves
            // the generator in the style it had before the body rows.
            generator.EndTable();
            generator.RestoreStyle();
        }
    }
}
