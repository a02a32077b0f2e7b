/*
 * Writes the documentation section for one 2010-schema textbox report item through a
 * DocumentGenerator. It writes an h6 heading with the item's name, then a background image table
 * if one is set. Border and style tables follow when the item has a Style, and a general
 * properties table is always written. Last comes a seven-column table with one row per text run
 * across all paragraphs, skipped when there are no paragraphs. Each properties section follows the
 * same order: set the secondary header style, write a caption, call GeneratePropertiesStructure,
 * then add label/value rows. The generator's current style is changed throughout, and the text-run
 * table wraps a SaveStyle/RestoreStyle pair around its data rows.
 */
using System;
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Layout;
using SSRSLoader.CatalogItemDefinitions.Report.DataSetDefinition.Fields;
using SSRSLoader.CatalogItemDefinitions.Report.DataSetDefinition.Query;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {

        /// <summary>
        /// Emits every section for the textbox into the generator's current output position.
        /// Sections appear in a fixed order, so callers get heading, optional image, optional
        /// border/style, properties, then text runs.
        /// </summary>
        private static void PrintItemProperties(Textbox2010 i, DocumentGenerator generator)
        {
            // A blank line separates this item from whatever the generator wrote before it.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The item name is concatenated into an h6 element and passed as raw HTML, so it
            // appears as a heading rather than plain text.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");
            // The background image table is written only when a BackgroundImage object exists; its
            // four rows come straight from that object's members.
            if (i.BackgroundImage != null)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                // Each section calls GeneratePropertiesStructure once, after its caption and
                // before its first InsertRowInPropertiesTable call, so the rows belong to that
                // section.
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }
            // Style is read through Item2010Base, so the member declared on the base type is used
            // even if Textbox2010 declares one with the same name. One null check guards both the
            // Border and the Style sections.
            if (((Item2010Base)i).Style != null)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                // The combined Border values come first, followed by bottom, top, left and right
                // in that order, each with color, style and width.
                InsertRowInPropertiesTable("Border color", ((Item2010Base)i).Style.Border.Color, generator);
                InsertRowInPropertiesTable("Border style", ((Item2010Base)i).Style.Border.Style, generator);
                InsertRowInPropertiesTable("Border width", ((Item2010Base)i).Style.Border.Width, generator);
                InsertRowInPropertiesTable("Bottom border color", ((Item2010Base)i).Style.BottomBorder.Color, generator);
                InsertRowInPropertiesTable("Bottom border style", ((Item2010Base)i).Style.BottomBorder.Style, generator);
                InsertRowInPropertiesTable("Bottom border width", ((Item2010Base)i).Style.BottomBorder.Width, generator);
                InsertRowInPropertiesTable("Top border color", ((Item2010Base)i).Style.TopBorder.Color, generator);
                InsertRowInPropertiesTable("Top border style", ((Item2010Base)i).Style.TopBorder.Style, generator);
                InsertRowInPropertiesTable("Top border width", ((Item2010Base)i).Style.TopBorder.Width, generator);
                InsertRowInPropertiesTable("Left border color", ((Item2010Base)i).Style.LeftBorder.Color, generator);
                InsertRowInPropertiesTable("Left border style", ((Item2010Base)i).Style.LeftBorder.Style, generator);
                InsertRowInPropertiesTable("Left border width", ((Item2010Base)i).Style.LeftBorder.Width, generator);
                InsertRowInPropertiesTable("Right border color", ((Item2010Base)i).Style.RightBorder.Color, generator);
                InsertRowInPropertiesTable("Right border style", ((Item2010Base)i).Style.RightBorder.Style, generator);
                InsertRowInPropertiesTable("Right border width", ((Item2010Base)i).Style.RightBorder.Width, generator);

                // This second section sits inside the same guard, so an item without a Style gets
                // neither a Border nor a Style table.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background color", ((Item2010Base)i).Style.BackgroundColor, generator);
                InsertRowInPropertiesTable("Background gradient end color", ((Item2010Base)i).Style.BackgroundGradientEndColor, generator);
                InsertRowInPropertiesTable("Background gradient type", ((Item2010Base)i).Style.BackgroundGradientType, generator);
                InsertRowInPropertiesTable("Background hatch type", ((Item2010Base)i).Style.BackgroundHatchType, generator);
                InsertRowInPropertiesTable("Calendar", ((Item2010Base)i).Style.Calendar, generator);
                InsertRowInPropertiesTable("Color", ((Item2010Base)i).Style.Color, generator);
                InsertRowInPropertiesTable("Direction", ((Item2010Base)i).Style.Direction, generator);
                InsertRowInPropertiesTable("Font family", ((Item2010Base)i).Style.FontFamily, generator);
                InsertRowInPropertiesTable("Font size", ((Item2010Base)i).Style.FontSize, generator);
                InsertRowInPropertiesTable("Font style", ((Item2010Base)i).Style.FontStyle, generator);
                InsertRowInPropertiesTable("Font weight", ((Item2010Base)i).Style.FontWeight, generator);
                InsertRowInPropertiesTable("Format", ((Item2010Base)i).Style.Format, generator);
                InsertRowInPropertiesTable("Language", ((Item2010Base)i).Style.Language, generator);
                InsertRowInPropertiesTable("Line height", ((Item2010Base)i).Style.LineHeight, generator);
                InsertRowInPropertiesTable("Numeral language", ((Item2010Base)i).Style.NumeralLanguage, generator);
                InsertRowInPropertiesTable("Numeral variant", ((Item2010Base)i).Style.NumeralVariant, generator);
                InsertRowInPropertiesTable("Padding bottom", ((Item2010Base)i).Style.PaddingBottom, generator);
                InsertRowInPropertiesTable("Padding left", ((Item2010Base)i).Style.PaddingLeft, generator);
                InsertRowInPropertiesTable("Padding right", ((Item2010Base)i).Style.PaddingRight, generator);
                InsertRowInPropertiesTable("Padding top", ((Item2010Base)i).Style.PaddingTop, generator);
                InsertRowInPropertiesTable("Shadow color", ((Item2010Base)i).Style.ShadowColor, generator);
                InsertRowInPropertiesTable("Shadow offset", ((Item2010Base)i).Style.ShadowOffset, generator);
                InsertRowInPropertiesTable("Text align", ((Item2010Base)i).Style.TextAlign, generator);
                InsertRowInPropertiesTable("Text direction", ((Item2010Base)i).Style.TextDecoration, generator);
                InsertRowInPropertiesTable("Text effect", ((Item2010Base)i).Style.TextEffect, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", ((Item2010Base)i).Style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Vertical align", ((Item2010Base)i).Style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Writing mode", ((Item2010Base)i).Style.WritingMode, generator);
            }

            // The Properties section has no guard and is written for every textbox, even when the
            // optional sections above were skipped.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Visibility and ActionInfo are reached through the Item2010Base cast, like Style
            // above, while the other rows read members of Textbox2010 directly.
            InsertRowInPropertiesTable("Hidden", ((Item2010Base)i).Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", ((Item2010Base)i).Visibility.ToggleItem, generator);
            // Only the single Action under ActionInfo.Actions is read; its bookmark link,
            // hyperlink and drillthrough report name each fill one row.
            InsertRowInPropertiesTable("Bookmark link", ((Item2010Base)i).ActionInfo.Actions.Action.BookmarkLink, generator);
            InsertRowInPropertiesTable("Hyperlink", ((Item2010Base)i).ActionInfo.Actions.Action.Hyperlink, generator);
            InsertRowInPropertiesTable("Report name", ((Item2010Base)i).ActionInfo.Actions.Action.Drillthrough.ReportName, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and height are joined into one cell, so a 2in by 0.25in box shows as "2in x
            // 0.25in".
            InsertRowInPropertiesTable("Size (width x height)", i.Width +" x "+ i.Height, generator);
            // ZIndex and the three flags that follow are turned into text with ToString before
            // they are written, unlike the rows above that are passed as they are.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Can grow", i.CanGrow.ToString(), generator);
            InsertRowInPropertiesTable("Can shrink", i.CanShrink.ToString(), generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Value", i.Value, generator);
            InsertRowInPropertiesTable("Data element style", i.DataElementStyle, generator);
            InsertRowInPropertiesTable("Hide duplicates", i.HideDuplicates, generator);
            // ToggleImage and UserSort are nested objects; their members are read directly to fill
            // the last four rows.
            InsertRowInPropertiesTable("Initial state", i.ToggleImage.InitialState, generator);
            InsertRowInPropertiesTable("Sort expression", i.UserSort.SortExpression, generator);
            InsertRowInPropertiesTable("Sort expression scope", i.UserSort.SortExpressionScope, generator);
            InsertRowInPropertiesTable("Sort target", i.UserSort.SortTarget, generator);

            // The blank line closes the properties section before the text-run table or the early
            // return.
            generator.WriteLine(" ");

            // With no paragraphs the method returns before any table is started or any style is
            // saved, so nothing is left open.
            if (!i.Paragraphs.Any())
            {
                return;
            }

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Parameters");
            generator.WriteLine(" ");

            generator.SetStyle(StyleTypes.TableCaption);
            // Seven column widths (30, 10, 10, 10, 10, 20, 10) sum to 100. They match the seven
            // cells written in the header row and in each data row, within an overall width of 95.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(30, true), 
                    new WidthDescription(10, true), 
                    new WidthDescription(10, true), 
                    new WidthDescription(10, true), 
                    new WidthDescription(10, true), 
                    new WidthDescription(20, true), 
                    new WidthDescription(10, true)
                },
                new WidthDescription(95, true)
            );
            // The style is saved around the first InsertCell and restored after it, so the first
            // header label is written with the caption style as it stood before the cell was
            // inserted.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            // Header labels are written one per cell in the same order as the run values below, so
            // column positions line up.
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
            generator.EndRow();
            // The caption style is saved before switching to Table style for the data rows, and
            // restored once the table is ended.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            // Paragraphs without runs are filtered out, then all runs are flattened in order.
            // Paragraphs with 2, 0 and 3 runs give five rows, the first paragraph's two first.
            // Each run writes its value and six style members into the seven cells.
            foreach (var part in i.Paragraphs.Where(paragraph => paragraph.TextRuns.Any()).SelectMany(paragraph => paragraph.TextRuns))
            {
                generator.InsertCell();
                generator.Write(part.Value);
                generator.InsertCell();
                generator.Write(part.Style.FontFamily);
                generator.InsertCell();
                generator.Write(part.Style.FontSize);
                generator.InsertCell();
                generator.Write(part.Style.FontStyle);
                generator.InsertCell();
                generator.Write(part.Style.FontWeight);
                generator.InsertCell();
                generator.Write(part.Style.TextDecoration);
                generator.InsertCell();
                generator.Write(part.Style.Color);
                // Each run's row is closed here, so the next iteration starts a fresh row with the
                // same seven-cell layout.
                generator.EndRow();
            }

            // The table is ended before RestoreStyle, which pairs with the SaveStyle before the
            // data rows. The earlier pair around the first header cell is already closed by this
            // point.
            generator.EndTable();
            generator.RestoreStyle();
        }
    }
}
