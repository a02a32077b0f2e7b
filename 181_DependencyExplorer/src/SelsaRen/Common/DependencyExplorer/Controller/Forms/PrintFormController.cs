/*
 * Builds printed pages of the graph and drives both print preview and real printing through one
 * PrintDocument. The constructor clones Settings into CurrentPrint, which the preview edits; Print
 * instead configures from Settings. ConfigurePrinter sets paper, orientation, margins and colour.
 * GeneratePagesImages exports the graph control to an image and scales it with
 * PrepareBitmapForCutting. It then cuts the result into page-sized tiles in m_bitmaps.
 * Pd_PrintPage draws one tile per page with header and footer text, date, logo, page number and
 * watermark, using m_pageNumber as a running index that is reset after the last page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.Export;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Properties;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Utils;

namespace SelsaRen.Common.DependencyExplorer.Controller.Forms
{
    internal class PrintFormController
    {
        private const string A4 = "A4";
        /// <summary>
        /// Conversion coefficient to inches
        /// </summary>
        private const float CPI = 2.54f;
        /// <summary>
        /// Dots per inch
        /// </summary>
        private const int DPI = 100;

        private readonly AppSettings m_model;
        private readonly PrintDocument m_printDocument;
        private readonly PrintForm m_view;

        /// <summary>
        /// Page tiles in print order, filled by GeneratePagesImages and read by Pd_PrintPage.
        /// </summary>
        private IList<Bitmap> m_bitmaps;
        /// <summary>
        /// One-based number of the next page to print; Pd_PrintPage indexes m_bitmaps with
        /// m_pageNumber - 1.
        /// </summary>
        private int m_pageNumber;
        private int m_selectedTab;

        public PrintFormController(PrintForm view)
        {
            m_printDocument = new PrintDocument();

            m_view = view;
            m_model = AppSettings.Instance;

            // CurrentPrint must exist before ValueChanged runs, because ConfigurePrinter and the
            // page code read it; cloning lets preview edits leave Settings untouched until
            // SetValues.
            m_model.CurrentPrint = (PrintSettings)m_model.Settings.Clone();
            m_printDocument.PrintPage += Pd_PrintPage;

            ValueChanged();
            m_pageNumber = 1;
            m_selectedTab = 0;
        }

        /// <summary>
        /// Closing form
        /// </summary>
        public void ClosingForm()
        {
            // Setting CurrentPrint to null tells CustomTextController.SetCurrentValues that no
            // print form is open.
            m_model.CurrentPrint = null;
        }

        /// <summary>
        /// Method for printing
        /// </summary>
        /// <returns></returns>
        public bool Print()
        {
            // The check uses Settings, which SetPrintValues also configures from, not the
            // CurrentPrint being edited in the preview.
            if (string.IsNullOrEmpty(m_model.Settings.PrinterName))
            {
                StringBuilder message = new StringBuilder();
                message.Append(GuiStrings.NoPrinterSelectedPartOne);
                message.AppendLine();
                message.AppendLine();
                message.Append(GuiStrings.NoPrinterSelectedPartTwo);
                MetroMessage.Info(m_view, message.ToString());
                return false;
            }

            // Pages must be rebuilt from Settings before Print, because m_bitmaps and the document
            // settings may still hold the last preview.
            SetPrintValues();
            m_printDocument.Print();

            MetroMessage.Info(m_view, GuiStrings.PrintingIsSuccessful);
            return true;
        }

        /// <summary>
        /// Select tab
        /// </summary>
        /// <param name="e"></param>
        public void SelectTab(int e)
        {
            // Tabs 0 to 3 select the printer, layout, page and custom text pages; the preview is
            // shown only for tabs 1 and 2. Any other value changes nothing but is still recorded.
            if (e == 0)
            {
                m_view.PrintPreviewVisability = false;
                m_view.SelectedPage = m_view.PagePrinter;
            }
           else if (e == 1)
            {
                m_view.SelectedPage = m_view.PageLayout;
                m_view.PrintPreviewVisability = true;
            }
            else if (e == 2)
            {
                m_view.SelectedPage = m_view.PagePage;
                m_view.PrintPreviewVisability = true;
            }
            else if (e == 3)
            {
                m_view.PrintPreviewVisability = false;
                m_view.SelectedPage = m_view.PageCustomText;
            }
            m_selectedTab = e;
        }

        /// <summary>
        /// Method for changing value and updating page
        /// </summary>
        public void ValueChanged()
        {
            try
            {
                // Flags that the following rebuild is for the preview, and SetPrintValues clears
                // it before real printing.
                m_model.IsPrintPreview = true;

                // Page settings are applied before the progress executor runs, so page tiles are
                // cut to the new paper size and margins.
                ConfigurePrinter(m_model.CurrentPrint);

                var m_progresses =
                    new List<IProgressBarExecutor>()
                    {
                        new PrintPreviewExecutor(this)
                    };

                EnforceProgressBar.RuleExecutorProgressBar(m_view, m_progresses, false);

                m_view.PrintPreviewDocument = m_printDocument;
            }
            catch (Exception ex)
            {
                // Any failure is only logged, so the preview can keep showing the previous
                // document.
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Generate image(s) according to canvas size and page bounds
        /// </summary>
        internal void GeneratePagesImages()
        {
            try
            {
                // Tile size is the page bounds minus the margins, read after ConfigurePrinter has
                // set them.
                Rectangle pageBounds = m_printDocument.DefaultPageSettings.Bounds;
                Margins pageMargins = m_printDocument.DefaultPageSettings.Margins;

                MemoryStream imageMemoryStream = new MemoryStream();
                ImageExporter imageExporter = new ImageExporter(m_view.GraphControl);

                // PrintSelectedIndex 0 exports the image through ExportAsPrintImage and any other
                // value through ExportPrintPreviewImageAsViewPort, both as JPEG; the BlackOrWhite
                // setting does not change which export runs.
                if (m_model.CurrentPrint.BlackOrWhite)
                {
                    if (m_model.CurrentPrint.PrintSelectedIndex == 0)
                        imageExporter.ExportAsPrintImage(imageMemoryStream, "jpeg");
                    else
                        imageExporter.ExportPrintPreviewImageAsViewPort(imageMemoryStream, "jpeg");
                }
                else
                {
                    if (m_model.CurrentPrint.PrintSelectedIndex == 0)
                        imageExporter.ExportAsPrintImage(imageMemoryStream, "jpeg");
                    else
                        imageExporter.ExportPrintPreviewImageAsViewPort(imageMemoryStream, "jpeg");
                }

                Bitmap bmp = (Bitmap)Image.FromStream(imageMemoryStream);

                // The exported bitmap is replaced by its scaled copy according to
                // ImageScaleSelectedIndex before it is cut.
                PrepareBitmapForCutting(ref bmp);

                int printableWidth = pageBounds.Width - pageMargins.Left - pageMargins.Right;
                int printableHeight = pageBounds.Height - pageMargins.Top - pageMargins.Bottom;

                // Page counts round up: a 1700-pixel-wide image with a printable width of 750
                // gives ceil(2.27) = 3 columns of pages.
                int horizontalPagesNumber = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(bmp.Width) / Convert.ToDecimal(printableWidth)));
                int verticalPagesNumber = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(bmp.Height) / Convert.ToDecimal(printableHeight)));

                // The list is created only after export and scaling succeed, so an exception
                // earlier leaves the previous tiles in place.
                m_bitmaps = new List<Bitmap>();
                // The outer loop walks columns and the inner loop walks rows, so pages go down the
                // first column before moving to the next.
                for (int x = 0; x < horizontalPagesNumber; x++)
                    for (int y = 0; y < verticalPagesNumber; y++)
                    {
                        Bitmap cropedBmp;

                        // A tile in the last column or last row may extend past the image. It gets
                        // a white page of full printable size with only the remaining part drawn
                        // at its top left. In the 1700-pixel example the third column copies
                        // min(750, 1700 - 1500) = 200 pixels.
                        if (x == horizontalPagesNumber - 1 || y == verticalPagesNumber - 1)
                        {
                            var cropWidth = Math.Min(printableWidth, bmp.Width - x * printableWidth);
                            var cropHeight = Math.Min(printableHeight, bmp.Height - y * printableHeight);

                            cropedBmp = new Bitmap(printableWidth, printableHeight, bmp.PixelFormat);
                            Graphics g = Graphics.FromImage(cropedBmp);

                            g.FillRectangle(Brushes.White, new Rectangle(0, 0, printableWidth, printableHeight));
                            g.DrawImage(bmp, new Rectangle(0, 0, cropWidth, cropHeight),
                                    new Rectangle(x * printableWidth, y * printableHeight, cropWidth, cropHeight),
                                    GraphicsUnit.Pixel);
                        }
                        else
                        {
                            // A tile fully inside the image is cloned directly at full printable
                            // size.
                            cropedBmp = bmp.Clone(new Rectangle(x * printableWidth, y * printableHeight, printableWidth, printableHeight),
                                bmp.PixelFormat);
                        }
                        m_bitmaps.Add(cropedBmp);
                    }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Configuring printing settings
        /// </summary>
        /// <param name="settings">settings</param>
        private void ConfigurePrinter(PrintSettings settings)
        {
            // Resets the page counter so every new configuration starts printing from the first
            // tile.
            m_pageNumber = 1;

            PrintDocument doc = m_printDocument;
            // The copy count is cast to short, as PrinterSettings.Copies requires.
            doc.PrinterSettings.Copies = (short)settings.NumberOfCopies;

            // An empty printer name leaves the document on whichever printer it already has.
            if (!string.IsNullOrEmpty(settings.PrinterName))
                doc.PrinterSettings.PrinterName = settings.PrinterName;
            try
            {
                // Index 1 selects A4 and any other index A3. First throws when the printer lists
                // no paper of that kind.
                if (settings.PageSizeSelectedIndex == 1)
                    doc.DefaultPageSettings.PaperSize = doc.PrinterSettings.PaperSizes.Cast<PaperSize>().First(size => size.Kind == PaperKind.A4);
                else
                    doc.DefaultPageSettings.PaperSize = doc.PrinterSettings.PaperSizes.Cast<PaperSize>().First(size => size.Kind == PaperKind.A3);
            }
            catch (Exception ex)
            {
                // On failure the paper size keeps its previous value and the user is warned;
                // margins and orientation are still applied below.
                Logger.Exception(ex);
                MetroMessage.Warning(m_view, GuiStrings.UnsupportedPageSizeMessage, MessageBoxButtons.OK);
            }

            // Only index 1 means landscape; every other index gives portrait.
            doc.DefaultPageSettings.Landscape = settings.OrientationSelectedIndex == 1;

            // Margin values are multiplied by 100 to get the hundredths of an inch that
            // System.Drawing.Printing.Margins uses.
            float marginLeft = settings.MarginLeft * 100;
            float marginRight = settings.MarginRight * 100;
            float marginTop = settings.MarginTop * 100;
            float marginBottom = settings.MarginBottom * 100;

            // Centimetre values are converted to inches: a 2 cm margin becomes 200 / 2.54 = 78.7,
            // rounded to 79.
            if (settings.Unit.Equals(GuiStrings.UnitCentimeter))
            {
                marginLeft = marginLeft / CPI;
                marginRight = marginRight / CPI;
                marginTop = marginTop / CPI;
                marginBottom = marginBottom / CPI;
            }

            Margins margins = new Margins(Convert.ToInt32(marginLeft), Convert.ToInt32(marginRight), Convert.ToInt32(marginTop),
                 Convert.ToInt32(marginBottom));

            doc.DefaultPageSettings.Margins = margins;
            // Colour printing is turned off when BlackOrWhite is set.
            doc.DefaultPageSettings.Color = !settings.BlackOrWhite;
        }
        
        /// <summary>
        /// Event occured when document has been printed, clear and prepare for next print
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                // Page colour follows Settings, while the text, image and watermark below follow
                // CurrentPrint.
                e.PageSettings.Color = !m_model.Settings.BlackOrWhite;

                int width = e.PageBounds.Width;
                int height = e.PageBounds.Height;

                // The tile is stretched to the margin bounds, which have the same size the tile
                // was cut to.
                Rectangle destRect = new Rectangle(new Point(e.MarginBounds.Left, e.MarginBounds.Top), new Size(e.MarginBounds.Width, e.MarginBounds.Height));

                // An empty m_bitmaps, or a failed rebuild, makes this index throw; the exception
                // is caught below and only logged.
                Bitmap bmp = m_bitmaps[m_pageNumber - 1];
                e.Graphics.DrawImage(bmp, destRect);

                // Bold, italic and underline are combined as flags, so any mix of them can apply
                // at once.
                FontStyle fontStyle = FontStyle.Regular;
                if (m_model.CurrentPrint.Bold)
                    fontStyle |= FontStyle.Bold;
                if (m_model.CurrentPrint.Italic)
                    fontStyle |= FontStyle.Italic;
                if (m_model.CurrentPrint.Underline)
                    fontStyle |= FontStyle.Underline;

                Font font = new Font(m_model.CurrentPrint.SelectedFont, m_model.CurrentPrint.SelectedFontSize, fontStyle);
                Brush brush = new SolidBrush(m_model.CurrentPrint.SelectedColor);
                // In black-and-white mode the text brush ignores the selected colour.
                if (m_model.CurrentPrint.BlackOrWhite)
                    brush = new SolidBrush(Color.Black);

                StringFormat sf = new StringFormat();
                PointF topCenter;
                PointF busCenter;

                // The height of one capital letter is used to centre each line vertically on its
                // anchor point.
                var fontHeight = e.Graphics.MeasureString("A", font).Height;

                // Alignment chooses the anchor for header and footer text: page centre, 10 units
                // from the left edge, or 10 units from the right edge. Each anchor sits 50 units
                // from the bottom edge, and 50 from the top for centre and left, 100 for right.
                if (m_model.CurrentPrint.AlignCenter)
                {
                    sf.Alignment = StringAlignment.Center;
                    topCenter = new PointF(width / 2, 50 - fontHeight / 2);
                    busCenter = new PointF(width / 2, height - 50 - fontHeight / 2);
                }
                else if (m_model.CurrentPrint.AlignLeft)
                {
                    sf.Alignment = StringAlignment.Near;
                    topCenter = new PointF(10, 50 - fontHeight / 2);
                    busCenter = new PointF(10, height - 50 - (fontHeight / 2));
                }
                else
                {
                    sf.Alignment = StringAlignment.Far;
                    topCenter = new PointF(width - 10, 100 - fontHeight / 2);
                    busCenter = new PointF(width - 10, height - 50 - (fontHeight / 2));
                }

                // The header or footer text is drawn according to HeaderFooterPosition, compared
                // with the localized position strings.
                if (m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionHeader ||
                    m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionHeaderAndFooter)
                    e.Graphics.DrawString(m_model.CurrentPrint.HeaderFooterText, font, brush, topCenter, sf);
                if (m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionFooter ||
                    m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionHeaderAndFooter)
                    e.Graphics.DrawString(m_model.CurrentPrint.HeaderFooterText, font, brush, busCenter, sf);
                // The page number is always centred, 25 units above the bottom edge and so below
                // the footer text.
                if (m_model.CurrentPrint.IncludePageNumber)
                {
                    sf.Alignment = StringAlignment.Center;
                    busCenter = new PointF(width / 2, height - (25 + fontHeight / 2));
                    e.Graphics.DrawString(m_pageNumber.ToString(), font, brush, busCenter, sf);
                }

                // The date and time are always right-aligned, 10 units from the right edge, and
                // use the current clock with the chosen format.
                sf.Alignment = StringAlignment.Far;
                if (m_model.CurrentPrint.DateTimePosition == GuiStrings.PositionHeader)
                {
                    topCenter = new PointF(width - 10, 50 - fontHeight / 2);
                    e.Graphics.DrawString(DateTime.Now.ToString(m_model.CurrentPrint.DateTimeFormat), font, brush, topCenter, sf);
                }
                if (m_model.CurrentPrint.DateTimePosition == GuiStrings.PositionFooter)
                {
                    busCenter = new PointF(width - 10, height - 50 - fontHeight / 2);
                    e.Graphics.DrawString(DateTime.Now.ToString(m_model.CurrentPrint.DateTimeFormat), font, brush, busCenter, sf);
                }

                // The image is drawn as a 64-by-64 square at the left edge of the header and/or
                // footer. Its placement follows HeaderFooterPosition; ImgPosition is not read
                // here. A load failure is logged and the rest of the page still prints.
                if (!string.IsNullOrEmpty(m_model.CurrentPrint.ImgPath))
                {
                    try
                    {
                        bmp = (Bitmap)Image.FromFile(m_model.CurrentPrint.ImgPath);

                        if (m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionHeader ||
                            m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionHeaderAndFooter)
                        {
                            RectangleF destRectangleF = new RectangleF(10, 10, 64, 64);
                            e.Graphics.DrawImage(bmp, destRectangleF);
                        }
                        if (m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionFooter ||
                            m_model.CurrentPrint.HeaderFooterPosition == GuiStrings.PositionHeaderAndFooter)
                        {
                            RectangleF destRectangleF = new RectangleF(10, height - 10 - 64, 64, 64);
                            e.Graphics.DrawImage(bmp, destRectangleF);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }

                // The watermark is rotated about the page centre along the diagonal. For an 850 by
                // 1100 page, atan(1100 / 850) is about 52.3 degrees, applied as -52.3.
                if (!string.IsNullOrEmpty(m_model.CurrentPrint.Watermark))
                {
                    Matrix transform = e.Graphics.Transform;
                    e.Graphics.TranslateTransform(-width / 2, -height / 2, MatrixOrder.Append);
                    e.Graphics.RotateTransform(-(float)(Math.Atan((double)height / (double)width) * 180 / Math.PI), MatrixOrder.Append);
                    e.Graphics.TranslateTransform(width / 2, height / 2, MatrixOrder.Append);

                    sf.Alignment = StringAlignment.Center;
                    fontStyle = FontStyle.Bold;
                    font = new Font(m_model.CurrentPrint.SelectedFont, 32, fontStyle);

                    var color = m_model.CurrentPrint.SelectedColor;
                    if (m_model.CurrentPrint.BlackOrWhite)
                        color = Color.Black;
                    // Alpha 70 of 255 makes the 32-point bold watermark translucent over the
                    // graph.
                    color = Color.FromArgb(70, color);

                    brush = new SolidBrush(color);
                    PointF middleCenter = new PointF(width / 2, (height / 2) - e.Graphics.MeasureString(m_model.CurrentPrint.Watermark, font).Height / 2);
                    e.Graphics.DrawString(m_model.CurrentPrint.Watermark, font, brush, middleCenter, sf);
                    // The saved transform is restored so nothing drawn later is rotated.
                    e.Graphics.Transform = transform;
                }

                // With 3 tiles, after the third page m_pageNumber is 4 and 3 > 3 fails, so
                // printing stops and the counter goes back to 1 for the next run.
                m_pageNumber++;
                if (m_bitmaps.Count > m_pageNumber - 1)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    m_pageNumber = 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Preparation of Bitmap for cutting in groups for print
        /// </summary>
        /// <param name="bitmap">Bitmap</param>
        private void PrepareBitmapForCutting(ref Bitmap bitmap)
        {
            // Uses the same printable area as GeneratePagesImages, so the scale chosen here
            // decides how many tiles that method cuts.
            Rectangle pageBounds = m_printDocument.DefaultPageSettings.Bounds;
            Margins pageMargins = m_printDocument.DefaultPageSettings.Margins;

            var printableWidth = pageBounds.Width - pageMargins.Left - pageMargins.Right;
            var printableHeight = pageBounds.Height - pageMargins.Top - pageMargins.Bottom;

            int fitWidth;
            int fitHeight;

            switch (m_model.CurrentPrint.ImageScaleSelectedIndex)
            {
                // Each dimension larger than the printable area is cut to two thirds on its own:
                // 1200 by 600 with a 750 by 1000 area becomes 800 by 600, which still needs two
                // columns of pages.
                case 0: //fit printed on single page
                    fitWidth = bitmap.Width > printableWidth ? bitmap.Width * 2 / 3 : bitmap.Width;
                    fitHeight = bitmap.Height > printableHeight ? bitmap.Height * 2 / 3 : bitmap.Height;
                    break;
                // Stretches to exactly the printable area, ignoring the aspect ratio, so the
                // result is always one page.
                case 1: //fit to page
                    fitWidth = printableWidth;
                    fitHeight = printableHeight;
                    break;
                // Matches the printable width and keeps the aspect ratio: 1500 by 900 with a width
                // of 750 becomes 750 by 450. Integer arithmetic truncates the height.
                case 2: //width
                    fitWidth = printableWidth;
                    fitHeight = bitmap.Height * printableWidth / bitmap.Width;
                    break;
                // ManualScale works as a percentage: 150 turns an 800 by 600 bitmap into 1200 by
                // 900.
                case 3: //manual
                    var dpi = m_model.CurrentPrint.ManualScale;

                    fitWidth = bitmap.Width * dpi / DPI;
                    fitHeight = bitmap.Height * dpi / DPI;
                    break;
                // Any other index passes a 0 by 0 target size to UtilImages.ResizeImage.
                default:
                    fitWidth = 0;
                    fitHeight = 0;
                    break;
            }

            // The caller's reference is replaced by the resized bitmap returned from
            // UtilImages.ResizeImage.
            bitmap = UtilImages.ResizeImage(bitmap, fitWidth, fitHeight);
        }

        /// <summary>
        /// Setting print values
        /// </summary>
        private void SetPrintValues()
        {
            try
            {
                // Real printing is configured from Settings rather than CurrentPrint, and tiles
                // are rebuilt right away for Print to use.
                m_model.IsPrintPreview = false;

                ConfigurePrinter(m_model.Settings);
                GeneratePagesImages();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
    }
}
