/*
 * Renders the graph shown in a GraphControl to image files, EMF files meant for PDF, and print
 * preview streams. Each export builds a ContextConfigurator from the chosen world rectangle, with
 * 20-unit margins and a scale capped so large graphs give smaller images. That configurator is
 * handed to an EMF or pixel exporter, which writes to the given file or stream. IOExceptions
 * during export are logged, and some paths also show an error message.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using SelsaRen.Common.DependencyExplorer.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using yWorks.Controls;
using yWorks.Geometry;

namespace SelsaRen.Common.DependencyExplorer.Export
{
	class ImageExporter
	{
		private readonly GraphControl m_view;

		public ImageExporter(GraphControl view)
		{
			m_view = view;
		}

		public void ExportAsPrintImage(Stream stream, string format)
		{
			// The content rectangle is padded by 20 units on each side before export.
			ExportPrintPreviewImage(stream, "image/" + format, GetContentRect());
		}

		public string ExportImageForPdf(string fileName, RectD exportRect)
		{
			var view = m_view;
			var area = exportRect;
			view = new GraphControl();
			view.Graph = m_view.Graph;
            
			var config = GetConfig(area);
            
			// The returned path is this .emf name even when the export logged an IOException.
			var emfFileName = fileName + ".emf";
			var fs = new FileStream(emfFileName, FileMode.Create, FileAccess.Write);

			var exporter = new EmfImageExporter(config);
			try
			{
				exporter.Export(m_view, fs);
			}
			catch (IOException ex)
			{
				Logger.Exception(ex);

			}
			finally
			{
				fs.Flush();
				fs.Close();
			}

			return emfFileName;
		}

		public void ExportImageToFile(string fileName, string format, RectD exportRect)
		{
			var view = m_view;
			var area = exportRect;
			var ps = new DevExpress.XtraPrinting.PrintingSystem();
			view = new GraphControl();
			view.Graph = m_view.Graph;
            
			var config = GetConfig(area);

			var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			// EMF goes through the vector exporter; every other format goes through the pixel
			// exporter with the view's background color.
			if (format == "image/emf")
			{
				var exporter = new EmfImageExporter(config);
				bool failed = false;
				try
				{
					exporter.Export(m_view, fs);
				}
				catch (IOException ex)
				{
					Logger.Exception(ex);
					MetroMessage.Message(m_view, GuiStrings.ExportAsImageErrorMessage, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					failed = true;
				}
				finally
				{
					fs.Flush();
					fs.Close();
				}
				// The incomplete file is removed, so the caller does not report it as exported.
				if (failed)
					File.Delete(fileName);
			}

			else
			{
				var pixelImageExporter = new PixelImageExporter(config);
				AddExportParameters(pixelImageExporter, format);
				pixelImageExporter.OutputFormat = format;
				pixelImageExporter.Background = new SolidBrush(m_view.BackColor);

				var exporter = pixelImageExporter;

				try
				{
					// An IOException here is only logged, and the written file is kept.
					exporter.Export(view, fs);
				}
				catch (IOException ex)
				{
					Logger.Exception(ex);
				}
				finally
				{
					fs.Flush();
					fs.Close();
				}
			}
		}

		public void ExportPrintPreviewImage(Stream stream, string format, RectD exportRect)
		{
			var view = m_view;
			var area = exportRect;
			IImageExporter exporter;

			var config = GetConfig(area);
			var pixelImageExporter = new PixelImageExporter(config);
			AddExportParameters(pixelImageExporter, format);
			pixelImageExporter.OutputFormat = format;
			// Black-and-white printing forces a white background; otherwise the view's own
			// background color is used.
			if (AppSettings.Instance.CurrentPrint.BlackOrWhite)
				pixelImageExporter.Background = Brushes.White;
			else pixelImageExporter.Background = new SolidBrush(m_view.BackColor);
			
			exporter = pixelImageExporter;

			try
			{
				// The node style is switched to the print style only for this export and set back
				// afterwards, including after a logged IOException.
				global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle.PrintPreviewStyle(m_view, AppSettings.Instance.CurrentPrint.BlackOrWhite);
				exporter.Export(view, stream);
			}
			catch (IOException ioException)
			{
				Logger.Exception(ioException);
				MetroMessage.Message(m_view, GuiStrings.ExportAsImageErrorMessage, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle.PrintPreviewStyle(m_view, false);
		}

		public void ExportPrintPreviewImageAsViewPort(Stream stream,string format)
		{
			ExportPrintPreviewImage(stream, "image/" + format, m_view.Viewport);
		}

		private void AddExportParameters(PixelImageExporter pixelImageExport, string format)
		{
			// Only JPEG output gets Quality set to 1; every format gets the same smoothing, text
			// and interpolation settings.
			if (format.Equals("image/jpeg"))
				pixelImageExport.Quality = 1;
			pixelImageExport.SmoothingMode = SmoothingMode.AntiAlias;
			pixelImageExport.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			pixelImageExport.PixelOffsetMode = PixelOffsetMode.HighQuality;
			pixelImageExport.InterpolationMode = InterpolationMode.HighQualityBicubic;
		}

		private ContextConfigurator GetConfig(RectD worldBounds)
		{
			var config = new ContextConfigurator(worldBounds, 1);
			SetScale(config);

			const int left = 20, right = 20, top = 20, bottom = 20;
			config.Margins = new InsetsD(left, bottom, right, top);

			return config;
		}

		private RectD GetContentRect()
		{
			var rectD = m_view.ContentRect;
			// For example, content at (100, 50) sized 300 x 200 becomes (80, 30) sized 340 x 240.
			return new RectD(rectD.X - 20, rectD.Y - 20, rectD.Width + 40, rectD.Height + 40);
		}

		/// <summary>
		/// Sets a scale such that the resulting image is not too big.
		/// </summary>
		private void SetScale(ContextConfigurator config)
		{
			config.Zoom = m_view.Zoom;
			// For example, bounds of 30000 x 20000 give 23000 / 50000 * 2 = 0.92, while bounds of
			// 10000 x 3000 give about 3.5, which is capped to 1. A zero-sized rectangle divides to
			// infinity and is capped to 1, and a negative result falls back to 1.
			double scale = Math.Min(23000 / (config.WorldBounds.Width + config.WorldBounds.Height) * 2, 1);
			if (scale <= 0)
			{
				scale = 1;
			}
			config.Scale = scale;
		}
	}
}
