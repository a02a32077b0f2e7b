/*
 * Writes the documentation block for two report item kinds, a 2016-schema textbox and a 2005
 * custom report item, into a DocumentGenerator. Each overload writes an h6 heading with the item
 * name, then a series of titled property sections. Each section is opened by the SecondaryHeader
 * style, a caption and GeneratePropertiesStructure, and is filled one row at a time through
 * InsertRowInPropertiesTable. The textbox overload first asks CheckNullForProperties which
 * optional parts are present and uses the answers to gate or blank sections. It then lists the
 * text runs of its paragraphs in a seven-column table, with SaveStyle and RestoreStyle calls
 * paired around the table.
 */
using System;
using System.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SelsaRen.Common.Documenter.Helpers;
using CustomReportItem2005 = SSRSLoader.CatalogItemDefinitions.Report.Items.CustomReportItem2005;
using System.Data;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    partial class PageHelperGenerator
    {

        /// <summary>
        /// Documents one textbox in a fixed order: heading, optional Background image section,
        /// optional Border and Style sections, the Properties section that is always written, and
        /// finally a text-run table when the textbox has paragraphs.
        /// </summary>
        private static void PrintItemProperties(Textbox2016 i, DocumentGenerator generator)
        {
            // The leading blank line separates this item's block from whatever the generator wrote
            // before; the item name goes straight into the h6 markup.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            bool hasBackgroundImage, hasStyle, hasAction, hasOtherProperties, hasBorder, hasBottomBorder, hasTopBorder, hasLeftBorder, hasRightBorder;
            // The nine flags are computed once here, and the sections below consult them instead
            // of probing the object graph again.
            CheckNullForProperties(i, out hasBackgroundImage, out hasStyle, out hasAction, out hasOtherProperties, out hasBorder,
                out hasBottomBorder, out hasTopBorder, out hasLeftBorder, out hasRightBorder);

            // The section appears only when the flag is set, and each row still tests
            // BackgroundImage for null. If it is null, all four rows are written with empty
            // strings rather than being dropped.
            if (hasBackgroundImage)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage != null ? i.BackgroundImage.BackgroundRepeat : string.Empty, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage != null ? i.BackgroundImage.MIMEType : string.Empty, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage != null ? i.BackgroundImage.Source : string.Empty, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage != null ? i.BackgroundImage.Value : string.Empty, generator);
            }

            // The Border and Style sections both depend on hasStyle, so a textbox without it gets
            // neither heading and style is never read.
            if (hasStyle)
            {
                var style = i.Style;

                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                // Each border row falls back to an empty string when its flag is false, so the
                // Border table always has the same fifteen rows (five edges times color, style and
                // width), whichever edges are defined.
                InsertRowInPropertiesTable("Border color", hasBorder ? style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", hasBorder ? style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", hasBorder ? style.Border.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border color", hasBottomBorder ? style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", hasBottomBorder ? style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", hasBottomBorder ? style.BottomBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Top border color", hasTopBorder ? style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", hasTopBorder ? style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", hasTopBorder ? style.TopBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Left border color", hasLeftBorder ? style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", hasLeftBorder ? style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", hasLeftBorder ? style.LeftBorder.Width : string.Empty, generator);
                InsertRowInPropertiesTable("Right border color", hasRightBorder ? style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", hasRightBorder ? style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", hasRightBorder ? style.RightBorder.Width : string.Empty, generator);

                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");
                GeneratePropertiesStructure(generator);
                // These twenty-eight rows read style members directly, with no per-row fallback;
                // the hasStyle gate above is their only guard.
                InsertRowInPropertiesTable("Background color", style.BackgroundColor, generator);
                InsertRowInPropertiesTable("Background gradient end color", style.BackgroundGradientEndColor, generator);
                InsertRowInPropertiesTable("Background gradient type", style.BackgroundGradientType, generator);
                InsertRowInPropertiesTable("Background hatch type", style.BackgroundHatchType, generator);
                InsertRowInPropertiesTable("Calendar", style.Calendar, generator);
                InsertRowInPropertiesTable("Color", style.Color, generator);
                InsertRowInPropertiesTable("Direction", style.Direction, generator);
                InsertRowInPropertiesTable("Font family", style.FontFamily, generator);
                InsertRowInPropertiesTable("Font size", style.FontSize, generator);
                InsertRowInPropertiesTable("Font style", style.FontStyle, generator);
                InsertRowInPropertiesTable("Font weight", style.FontWeight, generator);
                InsertRowInPropertiesTable("Format", style.Format, generator);
                InsertRowInPropertiesTable("Language", style.Language, generator);
                InsertRowInPropertiesTable("Line height", style.LineHeight, generator);
                InsertRowInPropertiesTable("Numeral language", style.NumeralLanguage, generator);
                InsertRowInPropertiesTable("Numeral variant", style.NumeralVariant, generator);
                InsertRowInPropertiesTable("Padding bottom", style.PaddingBottom, generator);
                InsertRowInPropertiesTable("Padding left", style.PaddingLeft, generator);
                InsertRowInPropertiesTable("Padding right", style.PaddingRight, generator);
                InsertRowInPropertiesTable("Padding top", style.PaddingTop, generator);
                InsertRowInPropertiesTable("Shadow color", style.ShadowColor, generator);
                InsertRowInPropertiesTable("Shadow offset", style.ShadowOffset, generator);
                InsertRowInPropertiesTable("Text align", style.TextAlign, generator);
                InsertRowInPropertiesTable("Text direction", style.TextDecoration, generator);
                InsertRowInPropertiesTable("Text effect", style.TextEffect, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Vertical align", style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Writing mode", style.WritingMode, generator);
            }

            // The Properties section is written for every textbox, whatever the flags say, so its
            // twenty-eight rows always appear.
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
            // The three action rows reach through ActionInfo.Actions.Action only when hasAction is
            // set. Otherwise they carry empty strings, so the rows are still present.
            InsertRowInPropertiesTable("Bookmark link", hasAction ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", hasAction ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", hasAction ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and Height are joined into one cell; values of 2in and 0.25in give "2in x
            // 0.25in".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // ZIndex and the three flag rows below are converted with ToString before being passed
            // on as row values.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Can grow", i.CanGrow.ToString(), generator);
            InsertRowInPropertiesTable("Can shrink", i.CanShrink.ToString(), generator);
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("Value", i.Value, generator);
            InsertRowInPropertiesTable("Data element style", i.DataElementStyle, generator);
            InsertRowInPropertiesTable("Hide duplicates", i.HideDuplicates, generator);
            InsertRowInPropertiesTable("Initial state", i.ToggleImage.InitialState, generator);
            InsertRowInPropertiesTable("Sort expression", i.UserSort.SortExpression, generator);
            InsertRowInPropertiesTable("Sort expression scope", i.UserSort.SortExpressionScope, generator);
            InsertRowInPropertiesTable("Sort target", i.UserSort.SortTarget, generator);
            // The blank line closes the Properties section; a textbox without paragraphs ends its
            // block here.
            generator.WriteLine(" ");

            // Returning early means no Parameters heading and no empty table are written for a
            // textbox without paragraphs.
            if (!i.Paragraphs.Any())
            {
                return;
            }

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Parameters");
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.TableCaption);
            // The seven column widths (30 + 10 + 10 + 10 + 10 + 20 + 10 = 100) match the seven
            // header labels below in order, so the 20 column holds "Text direction". The 95 is
            // passed as a separate second argument.
            generator.StartTable(new[]
            {
                new WidthDescription(30d, true),
                new WidthDescription(10d, true),
                new WidthDescription(10d, true),
                new WidthDescription(10d, true),
                new WidthDescription(10d, true),
                new WidthDescription(20d, true),
                new WidthDescription(10d, true)
            }, new WidthDescription(95d, true));

            // The style is saved before the first cell is inserted and restored right after it.
            // The header labels are therefore written in the style in effect before that cell,
            // which is TableCaption here.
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
            generator.EndRow();

            // This SaveStyle pairs with the RestoreStyle after EndTable; the Table style set next
            // applies to every data row.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // The query flattens the text runs of all paragraphs in paragraph order. For example,
            // paragraphs holding 2, 0 and 1 runs yield three rows: the first paragraph's two runs,
            // then the third paragraph's one run.
            var textRuns = i.Paragraphs
                .Where(paragraph => paragraph.TextRuns.Any())
                .SelectMany(paragraph => paragraph.TextRuns);

            // Each run fills one row of seven cells in the same order as the header labels, and
            // EndRow closes that row before the next run starts.
            foreach (TextRunType textRun in textRuns)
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
                generator.Write(textRun.Style.TextDecoration);
                generator.InsertCell();
                generator.Write(textRun.Style.Color);
                generator.EndRow();
            }

            // The table is closed before the style saved ahead of the data rows is restored, so
            // later output does not keep the Table style.
            generator.EndTable();
            generator.RestoreStyle();
        }

        /// <summary>
        /// Documents a custom report item with the same heading and section layout as the textbox
        /// overload, but without CheckNullForProperties. The Background image, Style and Properties
        /// sections are written for every item, there is no Border section, and there is no
        /// text-run table.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.CustomReportItem2005 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);
            // These rows read BackgroundImage members directly, with no empty-string fallback as
            // in the textbox overload.
            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            var style = i.Style;

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);
            // This Style list has twenty-four rows; it lacks the hatch type, shadow and text
            // effect rows that the textbox overload writes.
            InsertRowInPropertiesTable("Background color", style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient end color", style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background gradient type", style.BackgroundGradientType, generator);
            InsertRowInPropertiesTable("Calendar", style.Calendar, generator);
            InsertRowInPropertiesTable("Color", style.Color, generator);
            InsertRowInPropertiesTable("Direction", style.Direction, generator);
            InsertRowInPropertiesTable("Font family", style.FontFamily, generator);
            InsertRowInPropertiesTable("Font size", style.FontSize, generator);
            InsertRowInPropertiesTable("Font style", style.FontStyle, generator);
            InsertRowInPropertiesTable("Font weight", style.FontWeight, generator);
            InsertRowInPropertiesTable("Format", style.Format, generator);
            InsertRowInPropertiesTable("Language", style.Language, generator);
            InsertRowInPropertiesTable("Line height", style.LineHeight, generator);
            InsertRowInPropertiesTable("Numeral language", style.NumeralLanguage, generator);
            InsertRowInPropertiesTable("Numeral variant", style.NumeralVariant, generator);
            InsertRowInPropertiesTable("Padding bottom", style.PaddingBottom, generator);
            InsertRowInPropertiesTable("Padding left", style.PaddingLeft, generator);
            InsertRowInPropertiesTable("Padding right", style.PaddingRight, generator);
            InsertRowInPropertiesTable("Padding top", style.PaddingTop, generator);
            InsertRowInPropertiesTable("Text align", style.TextAlign, generator);
            InsertRowInPropertiesTable("Text direction", style.TextDecoration, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Vertical align", style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Writing mode", style.WritingMode, generator);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");
            GeneratePropertiesStructure(generator);
            // The Properties list adds a Type row and omits the action, growth, value and sort
            // rows of the textbox overload, leaving sixteen rows.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Type", i.Type, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            // The trailing blank line ends this item's block, matching the blank line written
            // before the heading.
            generator.WriteLine(" ");
        }
    }
}
