/*
 * Draws one dependency edge as a polyline from the source port through its bends to the target
 * port, trimmed for and capped with the target arrow. Its pens and arrows come from the current
 * theme and the Dimmed flag. When the edge is selected, GetPath also adds a 30-unit square turned
 * to the edge's direction at half the path's length, and stores the square's center in m_centar.
 * IsHit and Paint read that stored center, so they depend on GetPath having run for the current
 * layout. Paint then draws the dependency's icon inside the square.
 */
using System;
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Compatibility;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.UI;
using DependencyExplorer.Model.Database_Model;
using yWorks.Annotations;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.Styles;

namespace DependencyExplorer.View.Styles.EdgeStyle
{
	[Serializable]
	public class EdgeStyle : SimpleAbstractEdgeStyle
	{
		/// <summary>
		/// Side length of the selection square in world units. The icon is drawn inset by 2 on each
		/// side, giving 26 by 26.
		/// </summary>
		private const int RHOMBUS_SIZE = 30;

		/// <summary>
		/// Set only by GetPath on a selected edge, and stale until GetPath runs again.
		/// </summary>
		private PointF m_centar;
		private EdgeColorCustomization m_colors;
		private DependencyModel m_dependency;
		private Bitmap m_dependencyImage;
		private bool m_dimmed;
		private bool m_hidden;
		private bool m_selected;

		/// <summary>
		/// Colors stays null here, and GetPath and Paint both read Colors, so it must be assigned
		/// before this style draws.
		/// </summary>
		public EdgeStyle()
		{
			m_selected = false;
			m_dimmed = false;
			m_hidden = false;
		}

		/// <summary>
		/// m_dependency has to be set before EdgeColorCustomization is built, because that
		/// constructor reads this style's Dependency.DependencyType.
		/// </summary>
		public EdgeStyle(DependencyModel dependency, EdgeStaticData data, bool printPreviewBlackOrWhite)
		{
			m_dependency = dependency;
			m_selected = false;
			m_dependencyImage = data[m_dependency.DependencyType];
			m_colors = new EdgeColorCustomization(this, printPreviewBlackOrWhite);
			m_dimmed = false;
		}

		public EdgeColorCustomization Colors
		{
			get => m_colors;
			set => m_colors = value;
		}

		public DependencyModel Dependency
		{
			get => m_dependency;
			set => m_dependency = value;
		}

		public Bitmap DependencyImage
		{
			get => m_dependencyImage;
			set => m_dependencyImage = value;
		}

		public bool Dimmed
		{
			get => m_dimmed;
			set => m_dimmed = value;
		}

		public bool Hidden
		{
			get => m_hidden;
			set => m_hidden = value;
		}

		public bool Selected
		{
			get => m_selected;
			set => m_selected = value;
		}

		protected override GeneralPath GetPath(IEdge edge)
		{
			GeneralPath pathGeometry = new GeneralPath();
			if (m_selected)
			{
				// Accumulates the total path length, one segment at a time, and keeps each
				// segment's length in lineDistances.
				double startingDistance = 0;

				double lastX = edge.SourcePort.GetLocation().X;
				double lastY = edge.SourcePort.GetLocation().Y;
				var lineDistances = new System.Collections.Generic.List<double>();
				// Example: source (0,0), bend (30,40), target (30,100) gives segments of 50 and
				// 60, a total of 110 and a midpoint of 55.
				foreach (var bend in edge.Bends)
				{
					var distance = Math.Sqrt(Math.Pow(lastX - bend.Location.X, 2) + Math.Pow(lastY - bend.Location.Y, 2));
					lineDistances.Add(distance);
					lastX = bend.Location.X;
					lastY = bend.Location.Y;
					startingDistance += distance;
				}

				var distanceLastLine = Math.Sqrt(Math.Pow(lastX - edge.TargetPort.GetLocation().X, 2) +
				                                 Math.Pow(lastY - edge.TargetPort.GetLocation().Y, 2));
				lineDistances.Add(distanceLastLine);
				startingDistance += distanceLastLine;

				var middlePoint = startingDistance / 2;
				var currentDistance = 0.0;

				IPoint firstLineEnd = null;
				IPoint firstLineStart = null;
				// Finds the segment holding the midpoint. firstLineEnd gets that segment's start
				// and firstLineStart its end, and currentDistance stops at the length before it.
				// In the example, i=1 is the segment (30,40)→(30,100) with currentDistance 50.
				for (int i = 0; i < lineDistances.Count; i++)
				{
					if (currentDistance + lineDistances[i] >= middlePoint)
					{
						if (i == 0)
							firstLineEnd = edge.SourcePort.GetLocation();
						else
							firstLineEnd = edge.Bends[i - 1].Location;

						if (i == lineDistances.Count - 1)
							firstLineStart = edge.TargetPort.GetLocation();
						else
							firstLineStart = edge.Bends[i].Location;

						break;
					}

					currentDistance += lineDistances[i];
				}

				// With no bends the single segment runs from source to target, the same result the
				// loop gives for i=0.
				if (edge.Bends.Count == 0)
				{
					firstLineEnd = edge.SourcePort.GetLocation();
					firstLineStart = edge.TargetPort.GetLocation();
				}

				// pointDistance is how far the midpoint lies along the chosen segment: 55-50=5 in
				// the example. There deltaX=0 and deltaY=60, so yOffset=5 and xOffset=0, which
				// puts the center at (30,45).
				var pointDistance = middlePoint - currentDistance;
				var deltaX = Math.Abs(firstLineEnd.X - firstLineStart.X);
				var deltaY = Math.Abs(firstLineEnd.Y - firstLineStart.Y);

				var yOffset = deltaY * pointDistance / Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
				var xOffset = Math.Sqrt(pointDistance * pointDistance - yOffset * yOffset);

				// The offsets are computed as magnitudes, and these flips point them from the
				// segment's start toward its end.
				if (firstLineEnd.X > firstLineStart.X)
					xOffset *= -1;

				if (firstLineEnd.Y > firstLineStart.Y)
					yOffset *= -1;

				m_centar = (PointF)new PointD(firstLineEnd.X + xOffset, firstLineEnd.Y + yOffset);

				var distY = firstLineEnd.Y - firstLineStart.Y;
				var distX = firstLineEnd.X - firstLineStart.X;

				// For a vertical segment distX is 0, and double division gives ±infinity, so Atan
				// returns ±π/2 and nothing throws.
				var arctan = Math.Atan(distY / distX);
				arctan = Math.PI / 4 - arctan;

				var transform = new Matrix2D();
				transform.Reset();
				transform.Translate(new PointD(-m_centar.X, -m_centar.Y));
				transform.Rotate(arctan, MatrixOrder.Append);
				transform.Translate(new PointD(m_centar.X, m_centar.Y), MatrixOrder.Append);
				pathGeometry.Transform(transform);

				// The square is appended axis-aligned around m_centar, then rotated about the
				// center, so it shows as a rhombus turned by the segment's angle.
				var rec = new MutableRectangle(m_centar.X - RHOMBUS_SIZE / 2, m_centar.Y - RHOMBUS_SIZE / 2, RHOMBUS_SIZE,
				                               RHOMBUS_SIZE);
				pathGeometry.AppendRectangle(rec);

				// Rotation about the center: move the center to the origin, rotate, move it back.
				// Only the square is in the path at this point.
				transform.Reset();
				transform.Translate(new PointD(-m_centar.X, -m_centar.Y));
				transform.Rotate(-arctan, MatrixOrder.Append);
				transform.Translate(new PointD(m_centar.X, m_centar.Y), MatrixOrder.Append);
				pathGeometry.Transform(transform);
			}

			// The polyline is appended after the rotation, so the square's transform does not move
			// the edge line.
			pathGeometry.MoveTo(edge.SourcePort.GetLocation());
			foreach (var bend in edge.Bends)
				pathGeometry.LineTo(bend.Location);

			pathGeometry.LineTo(edge.TargetPort.GetLocation());

			// Trims the path ends to make room for the arrows. A dimmed edge is trimmed for the
			// dimmed arrow so that it matches what Paint renders.
			if (!Dimmed)
				CropPath(edge, Colors.SourceArrow, Colors.TargetArrow, ref pathGeometry);
			else
				CropPath(edge, Colors.SourceArrow, Colors.DimmedArrow, ref pathGeometry);

			return pathGeometry;
		}

		protected override bool IsHit(IEdge edge, PointD p, ICanvasContext canvasContext)
		{
			// On a selected edge, a point inside the square also counts as a hit, using the center
			// from the last GetPath call.
			bool isHit = base.IsHit(edge, p, canvasContext);
			if (m_selected)
			{
				var rectangleF = new RectangleF(m_centar.X - RHOMBUS_SIZE / 2, m_centar.Y - RHOMBUS_SIZE / 2, RHOMBUS_SIZE,
				                                RHOMBUS_SIZE);
				isHit = isHit || rectangleF.Contains((PointF)p);
			}

			return isHit;
		}

		protected override void Paint([NotNull] IEdge edge, [NotNull] Graphics graphics,
		                              [NotNull] IRenderContext renderContext)
		{
			// A global switch; when it is off, nothing is drawn, including the selection icon.
			if (!UtilDrawGraph.DrawEnabled)
				return;

			var path = GetPath(edge);
			if (path != null)
			{
				var gpath = path.CreatePath();
				// The theme picks the normal or dark pens and arrows, and Dimmed picks the
				// translucent ones. The source arrow is the same in every case.
				if (AppSettings.Instance.SelectedTheme != Theme.Dark)
				{
					if (!Dimmed)
					{
						RenderArrows(renderContext, graphics, edge, path, Colors.SourceArrow, Colors.TargetArrow);
						graphics.DrawPath(Colors.EdgePen, gpath);
					}
					else
					{
						RenderArrows(renderContext, graphics, edge, path, Colors.SourceArrow, Colors.DimmedArrow);
						graphics.DrawPath(Colors.DimmedEdgePen, gpath);
					}
				}
				else
				{
					if (!Dimmed)
					{
						RenderArrows(renderContext, graphics, edge, path, Colors.SourceArrow, Colors.TargetArrowsDark);
						graphics.DrawPath(Colors.EdgePenDark, gpath);
					}
					else
					{
						RenderArrows(renderContext, graphics, edge, path, Colors.SourceArrow, Colors.DimmedArrowsDark);
						graphics.DrawPath(Colors.DimmedEdgePenDark, gpath);
					}
				}
			}

			// Drawn after the edge so it sits on top of it. The image rectangle stays axis-aligned
			// inside the rotated square and uses the center GetPath just computed.
			if (m_selected)
			{
				var drawingRect = new RectangleF(m_centar.X - RHOMBUS_SIZE / 2 + 2, m_centar.Y - RHOMBUS_SIZE / 2 + 2,
				                                 RHOMBUS_SIZE - 4, RHOMBUS_SIZE - 4);
				graphics.DrawImage(m_dependencyImage, drawingRect);
			}
		}
	}
}
