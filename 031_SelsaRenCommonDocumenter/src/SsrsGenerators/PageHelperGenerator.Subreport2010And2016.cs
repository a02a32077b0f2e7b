/*
 * Renders the documentation block for a subreport item of a report definition, with one overload
 * for the 2010 schema type and one for the 2016 schema type, both static members of the partial
 * PageHelperGenerator. Each overload writes a heading with the item name, then a series of titled
 * property sections, each built by calling GeneratePropertiesStructure and then
 * InsertRowInPropertiesTable once per property. When the item has parameters, each overload ends
 * with a three-column parameter table. All output goes through the shared DocumentGenerator, whose
 * current style is changed with SetStyle and saved or restored around the table. The 2016 overload
 * first asks CheckNullForProperties which nested objects exist and skips or blanks the sections
 * that depend on absent ones, while the 2010 overload reads every nested object directly.
 */
using SelsaRen.Common.Documenter.Helpers;
using System.Linq;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Prints item properties
        /// </summary>
        /// <param name="i">Item</param>
        /// <param name="generator">Generator</param>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Subreport2010 i, DocumentGenerator generator)
        {
            // A blank line separates this item from whatever the generator wrote before it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The heading is emitted as raw HTML rather than through Write, so the item name is
            // concatenated into the h6 element exactly as it is stored.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Each section follows the same order: set the secondary header style, write the
            // section title, open the properties structure, then add rows. Rows added before the
            // next GeneratePropertiesStructure call land in the same section.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            // Each row pairs a fixed label with a value read from the item; every value in this
            // section comes from the BackgroundImage object.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Border");
            GeneratePropertiesStructure(generator);
            // The Border section holds fifteen rows under one properties structure, because no new
            // one is opened between the sides. They run general border first, then bottom, top,
            // left and right, each with color, style and width.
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
            
            // Style-level values come from the same i.Style object as the borders, but they are
            // listed in their own section after a new properties structure is opened.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);

            // These 28 rows read plain values off i.Style in output order. The same list and order
            // is repeated in the 2016 overload, so a change here usually needs the same change
            // there.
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

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // This section mixes direct item fields with values reached through Visibility and
            // through the single Action object under ActionInfo.Actions.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // These three rows all read one Action object, and the drillthrough target's report
            // name is written under the label "Report name".
            InsertRowInPropertiesTable("Bookmark link", i.ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", i.ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", i.ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and height are joined with " x " into one cell; for example, a Width of "3in"
            // and a Height of "1.5in" give "3in x 1.5in".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // ZIndex and the four members after the next report name are converted with ToString
            // before being passed, unlike the members above, which are passed as they are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            // This second "Report name" row shows the subreport's own ReportName, distinct from
            // the drillthrough report name written earlier in the same section.
            InsertRowInPropertiesTable("Report name", i.ReportName, generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            InsertRowInPropertiesTable("Merge transactions", i.MergeTransactions.ToString(), generator);

            // An empty Parameters collection skips both the heading and the whole table, so no
            // empty parameter table is produced.
            if (i.Parameters.Any())
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Parameters");
                // Unlike the property sections, this section does not call
                // GeneratePropertiesStructure; it writes a line break and builds its own table.
                generator.WriteLine(" ");

                // The caption style is set before StartTable so that it is the style in force when
                // the header row is written.
                generator.SetStyle(StyleTypes.TableCaption);
                // Three column widths of 40, 30 and 30 add up to 100 and match the three cells
                // written per row. The table itself gets a width of 95, and every width is passed
                // with the same true flag.
                generator.StartTable(new WidthDescription[] { new WidthDescription(40d, true), new WidthDescription(30d, true), new WidthDescription(30d, true) }, new WidthDescription(95d, true));
                // The caption style is saved just before the first InsertCell and restored right
                // after it, which keeps it in force for the header texts whatever the cell
                // insertion does to the current style.
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Omit");
                generator.InsertCell();
                generator.Write("Value");
                // EndRow closes the header row. Every row must get exactly three InsertCell calls
                // before EndRow to line up with the three declared columns.
                generator.EndRow();

                // The caption style is saved again before switching to the table body style, and
                // the RestoreStyle after EndTable brings it back, so the two calls must stay
                // paired around the loop.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                // The loop variable is declared with the 2010 ParameterType, so each element is
                // treated as that schema's parameter type.
                foreach (SSRSLoader.CatalogItemDefinitions.Report.Details.v2010.ParameterType p in i.Parameters)
                {
                    generator.InsertCell();
                    generator.Write(p.Name);
                    generator.InsertCell();
                    // Cells are written in Name, Omit, Value order to match the header labels
                    // above.
                    generator.Write(p.Omit);
                    generator.InsertCell();
                    generator.Write(p.Value);
                    generator.EndRow();
                }

                // The table is ended before the style is restored, so the restored style applies
                // to what follows the table rather than to its last row.
                generator.EndTable();
                generator.RestoreStyle();
            }
        }

        /// <summary>
        /// Produces the same layout as the 2010 overload, but guarded. CheckNullForProperties
        /// reports which nested objects are present, and sections or values that depend on an
        /// absent object are skipped or written as empty strings.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Subreport2016 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // CheckNullForProperties sets nine flags from the item. It must run before any nested
            // object is read, since the sections below branch on its flags.
            CheckNullForProperties(i, out bool backgroundImageExist, out bool styleExist, out bool actionExist, out bool visibilityExist, out bool borderExist, out bool bottomBorderExist,
                out bool topBorderExist, out bool leftBorderExist, out bool rightBorderExist);

            // Without a background image, the whole Background image section, heading included, is
            // left out rather than written with empty rows.
            if (backgroundImageExist)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }
            // One flag guards both the Border and the Style sections, since both read from
            // i.Style; when it is false, neither heading appears.
            if (styleExist)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                // Inside the Border section each side falls back to string.Empty on its own, so
                // all fifteen rows always appear. For example, with only a top border defined, the
                // three top rows carry values and the other twelve are empty.
                InsertRowInPropertiesTable("Border color", borderExist ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", borderExist ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", borderExist ? i.Style.Border.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border color", bottomBorderExist ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", bottomBorderExist ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", bottomBorderExist ? i.Style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", topBorderExist ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", topBorderExist ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", topBorderExist ? i.Style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", leftBorderExist ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", leftBorderExist ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", leftBorderExist ? i.Style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", rightBorderExist ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", rightBorderExist ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", rightBorderExist ? i.Style.RightBorder.Width : string.Empty, generator);
                // The Style section starts inside the same styleExist block and reads i.Style
                // directly, because this code only runs when that flag is true.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
                // These are the same 28 rows in the same order as in the 2010 overload.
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

            // The Properties section is written whatever the flags say, so every item gets at
            // least its heading and this section.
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
            // The three action rows are blanked together by actionExist, so either all of them
            // come from the action or all of them are empty.
            InsertRowInPropertiesTable("Bookmark link", actionExist ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", actionExist ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", actionExist ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The Report name row two lines down is the subreport's own ReportName. The earlier
            // one comes from the drillthrough action and is empty when actionExist is false.
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Report name", i.ReportName, generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            InsertRowInPropertiesTable("Merge transactions", i.MergeTransactions.ToString(), generator);

            // Parameters are handled exactly as in the 2010 overload, and an empty collection
            // writes nothing for this section.
            if (i.Parameters.Any())
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Parameters");
                generator.WriteLine(" ");

                generator.SetStyle(StyleTypes.TableCaption);
                // These are the same 40/30/30 column widths within a 95-wide table, matching the
                // three cells written per row.
                generator.StartTable(new WidthDescription[] { new WidthDescription(40d, true), new WidthDescription(30d, true), new WidthDescription(30d, true) }, new WidthDescription(95d, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Omit");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                // The caption style is saved before the body style is applied and is balanced by
                // the RestoreStyle after EndTable.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                // The loop variable uses the 2016 ParameterType, matching this overload's schema.
                foreach (SSRSLoader.CatalogItemDefinitions.Report.Details.v2016.ParameterType p in i.Parameters)
                {
                    generator.InsertCell();
                    generator.Write(p.Name);
                    generator.InsertCell();
                    generator.Write(p.Omit);
                    generator.InsertCell();
                    generator.Write(p.Value);
                    // Each parameter row closes after exactly three cells, in the header's Name,
                    // Omit, Value order.
                    generator.EndRow();
                }

                generator.EndTable();
                // This brings back the caption style saved before the body loop, completing the
                // pair opened by the SaveStyle above.
                generator.RestoreStyle();
            }
        }
    }
}
