/*
 * Writes documentation for an SSRS report's page header, footer and body through a
 * DocumentGenerator, and describes a Chart2005 item's settings in property tables. Each
 * GenerateContentsTable overload writes a title, opens a five-column table with a caption row and
 * hands the section's items to PrintReportItems. GenerateContentsTablePopulation writes one item's
 * row in that same column order. For item detail, GeneratePropertiesStructure opens a two-column
 * Property/Value table and InsertRowInPropertiesTable adds rows to it, dropping blank values. The
 * generator's current style is shared state, so the SetStyle, SaveStyle and RestoreStyle calls
 * must keep their order.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.MSReportDefinition.Image;
using SSRSLoader.MSReportElements;
using SSRSLoader.MSReportElements.CellElements;
using SSRSLoader.MSReportElements.ChartElements;
using SSRSLoader.MSReportElements.KpiElements;
using SSRSLoader.MSReportElements.MapElements;
using CatItemDef = SSRSLoader.CatalogItemDefinitions;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.MSReportDefinition.GaugePanel;
using SSRSLoader.MSReportElements.CalculatedField;
using SSRSLoader.MSReportElements.SubReport;
using StyleTypes = SelsaRen.Common.Documenter.Helpers.StyleTypes;
using SSRSLoader.MSReportElements.Expressions;
using SSRSLoader.MSReportElements.ReportElementCollection;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Base;
using SSRSLoader.MSReportDefinition.Chart;
using SSRSLoader.MSReportDefinition.Data;
using SSRSLoader.MSReportDefinition.Gauge;
using SSRSLoader.MSReportDefinition.Map;
using SSRSLoader.MSReportDefinition.Rectangle;
using SSRSLoader.MSReportDefinition.SubItems;
using SSRSLoader.MSReportDefinition.Tablix.Data;
using SelsaRen.Common.UI.Utility;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    partial class PageHelperGenerator
    {
        /// <summary>
        /// Writes the page header section: a header-styled title, then a table with Name, Item
        /// type, Height, Width and ZIndex columns, whose rows come from PrintReportItems using the
        /// header's Items. The footer and body overloads below follow the same steps and differ
        /// only in the title and the item source.
        /// </summary>
        public void GenerateContentsTable(DocumentGenerator generator,
            IPageHeader pageHeaderItems)
        {             
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("Header contents");

            generator.SetStyle(Helpers.StyleTypes.TableCaption);

            // Five columns of 20 each fit inside a table width of 95. The column order must match
            // the cells GenerateContentsTablePopulation writes for each item, or values land under
            // the wrong labels.
            generator.StartTable(new[]
            {
               new WidthDescription(20, true),
               new WidthDescription(20, true),
               new WidthDescription(20, true),
               new WidthDescription(20, true),
               new WidthDescription(20, true)
            }, new WidthDescription(95, true));
            
            // The caption style is saved before the first cell is inserted and restored right
            // after, so the caption style is the one in force when the header labels are written.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Item type");
            generator.InsertCell();
            generator.Write("Height");
            generator.InsertCell();
            generator.Write("Width");
            generator.InsertCell();
            generator.Write("ZIndex"); 
            generator.EndRow();
            // After the caption row the style is saved again and switched to the plain Table
            // style, so the item rows written next do not inherit caption formatting.
            generator.SaveStyle();

            generator.SetStyle(Helpers.StyleTypes.Table);
            
            PrintReportItems(pageHeaderItems.Items, generator);
            
            // A single-space line ends the section and keeps it apart from whatever the generator
            // writes next.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Same layout as the header overload, titled for the footer and filled from the footer's
        /// Items.
        /// </summary>
        public void GenerateContentsTable(DocumentGenerator generator,
            IPageFooter pageFooterItems)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("Footer contents");

            generator.SetStyle(Helpers.StyleTypes.TableCaption);

            generator.StartTable(new[]
            {
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Item type");
            generator.InsertCell();
            generator.Write("Height");
            generator.InsertCell();
            generator.Write("Width");
            generator.InsertCell();
            generator.Write("ZIndex");
            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(Helpers.StyleTypes.Table);

            // The footer's Items go to the same PrintReportItems call that the header and body
            // overloads use.
            PrintReportItems(pageFooterItems.Items, generator);

            generator.WriteLine(" ");
        }

        /// <summary>
        /// Same layout as the header overload, titled for the body and filled from the body's
        /// Items.
        /// </summary>
        public void GenerateContentsTable(DocumentGenerator generator,
            IPageBody pageBodyItems)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("Body contents");

            generator.SetStyle(Helpers.StyleTypes.TableCaption);

            generator.StartTable(new[]
            {
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Item type");
            generator.InsertCell();
            generator.Write("Height");
            generator.InsertCell();
            generator.Write("Width");
            generator.InsertCell();
            generator.Write("ZIndex");
            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(Helpers.StyleTypes.Table);

            PrintReportItems(pageBodyItems.Items, generator);

            generator.WriteLine(" ");
        }

        /// <summary>
        /// Sets each out flag to true only when the matching part of the item is non-null. Every
        /// check has its own try block with an empty catch, so a check that throws, such as reading
        /// ActionInfo.Actions when ActionInfo is null, leaves its flag false and the later checks
        /// still run. With a null item every flag stays false.
        /// </summary>
        private static void CheckNullForProperties(
            Item2016Base i, out bool backGroundImage, out bool style, out bool actions, out bool userSort,
            out bool border, out bool bottomBorder, out bool topBorder, out bool leftBorder, out bool rightBorder)
        {
            // Out parameters must be assigned before the method returns; setting them all to false
            // first also makes false the result of any check that fails.
            backGroundImage = false;
            style = false;
            actions = false;
            userSort = false;
            border = false;
            bottomBorder = false;
            topBorder = false;
            leftBorder = false;
            rightBorder = false;
            try
            {
                if (i.BackgroundImage != null)
                {
                    backGroundImage = true;
                }
            }
            catch
            {
            }
            try
            {
                if (i.Style != null)
                {
                    style = true;
                }
            }
            catch
            {
            }
            try
            {
                if (i.ActionInfo.Actions != null)
                {
                    actions = true;
                }
            }
            catch
            {
            }
            // The four border checks below all go through i.Style, so when Style is null each of
            // them throws and its flag stays false, matching style.
            try
            {
                if (i.Style.Border != null)
                {
                    border = true;
                }
            }
            catch
            {
            }
            try
            {
                if (i.Style.BottomBorder != null)
                {
                    bottomBorder = true;
                }
            }
            catch
            {
            }
            try
            {
                if (i.Style.TopBorder != null)
                {
                    topBorder = true;
                }
            }
            catch
            {
            }
            try
            {
                if (i.Style.LeftBorder != null)
                {
                    leftBorder = true;
                }
            }
            catch
            {
            }
            try
            {
                if (i.Style.RightBorder != null)
                {
                    rightBorder = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes one data row for an item in the Name, Item type, Height, Width, ZIndex order used
        /// by the contents-table caption row, each cell holding a hyperlink built from the value.
        /// </summary>
        private static void GenerateContentsTablePopulation(ItemBase i,
            DocumentGenerator generator)
        {
            generator.InsertCell();
            generator.InsertHyperlink(i.Name);
            generator.InsertCell();
            // The type's full name is split on dots and only the last segment kept, so
            // SSRSLoader.CatalogItemDefinitions.Report.Items.Chart2005 becomes Chart2005.
            generator.InsertHyperlink(i.GetType().ToString().Split('.').Last());
            generator.InsertCell();
            generator.InsertHyperlink(i.Height);
            generator.InsertCell();
            generator.InsertHyperlink(i.Width);
            generator.InsertCell();
            generator.InsertHyperlink(i.ZIndex.ToString());
            generator.EndRow();
        }

        /// <summary>
        /// Opens a two-column table, split 50/50 inside a width of 95, writes its Property and
        /// Value caption row and switches to the Table style. The table is left open so
        /// InsertRowInPropertiesTable calls that follow add their rows to it.
        /// </summary>
        private static void GeneratePropertiesStructure(DocumentGenerator generator)
        {
            // A blank line keeps the new table apart from the section title written just before
            // it.
            generator.WriteLine(" ");

            generator.SetStyle(Helpers.StyleTypes.TableCaption);

            generator.StartTable(new[]
            {
               new WidthDescription(50, true),
               new WidthDescription(50, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Property");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(Helpers.StyleTypes.Table);
        }

        /// <summary>
        /// Adds a Property/Value row only when the value has visible text. Null, empty or
        /// whitespace values return before any cell is inserted, so no half-filled row is left
        /// behind. For example a FontSize of "10pt" becomes a row while a blank Format adds
        /// nothing, and a section whose values are all blank shows only its caption row.
        /// </summary>
        private static void InsertRowInPropertiesTable(string propertyName,
            string propertyValue,DocumentGenerator generator)
        {
            if (string.IsNullOrWhiteSpace(propertyValue))
            {
                return;
            }
            generator.InsertCell();
            generator.Write(propertyName);
            generator.InsertCell();
            generator.Write(propertyValue);
            generator.EndRow();
        }

        /// <summary>
        /// Writes a detail block for a Chart2005: its name as an h6 heading, then three property
        /// tables for background image, style and general properties. BackgroundImage, Style and
        /// Visibility are read directly, so each must be non-null when this is called or a
        /// NullReferenceException is thrown.
        /// </summary>
        private static void PrintItemProperties(SSRSLoader.CatalogItemDefinitions.Report.Items.Chart2005 i,
            DocumentGenerator generator)
        {
            generator.WriteLine(" ");

            generator.SetStyle(Helpers.StyleTypes.Header);
            generator.InsertHtml("<h6>" + i.Name + "</h6>");

            #region Background image

            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Background image");

            // Each section opens its own properties table, so the rows below belong to the table
            // just started.
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background repeat", i.BackgroundImage.BackgroundRepeat, generator);
            InsertRowInPropertiesTable("MIME type", i.BackgroundImage.MIMEType, generator);
            InsertRowInPropertiesTable("Source", i.BackgroundImage.Source, generator);
            InsertRowInPropertiesTable("Value", i.BackgroundImage.Value, generator);

            #endregion

            #region Style

            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Style");

            // The style table lists i.Style's text, color, padding and layout settings; any that
            // are blank are skipped by InsertRowInPropertiesTable.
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

            #endregion

            #region Properties

            generator.SetStyle(Helpers.StyleTypes.SecondaryHeader);
            generator.Write("Properties");

            // The last table holds settings read from the item itself, plus the Visibility values.
            GeneratePropertiesStructure(generator);

            InsertRowInPropertiesTable("Background color", i.BackgroundColor, generator);
            InsertRowInPropertiesTable("Bookmark", i.Bookmark, generator);
            InsertRowInPropertiesTable("Data element name", i.DataElementName, generator);
            InsertRowInPropertiesTable("Data element type", i.DataElementOutput, generator);
            InsertRowInPropertiesTable("Document map label", i.DocumentMapLabel, generator);
            // Hidden and ToggleItem come from the item's Visibility object rather than from the
            // item itself.
            InsertRowInPropertiesTable("Hidden", i.Visibility.Hidden, generator);
            InsertRowInPropertiesTable("Name", i.Name, generator);
            InsertRowInPropertiesTable("Toogle item", i.Visibility.ToggleItem, generator);
            InsertRowInPropertiesTable("Height", i.Height, generator);
            InsertRowInPropertiesTable("Label", i.Label, generator);
            InsertRowInPropertiesTable("Left", i.Left, generator);
            InsertRowInPropertiesTable("Repeat with", i.RepeatWith, generator);
            InsertRowInPropertiesTable("Tooltip", i.ToolTip, generator);
            InsertRowInPropertiesTable("Top", i.Top, generator);
            InsertRowInPropertiesTable("Width", i.Width, generator);
            // ZIndex is the only value here converted with ToString before being passed in; the
            // others are passed directly.
            InsertRowInPropertiesTable("ZIndex", i.ZIndex.ToString(), generator);

            #endregion

            // A trailing blank line separates this item's block from what follows.
            generator.WriteLine(" ");
        }
    }
}
