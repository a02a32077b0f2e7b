/*
 * Renders one report textbox definition into the shared document generator. There are two
 * overloads: one for the 2005 textbox type and one for the 2008 type. Each writes an h6 heading
 * with the item name, an optional background-image section, and the style sections when a style
 * object is present. It then always writes a general properties section. The 2008 overload also
 * writes a border section, action and keep-together rows, and a table listing every text run of
 * its paragraphs. Every section follows the same order of calls: a secondary-header caption, then
 * GeneratePropertiesStructure, then one InsertRowInPropertiesTable call per property. Output
 * appears exactly in call order.
 */
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SsrsItemBase = SSRSLoader.CatalogItemDefinitions.Report.Items.Base.ItemBase;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Print item properties
        /// </summary>
        /// <param name="i">Item textbox 2005</param>
        /// <param name="generator">Document generator</param>
        private static void PrintItemProperties(Textbox2005 i, DocumentGenerator generator)
        {
            // The blank line separates this item from whatever the generator wrote before, so the
            // heading starts on its own line.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The name is inserted as raw HTML inside an h6 element, while the other text in this
            // method goes through Write.
            generator.InsertHtml($"<h6>{i.Name}</h6>");

            // The background-image section appears only when the textbox has one, and all four
            // rows read from that same object.
            if (i.BackgroundImage != null)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // The style section is written only when a style object exists, and it lists the 2005
            // style attributes in a fixed order.
            if (i.Style != null)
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

            // The properties section is written whether or not the two optional sections above
            // were produced.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and toggle rows appear only when visibility data exists; otherwise the Name
            // row directly follows the document map label row.
            if (i.Visibility != null)
            {
                InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
                InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            }
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and height share one row through string interpolation, so a width of 2in and a
            // height of 0.25in give "2in x 0.25in". A null value interpolates as an empty string,
            // leaving only " x " around the other value.
            InsertRowInPropertiesTable("Size (width x height)", $"{i.Width} x {i.Height}", generator);
            // ZIndex is interpolated into a string, so the row receives text whatever the
            // property's underlying type.
            InsertRowInPropertiesTable("ZIndex", $"{i.ZIndex}", generator);

            // The grow and shrink flags are also turned into text by interpolation before being
            // passed as row values.
            InsertRowInPropertiesTable("Can grow", $"{i.CanGrow}", generator);
            InsertRowInPropertiesTable("Can shrink", $"{i.CanShrink}", generator);
            InsertRowInPropertiesTable("Value", i.Value, generator);

            InsertRowInPropertiesTable("Data element style", i.DataElementStyle, generator);
            InsertRowInPropertiesTable("Hide duplicates", i.HideDuplicates, generator);
            // The initial-state row reads from the nested toggle-image object, and the three sort
            // rows read from the nested user-sort object.
            InsertRowInPropertiesTable("Initial state", i.ToggleImage.InitialState, generator);

            InsertRowInPropertiesTable("Sort expression", i.UserSort.SortExpression, generator);
            InsertRowInPropertiesTable("Sort expression scope", i.UserSort.SortExpressionScope, generator);
            InsertRowInPropertiesTable("Sort target", i.UserSort.SortTarget, generator);
            // A trailing blank line closes this item's block before the caller writes anything
            // further.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Print item properties
        /// </summary>
        /// <param name="i">Item textbox 2008</param>
        /// <param name="generator">Document generator</param>
        private static void PrintItemProperties(Textbox2008 i, DocumentGenerator generator)
        {          
            // The 2008 overload keeps the 2005 layout but adds border rows, action rows,
            // keep-together and a text-run table, so its output order differs from the 2005
            // overload.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml($"<h6>{i.Name}</h6>");

            if (i.BackgroundImage != null)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // The Border and Style sections share this single style check, with Border always
            // written first. Five edges (overall, bottom, top, left, right) times three attributes
            // (color, style, width) give fifteen rows.
            if (i.Style != null)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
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

                // A second caption and GeneratePropertiesStructure call start the style rows as
                // their own section after the border rows.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);

                // Compared with the 2005 list, this one adds background hatch type, shadow color,
                // shadow offset and text effect.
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

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Unlike the 2005 overload, the visibility rows are written unconditionally here, and
            // the Name row sits between Hidden and Toogle item.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);

            // The three action rows all read one action reached through ActionInfo.Actions.Action;
            // the report name comes from its drillthrough object.
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);

            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Size (width x height)", $"{i.Width} x {i.Height}", generator);
            InsertRowInPropertiesTable("ZIndex", $"{i.ZIndex}", generator);

            InsertRowInPropertiesTable("Can grow", $"{i.CanGrow}", generator);
            InsertRowInPropertiesTable("Can shrink", $"{i.CanShrink}", generator);
            // Keep together exists only in the 2008 properties block and is interpolated to text
            // like the other flags.
            InsertRowInPropertiesTable("Keep together", $"{i.KeepTogether}", generator);
            InsertRowInPropertiesTable("Value", i.Value, generator);

            InsertRowInPropertiesTable("Data element style", i.DataElementStyle, generator);
            InsertRowInPropertiesTable("Hide duplicates", i.HideDuplicates, generator);
            InsertRowInPropertiesTable("Initial state", i.ToggleImage.InitialState, generator);

            InsertRowInPropertiesTable("Sort expression", i.UserSort.SortExpression, generator);
            InsertRowInPropertiesTable("Sort expression scope", i.UserSort.SortExpressionScope, generator);
            InsertRowInPropertiesTable("Sort target", i.UserSort.SortTarget, generator);
            
            // This blank line ends the properties block; any text-run table comes after it.
            generator.WriteLine(" ");

            // A textbox without paragraphs stops here, with no Parameters caption or table.
            if (i.Paragraphs.Any() == false)
                return;
              
            // The caption is followed by a blank line so that the table starts below it.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Parameters");
            generator.WriteLine(" ");

            // The caption style is set before StartTable. The seven column widths (30, 10, 10, 10,
            // 10, 20, 10) add up to 100 and match the seven header cells, inside an overall width
            // of 95.
            generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[] { new WidthDescription(30d, true), new WidthDescription(10d, true), new WidthDescription(10d, true), new WidthDescription(10d, true), new WidthDescription(10d, true), new WidthDescription(20d, true), new WidthDescription(10d, true) }, new WidthDescription(95d, true));
                // The caption style saved here is restored after the first InsertCell, before the
                // first header label is written.
                generator.SaveStyle();

                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Value");

                generator.InsertCell();
                generator.Write("Font family");

                generator.InsertCell();
                generator.Write("Font size");

                generator.InsertCell();
                generator.Write("Font style");

                generator.InsertCell();
                generator.Write("Font weight");

                generator.InsertCell();
                generator.Write("Text direction");

                generator.InsertCell();
                generator.Write("Color");
                // EndRow closes the header after exactly seven cells; each data row below writes
                // the same seven cells in the same order.
                generator.EndRow();
            // A second save comes before switching to the Table style for the data rows. It pairs
            // with the RestoreStyle after EndTable, so the style in use after the table matches
            // the style in use at this point.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // Paragraphs without text runs are filtered out, and the runs of the remaining
            // paragraphs are flattened in order. Paragraphs with 2, 0 and 1 runs yield three rows:
            // both runs of the first paragraph, then the run of the third.
            var row = i.Paragraphs.Where(paragraph => paragraph.TextRuns.Any()).SelectMany(paragraph=>paragraph.TextRuns);

            // Each text run becomes one table row: its value followed by six attributes of its own
            // style, matching the header columns from Value to Color.
            foreach (var textRun in row)
            {
                generator.InsertCell();
                generator.Write(textRun.Value);

                generator.InsertCell();
                generator.Write(textRun.Style.FontFamily);

                generator.InsertCell();
                generator.Write(textRun.Style.FontSize);

                generator.InsertCell();
                generator.Write(textRun.Style.FontStyle);

                generator.InsertCell();
                generator.Write(textRun.Style.FontWeight);

                generator.InsertCell();
                // The column headed Text direction is filled from the run style's TextDecoration
                // value.
                generator.Write(textRun.Style.TextDecoration);

                generator.InsertCell();
                generator.Write(textRun.Style.Color);
                generator.EndRow();
            }

            // The table is closed after the loop. When every paragraph had zero runs, the table
            // contains only the header row.
            generator.EndTable();
            // This restore undoes the Table style set before the data rows, completing the save
            // and restore pairing around the table.
            generator.RestoreStyle();
        }
    }
}
