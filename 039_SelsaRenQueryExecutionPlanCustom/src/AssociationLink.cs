using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SelsaRen.QueryExecutionPlan.CustomControls
{
    /// <summary>
    /// WPF control that draw edges for query execution plan-s.
    /// </summary>
    public class AssociationLink : Shape
    {
        /// <summary>
        /// Registered with AffectsRender, so changing it re-renders the link. This file never reads
        /// it when building the geometry.
        /// </summary>
        public static readonly DependencyProperty ArrowHeadLengthProperty =
           DependencyProperty.Register("ArrowHeadLength", typeof(double), typeof(AssociationLink),
               new FrameworkPropertyMetadata(5d, FrameworkPropertyMetadataOptions.AffectsRender));


        /// <summary>
        /// Gets or sets the width of the <see cref="AssociationLink"/> arrow-head.
        /// <para>The arrow-head width is defined on the <see cref="CurvedArrow"/> control.</para>
        /// </summary>
        public double ArrowHeadLength
        {
            get => (double)GetValue(ArrowHeadLengthProperty);
            set => SetValue(ArrowHeadLengthProperty, value);
        }

        public static readonly DependencyProperty ArrowHeadWidthProperty =
        DependencyProperty.Register("ArrowHeadWidth", typeof(double), typeof(AssociationLink),
            new FrameworkPropertyMetadata(3d, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets the width od the <see cref="AssociationLink"/> arrow-head`s tip
        /// <para>The arrow-head width is defined on the <see cref="CurvedArrow"/> control.</para>
        /// </summary>
        public double ArrowHeadWidth
        {
            get => (double)GetValue(ArrowHeadWidthProperty);
            set => SetValue(ArrowHeadWidthProperty, value);
        }

        public static readonly DependencyProperty ThiknissProperty =
           DependencyProperty.Register("Thikniss", typeof(double), typeof(AssociationLink),
               new FrameworkPropertyMetadata(3d, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Gets or sets the thikniss od the <see cref="AssociationLink"/> body
        /// <para>The arrow-head width is defined on the <see cref="CurvedArrow"/> control.</para>
        /// </summary>
        public double Thikniss
        {
            get => (double)GetValue(ThiknissProperty);
            set => SetValue(ThiknissProperty, value);
        }

        /// <summary>
        /// Geometry special <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection), typeof(AssociationLink),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets the points of the <see cref="AssociationLink"/>
        /// </summary>
        public PointCollection Points
        {
            get => (PointCollection)GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }

        /// <summary>
        /// Fewer than two points cannot form a segment, so an empty group is returned instead of
        /// failing in GenerateGeometry, which indexes Points[0].
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                if (Points == null || Points.Count < 2)
                    return new GeometryGroup();
                var lineGeo = GenerateGeometry();



                // Wrapped in a group so that more figures can be added as further children next to
                // the line.
                return new GeometryGroup
                {
                    Children =
                    {
                        lineGeo
                    }
                };
            }
        }

        /// <summary>
        /// Generate the link
        /// </summary>
        /// <returns></returns>
        protected Geometry GenerateGeometry()
        {
            // Open and unfilled, so the polyline draws as a stroke only and never closes back to
            // its start.
            var geometry = new PathGeometry();

            var figure = new PathFigure
            {
                IsClosed = false,
                IsFilled = false,
                StartPoint = Points[0]
            };
            // The PolyLineSegment also holds Points[0], so the first vertex repeats the StartPoint
            // as a zero-length step. The path shape does not change.
            figure.Segments.Add(new PolyLineSegment(Points, true));
            geometry.Figures.Add(figure);

            return geometry;
        }
    }
}
