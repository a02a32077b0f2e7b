/*
 * Renders the properties of a gauge report item and of an image report item as headed tables
 * through a DocumentGenerator. Each overload writes a blank line and the item name as an h6
 * heading. It then writes a series of sections; each opens with a secondary-header title and a
 * GeneratePropertiesStructure call, then gets label/value rows through InsertRowInPropertiesTable.
 * The gauge overload first asks CheckNullForProperties which nested objects are present, uses
 * those flags to skip sections or put empty values in rows, and wraps its Backframe section in a
 * catch-all block. The image overload reads its nested objects directly, with no such checks.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Datasource;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.ReportParameters;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.SsrsGenerators.Data;
using SelsaRen.Common.Scripting.QueryScripting;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Functions;
using SSRSLoader.CatalogItemDefinitions.Report.Embeddedimages;
using SSRSLoader.CatalogItemDefinitions.Report.Datasets;
using SSRSLoader.CatalogItemDefinitions.Report.Code;
using SSRSLoader.CatalogItemDefinitions.Report.Parts;
using SSRSLoader.CatalogItemDefinitions.Report.Variables;
using SelsaRen.Common.Documenter.SsrsGenerators.TablixGenerators;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    partial class PageHelperGenerator
    {
        /// <summary>
        /// Writes the gauge's heading and up to five sections: Background image, Border, Style,
        /// Properties and Backframe. The nested objects it reads (BackgroundImage, Style and its
        /// per-side borders, ActionInfo, BackFrame) are only dereferenced behind the flags from
        /// CheckNullForProperties, except Visibility and BackFrame. Properties is the only section
        /// written regardless of flags. Any failure inside the Backframe section is swallowed, so
        /// the method can return normally with that section only partly written.
        /// </summary>
        private static void PrintItemProperties(Gauge2016 item, DocumentGenerator generator)
        {
            // A blank line separates this item from whatever the generator wrote before it.
            generator.WriteLine(" ");

            // The Header style is set before the heading is inserted, so the heading is written in
            // that style.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + item.Name + "</h6>");

            // Fills nine flags from the item, one per nested object the method may read. Each flag
            // is used below to guard the dereference of the matching object. For example,
            // bottomBorder guards every read of item.Style.BottomBorder.
            CheckNullForProperties(item, out bool backgroundImage, out bool border, out bool action, out bool visibility, out bool style, out bool bottomBorder,
                out bool topBorder, out bool leftBorder, out bool rightBorder);

            // When the background image is absent, the whole section, heading included, is left
            // out. By contrast, the action rows further down are always written, with empty values
            // when the flag is false.
            if (backgroundImage)
            {
                // Every section follows the same sequence: SetStyle(SecondaryHeader), the section
                // title, GeneratePropertiesStructure, then its rows. Keeping the rows after
                // GeneratePropertiesStructure keeps them under their own title.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Background image");
                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background repeat", item.BackgroundImage.BackgroundRepeat, generator);
                InsertRowInPropertiesTable("MIME type", item.BackgroundImage.MIMEType, generator);
                InsertRowInPropertiesTable("Source", item.BackgroundImage.Source, generator);
                InsertRowInPropertiesTable("Value", item.BackgroundImage.Value, generator);

            }

            // The border flag gates both the Border section and the Style section that follows
            // inside the same block. A gauge whose border flag is false therefore gets neither
            // section.
            if (border)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Border");

                GeneratePropertiesStructure(generator);

                // The overall border rows are guarded by the style flag rather than border. When
                // style is false they still appear, with string.Empty as the value. For example,
                // "Border color" is printed with a blank cell.
                InsertRowInPropertiesTable("Border color", style ? item.Style.Border.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Border style", style ? item.Style.Border.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Border width", style ? item.Style.Border.Width : string.Empty, generator);

                // The same pattern repeats once per side: bottom, top, left, right. Each side has
                // its own flag, so a missing BottomBorder blanks only its three rows, while the
                // other sides still show their values.
                InsertRowInPropertiesTable("Bottom border color", bottomBorder ? item.Style.BottomBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border style", bottomBorder ? item.Style.BottomBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Bottom border width", bottomBorder ? item.Style.BottomBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Top border color", topBorder ? item.Style.TopBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Top border style", topBorder ? item.Style.TopBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Top border width", topBorder ? item.Style.TopBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Left border color", leftBorder ? item.Style.LeftBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Left border style", leftBorder ? item.Style.LeftBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Left border width", leftBorder ? item.Style.LeftBorder.Width : string.Empty, generator);

                InsertRowInPropertiesTable("Right border color", rightBorder ? item.Style.RightBorder.Color : string.Empty, generator);
                InsertRowInPropertiesTable("Right border style", rightBorder ? item.Style.RightBorder.Style : string.Empty, generator);
                InsertRowInPropertiesTable("Right border width", rightBorder ? item.Style.RightBorder.Width : string.Empty, generator);

                // The Style section reads item.Style directly, with no check of the style flag.
                // Its rows run from Background color to Writing mode, in a fixed order that the
                // table output keeps.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Style");

                GeneratePropertiesStructure(generator);

                InsertRowInPropertiesTable("Background color", item.Style.BackgroundColor, generator);
                InsertRowInPropertiesTable("Background gradient end color", item.Style.BackgroundGradientEndColor, generator);
                InsertRowInPropertiesTable("Background gradient type", item.Style.BackgroundGradientType, generator);
                InsertRowInPropertiesTable("Background hatch type", item.Style.BackgroundHatchType, generator);
                InsertRowInPropertiesTable("Calendar", item.Style.Calendar, generator);
                InsertRowInPropertiesTable("Color", item.Style.Color, generator);
                InsertRowInPropertiesTable("Direction", item.Style.Direction, generator);
                InsertRowInPropertiesTable("Font family", item.Style.FontFamily, generator);
                InsertRowInPropertiesTable("Font size", item.Style.FontSize, generator);
                InsertRowInPropertiesTable("Font style", item.Style.FontStyle, generator);
                InsertRowInPropertiesTable("Font weight", item.Style.FontWeight, generator);
                InsertRowInPropertiesTable("Format", item.Style.Format, generator);
                InsertRowInPropertiesTable("Language", item.Style.Language, generator);
                InsertRowInPropertiesTable("Line height", item.Style.LineHeight, generator);
                InsertRowInPropertiesTable("Numeral language", item.Style.NumeralLanguage, generator);
                InsertRowInPropertiesTable("Numeral variant", item.Style.NumeralVariant, generator);
                InsertRowInPropertiesTable("Padding bottom", item.Style.PaddingBottom, generator);
                InsertRowInPropertiesTable("Padding left", item.Style.PaddingLeft, generator);
                InsertRowInPropertiesTable("Padding right", item.Style.PaddingRight, generator);
                InsertRowInPropertiesTable("Padding top", item.Style.PaddingTop, generator);
                InsertRowInPropertiesTable("Shadow color", item.Style.ShadowColor, generator);
                InsertRowInPropertiesTable("Shadow offset", item.Style.ShadowOffset, generator);
                InsertRowInPropertiesTable("Text align", item.Style.TextAlign, generator);
                InsertRowInPropertiesTable("Text decoration", item.Style.TextDecoration, generator);
                InsertRowInPropertiesTable("Text effect", item.Style.TextEffect, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", item.Style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Vertical align", item.Style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Writing mode", item.Style.WritingMode, generator);
            }

            // Properties is written for every gauge, whatever the flags say. It is the one section
            // common to every call.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");

            GeneratePropertiesStructure(generator);

            // Most values are read through a cast to GaugePanel2016, while AntiAliasing and
            // Visibility are read through Gauge2016. Hidden and Toggle item dereference
            // item.Visibility without consulting the visibility flag.
            InsertRowInPropertiesTable("Anti aliasing", ((Gauge2016)item).AntiAliasing, generator);
            InsertRowInPropertiesTable("Auto layout", ((GaugePanel2016)item).AutoLayout, generator);
            InsertRowInPropertiesTable("Background color", ((GaugePanel2016)item).BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", ((GaugePanel2016)item).Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", ((GaugePanel2016)item).DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", ((GaugePanel2016)item).DataElementOutput, generator);
            InsertRowInPropertiesTable("Dataset name", ((GaugePanel2016)item).DataSetName, generator);
            InsertRowInPropertiesTable("Document map label", ((GaugePanel2016)item).DocumentMapLabel, generator);
            InsertRowInPropertiesTable("Hidden", ((Gauge2016)item).Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", ((GaugePanel2016)item).Name, generator);
            InsertRowInPropertiesTable("No rows message", ((GaugePanel2016)item).NoRowsMessage, generator);
            InsertRowInPropertiesTable("Shadow itensity", ((GaugePanel2016)item).ShadowIntensity, generator);
            InsertRowInPropertiesTable("Toogle item", ((Gauge2016)item).Visibility.ToggleItem, generator);

            // The three action rows come from ActionInfo.Actions.Action. Report name goes one
            // level deeper, through Drillthrough. When action is false, all three rows still
            // appear, each with an empty value.
            InsertRowInPropertiesTable("Bookmark link", action ? ((GaugePanel2016)item).ActionInfo.Actions.Action.BookmarkLink : string.Empty, generator);
            InsertRowInPropertiesTable("Hyperlink", action ? ((GaugePanel2016)item).ActionInfo.Actions.Action.Hyperlink : string.Empty, generator);
            InsertRowInPropertiesTable("Report name", action ? ((GaugePanel2016)item).ActionInfo.Actions.Action.Drillthrough.ReportName : string.Empty, generator);

            InsertRowInPropertiesTable("Height", ((GaugePanel2016)item).Height, generator);
            InsertRowInPropertiesTable("Label", ((GaugePanel2016)item).Label, generator);
            InsertRowInPropertiesTable("Left", ((GaugePanel2016)item).Left, generator);
            InsertRowInPropertiesTable("Repeat with", ((GaugePanel2016)item).RepeatWith, generator);
            InsertRowInPropertiesTable("Text anti aliasing quality", ((GaugePanel2016)item).TextAntiAliasingQuality, generator);
            InsertRowInPropertiesTable("Tooltip", ((GaugePanel2016)item).ToolTip, generator);
            InsertRowInPropertiesTable("Top", ((GaugePanel2016)item).Top, generator);
            InsertRowInPropertiesTable("Width", ((GaugePanel2016)item).Width, generator);
            // ZIndex is turned into text with ToString before it is passed in, unlike the other
            // values, which are passed as they are.
            InsertRowInPropertiesTable("ZIndex", ((GaugePanel2016)item).ZIndex.ToString(), generator);

            // A blank line separates the Properties table from the Backframe section.
            generator.WriteLine(" ");

            // Everything in this block runs under a catch that discards any exception, for example
            // a null BackFrame or BackFrame.Style. In that case the output stops at the row that
            // failed. The Backframe title, and possibly some rows, are already written, the
            // closing blank line is skipped, and the caller sees a normal return.
            try
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.Write("Backframe");

                GeneratePropertiesStructure(generator);

                // Every row re-reads BackFrame.Style through a fresh cast. The row order here
                // differs from the top-level Style section: Font style comes before Font size, and
                // there is no Font family row.
                InsertRowInPropertiesTable("Background color", ((GaugePanel2016)item).BackFrame.Style.BackgroundColor, generator);
                InsertRowInPropertiesTable("Background gradient type", ((GaugePanel2016)item).BackFrame.Style.BackgroundGradientType, generator);
                InsertRowInPropertiesTable("Background gradient end color", ((GaugePanel2016)item).BackFrame.Style.BackgroundGradientEndColor, generator);
                InsertRowInPropertiesTable("Background hatch type", ((GaugePanel2016)item).BackFrame.Style.BackgroundHatchType, generator);
                InsertRowInPropertiesTable("Font style", ((GaugePanel2016)item).BackFrame.Style.FontStyle, generator);
                InsertRowInPropertiesTable("Font size", ((GaugePanel2016)item).BackFrame.Style.FontSize, generator);
                InsertRowInPropertiesTable("Font weight", ((GaugePanel2016)item).BackFrame.Style.FontWeight, generator);
                InsertRowInPropertiesTable("Format", ((GaugePanel2016)item).BackFrame.Style.Format, generator);
                InsertRowInPropertiesTable("Text decoration", ((GaugePanel2016)item).BackFrame.Style.TextDecoration, generator);
                InsertRowInPropertiesTable("Text align", ((GaugePanel2016)item).BackFrame.Style.TextAlign, generator);
                InsertRowInPropertiesTable("Text effect", ((GaugePanel2016)item).BackFrame.Style.TextEffect, generator);
                InsertRowInPropertiesTable("Vertical align", ((GaugePanel2016)item).BackFrame.Style.VerticalAlign, generator);
                InsertRowInPropertiesTable("Color", ((GaugePanel2016)item).BackFrame.Style.Color, generator);
                InsertRowInPropertiesTable("Shadow color", ((GaugePanel2016)item).BackFrame.Style.ShadowColor, generator);
                InsertRowInPropertiesTable("Shadow offset", ((GaugePanel2016)item).BackFrame.Style.ShadowOffset, generator);
                InsertRowInPropertiesTable("Padding left", ((GaugePanel2016)item).BackFrame.Style.PaddingLeft, generator);
                InsertRowInPropertiesTable("Padding right", ((GaugePanel2016)item).BackFrame.Style.PaddingRight, generator);
                InsertRowInPropertiesTable("Padding top", ((GaugePanel2016)item).BackFrame.Style.PaddingTop, generator);
                InsertRowInPropertiesTable("Padding bottom", ((GaugePanel2016)item).BackFrame.Style.PaddingBottom, generator);
                InsertRowInPropertiesTable("Line height", ((GaugePanel2016)item).BackFrame.Style.LineHeight, generator);
                InsertRowInPropertiesTable("Direction", ((GaugePanel2016)item).BackFrame.Style.Direction, generator);
                InsertRowInPropertiesTable("Writing mode", ((GaugePanel2016)item).BackFrame.Style.WritingMode, generator);
                InsertRowInPropertiesTable("Language", ((GaugePanel2016)item).BackFrame.Style.Language, generator);
                InsertRowInPropertiesTable("Unicode Bi Di", ((GaugePanel2016)item).BackFrame.Style.UnicodeBiDi, generator);
                InsertRowInPropertiesTable("Calendar", ((GaugePanel2016)item).BackFrame.Style.Calendar, generator);
                InsertRowInPropertiesTable("Numeral language", ((GaugePanel2016)item).BackFrame.Style.NumeralLanguage, generator);
                InsertRowInPropertiesTable("Numeral variant", ((GaugePanel2016)item).BackFrame.Style.NumeralVariant, generator);
                
                // Reached only when every Backframe row above was written without an exception.
                generator.WriteLine(" ");
            }
            catch { }
        }
        
        /// <summary>
        /// Adds the properties tables.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="generator">The generator.</param>
        private static void PrintItemProperties(Image2005 image, DocumentGenerator generator)
        {
            // This overload starts the same way as the gauge overload: a blank line, then the
            // image name as an h6 heading in Header style.
            generator.WriteLine(" ");

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + image.Name + "</h6>");

            // No CheckNullForProperties call is made here, and there is no try/catch. The
            // Background image and Style sections are always written, and image.BackgroundImage
            // and image.Style are dereferenced directly. A null there propagates to the caller as
            // an exception, after the heading has already been written.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Background image");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background repeat", image.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", image.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", image.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", image.BackgroundImage.Value, generator);

            // The image Style rows are a subset of the gauge's. There are no background hatch
            // type, shadow color, shadow offset or text effect rows.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Style");
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", image.Style.BackgroundColor, generator);
            InsertRowInPropertiesTable("Background gradient end color", image.Style.BackgroundGradientEndColor, generator);
            InsertRowInPropertiesTable("Background gradient type", image.Style.BackgroundGradientType, generator);
            InsertRowInPropertiesTable("Calendar", image.Style.Calendar, generator);
            InsertRowInPropertiesTable("Color", image.Style.Color, generator);
            InsertRowInPropertiesTable("Direction", image.Style.Direction, generator);
            InsertRowInPropertiesTable("Font family", image.Style.FontFamily, generator);
            InsertRowInPropertiesTable("Font size", image.Style.FontSize, generator);
            InsertRowInPropertiesTable("Font style", image.Style.FontStyle, generator);
            InsertRowInPropertiesTable("Font weight", image.Style.FontWeight, generator);
            InsertRowInPropertiesTable("Format", image.Style.Format, generator);
            InsertRowInPropertiesTable("Language", image.Style.Language, generator);
            InsertRowInPropertiesTable("Line height", image.Style.LineHeight, generator);
            InsertRowInPropertiesTable("Numeral language", image.Style.NumeralLanguage, generator);
            InsertRowInPropertiesTable("Numeral variant", image.Style.NumeralVariant, generator);
            InsertRowInPropertiesTable("Padding bottom", image.Style.PaddingBottom, generator);
            InsertRowInPropertiesTable("Padding left", image.Style.PaddingLeft, generator);
            InsertRowInPropertiesTable("Padding right", image.Style.PaddingRight, generator);
            InsertRowInPropertiesTable("Padding top", image.Style.PaddingTop, generator);
            InsertRowInPropertiesTable("Text align", image.Style.TextAlign, generator);
            InsertRowInPropertiesTable("Text decoration", image.Style.TextDecoration, generator);
            InsertRowInPropertiesTable("Unicode Bi Di", image.Style.UnicodeBiDi, generator);
            InsertRowInPropertiesTable("Vertical align", image.Style.VerticalAlign, generator);
            InsertRowInPropertiesTable("Writing mode", image.Style.WritingMode, generator);

            // The image Properties table has no action, dataset, no-rows-message, anti-aliasing or
            // auto-layout rows. Otherwise it uses the same labels as the gauge Properties table,
            // in a slightly different order: Height follows Toggle item.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.Write("Properties");

            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", image.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", image.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", image.DataElementName, generator);  
            InsertRowInPropertiesTable("Data element type", image.DataElementOutput, generator); 
            InsertRowInPropertiesTable("Document map label", image.DocumentMapLabel, generator);
            // Hidden and Toggle item read image.Visibility directly, so a null Visibility throws
            // here. When that happens, the rows above this one have already been written.
            InsertRowInPropertiesTable("Hidden", image.Visibility.Hidden, generator);           
            InsertRowInPropertiesTable("Name", image.Name, generator);
            InsertRowInPropertiesTable("Toogle item", image.Visibility.ToggleItem, generator);  
            InsertRowInPropertiesTable("Height", image.Height, generator);
            InsertRowInPropertiesTable("Label", image.Label, generator);            
            InsertRowInPropertiesTable("Left", image.Left, generator);           
            InsertRowInPropertiesTable("Repeat with", image.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", image.ToolTip, generator);
            InsertRowInPropertiesTable("Top", image.Top, generator);           
            InsertRowInPropertiesTable("Width", image.Width, generator);
            // As in the gauge overload, ZIndex is converted with ToString before being passed in.
            InsertRowInPropertiesTable("ZIndex", image.ZIndex.ToString(), generator); 

            // The closing blank line separates this image's tables from the next item written by
            // the generator.
            generator.WriteLine(" ");
        }
    }
}
