using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.CustomControls.Graph;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls;

namespace SelsaRen.QueryExecutionPlan.CustomControls
{
    /// <summary>
    /// WPF control that draw edges for query execution plan-s.
    /// </summary>
    public class CurvedArrow : Grid
    {
        #region Constants

        /// <summary>
        /// Hardcoded connector size
        /// </summary>
        private const int FIXED_CONNECTOR_SIZE = 20;

        #endregion

        #region Properties

        /// <summary>
        /// Line delata for duplicated lines in <see cref="CurvedArrow"/> control
        /// </summary>
        private int? m_lineDelta;

        /// <summary>
        /// Represent line line that is created by points of control
        /// </summary>
        private readonly CurvedArrowLine _line;

        /// <summary>
        /// Represent arrow head line that is created by points of control
        /// </summary>
        private readonly CurvedArrowHead _head;

        #endregion

        #region Callback methods
        /// <summary>
        /// Compute points in <see cref="CurvedArrow"/> control
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <param name="dependencyPropertyChangedEventArgs"></param>
        private static void ComputePoints
            (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Line and head get the same frozen collection, so the arrow head always sits on the
            // line's last two points.
            CurvedArrow curvedArrow = (CurvedArrow)dependencyObject;
            var connectionPoints = curvedArrow.ComputeConnectionPoints();
            curvedArrow._line.Points = connectionPoints;
            curvedArrow._head.Points = connectionPoints;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Changing the thickness recomputes the points, because the line ends and the parallel
        /// offset both depend on StrokeThickness.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = Shape.StrokeThicknessProperty.AddOwner(
    typeof(CurvedArrow),
    new FrameworkPropertyMetadata(Shape.StrokeThicknessProperty.DefaultMetadata.DefaultValue,
        FrameworkPropertyMetadataOptions.AffectsRender, ComputePoints) { Inherits = true });

        /// <summary>
        /// Gets or sets stroke dash cap of the <see cref="CurvedArrow"/> control.
        /// </summary>
        public PenLineCap StrokeDashCap
        {
            get => (PenLineCap)GetValue(StrokeDashCapProperty);
            set => SetValue(StrokeDashCapProperty, value);
        }

        /// <summary>
        /// ArrowHeadLength and ArrowHeadWidth only change rendering and have no ComputePoints
        /// callback. Inherits passes the values down to the child CurvedArrowHead.
        /// </summary>
        public static readonly DependencyProperty ArrowHeadLengthProperty = CurvedArrowHead.ArrowHeadLengthProperty.AddOwner(typeof(CurvedArrow), new FrameworkPropertyMetadata(5d, FrameworkPropertyMetadataOptions.AffectsRender){Inherits = true});

        /// <summary>
        /// Gets or sets the width of a <see cref="CurvedArrow"/> arrow-head.
        /// <para>The arrow-head width is defined in the arrow's definition.</para>
        /// </summary>
        public double ArrowHeadLength
        {
            get => (double)GetValue(ArrowHeadLengthProperty);
            set => SetValue(ArrowHeadLengthProperty, value);
        }

        public static readonly DependencyProperty ArrowHeadWidthProperty = CurvedArrowHead.ArrowHeadWidthProperty.AddOwner(typeof(CurvedArrow), new FrameworkPropertyMetadata(3d, FrameworkPropertyMetadataOptions.AffectsRender){Inherits = true});

        /// <summary>
        /// Gets or sets the width od a <see cref="CurvedArrow"/> arrow-head`s tip
        /// <para>The arrow-head width is defined in the arrow's definition.</para>
        /// </summary>
        public double ArrowHeadWidth
        {
            get => (double)GetValue(ArrowHeadWidthProperty);
            set => SetValue(ArrowHeadWidthProperty, value);
        }

        /// <summary>
        /// Changing the rotation recomputes the points, because the geometry depends on it.
        /// </summary>
        public static readonly DependencyProperty RotateDegreeProperty = DependencyProperty.Register("RotateDegree", typeof(double), typeof(CurvedArrow), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender, ComputePoints));

        /// <summary>
        /// Gets or sets the rotation degree
        /// </summary>
        public double RotateDegree
        {
            get => (double)GetValue(RotateDegreeProperty);
            set => SetValue(RotateDegreeProperty, value);
        }

        /// <summary>
        /// Each hotspot change rebuilds the whole point list. Setting both hotspots in turn
        /// computes it twice.
        /// </summary>
        public static readonly DependencyProperty DestConnectorHotspotProperty = DependencyProperty.Register("DestConnectorHotspot", typeof(Point), typeof(CurvedArrow), new FrameworkPropertyMetadata(new Point(0d, 0d), FrameworkPropertyMetadataOptions.AffectsRender, ComputePoints));

        /// <summary>
        /// Gets or sets destination connector hotspot
        /// </summary>
        public Point DestConnectorHotspot
        {
            get => (Point)GetValue(DestConnectorHotspotProperty);
            set => SetValue(DestConnectorHotspotProperty, value);
        }

        public static readonly DependencyProperty SourceConnectorHotspotProperty = DependencyProperty.Register("SourceConnectorHotspot", typeof(Point), typeof(CurvedArrow), new FrameworkPropertyMetadata(new Point(0d, 0d), FrameworkPropertyMetadataOptions.AffectsRender, ComputePoints));

        /// <summary>
        /// Gets or sets source connector hotspot
        /// </summary>
        public Point SourceConnectorHotspot
        {
            get => (Point)GetValue(SourceConnectorHotspotProperty);
            set => SetValue(SourceConnectorHotspotProperty, value);
        }

        /// <summary>
        /// Advanced adds two bend points between the exit and entry stubs. Any other style joins
        /// the stubs directly.
        /// </summary>
        public static readonly DependencyProperty LinkStyleProperty = DependencyProperty.Register("LinkStyle", typeof(LinkStyleEnum), 
            typeof(CurvedArrow), new FrameworkPropertyMetadata(LinkStyleEnum.Advanced, FrameworkPropertyMetadataOptions.AffectsRender, ComputePoints));

        /// <summary>
        /// Gets or sets connector <see cref="LinkStyleEnum"/>
        /// </summary>
        public LinkStyleEnum LinkStyle
        {
            get => (LinkStyleEnum)GetValue(LinkStyleProperty);
            set => SetValue(LinkStyleProperty, value);
        }


        public static readonly DependencyProperty FillProperty = Shape.FillProperty.AddOwner(typeof(CurvedArrow), new FrameworkPropertyMetadata(Shape.FillProperty.DefaultMetadata.DefaultValue, FrameworkPropertyMetadataOptions.AffectsRender){Inherits = true});

        /// <summary>
        /// Gets or sets the fill brush of the <see cref="CurvedArrow"/> control.
        /// </summary>
        public Brush Fill
        {
            get => (Brush)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }

        public static readonly DependencyProperty StrokeProperty = Shape.StrokeProperty.AddOwner(typeof(CurvedArrow), new FrameworkPropertyMetadata(Shape.StrokeProperty.DefaultMetadata.DefaultValue, FrameworkPropertyMetadataOptions.AffectsRender){Inherits = true});

        /// <summary>
        /// Gets or sets the stroke brush of the <see cref="CurvedArrow"/> control, which acually draws the arrow shape.
        /// </summary>
        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public static readonly DependencyProperty StrokeDashArrayProperty = Shape.StrokeDashArrayProperty.AddOwner(typeof(CurvedArrow), new FrameworkPropertyMetadata(Shape.StrokeDashArrayProperty.DefaultMetadata.DefaultValue, FrameworkPropertyMetadataOptions.AffectsRender){Inherits = true});

        /// <summary>
        /// Gets or sets stroke dash array of the <see cref="CurvedArrow"/> control.
        /// </summary>
        public DoubleCollection StrokeDashArray
        {
            get => (DoubleCollection)GetValue(StrokeDashArrayProperty);
            set => SetValue(StrokeDashArrayProperty, value);
        }

        public static readonly DependencyProperty StrokeDashOffsetProperty = Shape.StrokeDashOffsetProperty.AddOwner(typeof(CurvedArrow), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender){Inherits = true});

        /// <summary>
        /// Gets or sets stroke dash offset of the <see cref="CurvedArrow"/> control.
        /// </summary>
        public double StrokeDashOffset
        {
            get => (double)GetValue(StrokeDashOffsetProperty);
            set => SetValue(StrokeDashOffsetProperty, value);
        }

        public static readonly DependencyProperty StrokeDashCapProperty = Shape.StrokeDashCapProperty.AddOwner(typeof(CurvedArrow), new FrameworkPropertyMetadata(Shape.StrokeDashCapProperty.DefaultMetadata.DefaultValue, FrameworkPropertyMetadataOptions.AffectsRender){Inherits = true});

        /// <summary>
        /// Gets or sets the stroke thickness of the <see cref="CurvedArrow"/> control, which acually draws the arrow shape.
        /// </summary>
        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }
        #endregion

        #region Construstor

        /// <summary>
        /// The line is added before the head, so the head is drawn on top of the line's end.
        /// </summary>
        public CurvedArrow()
        {
            _line = new CurvedArrowLine();
            _head = new CurvedArrowHead();

            Children.Add(_line);
            Children.Add(_head);

            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region Methods

        #region Events
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button selects. Other buttons still reach base handling and stay
            // unhandled.
            if (e.ChangedButton != MouseButton.Left)
                return;

            GraphControl graph = this.ParentOfType<GraphControl>();
            EexPlanConnectionViewModel item = DataContext as EexPlanConnectionViewModel;
            // Clicks outside a GraphControl or without a connection view model are left unhandled
            // so that they bubble on.
            if (graph == null || item == null)
                return;



            // Node selection is cleared first so that a connector and nodes are never selected
            // together.
            graph.SelectedNodes.Clear();
            graph.UnselectConnectors();
            graph.SelectConnector(this);
            e.Handled = true;
            // Sets a flag on the graph besides e.Handled, so that graph-level mouse handling can
            // see that this click selected a connector.
            graph.MouseHandledByCurvedArrow = true;
        }

        /// <summary>
        /// Save line delta as property
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="dependencyPropertyChangedEventArgs"></param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            EnsureLineDelta();
        }
        #endregion

        /// <summary>
        /// Compute <see cref="m_lineDelta"/> if it has not been computed yet
        /// </summary>
        private void EnsureLineDelta()
        {
            // Computed only once. A later DataContext change keeps the first value, including 0
            // when the first context was null.
            if (m_lineDelta.HasValue)
                return;

            EexPlanConnectionViewModel connection = DataContext as EexPlanConnectionViewModel;
            m_lineDelta = GetLineDelta(connection, false);
        }

        /// <summary>
        /// Returns the line delta for the specified connection
        /// </summary>
        /// <param name="context">Connector context</param>
        /// <returns></returns>
        public static int GetLineDelta(EexPlanConnectionViewModel context, bool fromInterop)
        {
            // Returns 0, meaning no shift, for a missing context, a missing node id, or a
            // destination with fewer than two inputs.
            QueryPlanItemViewModel connectionDestination = context?.DestBaseStmt as QueryPlanItemViewModel;
            QueryPlanItemViewModel connectionSource = context?.SourceBaseStmt as QueryPlanItemViewModel;

            if (context == null || connectionDestination == null || connectionSource == null
                || connectionDestination.NextItems.Count < 2 || !connectionDestination.NodeId.HasValue || !connectionSource.NodeId.HasValue)
            {// Ignore connections whose destinations only have one input or it`s not available
                return 0;
            }

            // Compares this input's id distance from the destination with that of the first other
            // input that has an id. Example: destination 5, source 6, other input 9 gives 1 < 4,
            // so the nodes count as out of order. If no other input has an id, 0 is returned.
            var otherInput = connectionDestination.NextItems.FirstOrDefault(n => n.NodeId.HasValue && n.NodeId.Value != connectionSource.NodeId.Value);
            if (otherInput == null)
                return 0;
            bool areNodesOutOfOrder = Math.Abs(connectionSource.NodeId.Value - connectionDestination.NodeId.Value)
                < Math.Abs(connectionDestination.NodeId.Value - otherInput.NodeId.Value);

            // For the control the result is -1 or +1, which moves the two parallel inputs to
            // opposite sides. The interop path gets 0 or 1 instead.
            if (!fromInterop)
                return areNodesOutOfOrder ? -1 : 1;

            return areNodesOutOfOrder ? 0 : 1;
        }

        /// <summary>
        /// Returns composite geometry group of a connection
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static GeometryGroup GetDefiningGeometryGroup(PointCollection points, double arrowHeadLength = 5d, double arrowHeadWidth = 3d)
        {
            // Builds the same line and head geometry without a control instance. Rotation is not
            // passed here, so the head is always built for rotation 0.
            var lineGeo = CurvedArrowLine.GenerateGeometry(points);
            var headGeo= CurvedArrowHead.GenerateGeometry(points, arrowHeadLength, arrowHeadWidth);

            return new GeometryGroup
            {
                Children =
                {
                    lineGeo,
                    headGeo
                }
            };
        }

        /// <summary>
        /// Returns connector delta point
        /// </summary>
        /// <param name="sourceHostpot">Connector source hotspot</param>
        /// <param name="destHotspot">Connector destination hotspot</param>
        /// <param name="rotateDegree">Rotate degree</param>
        /// <param name="strokeThickness">Connector thickness</param>
        /// <param name="lineDelta">Line delta</param>
        /// <returns></returns>
        public static Point GetConnectorDeltaPoint(Point sourceHostpot, Point destHotspot, double rotateDegree, double strokeThickness, int? lineDelta, bool fromInterop)
        {
            Point connectorsDeltaPoint = new Point();
            // Shift distance between parallel inputs. For thickness 5, the control gets 0.2*5+5 =
            // 6 and interop gets 0.4*5+10 = 12.
            double delta = fromInterop ? (0.4 * strokeThickness + 10) : (0.2 * strokeThickness + 5);

            // Only exact multiples of 90 are handled. Any other rotation gives a zero offset.
            if (rotateDegree == 0)
            {
                // A null lineDelta falls back to -1 when the hotspots line up on Y, otherwise +1.
                // The same offset is added to both ends, so the whole link moves in parallel.
                connectorsDeltaPoint.Y = (lineDelta ?? (sourceHostpot.Y == destHotspot.Y ? -1 : 1)) * delta;
                connectorsDeltaPoint.X = fromInterop ? 5 : 0;
            }                
            if (rotateDegree == 90)
            {
                connectorsDeltaPoint.X = (lineDelta ?? (sourceHostpot.X == destHotspot.X ? -1 : 1)) * delta;
                connectorsDeltaPoint.Y = fromInterop ? 5 : 0;
            }                
            if (rotateDegree == 180)
            {
                connectorsDeltaPoint.Y = (lineDelta ?? (sourceHostpot.Y == destHotspot.Y ? -1 : 1)) * delta;
                connectorsDeltaPoint.X = fromInterop ? -5 : 0;
            }                
            if (rotateDegree == 270)
            {
                connectorsDeltaPoint.X = (lineDelta ?? (sourceHostpot.X == destHotspot.X ? -1 : 1)) * delta;
                connectorsDeltaPoint.Y = fromInterop ? -5 : 0;
            }
            return connectorsDeltaPoint;
        }

        /// <summary>
        /// Return source connector delta point
        /// </summary>
        /// <param name="rotateDegree">Rotate degree</param>
        /// <param name="pointDirection">Point direction</param>
        /// <param name="connectorsDeltaPoint">Connectors delta point</param>
        /// <returns></returns>
        public static Point GetSourceConnectorDeltaPoint(double rotateDegree, int pointDirection, Point connectorsDeltaPoint)
        {
            Point sourceConnectorDeltaPoint = new Point();

            //connections with priority type exit direction
            if (pointDirection == 0)
            {
                if (rotateDegree == 0 || rotateDegree == 180)
                {
                    sourceConnectorDeltaPoint.Y = connectorsDeltaPoint.Y;
                    sourceConnectorDeltaPoint.X = 0;
                }
                else
                {
                    sourceConnectorDeltaPoint.X = connectorsDeltaPoint.X;
                    sourceConnectorDeltaPoint.Y = 0;
                }
            }
            //connections with priority type entry direction
            else
            {
                if (rotateDegree == 0)
                {
                    sourceConnectorDeltaPoint.Y = 0;
                    sourceConnectorDeltaPoint.X -= 5;
                }

                if (rotateDegree == 90)
                {
                    sourceConnectorDeltaPoint.X = connectorsDeltaPoint.X;
                    sourceConnectorDeltaPoint.Y = -connectorsDeltaPoint.Y;
                }

                if (rotateDegree == 180)
                {
                    sourceConnectorDeltaPoint.Y = 0;
                    sourceConnectorDeltaPoint.X += 5;
                }

                if (rotateDegree == 270)
                {
                    sourceConnectorDeltaPoint.X = connectorsDeltaPoint.X;
                    sourceConnectorDeltaPoint.Y = -connectorsDeltaPoint.Y;
                }
            }

            return sourceConnectorDeltaPoint;
        }

        /// <summary>
        /// Returns an advanced graph connection points composed in a path
        /// </summary>
        /// <param name="sourceHostpot">Conetor source hotspot</param>
        /// <param name="destHotspot">Conetor source destination</param>
        /// <param name="rotateDegree">Rotate degree</param>
        /// <param name="linkStyle">Link style</param>
        /// <param name="strokeThickness">Stroke thickness</param>
        /// <param name="lineDelta">Line delta</param>
        /// <returns></returns>
        public static PointCollection ComputeConnectionPoints(Point sourceHostpot, Point destHotspot, double rotateDegree, bool fromInterop,
            LinkStyleEnum linkStyle = LinkStyleEnum.Advanced, double strokeThickness = 1d, int? lineDelta = null)
        {
            var connectionPoints = new PointCollection();

            Point connectorsDeltaPoint = GetConnectorDeltaPoint(sourceHostpot, destHotspot, rotateDegree, strokeThickness, lineDelta, fromInterop);

            double sourcePointX = sourceHostpot.X + connectorsDeltaPoint.X;
            double sourcePointY = sourceHostpot.Y + connectorsDeltaPoint.Y;
            double destPointX = destHotspot.X + connectorsDeltaPoint.X;
            double destPointY = destHotspot.Y + connectorsDeltaPoint.Y;
            // Midpoint of the shifted endpoints, used for the middle bend of an Advanced link.
            double sourceWitdhDestHalf = sourcePointX + (destPointX - sourcePointX) / 2;
            double sourceHeightDestHalf = sourcePointY + (destPointY - sourcePointY) / 2;

            //for 0 degree means that connection exit point is on RIGHT side
            //and entry point is on LEFT side
            if (rotateDegree == 0)
            {
                //point for connection and exit point
                connectionPoints.Add(new Point(sourcePointX - strokeThickness, sourcePointY));
                // A fixed 20 px stub leaves the exit side before any turn, so the line never runs
                // across the source node.
                connectionPoints.Add(new Point(sourcePointX - FIXED_CONNECTOR_SIZE, sourcePointY));
                if (linkStyle == LinkStyleEnum.Advanced)
                {
                    // When the stubs overlap or cross, the destination lies behind the source. The
                    // link then turns at the vertical midpoint instead of the horizontal one, so
                    // it loops around.
                    if (destPointX + FIXED_CONNECTOR_SIZE > sourcePointX - FIXED_CONNECTOR_SIZE)
                    {
                        connectionPoints.Add(new Point(sourcePointX - FIXED_CONNECTOR_SIZE, sourceHeightDestHalf));
                        connectionPoints.Add(new Point(destPointX + FIXED_CONNECTOR_SIZE, sourceHeightDestHalf));
                    }
                    else
                    {
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, sourcePointY));
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, destPointY));
                    }
                }
                //point for connection and entry point
                connectionPoints.Add(new Point(destPointX + FIXED_CONNECTOR_SIZE, destPointY));
                // The last point stops thickness+5 short of the hotspot. This is the arrow tip,
                // and the head drawn there depends on these last two points.
                connectionPoints.Add(new Point((destPointX + strokeThickness) + 5, destPointY));
            }

            //for 90 degree means that connection exit point is on TOP side
            //and entry point is on BOTTOM side
            else if (rotateDegree == 90)
            {
                //point for connection and exit point
                connectionPoints.Add(new Point(sourcePointX, sourcePointY - strokeThickness));
                connectionPoints.Add(new Point(sourcePointX, sourcePointY - FIXED_CONNECTOR_SIZE));
                if (linkStyle == LinkStyleEnum.Advanced)
                {
                    if (destPointY + FIXED_CONNECTOR_SIZE > sourcePointY - FIXED_CONNECTOR_SIZE)
                    {
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, sourcePointY - FIXED_CONNECTOR_SIZE));
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, destPointY + FIXED_CONNECTOR_SIZE));
                    }
                    else
                    {
                        connectionPoints.Add(new Point(sourcePointX, sourceHeightDestHalf));
                        connectionPoints.Add(new Point(destPointX, sourceHeightDestHalf));
                    }
                }
                //points for connection and for entry point
                connectionPoints.Add(new Point(destPointX, destPointY + FIXED_CONNECTOR_SIZE));
                // Here the tip is also pulled back by thickness+5. For 180 and 270 it is pulled
                // back by thickness only.
                connectionPoints.Add(new Point(destPointX, (destPointY + strokeThickness) + 5));
            }

            //for 180 degree means that connection exit point is on LEFT side
            //and entry point is on RIGHT side
            else if (rotateDegree == 180)
            {
                //points for connection and exit point
                connectionPoints.Add(new Point(sourcePointX + strokeThickness, sourcePointY));
                connectionPoints.Add(new Point(sourcePointX + FIXED_CONNECTOR_SIZE, sourcePointY));
                if (linkStyle == LinkStyleEnum.Advanced)
                {
                    if (destPointX - FIXED_CONNECTOR_SIZE < sourcePointX + FIXED_CONNECTOR_SIZE)
                    {
                        connectionPoints.Add(new Point(sourcePointX + FIXED_CONNECTOR_SIZE, sourceHeightDestHalf));
                        connectionPoints.Add(new Point(destPointX - FIXED_CONNECTOR_SIZE, sourceHeightDestHalf));
                    }
                    else
                    {
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, sourcePointY));
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, destPointY));
                    }
                }
                //point for connection and entry point
                connectionPoints.Add(new Point(destPointX - FIXED_CONNECTOR_SIZE - 5, destPointY));
                connectionPoints.Add(new Point(destPointX - strokeThickness, destPointY));
            }

            //for 270 degree means that connection exit point is on BOTTOM side
            //and entry point is on TOP side
            else if (rotateDegree == 270)
            {
                //point for connection and exit point
                connectionPoints.Add(new Point(sourcePointX, sourcePointY + strokeThickness));
                connectionPoints.Add(new Point(sourcePointX, sourcePointY + FIXED_CONNECTOR_SIZE));
                if (linkStyle == LinkStyleEnum.Advanced)
                {
                    if (destPointY - FIXED_CONNECTOR_SIZE < sourcePointY + FIXED_CONNECTOR_SIZE)
                    {
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, sourcePointY + FIXED_CONNECTOR_SIZE));
                        connectionPoints.Add(new Point(sourceWitdhDestHalf, destPointY - FIXED_CONNECTOR_SIZE));
                    }
                    else
                    {
                        connectionPoints.Add(new Point(sourcePointX, sourceHeightDestHalf));
                        connectionPoints.Add(new Point(destPointX, sourceHeightDestHalf));
                    }
                }
                //point for connection and entry point
                connectionPoints.Add(new Point(destPointX, destPointY - FIXED_CONNECTOR_SIZE));
                connectionPoints.Add(new Point(destPointX, destPointY - strokeThickness));
            }

            // Frozen so that the same instance can be shared by line and head and cannot be
            // changed afterwards.
            connectionPoints.Freeze();

            return connectionPoints;
        }

        /// <summary>
        /// Returns the connection points of this control composed in a path
        /// </summary>
        /// <returns></returns>
        private PointCollection ComputeConnectionPoints()
        {
            // Makes sure the delta exists even if points are computed before any
            // DataContextChanged.
            EnsureLineDelta();
            return ComputeConnectionPoints(SourceConnectorHotspot, DestConnectorHotspot, RotateDegree, false, LinkStyle, StrokeThickness, m_lineDelta);
        }
        #endregion
    }
}
