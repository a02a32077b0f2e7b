/*
 * Keeps error and warning markers as text segments over the editor's document and draws them in
 * the selection layer. Each marker gets an optional rounded background and a zigzag underline
 * along the bottom of its first rectangle. Creating a marker redraws just its segment, Clear
 * redraws the whole view, and SqlTextEditor uses GetMarkersAtOffset to pick hover tooltips. The
 * line-transformer role does nothing.
 */
namespace SelsaRen.QueryExecutionPlan.CustomControls
{
    using SelsaRen.QueryExecutionPlan.ViewModel;
    using ICSharpCode.AvalonEdit;
    using ICSharpCode.AvalonEdit.Document;
    using ICSharpCode.AvalonEdit.Rendering;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;

    public class TextMarkerService : IBackgroundRenderer, IVisualLineTransformer
    {
        private readonly TextEditor m_textEditor;
        /// <summary>
        /// Bound to the document, so marker offsets shift as text is edited.
        /// </summary>
        private readonly TextSegmentCollection<TextMarker> m_markers;

        /// <summary>
        /// Returns a copied array; changing it leaves the stored markers untouched.
        /// </summary>
        public IList<TextMarker> TextMarkers { get { return m_markers.ToArray(); } }

        public TextMarkerService(TextEditor textEditor)
        {
            m_textEditor = textEditor;
            m_markers = new TextSegmentCollection<TextMarker>(textEditor.Document);
        }

        public bool Any(Func<TextMarker, bool> predicate)
        {
            return m_markers.Any(predicate);
        }

        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            // Without valid visual lines, segment positions cannot be measured, so nothing is
            // drawn.
            if ((m_markers == null) || (textView.VisualLinesValid == false))
            {
                return;
            }

            var visualLines = textView.VisualLines;
            if (visualLines.Count == 0)
            {
                return;
            }

            // The drawn range runs from the start of the first visible line to the end of the
            // last, so only markers overlapping the visible text are drawn.
            int viewStart = visualLines.First().FirstDocumentLine.Offset;
            int viewEnd = visualLines.Last().LastDocumentLine.EndOffset;

            foreach (var marker in m_markers.FindOverlappingSegments(viewStart, viewEnd - viewStart))
            {
                // BackgroundColor is nullable and Create never sets it, so created markers get
                // only the underline.
                if (marker.BackgroundColor != null)
                {
                    var geoBuilder = new BackgroundGeometryBuilder { AlignToWholePixels = true, CornerRadius = 3 };
                    geoBuilder.AddSegment(textView, marker);
                    var geometry = geoBuilder.CreateGeometry();
                    if (geometry != null)
                    {
                        var color = new SolidColorBrush(marker.BackgroundColor.Value);
                        // A frozen brush is immutable and cheaper for WPF to render.
                        color.Freeze();
                        drawingContext.DrawGeometry(color, null, geometry);
                    }
                }

                // The underline follows the bottom edge of the segment's rectangle, and the break
                // limits it to the first rectangle returned.
                foreach (var r in BackgroundGeometryBuilder.GetRectsForSegment(textView, marker))
                {
                    var startPoint = r.BottomLeft;
                    var endPoint = r.BottomRight;

                    var markerColor = new SolidColorBrush(marker.MarkerColor);
                    var markerPen = new Pen(markerColor, 1);

                    markerPen.Freeze();

                    const double offset = 2.5;

                    // One point per 2.5 pixels plus one, with at least 4 points. A 20-pixel span
                    // gives 20 / 2.5 + 1 = 9 points. A 5-pixel span gives 3, raised to 4, so the
                    // zigzag spans 7.5 pixels.
                    int count = Math.Max((int)((endPoint.X - startPoint.X) / offset) + 1, 4);

                    StreamGeometry geometry = new StreamGeometry();

                    using (StreamGeometryContext ctx = geometry.Open())
                    {
                        ctx.BeginFigure(startPoint, false, false);
                        ctx.PolyLineTo(CreatePoints(startPoint, endPoint, offset, count).ToArray(), true, false);
                    }

                    geometry.Freeze();

                    drawingContext.DrawGeometry(Brushes.Transparent, markerPen, geometry);
                    break;
                }
            }
        }

        /// <summary>
        /// Drawn in the selection layer, behind the text.
        /// </summary>
        public KnownLayer Layer { get { return KnownLayer.Selection; } }

        public void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements)
        {
        }

        private IEnumerable<Point> CreatePoints(Point start, Point end, double offset, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Points alternate between the baseline (i = 0, 2, ...) and offset pixels above it
                // (i = 1, 3, ...), stepping offset pixels right each time. With offset 2.5 the
                // points are (x, y), (x + 2.5, y - 2.5), (x + 5, y), and so on.
                yield return new Point(start.X + (i * offset), start.Y - (((i + 1) % 2 == 0) ? offset : 0));
            }
        }

        public void Clear()
        {
            m_markers.Clear();
            // Removed markers may lie anywhere, so the whole view is redrawn.
            m_textEditor.TextArea.TextView.Redraw();
        }

        private void Redraw(ISegment segment)
        {
            // Only the given segment is invalidated, queued at Normal dispatcher priority.
            m_textEditor.TextArea.TextView.Redraw(segment, DispatcherPriority.Normal);
        }

        public void CreateError(int offset, int length, int line, int column, string message)
        {
            // Errors are underlined in red and warnings in blue.
            Create(offset, length, line, column, message, Colors.Red);
        }

        public void CreateWarning(int offset, int length, int line, int column, string message)
        {
            Create(offset, length, line, column, message, Colors.Blue);
        }

        private void Create(int offset, int length, int line, int column, string message, Color color)
        {
            // The redraw is queued after the color and tooltip are set, so the marker renders with
            // both.
            var marker = new TextMarker(offset, length, line, column);
            m_markers.Add(marker);
            marker.MarkerColor = color;
            marker.ToolTip = message;
            Redraw(marker);
        }

        /// <summary>
        /// Returns every marker whose segment contains the offset, so overlapping markers can all
        /// be returned.
        /// </summary>
        public IEnumerable<TextMarker> GetMarkersAtOffset(int offset)
        {
            var markers = m_markers == null ? Enumerable.Empty<TextMarker>() : m_markers.FindSegmentsContaining(offset);
            return markers;
        }
    }
}
