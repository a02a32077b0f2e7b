// Stand-in for the DevExpress XtraCharts WinForms chart control: a Control that draws its titles and series (bars, lines or a
// pie) from the series' points or from its data source's argument and value members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class ChartToolTipOptions
    {
        public bool ShowForSeries { get; set; }
        public bool ShowForPoints { get; set; } = true;
    }

    public class ChartControl : Control, ISupportInitialize
    {
        private static readonly Color[] s_defaultColors = { Color.FromArgb(43, 87, 154), Color.FromArgb(155, 187, 89), Color.FromArgb(247, 150, 70), Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198) };
        private object m_dataSource;
        private Diagram m_diagram;

        public ChartControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); Series.AddRange(value); } }
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public Legend Legend { get; } = new Legend();
        public BorderOptions BorderOptions { get; } = new BorderOptions();
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
        public DefaultBoolean CrosshairEnabled { get; set; }
        public EmptyChartText EmptyChartText { get; } = new EmptyChartText();
        public string PaletteName { get; set; }
        public PaletteRepository PaletteRepository { get; } = new PaletteRepository();
        public SeriesBase SeriesTemplate { get; } = new SeriesBase();
        public string SeriesDataMember { get; set; }
        public bool RuntimeHitTesting { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public ChartToolTipOptions ToolTipOptions { get; } = new ChartToolTipOptions();

        /// <summary>The control's bindings; the designers set null, which clears them.</summary>
        public new ControlBindingsCollection DataBindings
        {
            get => base.DataBindings;
            set { if (value == null) base.DataBindings.Clear(); }
        }

        public Diagram Diagram
        {
            get
            {
                if (m_diagram == null)
                    m_diagram = Series.Any(s => s.View is PieSeriesView) ? (Diagram)new SimpleDiagram() : new XYDiagram();
                return m_diagram;
            }
            set => m_diagram = value;
        }

        public object DataSource
        {
            get => m_dataSource;
            set { m_dataSource = value; Invalidate(); BoundDataChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>Raised when the data source is set (the series are bound to the new data).</summary>
        public event EventHandler BoundDataChanged;
        public event CustomDrawSeriesEventHandler CustomDrawSeries;
        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }
        public void RefreshData() { Invalidate(); }
        public void ClearCache() { }

        public void ExportToImage(string filePath, ImageFormat format)
        {
            using (var bitmap = new Bitmap(Math.Max(Width, 400), Math.Max(Height, 300)))
            {
                DrawTo(bitmap);
                bitmap.Save(filePath, format);
            }
        }

        /// <summary>The chart drawn on the bitmap (the bitmap's size).</summary>
        public void DrawTo(Bitmap bitmap)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(BackColor);
                Draw(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            }
        }

        /// <summary>The points a series shows: its own, or one per row of its (or the chart's) data source.</summary>
        public IList<SeriesPoint> GetPoints(Series series)
        {
            if (series.Points.Count > 0 || string.IsNullOrEmpty(series.ArgumentDataMember))
                return series.Points;
            var points = new List<SeriesPoint>();
            if ((series.DataSource ?? m_dataSource) is IEnumerable rows)
            {
                foreach (object row in rows)
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(row);
                    object argument = properties.Find(series.ArgumentDataMember, true)?.GetValue(row);
                    double[] values = series.ValueDataMembers.Select(m => ToDouble(properties.Find(m, true)?.GetValue(row))).ToArray();
                    points.Add(new SeriesPoint(argument, values));
                }
            }
            return points;
        }

        private static double ToDouble(object value)
        {
            try { return value == null || value is DBNull ? 0 : Convert.ToDouble(value); }
            catch (Exception) { return 0; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        private Color PaletteColor(int index)
        {
            if (PaletteName != null && PaletteRepository.TryGetValue(PaletteName, out Palette palette) && palette.Count > 0)
                return palette[index % palette.Count].Color;
            return s_defaultColors[index % s_defaultColors.Length];
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            int top = bounds.Top + 4;
            foreach (ChartTitle title in Titles.Where(t => t.Visible && !string.IsNullOrEmpty(t.Text)))
            {
                SizeF size = g.MeasureString(title.Text, title.Font);
                g.DrawString(title.Text, title.Font, Brushes.Black, bounds.Left + (bounds.Width - size.Width) / 2, top);
                top += (int)size.Height + 4;
            }
            var plot = Rectangle.FromLTRB(bounds.Left + 30, top, bounds.Right - 10, bounds.Bottom - 20);
            var series = Series.Where(s => s.Visible).Select(s => new { Series = s, Points = GetPoints(s) }).Where(s => s.Points.Count > 0).ToList();
            if (series.Count == 0 || plot.Width <= 0 || plot.Height <= 0)
            {
                string text = EmptyChartText.Text;
                if (!string.IsNullOrEmpty(text))
                    g.DrawString(text, Font, Brushes.Gray, bounds.Left + bounds.Width / 2 - g.MeasureString(text, Font).Width / 2, bounds.Top + bounds.Height / 2);
                return;
            }

            if (series[0].Series.View is PieSeriesView)
            {
                IList<SeriesPoint> points = series[0].Points;
                double total = points.Sum(p => Math.Abs(p.Values.FirstOrDefault()));
                int side = Math.Min(plot.Width, plot.Height);
                var pie = new Rectangle(plot.Left + (plot.Width - side) / 2, plot.Top, side, side);
                float angle = ((PieSeriesView)series[0].Series.View).Rotation;
                for (int i = 0; i < points.Count; i++)
                {
                    float sweep = total > 0 ? (float)(Math.Abs(points[i].Values.FirstOrDefault()) / total * 360) : 0;
                    var options = new DrawOptions { Color = PaletteColor(i) };
                    CustomDrawSeriesPoint?.Invoke(this, new CustomDrawSeriesPointEventArgs(series[0].Series, points[i], options, new DrawOptions { Color = options.Color }));
                    using (var brush = new SolidBrush(options.Color))
                        g.FillPie(brush, pie, angle, sweep);
                    angle += sweep;
                }
                return;
            }

            double max = Math.Max(1, series.SelectMany(s => s.Points).Select(p => p.Values.FirstOrDefault()).DefaultIfEmpty(0).Max());
            g.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            g.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
            for (int s = 0; s < series.Count; s++)
            {
                var options = new DrawOptions { Color = PaletteColor(s) };
                CustomDrawSeries?.Invoke(this, new CustomDrawSeriesEventArgs(series[s].Series, options, new DrawOptions { Color = options.Color }));
                IList<SeriesPoint> points = series[s].Points;
                float step = plot.Width / (float)points.Count;
                var line = new List<PointF>();
                for (int i = 0; i < points.Count; i++)
                {
                    float height = (float)(points[i].Values.FirstOrDefault() / max * plot.Height);
                    if (series[s].Series.View is BarSeriesView)
                    {
                        using (var brush = new SolidBrush(options.Color))
                            g.FillRectangle(brush, plot.Left + i * step + step * 0.2f, plot.Bottom - height, step * 0.6f, height);
                    }
                    else
                    {
                        line.Add(new PointF(plot.Left + i * step + step / 2, plot.Bottom - height));
                    }
                }
                if (line.Count > 1)
                {
                    using (var pen = new Pen(options.Color, 2))
                        g.DrawLines(pen, line.ToArray());
                }
            }
        }
    }
}
