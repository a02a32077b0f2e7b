// Stand-in for the yFiles graph library: the graph control that paints the graph, its render contexts and the image exporters.
using System;
using System.Collections.Generic;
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
        private double m_zoom = 1;

        public CanvasControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            // The children the library's control holds: a host of the canvas, then the horizontal and the vertical scroll bar.
            Controls.Add(new Control { Visible = false });
            Controls.Add(new HScrollBar { Dock = DockStyle.Bottom, Visible = false });
            Controls.Add(new VScrollBar { Dock = DockStyle.Right, Visible = false });
        }

        public double Zoom
        {
            get => m_zoom;
            set
            {
                if (m_zoom == value)
                    return;
                m_zoom = value;
                ZoomChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        public event EventHandler ZoomChanged;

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
        private static readonly List<WeakReference<GraphControl>> s_controls = new List<WeakReference<GraphControl>>();
        private IGraph m_graph = new DefaultGraph();

        public GraphControl()
        {
            Selection = new GraphSelection(Invalidate);
            lock (s_controls)
                s_controls.Add(new WeakReference<GraphControl>(this));
        }

        /// <summary>
        /// The graph controls that show the graph (or a filtered view of it).
        /// </summary>
        internal static IEnumerable<GraphControl> Shown(IGraph graph)
        {
            lock (s_controls)
            {
                s_controls.RemoveAll(r => !r.TryGetTarget(out _));
                return s_controls.Select(r => r.TryGetTarget(out GraphControl c) ? c : null)
                    .Where(c => c != null && GraphEditingExtensions.Unwrap(c.Graph) == graph).ToList();
            }
        }

        public GraphSelection Selection { get; }

        public IModelItem CurrentItem { get; set; }

        public IInputMode InputMode { get; set; }

        public IInputModeContext InputModeContext => Contexts.CreateInputModeContext(this, InputMode, null);

        public GraphModelManager GraphModelManager { get; } = new GraphModelManager();

        public bool LimitFitContentZoom { get; set; }

        public ScrollBarVisibility HorizontalScrollBarPolicy { get; set; }

        public ScrollBarVisibility VerticalScrollBarPolicy { get; set; }

        public PointD ToWorldCoordinates(PointD viewPoint) => new PointD(ViewPoint.X + viewPoint.X / Zoom, ViewPoint.Y + viewPoint.Y / Zoom);

        public void ZoomTo(PointD center, double zoom)
        {
            Zoom = Math.Max(MinimumZoom, Math.Min(MaximumZoom, zoom));
            ViewPoint = new PointD(center.X - Width / Zoom / 2, center.Y - Height / Zoom / 2);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            UpdateContentRect();
            UpdateScrollBar((ScrollBar) Controls[1], HorizontalScrollBarPolicy, ContentRect.X, ContentRect.Width, Viewport.X, Viewport.Width);
            UpdateScrollBar((ScrollBar) Controls[2], VerticalScrollBarPolicy, ContentRect.Y, ContentRect.Height, Viewport.Y, Viewport.Height);
        }

        /// <summary>
        /// Shows a scroll bar as its policy says (as needed: while the content is larger than the view) with its thumb where the
        /// view is in the content (range 0 to 100).
        /// </summary>
        private static void UpdateScrollBar(ScrollBar bar, ScrollBarVisibility policy, double contentStart, double contentSize, double viewStart, double viewSize)
        {
            bool show = policy == ScrollBarVisibility.Always || (policy == ScrollBarVisibility.AsNeeded && contentSize > viewSize);
            if (bar.Visible != show)
                bar.Visible = show;
            if (!show || contentSize <= 0)
                return;
            bar.Maximum = 100;
            bar.LargeChange = Math.Max(1, Math.Min(100, (int) (viewSize / contentSize * 100)));
            double free = contentSize - viewSize;
            int value = free <= 0 ? 0 : (int) ((viewStart - contentStart) / free * (bar.Maximum - bar.LargeChange));
            bar.Value = Math.Max(0, Math.Min(bar.Maximum - bar.LargeChange, value));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            (InputMode as GraphEditorInputMode)?.OnClick(this, ToWorldCoordinates(new PointD(e.X, e.Y)), e.Button, e.Clicks);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            (InputMode as GraphEditorInputMode)?.OnMove(this, ToWorldCoordinates(new PointD(e.X, e.Y)));
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (InputMode is GraphEditorInputMode mode && mode.MouseHoverInputMode != null)
            {
                System.Drawing.Point client = PointToClient(MousePosition);
                mode.MouseHoverInputMode.Show(this, ToWorldCoordinates(new PointD(client.X, client.Y)), MousePosition);
            }
        }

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
            foreach (ICanvasObjectGroup group in GraphModelManager.Order)
            {
                if (group == GraphModelManager.EdgeGroup)
                    foreach (IEdge edge in Graph.Edges)
                        if (edge.Style != null && edge.Style.Renderer.GetVisibilityTestable(edge, edge.Style).IsVisible(context, world))
                            edge.Style.Renderer.GetVisualCreator(edge, edge.Style).CreateVisual(context)?.Paint(context, graphics);
                if (group == GraphModelManager.NodeGroup)
                    foreach (INode node in Graph.Nodes)
                        if (node.Style != null && node.Style.Renderer.GetVisibilityTestable(node, node.Style).IsVisible(context, world))
                            node.Style.Renderer.GetVisualCreator(node, node.Style).CreateVisual(context)?.Paint(context, graphics);
                if (group == GraphModelManager.EdgeLabelGroup || group == GraphModelManager.NodeLabelGroup)
                    foreach (ILabel label in Graph.Labels)
                        if (label.Style != null && (label.Owner is INode) == (group == GraphModelManager.NodeLabelGroup))
                            label.Style.Renderer.GetVisualCreator(label, label.Style).CreateVisual(context)?.Paint(context, graphics);
            }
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
