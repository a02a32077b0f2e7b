using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SelsaRen.QueryExecutionPlan.CustomControls
{
    /// <summary>
    /// An arrow of a deadlock graph: a line through its points with a head at the last one.
    /// </summary>
    public class DeadlockLink : Shape
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(IList<Point>), typeof(DeadlockLink),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ArrowHeadLengthProperty =
            DependencyProperty.Register("ArrowHeadLength", typeof(double), typeof(DeadlockLink),
                new FrameworkPropertyMetadata(8d, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ArrowHeadWidthProperty =
            DependencyProperty.Register("ArrowHeadWidth", typeof(double), typeof(DeadlockLink),
                new FrameworkPropertyMetadata(10d, FrameworkPropertyMetadataOptions.AffectsRender));

        public IList<Point> Points
        {
            get => (IList<Point>)GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }

        public double ArrowHeadLength
        {
            get => (double)GetValue(ArrowHeadLengthProperty);
            set => SetValue(ArrowHeadLengthProperty, value);
        }

        public double ArrowHeadWidth
        {
            get => (double)GetValue(ArrowHeadWidthProperty);
            set => SetValue(ArrowHeadWidthProperty, value);
        }

        protected override Geometry DefiningGeometry => GetDefiningGeometry(Points, ArrowHeadLength, ArrowHeadWidth);

        /// <summary>
        /// The line and its head as one geometry group.
        /// </summary>
        public static GeometryGroup GetDefiningGeometry(IList<Point> points, double arrowHeadLength, double arrowHeadWidth)
        {
            var collection = points == null ? new PointCollection() : new PointCollection(points);
            // the head needs three points: with two the first is doubled, so the head lies along the line
            if (collection.Count == 2)
            {
                collection.Insert(0, collection[0]);
            }

            return new GeometryGroup
            {
                Children =
                {
                    CurvedArrowLine.GenerateGeometry(collection),
                    CurvedArrowHead.GenerateGeometry(collection, arrowHeadLength, arrowHeadWidth)
                }
            };
        }
    }
}
