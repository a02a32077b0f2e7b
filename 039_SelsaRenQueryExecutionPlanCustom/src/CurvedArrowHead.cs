using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;

namespace SelsaRen.QueryExecutionPlan.CustomControls
{
    /// <summary>
    /// Represents an arrow head shape drawn at the end of the connection points, defined by <see cref="Shape.StrokeThickness"/>,
    /// <see cref="ArrowHeadWidth"/> and <see cref="ArrowHeadLength"/>.
    /// </summary>
    internal class CurvedArrowHead : Shape
    {
        /// <summary>
        /// Points <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection), typeof(CurvedArrowHead),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// ArrowHeadLength <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty ArrowHeadLengthProperty =
            DependencyProperty.Register("ArrowHeadLength", typeof(double), typeof(CurvedArrowHead),
                new FrameworkPropertyMetadata(5d, FrameworkPropertyMetadataOptions.AffectsRender) { Inherits = true });

        /// <summary>
        /// ArrowHeadWidth <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty ArrowHeadWidthProperty =
            DependencyProperty.Register("ArrowHeadWidth", typeof(double), typeof(CurvedArrowHead),
                new FrameworkPropertyMetadata(3d, FrameworkPropertyMetadataOptions.AffectsRender) { Inherits = true });

        /// <summary>
        /// Overrides the stroke thickness, fill and stroke metadata for <see cref="CurvedArrowHead"/>
        /// </summary>
        static CurvedArrowHead()
        {
            StrokeThicknessProperty.OverrideMetadata(typeof(CurvedArrowHead),
                new FrameworkPropertyMetadata(1d, FrameworkPropertyMetadataOptions.AffectsRender,
                StrokeProperty.DefaultMetadata.PropertyChangedCallback) { Inherits = true });

            FillProperty.OverrideMetadata(typeof(CurvedArrowHead),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender,
                FillProperty.DefaultMetadata.PropertyChangedCallback) { Inherits = true });

            StrokeProperty.OverrideMetadata(typeof(CurvedArrowHead),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender,
                StrokeProperty.DefaultMetadata.PropertyChangedCallback) { Inherits = true });
        }

        /// <summary>
        /// Gets or sets the points of the <see cref="CurvedArrowHead"/>
        /// </summary>
        public PointCollection Points
        {
            get => (PointCollection)GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }


        /// <summary>
        /// Gets or sets the width of an <see cref="CurvedArrowHead"/> arrow-head.
        /// </summary>
        public double ArrowHeadLength
        {
            get => (double)GetValue(ArrowHeadLengthProperty);
            set => SetValue(ArrowHeadLengthProperty, value);
        }


        /// <summary>
        /// Gets or sets the width od a <see cref="CurvedArrowHead"/> arrow-head`s tip
        /// </summary>
        public double ArrowHeadWidth
        {
            get => (double)GetValue(ArrowHeadWidthProperty);
            set => SetValue(ArrowHeadWidthProperty, value);
        }

        protected override Geometry DefiningGeometry
        {
            // Requires DataContext to be an EexPlanConnectionViewModel. Any other non-null context
            // throws on the cast.
            get => GenerateGeometry(Points, ArrowHeadLength, ArrowHeadWidth, StrokeThickness,
                ((EexPlanConnectionViewModel)DataContext).RotationDegree);
        }

        /// <summary>
        /// Generate the specified <see cref="CurvedArrowHead"/> arrow head.
        /// </summary>
        /// <param name="arrowHeadLength">The <see cref="CurvedArrowHead.ArrowHeadLength"/> od the <see cref="CurvedArrowHead"/></param>
        /// <param name="arrowHeadWidth">The <see cref="CurvedArrowHead.ArrowHeadWidth"/> od the <see cref="CurvedArrowHead"/></param>
        /// <param name="arrowThickness">Arrow thickness</param>
        /// <param name="rotationDegree">Rotation degree in which the arrow head is drawned</param>
        /// <returns>Arroe head geomerty</returns>
        public static Geometry GenerateGeometry(PointCollection points, double arrowHeadLength, double arrowHeadWidth, double arrowThickness = 0d, double rotationDegree = 0d)
        {
            var geometry = new PathGeometry();

            // Compute "offset" for arrow if arrowhead has different thicknes than arrow
            double offset = 0;
            // A zero thickness, which is the static default, means no tip shift. Otherwise the tip
            // moves by MaxThickness-MinThickness-thickness along the flow.
            if (arrowThickness != 0)
                offset = EexPlanConnectionViewModel.MaxThickness - EexPlanConnectionViewModel.MinThickness - arrowThickness;

            // At least three points are needed, so a two-point link gets an empty head. Links from
            // ComputeConnectionPoints always have four or more points.
            if (points != null && points.Count > 2)
            {
                Point p1 = points[points.Count - 2];
                Point p2 = points[points.Count - 1];

                if (rotationDegree == 0)
                    p2.X -= offset;
                if (rotationDegree == 90)
                    p2.Y -= offset;
                if (rotationDegree == 180)
                    p2.X += offset;
                if (rotationDegree == 270)
                    p2.Y += offset;

                Vector v = p2 - p1;
                // If the last two points coincide, v has zero length and Normalize gives NaN, so
                // the head geometry is invalid.
                v.Normalize();
               
                // The base centre lies arrowHeadLength back from the tip. With length 5 and width
                // 3, the two base corners are 1.5 either side along the normal.
                Point l1 = p2 - v * arrowHeadLength;
                Vector normal = new Vector(-v.Y, v.X);
                Point[] pp = new Point[]
                    {
                        p2,
                        l1 - normal * arrowHeadWidth / 2,
                        l1 + normal * arrowHeadWidth / 2
                    };

                // Closed and filled, so the head renders as a solid triangle with the Fill brush.
                var figure = new PathFigure
                {
                    IsClosed = true,
                    IsFilled = true,
                    StartPoint = pp[0],
                    Segments =
                    {
                        new LineSegment(pp[1], true),
                        new LineSegment(pp[2], true)
                    }
                };
                geometry.Figures.Add(figure);
            }

            return geometry;
        }
    }
}
