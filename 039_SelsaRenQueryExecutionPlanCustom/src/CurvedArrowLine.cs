using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SelsaRen.QueryExecutionPlan.CustomControls
{
    /// <summary>
    /// The line of a <see cref="CurvedArrow"/>: a polyline through the arrow's points, stopping
    /// where the arrow head starts.
    /// </summary>
    internal class CurvedArrowLine : Shape
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection), typeof(CurvedArrowLine),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        static CurvedArrowLine()
        {
            StrokeProperty.OverrideMetadata(typeof(CurvedArrowLine),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender,
                StrokeProperty.DefaultMetadata.PropertyChangedCallback) { Inherits = true });
        }

        public PointCollection Points
        {
            get => (PointCollection)GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }

        protected override Geometry DefiningGeometry => GenerateGeometry(Points);

        /// <summary>
        /// An open polyline through the points; empty for fewer than two points.
        /// </summary>
        public static Geometry GenerateGeometry(PointCollection points)
        {
            var geometry = new PathGeometry();
            if (points != null && points.Count > 1)
            {
                var figure = new PathFigure { StartPoint = points[0], IsClosed = false, IsFilled = false };
                for (int i = 1; i < points.Count; i++)
                {
                    figure.Segments.Add(new LineSegment(points[i], true));
                }
                geometry.Figures.Add(figure);
            }

            return geometry;
        }
    }
}
