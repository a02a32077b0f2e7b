/*
 * Wraps another edge style and forwards bounds, path, segment count, tangents, hit, marquee and
 * visibility tests to the wrapped style's renderer, so geometry and interaction behave exactly
 * like the wrapped style. Painting adds two steps: hidden edges are skipped, and this object's
 * Dimmed value is copied into the wrapped style before delegating. That copy casts the wrapped
 * style to EdgeStyle, so any other wrapped type makes Paint throw.
 */
using System;
using System.Drawing;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Compatibility;
using SelsaRen.Common.DependencyExplorer.Utils;
using DependencyExplorer.Model.Database_Model;
using yWorks.Annotations;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.Styles;

namespace DependencyExplorer.View.Styles.EdgeStyle
{
	[Serializable]
	[System.Xml.Serialization.XmlInclude(typeof(EdgeStyle))]
	public class EdgeStyleDecorator : SimpleAbstractEdgeStyle
	{
		private const int RHOMBUS_SIZE = 30;

		private DependencyModel m_dependency;
		private Bitmap m_dependencyImage;
		private bool m_dimmed;
		private bool m_hidden;
		private bool m_selected;
		private SimpleAbstractEdgeStyle m_wrappedStyle;

		/// <summary>
		/// m_wrappedStyle stays null here, and every override dereferences it, so WrappedStyle must
		/// be set before this style is used.
		/// </summary>
		public EdgeStyleDecorator()
		{
			m_selected = false;
			m_hidden = false;
		}

		/// <summary>
		/// m_dimmed keeps its default of false until Dimmed is set.
		/// </summary>
		public EdgeStyleDecorator(SimpleAbstractEdgeStyle edgeStyle, DependencyModel dependency, EdgeStaticData data)
		{
			m_wrappedStyle = edgeStyle;
			m_dependency = dependency;
			m_selected = false;
			m_dependencyImage = data[m_dependency.DependencyType];
			m_hidden = false;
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

		public SimpleAbstractEdgeStyle WrappedStyle
		{
			get => m_wrappedStyle;
			set => m_wrappedStyle = value;
		}

		/// <summary>
		/// Reports the wrapped style's bounds, so repaint and culling areas match what the wrapped
		/// style draws.
		/// </summary>
		protected override RectD GetBounds(IEdge edge, ICanvasContext canvasContext)
		{
			return m_wrappedStyle.Renderer.GetBoundsProvider(edge, m_wrappedStyle).GetBounds(canvasContext);
		}

		protected override GeneralPath GetPath(IEdge edge)
		{
			// Returns the wrapped style's path. For an EdgeStyle, that path includes the selection
			// square when it is selected.
			return m_wrappedStyle.Renderer.GetPathGeometry(edge, m_wrappedStyle).GetPath();
		}

		protected override int GetSegmentCount(IEdge edge)
		{
			return m_wrappedStyle.Renderer.GetPathGeometry(edge, m_wrappedStyle).GetSegmentCount();
		}

		protected override Tangent? GetTangent(IEdge edge, double ratio)
		{
			return m_wrappedStyle.Renderer.GetPathGeometry(edge, m_wrappedStyle).GetTangent(ratio);
		}

		protected override Tangent? GetTangent(IEdge edge, int segmentIndex, double ratio)
		{
			return m_wrappedStyle.Renderer.GetPathGeometry(edge, m_wrappedStyle).GetTangent(segmentIndex, ratio);
		}

		protected override bool IsHit(IEdge edge, PointD p, ICanvasContext canvasContext)
		{
			// Requires the context to be an IInputModeContext, since the cast throws for any other
			// canvas context. The same holds for IsInBox.
			var isHit = m_wrappedStyle.Renderer.GetHitTestable(edge, m_wrappedStyle).IsHit((IInputModeContext)canvasContext, p);
			return isHit;
		}

		protected override bool IsInBox(IEdge edge, RectD box, ICanvasContext canvasContext)
		{
			return m_wrappedStyle.Renderer.GetMarqueeTestable(edge, m_wrappedStyle).IsInBox((IInputModeContext)canvasContext, box);
		}

		protected override bool IsVisible(IEdge edge, RectD clip, ICanvasContext canvasContext)
		{
			return m_wrappedStyle.Renderer.GetVisibilityTestable(edge, m_wrappedStyle).IsVisible(canvasContext, clip);
		}

		protected override void Paint([NotNull] IEdge edge, [NotNull] Graphics graphics,
		                              [NotNull] IRenderContext renderContext)
		{
			// Hidden affects only painting. The forwarded hit, marquee and visibility tests ignore
			// it.
			if (m_hidden)
				return;

			((EdgeStyle)m_wrappedStyle).Dimmed = Dimmed;
			// Dimmed is copied before the visual is created, so the wrapped EdgeStyle picks its
			// pens and arrows from the decorator's current value on every paint.
			var visual = m_wrappedStyle.Renderer.GetVisualCreator(edge, m_wrappedStyle).CreateVisual(renderContext);
			visual.Paint(renderContext, graphics);
		}
	}
}
