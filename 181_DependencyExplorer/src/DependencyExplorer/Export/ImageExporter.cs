using System;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using SelsaRen.Common.Logging;
using DevExpress.XtraPrinting;
using DependencyExplorer.Properties;
using DependencyExplorer.View.Styles.NodeStyle;
using yWorks.Canvas;
using yWorks.Canvas.Geometry.Structs;
using yWorks.Canvas.IO;
using yWorks.yFiles.UI;
using EmfImageExporter = yWorks.Canvas.IO.EmfImageExporter;
using GraphControl = yWorks.yFiles.UI.GraphControl;
using IOException = System.IO.IOException;
using SmoothingMode = System.Drawing.Drawing2D.SmoothingMode;

namespace DependencyExplorer.Export
{
    /// <summary>
    /// Exports the graph shown in a <see cref="GraphControl"/> to an image file.
    /// </summary>
    internal class ImageExporter
    {
        readonly GraphControl m_view;

        public ImageExporter(GraphControl view)
        {
            m_view = view;
        }

        /// <summary>
        /// Exports the given view to an image file by the specified format.
        /// </summary>
        /// <param name="fileName">The result image output file name.</param>
        /// <param name="format">The MIME type of the output image format. Only
        /// <c>&quot;image/bmp&quot;</c>,
        /// <c>&quot;image/gif&quot;</c>,
        /// <c>&quot;image/jpeg&quot;</c>,
        /// <c>&quot;image/emf&quot;</c> (Windows only), and
        /// <c>&quot;image/png&quot;</c> are supported.</param>
        /// <param name="exportRect">The rectangle that should be exported. The unit
        /// is world units.</param>
        public void ExportImageToFile(string fileName, string format, RectD exportRect)
        {
            // The pixel export renders through a separate control that shares this view's graph.
            // The EMF export below renders the view itself.
            GraphControl graph = m_view;
            RectD rect = exportRect;
            PrintingSystem printer = new PrintingSystem();
            graph = new GraphControl { Graph = m_view.Graph };
            
            ContextConfigurator config = GetConfig(rect);

            // FileMode.Create overwrites an existing file. The stream is closed in every path
            // below, including when export fails.
            FileStream outputStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);

            // EMF is vector output, so the pixel quality settings and the background colour are
            // not applied. FillBackground paints the background instead.
            if (format == "image/emf")
            {
                IImageExporter exporter =
                    new EmfImageExporter(config)
                    {FillBackground = true};
                bool failed = false;
                try
                {
                    exporter.Export(m_view, outputStream);
                }
                catch (IOException e)
                {
                    Logger.Exception(e);    
                    SelsaRen.Common.UI.Forms.MetroMessage.Message(m_view, GuiStrings.ExportAsImageErrorMessage,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    failed = true;
                }
                finally
                {
                    outputStream.Flush();
                    outputStream.Close();   
                }
                // The incomplete file is removed, so the caller does not report it as exported.
                if (failed)
                    System.IO.File.Delete(fileName);
                return;
            }

            IImageExporter bitmapExporter;

            // The name notwithstanding, this exporter writes whichever pixel format is given,
            // including bmp, gif and jpeg.
            PixelImageExporter pngExporter = new PixelImageExporter(config);
            AddExportParameters(pngExporter, format);
            
            pngExporter.OutputFormat = format;
            pngExporter.BackColor = m_view.BackColor;

            
            bitmapExporter = pngExporter;
            try
            {
                bitmapExporter.Export(graph, outputStream);
            }
            catch (IOException e)
            {
                Logger.Exception(e);
            }
            finally
            {
                outputStream.Flush();
                outputStream.Close();
            }


        }

        /// <summary>
        /// Exports the given view to an image file for pdf.
        /// </summary>
        /// <param name="fileName">The result image output file name.</param>
        /// <param name="exportRect">The rectangle that should be exported. The unit
        /// is world units.</param>
        public string ExportImageForPdf(string fileName, RectD exportRect)
        {
            GraphControl graph = m_view;
            RectD rect = exportRect;
            graph = new GraphControl { Graph = m_view.Graph };

            ContextConfigurator config = GetConfig(rect);

            // ".emf" is appended to the given name rather than replacing an extension. For
            // example, "report" becomes "report.emf". The returned path is the file actually
            // written.
            string pdfImageName = fileName + ".emf";
            FileStream outputStream = new FileStream(pdfImageName, FileMode.Create, FileAccess.Write);

            IImageExporter exporter =
                new EmfImageExporter(config)
                { FillBackground = true };
            try
            {
                exporter.Export(m_view, outputStream);
            }
            catch (IOException e)
            {
                Logger.Exception(e);
            }
            finally
            {
                outputStream.Flush();
                outputStream.Close();
            }

            return pdfImageName;


        }

        /// <summary>
        /// Exports the graph of the view to a stream with given format.
        /// </summary>
        /// <param name="stream">The stream to be exported.</param>
        /// <param name="format">The MIME type of the output image format. Only
        /// <c>&quot;image/bmp&quot;</c>,
        /// <c>&quot;image/gif&quot;</c>,
        /// <c>&quot;image/jpeg&quot;</c>,
        /// <c>&quot;image/emf&quot;</c> (Windows only), and
        /// <c>&quot;image/png&quot;</c> are supported.</param>
        /// <param name="exportRect">The rectangle that should be exported. The unit
        /// is world units.</param>
        public void ExportPrintPreviewImage(Stream stream, string format, RectD exportRect)
        {    
            GraphControl graph = m_view;
            RectD rect = exportRect;
            IImageExporter bitmapExporter;
            ContextConfigurator config = GetConfig(rect);

            PixelImageExporter pngExporter = new PixelImageExporter(config);

            AddExportParameters(pngExporter, format);

            pngExporter.OutputFormat = format;

            // In black-and-white printing the background is forced to white, matching the node
            // styling switched on below.
            if (AppSettings.Instance.CurrentPrint.BlackOrWhite)
            {
                pngExporter.BackColor = System.Drawing.Color.White;
            }
            else
            {
                pngExporter.BackColor = m_view.BackColor;
            }
            
            bitmapExporter = pngExporter;
            try
            {
                // Node styles are switched to print-preview mode only for the duration of this
                // export.
                NodeStyle.PrintPreviewStyle(m_view, AppSettings.Instance.CurrentPrint.BlackOrWhite);
                bitmapExporter.Export(graph, stream);

            }
            catch (IOException e)
            {
                Logger.Exception(e);
                SelsaRen.Common.UI.Forms.MetroMessage.Message(m_view, GuiStrings.ExportAsImageErrorMessage,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            // Restores the normal node styling after the export attempt, also when an IOException
            // was logged and a message shown.
            NodeStyle.PrintPreviewStyle(m_view, false);

            
        }
        /// <summary>
        /// Pads the content bounds by 20 world units on each side. For example, content at (0,0)
        /// sized 100x50 becomes (-20,-20) sized 140x90.
        /// </summary>
        private RectD GetContentRect()
        {
            RectD target = m_view.ContentRect;
            double margin = 20;
            return new RectD(target.X - margin, target.Y - margin, target.Width + 2 * margin,
                             target.Height + 2 * margin);
        }
        /// <summary>
        /// The bare format name gets an "image/" prefix, so "png" becomes "image/png".
        /// </summary>
        public void ExportAsPrintImage(Stream stream, string format)
        {
            ExportPrintPreviewImage(stream, "image/" + format, GetContentRect());
        }

        /// <summary>
        /// Exports the given view to a stream with given format.
        /// </summary>
        /// <param name="stream">The stream to be exported.</param>
        /// <param name="format">The format of the graph export.</param>
        public void ExportPrintPreviewImageAsViewPort(Stream stream, string format)
        {
            // Exports only what is currently visible, not the whole graph.
            ExportPrintPreviewImage(stream, "image/" + format, m_view.Viewport);
        }

        #region HelperMethodes

        private void SetScale(ContextConfigurator config)
        {
            // The view's current zoom is carried over into the export.
            config.Zoom = m_view.Zoom;

            // Large exports are scaled down so that width plus height lands near 46000 units, and
            // scale never exceeds 1. For example, a sum of 46000 gives 23000/46000*2 = 1, and a
            // sum of 92000 gives 0.5.
            double scale = Math.Min(23000 / (config.WorldBounds.Width + config.WorldBounds.Height) * 2, 1);
            // An empty or negative bounds sum would give a scale that is not positive, so the
            // scale falls back to 1.
            if (scale <= 0)
            {
                scale = 1;
            }
            config.Scale = scale;
        }

        private ContextConfigurator GetConfig(RectD worldBounds)
        {

            //We use the ContextConfigurator for a fine grained control. 
            ContextConfigurator config= new ContextConfigurator(worldBounds);

            //Set zoom and scale acording to the result image rect size
            SetScale(config);

            double marginLeft = 20;
            double marginRight = 20;
            double marginTop = 20;
            double marginBottom = 20;

            // This margin is added on top of the export rectangle, which callers may already have
            // padded.
            config.Margin = new InsetsD(marginLeft, marginTop, marginRight, marginBottom);

            return config;
        }

        //Adds the export quality 
        private void AddExportParameters(PixelImageExporter pixelImageExport, string format)
        {

            // Quality is set for JPEG only. The other formats keep the exporter's default.
            if (format.Equals("image/jpeg"))
            {
                pixelImageExport.Quality = 1;
            }

            // High-quality smoothing, text, pixel-offset and interpolation settings apply to every
            // pixel format.
            SmoothingMode sm = SmoothingMode.AntiAlias;
            TextRenderingHint tr = TextRenderingHint.AntiAlias;
            PixelOffsetMode pf = PixelOffsetMode.HighQuality;
            InterpolationMode intr = InterpolationMode.HighQualityBicubic;

            pixelImageExport.SmoothingMode = sm;
            pixelImageExport.TextRenderingHint = tr;
            pixelImageExport.PixelOffsetMode = pf;
            pixelImageExport.InterpolationMode = intr;

        }
        #endregion


    }
}
