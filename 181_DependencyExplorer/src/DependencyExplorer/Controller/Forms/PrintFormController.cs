/*
 * Builds print output for the dependency graph, either as a preview or as a real print job,
 * through one PrintDocument. The constructor clones Settings into CurrentPrint, which holds the
 * form's working state. ConfigurePrinter applies paper, margins, orientation and color to the
 * document. GeneratePagesImages exports the graph as a JPEG, scales it, and cuts it into
 * page-sized bitmaps. Pd_PrintPage then draws one bitmap per page, adding header/footer text, page
 * number, date/time, logo and watermark. Preview runs through ValueChanged with CurrentPrint,
 * while Print reconfigures from Settings and regenerates the pages before sending them to the
 * printer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using DependencyExplorer.Export;
using DependencyExplorer.Model;
using DependencyExplorer.UI.Dialogs;
using DependencyExplorer.View.UI.Dialogs.ProgressForm;
using DependencyExplorer.Utils;
using System.Collections.Generic;

namespace DependencyExplorer.Controller.Forms
{
    internal class PrintFormController
    {
        private const string A4 = "A4";
        /// <summary>
        /// Centimetres per inch. Centimetre margins are divided by this to get inches.
        /// </summary>
        private const float CPI = 2.54f;
        /// <summary>
        /// Divisor that turns the manual scale setting into a factor, so a scale of 150 gives 1.5
        /// times the bitmap size.
        /// </summary>
        private const int DPI = 100;

        private readonly AppSettings m_model;
        private readonly View.UI.PrintForm m_view;
        /// <summary>
        /// Page slices in print order, filled column by column: every slice of the first column
        /// from top to bottom, then the next column.
        /// </summary>
        private IList<Bitmap> m_bitmaps;
        /// <summary>
        /// One-based index of the next slice Pd_PrintPage will draw. It goes back to 1 after the
        /// last page and whenever the printer is reconfigured.
        /// </summary>
        private int m_pageNumber;
        private int m_selectedTab;
        private PrintDocument m_printDocument;

        public PrintFormController(View.UI.PrintForm view)
        {
            //create printer
            m_printDocument = new PrintDocument();

            m_view = view;
            m_model = AppSettings.Instance;
            // Works on a clone so that edits in the form do not touch the saved Settings until
            // they are explicitly assigned back.
            m_model.CurrentPrint = (PrintSettings)m_model.Settings.Clone();
            // The handler is attached before ValueChanged builds the first preview, because the
            // preview renders through the PrintPage event.
            m_printDocument.PrintPage += Pd_PrintPage;
            ValueChanged();
            m_pageNumber = 1;
            m_selectedTab = 0;
        }

        public void ClosingForm()
        {
            m_model.CurrentPrint = null;
        }

        /// <summary>
        /// Returns false and shows a two-part message when no printer name is stored in Settings.
        /// Otherwise it rebuilds the pages from Settings, prints, and reports success.
        /// </summary>
        public bool Print()
        {
            if (string.IsNullOrEmpty(m_model.Settings.PrinterName))
            {

                var sb = new StringBuilder();
                sb.Append(Properties.GuiStrings.NoPrinterSelectedPartOne);
                sb.AppendLine();
                sb.AppendLine();
                sb.Append(Properties.GuiStrings.NoPrinterSelectedPartTwo);
                MetroMessage.Info(m_view, sb.ToString());
                return false;
            }

            SetPrintValues();
            m_printDocument.Print();
            MetroMessage.Info(m_view, Properties.GuiStrings.PrintingIsSuccessful);

            return true;
        }

        /// <summary>
        /// Maps tab index 0–3 to the printer, layout, page and custom text pages. The preview is
        /// shown only for the layout and page tabs. Any other index leaves the view unchanged and
        /// only records the value.
        /// </summary>
        public void SelectTab(int e)
        {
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
        /// Rebuilds the preview from CurrentPrint. The progress bar runs a PrintPreviewExecutor
        /// that receives this controller, and then the document is handed to the view for
        /// rendering. Any failure is logged rather than thrown.
        /// </summary>
        public void ValueChanged()
        {
            try
            {
                m_model.IsPrintPreview = true;
                ConfigurePrinter(m_model.CurrentPrint);
                var progressBarExecutor = new List<IProgressBarExecutor> { new PrintPreviewExecutor(this) };
                EnforceProgressBar.RuleExecutorProgressBar(m_view, progressBarExecutor, false);

                m_view.PrintPreviewDocument = m_printDocument;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Any exception is logged. If it occurs before the page list is created, the previous page
        /// list stays in place.
        /// </summary>
        internal void GeneratePagesImages()
        {
            try
            {
                var printableArea = m_printDocument.DefaultPageSettings.Bounds;
                var margins = m_printDocument.DefaultPageSettings.Margins;

                MemoryStream stream = new MemoryStream();
                ImageExporter imageExporter = new ImageExporter(m_view.GraphControl);

                // PrintSelectedIndex 0 exports the graph as a print image, and any other index
                // exports only the current viewport of the preview.
                if (m_model.CurrentPrint.BlackOrWhite)
                {
                    if (m_model.CurrentPrint.PrintSelectedIndex == 0)
                    {
                        imageExporter.ExportAsPrintImage(stream, "jpeg");
                    }
                    else
                    {
                        imageExporter.ExportPrintPreviewImageAsViewPort(stream, "jpeg");
                    }
                }
                else
                {
                    if (m_model.CurrentPrint.PrintSelectedIndex == 0)
                    {
                        imageExporter.ExportAsPrintImage(stream, "jpeg");
                    }
                    else
                    {
                        imageExporter.ExportPrintPreviewImageAsViewPort(stream, "jpeg");
                    }
                }

                var originalImage = (Bitmap)Image.FromStream(stream);
                // Scaling happens before cutting, so the page count below depends on the chosen
                // scale mode.
                PrepareBitmapForCutting(ref originalImage);

                // Page sizes are in hundredths of an inch and are compared directly with bitmap
                // pixels, so one pixel is treated as one hundredth of an inch.
                var printableWidth = printableArea.Width - margins.Left - margins.Right;
                var printableHeight = printableArea.Height - margins.Top - margins.Bottom;

                // Rounded up so a partial strip still gets its own page. For example, an image
                // 1500 wide with a printable width of 650 gives ceil(2.31) = 3 pages across.
                var numberOfWidthPages = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(originalImage.Width) / Convert.ToDecimal(printableWidth)));
                var numberOfHeightPages = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(originalImage.Height) / Convert.ToDecimal(printableHeight)));

                //Cut the bitmap on many peaces which representing the printer pages
                m_bitmaps = new List<Bitmap>();
                for (var i = 0; i < numberOfWidthPages; i++)
                {
                    for (var j = 0; j < numberOfHeightPages; j++)
                    {
                        Bitmap bmp;
                        // Only slices in the last column or last row can run past the image edge.
                        // Those go to the padded branch, and all others are plain clones of a full
                        // page-sized rectangle.
                        if (i != numberOfWidthPages - 1 && j != numberOfHeightPages - 1)
                        {
                            bmp = originalImage.Clone(new Rectangle(i * printableWidth, j * printableHeight, printableWidth, printableHeight), originalImage.PixelFormat);
                        }
                        else
                        {
                            // Copies only what remains of the image onto a white page-sized
                            // bitmap. In the example above, the third column is 1500 − 2·650 = 200
                            // wide, so the remaining 450 stay white.
                            var cloneWidth = Math.Min(printableWidth, originalImage.Width - i * printableWidth);
                            var cloneHeight = Math.Min(printableHeight, originalImage.Height - j * printableHeight);
                            bmp = new Bitmap(printableWidth, printableHeight, originalImage.PixelFormat);
                            var graphics = Graphics.FromImage(bmp);
                            graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, printableWidth, printableHeight));
                            graphics.DrawImage(originalImage, new Rectangle(0, 0, cloneWidth, cloneHeight), new Rectangle(i * printableWidth, j * printableHeight, cloneWidth, cloneHeight), GraphicsUnit.Pixel);
                        }
                        m_bitmaps.Add(bmp);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
            }
        }

        /// <summary>
        /// Applies one settings object to the shared document and restarts page numbering, so the
        /// next PrintPage call starts at the first slice.
        /// </summary>
        private void ConfigurePrinter(PrintSettings settings)
        {
            m_pageNumber = 1;
            var printDoc = m_printDocument;

            printDoc.PrinterSettings.Copies = (short)settings.NumberOfCopies;

            // With no printer name, the document keeps whatever printer it already has.
            if (!string.IsNullOrEmpty(settings.PrinterName))
            {
                printDoc.PrinterSettings.PrinterName = settings.PrinterName;
            }

            //Set page size
            try
            {
                // Index 1 selects A4, and any other index selects A3. If the printer lists no
                // paper of that kind, First throws; the exception is logged, a warning is shown,
                // and the previous paper size stays.
                if (settings.PageSizeSelectedIndex == 1)
                {
                    printDoc.DefaultPageSettings.PaperSize = printDoc.PrinterSettings.PaperSizes.Cast<PaperSize>().First(size => size.Kind == PaperKind.A4);
                }
                else
                {
                    printDoc.DefaultPageSettings.PaperSize = printDoc.PrinterSettings.PaperSizes.Cast<PaperSize>().First(size => size.Kind == PaperKind.A3);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                MetroMessage.Warning(m_view, Properties.GuiStrings.UnsupportedPageSizeMessage, MessageBoxButtons.OK);
            }

            //Set page orientation
            printDoc.DefaultPageSettings.Landscape = (settings.OrientationSelectedIndex == 1);

            // Margin settings are scaled to hundredths of an inch, the unit Margins uses. For
            // example, 2 cm becomes 200 / 2.54 = 78.74, which rounds to 79.
            var left = settings.MarginLeft * 100f;
            var right = settings.MarginRight * 100f;
            var top = settings.MarginTop * 100f;
            var bottom = settings.MarginBottom * 100f;

            if (settings.Unit.Equals(Properties.GuiStrings.UnitCentimeter))
            {
                left /= CPI;
                right /= CPI;
                top /= CPI;
                bottom /= CPI;
            }

            var margins = new Margins(
                Convert.ToInt32(left),
                Convert.ToInt32(right),
                Convert.ToInt32(top),
                Convert.ToInt32(bottom));
            printDoc.DefaultPageSettings.Margins = margins;

            //Set page color (black or white)
            printDoc.DefaultPageSettings.Color = !settings.BlackOrWhite;
        }

        /// <summary>
        /// Draws one slice per call, scaled into the margin bounds. On top of it come header/footer
        /// text, the page number, date/time, the logo and the watermark. HasMorePages stays true
        /// until every slice in m_bitmaps has been drawn.
        /// </summary>
        private void Pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                // The page color follows the saved Settings, while all text styling below is read
                // from CurrentPrint.
                e.PageSettings.Color = !m_model.Settings.BlackOrWhite;

                int pageWidth = e.PageBounds.Width;
                int pageHeight = e.PageBounds.Height;

                PointF headerPoint;
                PointF footerPoint;

                var destination = new Rectangle(
                    new Point(e.MarginBounds.Left, e.MarginBounds.Top),
                    new Size(e.MarginBounds.Width, e.MarginBounds.Height));

                var image = m_bitmaps[m_pageNumber - 1];

                e.Graphics.DrawImage(image, destination);

                FontStyle style = FontStyle.Regular;
                if (m_model.CurrentPrint.Bold)
                {
                    style = style | FontStyle.Bold;
                }
                if (m_model.CurrentPrint.Italic)
                {
                    style = style | FontStyle.Italic;
                }
                if (m_model.CurrentPrint.Underline)
                {
                    style = style | FontStyle.Underline;
                }

                Font font = new Font(m_model.CurrentPrint.SelectedFont, m_model.CurrentPrint.SelectedFontSize, style);

                Brush brush = new SolidBrush(m_model.CurrentPrint.SelectedColor);
                if (m_model.CurrentPrint.BlackOrWhite) // need to print always in black because the print is in monochrome
                {
                    brush = new SolidBrush(Color.Black);
                }

                StringFormat stringFormat = new StringFormat();

                float textHeight = e.Graphics.MeasureString("A", font).Height;

                // Center takes precedence over left, and if neither flag is set the text is
                // right-aligned. The Y values place the text's midpoint at a fixed offset from the
                // top or bottom page edge.
                if (m_model.CurrentPrint.AlignCenter)
                {
                    stringFormat.Alignment = StringAlignment.Center;

                    headerPoint = new PointF(pageWidth / 2, 50 - textHeight / 2);
                    footerPoint = new PointF(pageWidth / 2, pageHeight - 50 - textHeight / 2);
                }
                else if (m_model.CurrentPrint.AlignLeft)
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    headerPoint = new PointF(10, 50 - textHeight / 2);
                    footerPoint = new PointF(10, pageHeight - 50 - textHeight / 2);
                }
                else
                {
                    stringFormat.Alignment = StringAlignment.Far;
                    headerPoint = new PointF(pageWidth - 10, 100 - textHeight / 2);
                    footerPoint = new PointF(pageWidth - 10, pageHeight - 50 - textHeight / 2);
                }

                if (m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionHeader || m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionHeaderAndFooter)
                {
                    e.Graphics.DrawString(m_model.CurrentPrint.HeaderFooterText, font, brush, headerPoint, stringFormat);
                }

                if (m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionFooter || m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionHeaderAndFooter)
                {
                    e.Graphics.DrawString(m_model.CurrentPrint.HeaderFooterText, font, brush, footerPoint, stringFormat);
                }

                // The page number is always centered, 25 units above the bottom edge, whatever
                // alignment the header/footer text uses.
                if (m_model.CurrentPrint.IncludePageNumber)
                {
                    stringFormat.Alignment = StringAlignment.Center;
                    footerPoint = new PointF(pageWidth / 2, pageHeight - 25 - textHeight / 2);
                    e.Graphics.DrawString(m_pageNumber.ToString(), font, brush, footerPoint, stringFormat);

                }

                // The date/time is always right-aligned at 10 units from the right edge,
                // independent of the text alignment flags.
                stringFormat.Alignment = StringAlignment.Far;
                if (m_model.CurrentPrint.DateTimePosition == Properties.GuiStrings.PositionHeader)
                {
                    headerPoint = new PointF(pageWidth - 10, 50 - textHeight / 2);
                    e.Graphics.DrawString(DateTime.Now.ToString(m_model.CurrentPrint.DateTimeFormat), font, brush, headerPoint, stringFormat);
                }

                if (m_model.CurrentPrint.DateTimePosition == Properties.GuiStrings.PositionFooter)
                {
                    footerPoint = new PointF(pageWidth - 10, pageHeight - 50 - textHeight / 2);
                    e.Graphics.DrawString(DateTime.Now.ToString(m_model.CurrentPrint.DateTimeFormat), font, brush, footerPoint, stringFormat);
                }

                // The logo is loaded from disk for each page and drawn at 64×64 in the left
                // corner. Its top or bottom placement follows HeaderFooterPosition. A load failure
                // is logged and the rest of the page still prints.
                if (!string.IsNullOrEmpty(m_model.CurrentPrint.ImgPath))
                {
                    try
                    {
                        image = (Bitmap)Image.FromFile(m_model.CurrentPrint.ImgPath);

                        if (m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionHeader || m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionHeaderAndFooter)
                        {
                            var rect = new RectangleF(10, 10, 64, 64);
                            e.Graphics.DrawImage(image, rect);
                        }

                        if (m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionFooter || m_model.CurrentPrint.HeaderFooterPosition == Properties.GuiStrings.PositionHeaderAndFooter)
                        {
                            var rect = new RectangleF(10, pageHeight - 10 - 64, 64, 64);
                            e.Graphics.DrawImage(image, rect);
                        }                    
                    }
                    catch (Exception exception)
                    {
                        Logger.Exception(exception);
                    }
                }

                if (!string.IsNullOrEmpty(m_model.CurrentPrint.Watermark))
                {
                    // Rotates about the page centre by −atan(height/width) so the text runs along
                    // the diagonal. For an 827×1169 page that is about −54.7°. The saved transform
                    // is restored afterwards.
                    var saveTransformation = e.Graphics.Transform;
                    e.Graphics.TranslateTransform(-pageWidth / 2, -pageHeight / 2, MatrixOrder.Append);
                    e.Graphics.RotateTransform((float)(-(Math.Atan((double)pageHeight / pageWidth) * 180 / Math.PI)), MatrixOrder.Append);
                    e.Graphics.TranslateTransform(pageWidth / 2, pageHeight / 2, MatrixOrder.Append);

                    stringFormat.Alignment = StringAlignment.Center;

                    style = FontStyle.Bold;
                    font = new Font(m_model.CurrentPrint.SelectedFont, 32, style);

                    var color = m_model.CurrentPrint.SelectedColor;
                    if (m_model.CurrentPrint.BlackOrWhite)
                    {
                        color = Color.Black;
                    }
                    // Alpha 70 out of 255 makes the watermark semi-transparent over the graph.
                    color = Color.FromArgb(70, color);

                    brush = new SolidBrush(color);

                    var watermarkPoint = new PointF(pageWidth / 2, pageHeight / 2 - e.Graphics.MeasureString(m_model.CurrentPrint.Watermark, font).Height / 2);
                    e.Graphics.DrawString(m_model.CurrentPrint.Watermark, font, brush, watermarkPoint, stringFormat);

                    e.Graphics.Transform = saveTransformation;
                }

                // The counter doubles as the index of the next slice. When it passes the last
                // slice, printing stops and it goes back to 1 for the next preview or print run.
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
            catch (Exception exception)
            {
                Logger.Exception(exception);
            }
        }

        /// <summary>
        /// Replaces the bitmap with a resized copy whose size depends on the scale mode. Any
        /// unlisted index passes zero width and height to the resize.
        /// </summary>
        private void PrepareBitmapForCutting(ref Bitmap bitmap)
        {
            //Original bitmap resizing
            var printableArea = m_printDocument.DefaultPageSettings.Bounds;
            var margins = m_printDocument.DefaultPageSettings.Margins;

            var width = printableArea.Width - margins.Left - margins.Right;
            var height = printableArea.Height - margins.Top - margins.Bottom;

            int imageWidth;
            int imageHeight;

            switch (m_model.CurrentPrint.ImageScaleSelectedIndex)
            {
                case 0: // Shrink on single page
                    // Each side that exceeds the printable size is reduced to two thirds
                    // independently. For example, 1200×600 on a 650×900 area becomes 800×600.
                    imageWidth = bitmap.Width > width ? bitmap.Width * 2 / 3 : bitmap.Width;
                    imageHeight = bitmap.Height > height ? bitmap.Height * 2 / 3 : bitmap.Height;
                    break;
                case 1: // Printable area (Fit at Page)
                    imageWidth = width;
                    imageHeight = height;
                    break;
                case 2: // Page Width
                    imageWidth = width;
                    // Keeps the aspect ratio with integer arithmetic. For example, 1300×800 at
                    // width 650 gives a height of 800·650/1300 = 400.
                    imageHeight = bitmap.Height * width / bitmap.Width;
                    break;
                case 3: // Manual
                    var scale = m_model.CurrentPrint.ManualScale;
                    imageWidth = bitmap.Width * scale / DPI;
                    imageHeight = bitmap.Height * scale / DPI;
                    break;
                default:
                    imageWidth = 0;
                    imageHeight = 0;
                    break;
            }

            bitmap = UtilImages.ResizeImage(bitmap, imageWidth, imageHeight);
        }

        /// <summary>
        /// Switches off preview mode and rebuilds the pages from the saved Settings rather than
        /// CurrentPrint, so the printed output uses the stored configuration.
        /// </summary>
        private void SetPrintValues()
        {
            try
            {
                m_model.IsPrintPreview = false;

                ConfigurePrinter(m_model.Settings);
                GeneratePagesImages();
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
            }
        }
    }
}
