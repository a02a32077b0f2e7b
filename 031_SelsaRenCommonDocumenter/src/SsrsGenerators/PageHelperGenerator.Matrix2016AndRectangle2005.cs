/*
 * Writes the property sheet for two kinds of report item, Matrix2016 and Rectangle2005, into a
 * DocumentGenerator as one overload of PrintItemProperties per type. Each overload writes a spacer
 * line and an h6 header with the item name. It then writes titled sections, each set up through
 * GeneratePropertiesStructure and filled row by row with InsertRowInPropertiesTable, and ends with
 * a spacer line. The Matrix2016 overload first calls CheckNullForProperties and uses the flags it
 * returns to decide which sections appear and which nested values are read. The Rectangle2005
 * overload takes no flags and writes all three of its sections every time.
 */
using System;
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Shared;
using SSRSLoader;
using SSRSLoader.CatalogItemDefinitions.Report.Items;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Output order is header, then optionally the background image section, then optionally
        /// the border and style sections, then the properties section. The generator's current
        /// style is changed before each heading, so any caller writing after this method returns
        /// sees whatever style was set last.
        /// </summary>
        private static void PrintItemProperties(Matrix2016 i, DocumentGenerator generator)
        {
            // The single-space line separates this item's block from whatever the generator wrote
            // before it; the closing WriteLine at the end does the same for what follows.
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            // The item name is concatenated straight into the h6 markup passed to InsertHtml, so
            // the header shows the name exactly as stored on the item.
            generator.InsertHtml("<h6>" + i.Name + "</h6>");



            // These nine flags are filled by CheckNullForProperties below as out arguments; none
            // of them has a value before that call.
            bool invalidBackgroundImage;
            bool invalidBorder;
            bool invalidStyle;
            bool invalidBottomBorder;
            bool invalidBorderColor;
            bool invalidTopBorder;
            bool invalidLeftBorder;
            bool invalidRightBorder;
            bool invalidActionInfo;

            // In this method a true flag means the matching nested object is read; a false flag
            // means its section is skipped or its rows get string.Empty. Each conditional read
            // below depends on the flag named beside it, so a flag added here must also be passed
            // and checked where its value is read.
            CheckNullForProperties(i, out invalidBackgroundImage, out invalidBorder, out invalidActionInfo, out invalidStyle, 
                out invalidBorderColor, out invalidBottomBorder, out invalidTopBorder, out invalidLeftBorder, out invalidRightBorder);



            // When invalidBackgroundImage is false the whole Background image section, including
            // its heading, is left out instead of written with empty rows.
            if (invalidBackgroundImage)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");            
                GeneratePropertiesStructure(generator);

                // These four rows read i.BackgroundImage directly, relying on the flag checked
                // above to decide whether the block runs.
                InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);
            }

            // The border section and the Style section after it are both inside this block, so
            // when invalidBorder is false neither heading nor any style row is written for the
            // matrix.
            if (invalidBorder)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");
                GeneratePropertiesStructure(generator);
                
                // The three plain border rows all use invalidBorderColor as their guard. When that
                // flag is false, each row is still written with its label but with string.Empty as
                // the value.
                InsertRowInPropertiesTable("Border color", invalidBorderColor ? i.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", invalidBorderColor ? i.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", invalidBorderColor ? i.Style.Border.Width : string.Empty, generator);

                // Each side (bottom, top, left, right) follows the same pattern with its own flag.
                // For example, if invalidTopBorder is false, the three Top border rows are written
                // with empty values while the other sides still show their read values.
                InsertRowInPropertiesTable("Bottom border color", invalidBottomBorder ? i.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", invalidBottomBorder ? i.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", invalidBottomBorder ? i.Style.BottomBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Top border color", invalidTopBorder ? i.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", invalidTopBorder ? i.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", invalidTopBorder ? i.Style.TopBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Left border color", invalidLeftBorder ? i.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", invalidLeftBorder ? i.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", invalidLeftBorder ? i.Style.LeftBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Right border color", invalidRightBorder ? i.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", invalidRightBorder ? i.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", invalidRightBorder ? i.Style.RightBorder.Width : string.Empty, generator);



                // This Style heading is written in the same block as the border rows, after them,
                // and reads i.Style members without any further per-member flag.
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


            // The Properties section is written for every matrix regardless of the flags, so its
            // header and structure always appear once per item.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");            
            GeneratePropertiesStructure(generator);

            
            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", i.DataSetName, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // i.Visibility is dereferenced here and on the Toogle item row without any flag check.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("No rows message", i.NoRowsMessage, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            // The three action rows share invalidActionInfo. When it is true, the chain
            // ActionInfo.Actions.Action, and Drillthrough for the report name, is read. When it is
            // false, all three rows show string.Empty.
            InsertRowInPropertiesTable("Bookmark link", invalidActionInfo ? i.ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", invalidActionInfo ? i.ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", invalidActionInfo ? i.ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);            
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is turned into text with ToString before it is passed; the same is done for
            // KeepTogether below.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);
            InsertRowInPropertiesTable("Layout direction", i.LayoutDirection, generator);
            InsertRowInPropertiesTable("Page name", i.PageName, generator);                        
            // Keep together is the last row, so any new matrix property placed after this line
            // still lands inside the Properties section.
            InsertRowInPropertiesTable("Keep together", i.KeepTogether.ToString(), generator);

            // The trailing spacer line closes the item's block, matching the leading spacer at the
            // start of the method.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Writes the same header as the Matrix2016 overload, followed by three sections in fixed
        /// order: Background image, Style, Properties. No flag is computed, so every section is
        /// written and i.BackgroundImage, i.Style and i.Visibility are read directly for each
        /// rectangle.
        /// </summary>
        private static void PrintItemProperties(Rectangle2005 i, DocumentGenerator generator)
        {
            generator.WriteLine(" ");
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            // Unlike the matrix overload, this Background image section is written
            // unconditionally, so the section appears even when its values are empty.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            // The Style section reads the same members as the matrix version minus a few rows:
            // background hatch type, shadow color, shadow offset and text effect are not written
            // here.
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

            // Each section repeats the same sequence: set SecondaryHeader style, write the title,
            // call GeneratePropertiesStructure, then insert the rows. Inserting rows before the
            // structure call would change where they fall in the generated output.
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
            InsertRowInPropertiesTable("Link to child", i.LinkToChild, generator);
            // The two page break values are converted with ToString, so the table shows their
            // default string form.
            InsertRowInPropertiesTable("Page break at end", i.PageBreakAtEnd.ToString(), generator);
            InsertRowInPropertiesTable("Page break at start", i.PageBreakAtStart.ToString(), generator);
            // Width and Height are joined into one row rather than two; for example a width of 2in
            // and a height of 1in produce the value "2in x 1in".
            InsertRowInPropertiesTable("Size (width x height)", i.Width + " x " + i.Height, generator);

            // The closing spacer line is the same one the matrix overload writes, keeping
            // consecutive item blocks separated in the document.
            generator.WriteLine(" ");
        }
    }
}
