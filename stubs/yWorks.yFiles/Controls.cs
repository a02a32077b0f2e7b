// Stand-in for the yFiles graph library: the graph control that paints the graph, its render contexts and the image exporters.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;

namespace yWorks.Controls
{
    public interface IVisual
    {
        void Paint(IRenderContext context, Graphics graphics);
    }

    public interface ICanvasContext
    {
        CanvasControl CanvasControl { get; }

        double Zoom { get; }

        double HitTestRadius { get; }
    }

    public interface IRenderContext : ICanvasContext
    {
        Graphics Graphics { get; }

        RectD Clip { get; }

        Matrix Transform { get; }
    }

    internal class RenderContext : IRenderContext, IInputModeContext
    {
        public CanvasControl CanvasControl { get; set; }

        public double Zoom { get; set; } = 1;

        public double HitTestRadius { get; set; } = 3;

        public Graphics Graphics { get; set; }

        public RectD Clip { get; set; }

        public Matrix Transform { get; set; }

        public IInputMode ParentInputMode { get; set; }
    }

    /// <summary>
    /// A WinForms control that shows world coordinates at a zoom.
    /// </summary>
    public class CanvasControl : Control
    {
        public CanvasControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Zoom = 1;
        }

        public double Zoom { get; set; }

        public PointD ViewPoint { get; set; }

        public RectD ContentRect { get; set; }

        public RectD Viewport => new RectD(ViewPoint.X, ViewPoint.Y, Width / Zoom, Height / Zoom);

        public double MinimumZoom { get; set; } = 0.01;

        public double MaximumZoom { get; set; } = 30;

        public virtual void UpdateContentRect()
        {
        }

        public void FitContent()
        {
            UpdateContentRect();
            RectD content = ContentRect;
            if (content.IsEmpty || content.Width <= 0 || content.Height <= 0 || Width <= 0 || Height <= 0)
                return;
            Zoom = Math.Min(1, Math.Min(Width / content.Width, Height / content.Height));
            ViewPoint = new PointD(content.CenterX - Width / Zoom / 2, content.CenterY - Height / Zoom / 2);
            Invalidate();
        }

        /// <summary>
        /// Paints the world rectangle onto graphics, whose origin is the rectangle's top left corner.
        /// </summary>
        public virtual void Render(Graphics graphics, RectD world, double zoom)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, Viewport, Zoom);
        }
    }

    /// <summary>
    /// Shows an IGraph: edges, then nodes, then labels, each painted by its style.
    /// </summary>
    public class GraphControl : CanvasControl
    {
        private IGraph m_graph = new DefaultGraph();

        public IGraph Graph
        {
            get => m_graph;
            set
            {
                m_graph = value;
                Invalidate();
            }
        }

        public override void UpdateContentRect()
        {
            var context = new RenderContext { CanvasControl = this, Zoom = Zoom };
            RectD content = RectD.Empty;
            foreach (INode node in Graph.Nodes)
                content = RectD.Add(content, node.Style != null ? node.Style.Renderer.GetBoundsProvider(node, node.Style).GetBounds(context) : node.Layout.ToRectD());
            foreach (IEdge edge in Graph.Edges)
                if (edge.Style != null)
                    content = RectD.Add(content, edge.Style.Renderer.GetBoundsProvider(edge, edge.Style).GetBounds(context));
            foreach (ILabel label in Graph.Labels)
                content = RectD.Add(content, label.GetLayout().GetBounds());
            ContentRect = content;
        }

        public void FitGraphBounds()
        {
            FitContent();
        }

        public override void Render(Graphics graphics, RectD world, double zoom)
        {
            GraphicsState state = graphics.Save();
            graphics.ScaleTransform((float) zoom, (float) zoom);
            graphics.TranslateTransform((float) -world.X, (float) -world.Y);
            var context = new RenderContext { CanvasControl = this, Zoom = zoom, Graphics = graphics, Clip = world, Transform = graphics.Transform };
            foreach (IEdge edge in Graph.Edges)
                if (edge.Style != null && edge.Style.Renderer.GetVisibilityTestable(edge, edge.Style).IsVisible(context, world))
                    edge.Style.Renderer.GetVisualCreator(edge, edge.Style).CreateVisual(context)?.Paint(context, graphics);
            foreach (INode node in Graph.Nodes)
                if (node.Style != null && node.Style.Renderer.GetVisibilityTestable(node, node.Style).IsVisible(context, world))
                    node.Style.Renderer.GetVisualCreator(node, node.Style).CreateVisual(context)?.Paint(context, graphics);
            foreach (ILabel label in Graph.Labels)
                if (label.Style != null)
                    label.Style.Renderer.GetVisualCreator(label, label.Style).CreateVisual(context)?.Paint(context, graphics);
            graphics.Restore(state);
        }
    }

    /// <summary>
    /// What part of the world an export takes, at which scale and with which margins.
    /// </summary>
    public class ContextConfigurator
    {
        public ContextConfigurator(RectD worldBounds)
            : this(worldBounds, 1)
        {
        }

        public ContextConfigurator(RectD worldBounds, double scale)
        {
            WorldBounds = worldBounds;
            Scale = scale;
            Zoom = 1;
        }

        public RectD WorldBounds { get; set; }

        public double Scale { get; set; }

        public double Zoom { get; set; }

        public InsetsD Margins { get; set; }

        public Size CalculateViewSize()
        {
            int width = (int) Math.Ceiling(WorldBounds.Width * Scale + Margins.HorizontalInsets);
            int height = (int) Math.Ceiling(WorldBounds.Height * Scale + Margins.VerticalInsets);
            return new Size(Math.Max(width, 1), Math.Max(height, 1));
        }
    }

    public interface IImageExporter
    {
        void Export(CanvasControl canvas, Stream stream);
    }

    internal static class ExportRenderer
    {
        public static void Draw(CanvasControl canvas, ContextConfigurator configuration, Graphics graphics, Brush background, Size size)
        {
            if (background != null)
                graphics.FillRectangle(background, 0, 0, size.Width, size.Height);
            graphics.TranslateTransform((float) configuration.Margins.Left, (float) configuration.Margins.Top);
            canvas.Render(graphics, configuration.WorldBounds, configuration.Scale);
        }
    }

    /// <summary>
    /// Writes the configured world rectangle as a bitmap (PNG, JPEG, BMP, GIF or TIFF by the MIME type in OutputFormat).
    /// </summary>
    public class PixelImageExporter : IImageExporter
    {
        public PixelImageExporter(ContextConfigurator configuration)
        {
            Configuration = configuration;
            OutputFormat = "image/png";
            Background = Brushes.White;
            Quality = 0.9;
        }

        public ContextConfigurator Configuration { get; }

        public string OutputFormat { get; set; }

        public Brush Background { get; set; }

        public double Quality { get; set; }

        public SmoothingMode SmoothingMode { get; set; }

        public TextRenderingHint TextRenderingHint { get; set; }

        public PixelOffsetMode PixelOffsetMode { get; set; }

        public InterpolationMode InterpolationMode { get; set; }

        public Bitmap ExportToBitmap(CanvasControl canvas)
        {
            Size size = Configuration.CalculateViewSize();
            var bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode;
                graphics.TextRenderingHint = TextRenderingHint;
                graphics.PixelOffsetMode = PixelOffsetMode;
                graphics.InterpolationMode = InterpolationMode;
                ExportRenderer.Draw(canvas, Configuration, graphics, Background, size);
            }
            return bitmap;
        }

        public void Export(CanvasControl canvas, Stream stream)
        {
            using (Bitmap bitmap = ExportToBitmap(canvas))
            {
                ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => string.Equals(c.MimeType, OutputFormat, StringComparison.OrdinalIgnoreCase));
                if (codec == null)
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return;
                }
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long) Math.Round(Math.Max(0, Math.Min(1, Quality)) * 100));
                bitmap.Save(stream, codec, parameters);
            }
        }
    }

    /// <summary>
    /// Writes the configured world rectangle as an enhanced metafile.
    /// </summary>
    public class EmfImageExporter : IImageExporter
    {
        public EmfImageExporter(ContextConfigurator configuration)
        {
            Configuration = configuration;
        }

        public ContextConfigurator Configuration { get; }

        public void Export(CanvasControl canvas, Stream stream)
        {
            Size size = Configuration.CalculateViewSize();
            using (var reference = new Bitmap(1, 1))
            using (Graphics referenceGraphics = Graphics.FromImage(reference))
            {
                IntPtr hdc = referenceGraphics.GetHdc();
                try
                {
                    using (var metafile = new Metafile(stream, hdc, new Rectangle(0, 0, size.Width, size.Height), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual))
                    using (Graphics graphics = Graphics.FromImage(metafile))
                        ExportRenderer.Draw(canvas, Configuration, graphics, null, size);
                }
                finally
                {
                    referenceGraphics.ReleaseHdc(hdc);
                }
            }
        }
    }
}

namespace yWorks.Controls.Input
{
    public interface IInputMode
    {
    }

    public interface IInputModeContext : ICanvasContext
    {
        IInputMode ParentInputMode { get; }
    }

    public static class Contexts
    {
        public static IInputModeContext CreateInputModeContext(CanvasControl canvas, IInputMode parent, ICanvasContext context)
        {
            return new RenderContext { CanvasControl = canvas, ParentInputMode = parent, Zoom = context?.Zoom ?? canvas?.Zoom ?? 1, HitTestRadius = context?.HitTestRadius ?? 3 };
        }
    }
}
