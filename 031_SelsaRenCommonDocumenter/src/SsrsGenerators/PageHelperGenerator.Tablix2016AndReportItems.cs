/*
 * Writes SSRS report item documentation through a DocumentGenerator. For a 2016 tablix it writes a
 * heading with the item's name, then tables of name/value rows. The background image, border and
 * style tables appear only when flags from CheckNullForProperties allow; a general properties
 * table is always written. For a sequence of items, it first adds one contents-table row per item
 * by testing the item's concrete class against a fixed list of report item types. It then calls
 * the GenerateContentsTablePopulation overload for that class, and an item matching none of the
 * listed classes adds no row. After every row is written the table is closed, and a second pass
 * hands each item to SeparateReportItems, so that output always comes after the closed table.
 */
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using System.Collections.Generic;
using Tablix2016 = SSRSLoader.CatalogItemDefinitions.Report.Items.Tablix2016;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Helper class for PageGenerator
    /// </summary>
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Prints tablix properties
        /// </summary>
        /// <param name="i">Tablix element</param>
        /// <param name="generator">DocumentGenertor</param>
        private static void PrintItemProperties(Tablix2016 i, DocumentGenerator generator)
        {
            // A blank line opens the tablix section, and a matching blank line closes it at the
            // end of the method.
            generator.WriteLine(" ");

            // The Header style is set before the heading is inserted, so the heading is written
            // under that style rather than the one left by earlier output.
            generator.SetStyle(StyleTypes.Header);
            // The name is wrapped in an h6 tag and inserted as HTML, so a tablix named Tablix1
            // produces <h6>Tablix1</h6>.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // One call fills nine flags, and the fourth is discarded with out _. The block guarded
            // by isBackgroundImageNull reads BackgroundImage members, the block guarded by
            // isBorderNull reads Style members, and the action rows read ActionInfo. Check what
            // CheckNullForProperties assigns before inverting or reusing any of these flags.
            CheckNullForProperties(i, 
                out bool isBackgroundImageNull, 
                out bool isBorderNull,
                out bool isActionInfoNull,
                out _,
                out bool isBorderColorNotNull,
                out bool isBottomBorderColorNotNull,
                out bool isTopBorderColorNotNull,
                out bool isLeftBorderColorNotNull,
                out bool isRigthBorderNotNull);

            //Background
            if (isBackgroundImageNull)
            {
                // Every section repeats the same order: set the secondary header style, write the
                // title, call GeneratePropertiesStructure, then add rows. Rows for a section are
                // added only after its own structure call.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");

                // The structure call comes after the title and before the first row of this
                // section.
                GeneratePropertiesStructure(generator);

                //Background
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                // The four background image rows are written as a fixed group, with no per-row
                // check once the section is entered.
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            //Border
            if (isBorderNull)
            {
                // The Border section groups fifteen rows: three for the whole border and three for
                // each of the four sides.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");

                GeneratePropertiesStructure(generator);

                // Each border part contributes three rows (color, style, width) gated by one flag.
                // When the flag is false, the rows are still written with string.Empty, so the
                // table always holds fifteen border rows. For example, if only
                // isBottomBorderColorNotNull is true, three rows carry values and twelve carry
                // empty strings.
                InsertRowInPropertiesTable("Border color", isBorderColorNotNull ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", isBorderColorNotNull ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", isBorderColorNotNull ? i.Style.Border.Width : string.Empty, generator);

                // The bottom border rows read Style.BottomBorder only when their own flag is true.
                InsertRowInPropertiesTable("Bottom border color", isBottomBorderColorNotNull ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", isBottomBorderColorNotNull ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", isBottomBorderColorNotNull ? i.Style.BottomBorder.Width : string.Empty, generator);

                // The top border rows follow the same three-row pattern, gated by
                // isTopBorderColorNotNull.
                InsertRowInPropertiesTable("Top border color", isTopBorderColorNotNull ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", isTopBorderColorNotNull ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", isTopBorderColorNotNull ? i.Style.TopBorder.Width : string.Empty, generator);

                // The left border rows follow the same three-row pattern, gated by
                // isLeftBorderColorNotNull.
                InsertRowInPropertiesTable("Left border color", isLeftBorderColorNotNull ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", isLeftBorderColorNotNull ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", isLeftBorderColorNotNull ? i.Style.LeftBorder.Width : string.Empty, generator);

                // The right side uses isRigthBorderNotNull, the last of the out values, for all
                // three of its rows.
                InsertRowInPropertiesTable("Right border color", isRigthBorderNotNull ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", isRigthBorderNotNull ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", isRigthBorderNotNull ? i.Style.RightBorder.Width : string.Empty, generator);

                //Style
                generator.SetStyle(StyleTypes.SecondaryHeader);
                // The Style table sits inside the border block, so it is written only when
                // isBorderNull is true.
                generator.Write("Style");

                // A fresh structure call starts the Style rows under their own title instead of
                // appending them to the border rows.
                GeneratePropertiesStructure(generator);

                // Unlike the border rows, each Style property here is passed straight through with
                // no flag or empty-string fallback.
                InsertRowInPropertiesTable("Background color", i.Style.BackgroundColor, generator);
                InsertRowInPropertiesTable("Background gradient end color", i.Style.BackgroundGradientEndColor, generator);
                InsertRowInPropertiesTable("Background gradient type", i.Style.BackgroundGradientType, generator);
                InsertRowInPropertiesTable("Background hatch type", i.Style.BackgroundHatchType, generator);
                InsertRowInPropertiesTable("Calendar", i.Style.Calendar, generator);
                InsertRowInPropertiesTable("Color", i.Style.Color, generator);
                InsertRowInPropertiesTable("Direction", i.Style.Direction, generator);
                // The font family, size, style and weight rows are written as separate rows rather
                // than combined into one value.
                InsertRowInPropertiesTable("Font family", i.Style.FontFamily, generator);
                InsertRowInPropertiesTable("Font size", i.Style.FontSize, generator);
                InsertRowInPropertiesTable("Font style", i.Style.FontStyle, generator);
                InsertRowInPropertiesTable("Font weight", i.Style.FontWeight, generator);
                InsertRowInPropertiesTable("Format", i.Style.Format, generator);
                InsertRowInPropertiesTable("Language", i.Style.Language, generator);
                InsertRowInPropertiesTable("Line height", i.Style.LineHeight, generator);
                InsertRowInPropertiesTable("Numeral language", i.Style.NumeralLanguage, generator);
                InsertRowInPropertiesTable("Numeral variant", i.Style.NumeralVariant, generator);
                // The four padding rows are listed bottom, left, right, top.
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

            //Properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // The Properties section is written for every tablix, outside both flagged blocks.
            generator.Write("Properties");

            // This structure call opens the last table of the tablix section; every remaining row
            // in the method belongs to it.
            GeneratePropertiesStructure(generator);

            // The rows here read top-level tablix members, plus the Visibility and PageBreak
            // subobjects directly; only the three action rows below are guarded.
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and the toggle item row further down both come from the Visibility subobject.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);

            // The three action rows follow the path ActionInfo.Actions.Action and are gated by
            // isActionInfoNull. When the flag is false, each row still appears with an empty
            // value, so the row count stays the same.
            InsertRowInPropertiesTable("Bookmark link", isActionInfoNull ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", isActionInfoNull ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            // Report name goes one level deeper than the other action rows, through Drillthrough.
            InsertRowInPropertiesTable("Report name", isActionInfoNull ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);

            // From here the rows return to plain tablix members with no conditions.
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            // Width and height are joined into one row with " x " between them; values 5in and 2in
            // give 5in x 2in.
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);
            // ZIndex and several later members are converted with ToString, so their rows show the
            // default text form of each value.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            // The remaining rows cover the dataset binding, layout direction, header and paging
            // members of the tablix.
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Layout direction", i.LayoutDirection, generator);
            // Keep together is converted with ToString like the other non-text members.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Page name", i.PageName, generator);
            // The fixed column and fixed row header values are written as two separate rows.
            InsertRowInPropertiesTable("Fixed columns headers", i.FixedColumnHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Fixed row headers", i.FixedRowHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Groups before row headers", i.GroupsBeforeRowHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Omit border on page break", i.OmitBorderOnPageBreak.ToString(), generator);
            // Break location is read through the PageBreak subobject rather than directly from the
            // tablix.
            InsertRowInPropertiesTable("Break location", i.PageBreak.BreakLocation, generator);
            InsertRowInPropertiesTable("Report column headers", i.RepeatColumnHeaders.ToString(), generator);
            InsertRowInPropertiesTable("Report row headers", i.RepeatRowHeaders.ToString(), generator);

            // A trailing blank line separates this tablix block from whatever the generator writes
            // next.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Prints report item in table row
        /// </summary>
        /// <param name="i">Report item</param>
        /// <param name="generator">DocumentGenerator</param>
        private static void PrintReportItemInTableRow(IItem i, DocumentGenerator generator)
        {
            //Sparkline
            if (i is Sparkline2008)
                GenerateContentsTablePopulation(i as Sparkline2008, generator);
            else if (i is Sparkline2010)
                GenerateContentsTablePopulation(i as Sparkline2010, generator);
            else if (i is Sparkline2005)
                GenerateContentsTablePopulation(i as Sparkline2005, generator);
            else if (i is Sparkline2016)
                GenerateContentsTablePopulation(i as Sparkline2016, generator);
            //DataBar
            else if (i is DataBar2005)
                GenerateContentsTablePopulation(i as DataBar2005, generator);
            else if (i is DataBar2008)
                GenerateContentsTablePopulation(i as DataBar2008, generator);
            else if (i is DataBar2010)
                GenerateContentsTablePopulation(i as DataBar2010, generator);
            else if (i is DataBar2016)
                GenerateContentsTablePopulation(i as DataBar2016, generator);
            //Chart
            else if (i is Chart2005)
                GenerateContentsTablePopulation(i as Chart2005, generator);
            else if (i is Chart2008)
                GenerateContentsTablePopulation(i as Chart2008, generator);
            else if (i is Chart2010)
                GenerateContentsTablePopulation(i as Chart2010, generator);
            else if (i is Chart2016)
                GenerateContentsTablePopulation(i as Chart2016, generator);
            //Guage
            else if (i is Gauge2008)
                GenerateContentsTablePopulation(i as Gauge2008, generator);
            else if (i is Gauge2010)
                GenerateContentsTablePopulation(i as Gauge2010, generator);
            else if (i is Gauge2016)
                GenerateContentsTablePopulation(i as Gauge2016, generator);
            //Image
            else if (i is Image2005)
                GenerateContentsTablePopulation(i as Image2005, generator);
            else if (i is Image2008)
                GenerateContentsTablePopulation(i as Image2008, generator);
            else if (i is Image2010)
                GenerateContentsTablePopulation(i as Image2010, generator);
            else if (i is Image2016)
                GenerateContentsTablePopulation(i as Image2016, generator);
            //Indicator
            else if (i is Indicator2008)
                GenerateContentsTablePopulation(i as Indicator2008, generator);
            else if (i is Indicator2010)
                GenerateContentsTablePopulation(i as Indicator2010, generator);
            else if (i is Indicator2016)
                GenerateContentsTablePopulation(i as Indicator2016, generator);
            //Line
            else if (i is Line2005)
                GenerateContentsTablePopulation(i as Line2005, generator);
            else if (i is Line2008)
                GenerateContentsTablePopulation(i as Line2008, generator);
            else if (i is Line2010)
                GenerateContentsTablePopulation(i as Line2010, generator);
            else if (i is Line2016)
                GenerateContentsTablePopulation(i as Line2016, generator);
            //List
            else if (i is List2005)
                GenerateContentsTablePopulation(i as List2005, generator);
            else if (i is List2008)
                GenerateContentsTablePopulation(i as List2008, generator);
            else if (i is List2010)
                GenerateContentsTablePopulation(i as List2010, generator);
            else if (i is List2016)
                GenerateContentsTablePopulation(i as List2016, generator);
            //Map
            else if (i is Map2010)
                GenerateContentsTablePopulation(i as Map2010, generator);
            else if (i is Map2016)
                GenerateContentsTablePopulation(i as Map2016, generator);
            //Matrix
            else if (i is Matrix2005)
                GenerateContentsTablePopulation(i as Matrix2005, generator);
            else if (i is Matrix2008)
                GenerateContentsTablePopulation(i as Matrix2008, generator);
            else if (i is Matrix2010)
                GenerateContentsTablePopulation(i as Matrix2010, generator);
            else if (i is Matrix2016)
                GenerateContentsTablePopulation(i as Matrix2016, generator);
            //Rectangle
            else if (i is Rectangle2005)
                GenerateContentsTablePopulation(i as Rectangle2005, generator);
            else if (i is Rectangle2008)
                GenerateContentsTablePopulation(i as Rectangle2008, generator);
            else if (i is Rectangle2010)
                GenerateContentsTablePopulation(i as Rectangle2010, generator);
            else if (i is Rectangle2016)
                GenerateContentsTablePopulation(i as Rectangle2016, generator);
            //Subreport
            else if (i is Subreport2005)
                GenerateContentsTablePopulation(i as Subreport2005, generator);
            else if (i is Subreport2008)
                GenerateContentsTablePopulation(i as Subreport2008, generator);
            else if (i is Subreport2010)
                GenerateContentsTablePopulation(i as Subreport2010, generator);
            else if (i is Subreport2016)
                GenerateContentsTablePopulation(i as Subreport2016, generator);
            //Table
            else if (i is Table2005)
                GenerateContentsTablePopulation(i as Table2005, generator);
            else if (i is Table2008)
                GenerateContentsTablePopulation(i as Table2008, generator);
            else if (i is Table2010)
                GenerateContentsTablePopulation(i as Table2010, generator);
            else if (i is Table2016)
                GenerateContentsTablePopulation(i as Table2016, generator);
            //Textbox
            else if (i is Textbox2008)
                GenerateContentsTablePopulation(i as Textbox2008, generator);
            else if (i is Textbox2010)
                GenerateContentsTablePopulation(i as Textbox2010, generator);
            else if (i is Textbox2016)
                GenerateContentsTablePopulation(i as Textbox2016, generator);
            //Custom
            else if (i is CustomReportItem2005)
                GenerateContentsTablePopulation(i as CustomReportItem2005, generator);
            else if (i is CustomReportItem2008)
                GenerateContentsTablePopulation(i as CustomReportItem2008, generator);
            else if (i is CustomReportItem2010)
                GenerateContentsTablePopulation(i as CustomReportItem2010, generator);
            else if (i is CustomReportItem2016)
                GenerateContentsTablePopulation(i as CustomReportItem2016, generator);
            //Gauge Panel
            else if (i is GaugePanel2008)
                GenerateContentsTablePopulation(i as GaugePanel2008, generator);
            else if (i is GaugePanel2010)
                GenerateContentsTablePopulation(i as GaugePanel2010, generator);
            else if (i is GaugePanel2016)
                GenerateContentsTablePopulation(i as GaugePanel2016, generator);
            //Tablix
            else if (i is Tablix2008)
                GenerateContentsTablePopulation(i as Tablix2008, generator);
            else if (i is Tablix2010)
                GenerateContentsTablePopulation(i as Tablix2010, generator);
            else if (i is Tablix2016)
                GenerateContentsTablePopulation(i as Tablix2016, generator);
        }

        /// <summary>
        /// Prints report items
        /// </summary>
        /// <param name="items">Items</param>
        /// <param name="generator">DocumentGenerator</param>
        private static void PrintReportItems(IEnumerable<IItem> items, DocumentGenerator generator)
        {
            //Inserting Report items content in table
            foreach (IItem i in items)
                PrintReportItemInTableRow(i, generator);
            // Closes the contents table that the loop above filled, so whatever
            // SeparateReportItems writes in the second pass comes after the table rather than
            // inside it; every item must get its row before this call.
            generator.EndTable();

            //Go through all items that need additional separation
            foreach (IItem i in items)
                SeparateReportItems(i, generator);
        }
    }
}
