/*
 * Builds the colors, brushes, pens and arrows for drawing one dependency edge, with a light-theme
 * and a dark-theme variant and a translucent "dimmed" version of each. The main constructor first
 * picks four base colors from the print-preview flag or the dependency type, then derives every
 * brush, pen and arrow from those colors. Because of that order, the derived objects reflect only
 * the colors present when InicCustomization ran, and assigning a color property later does not
 * rebuild them. The parameterless constructor leaves every pen, brush and arrow null and every
 * color at its default.
 */
using System;
using System.Drawing;
using SelsaRen.Common.Dependency;
using yWorks.Graph.Styles;

namespace DependencyExplorer.View.Styles.EdgeStyle
{
	[Serializable]
	public class EdgeColorCustomization
	{
		private IArrow m_dimmedArrow;
		private IArrow m_dimmedArrowsDark;
		private Brush m_dimmedEdgeBrushDark;
		private Color m_dimmedEdgeColor;
		private Color m_dimmedEdgeColorDark;
		private Pen m_dimmedEdgePen;
		private Pen m_dimmedEdgePenDark;
		private Brush m_dimmedEgdeBrush;
		private Brush m_edgeBrush;
		private Brush m_edgeBrushDark;
		private Color m_edgeColor;
		private Color m_edgeColorDark;
		private Pen m_edgePen;
		private Pen m_edgePenDark;
		private IArrow m_sourceArrow;
		private IArrow m_targetArrow;
		private IArrow m_targetArrowsDark;

		/// <summary>
		/// Leaves every field unset, so each property has to be assigned before EdgeStyle draws
		/// with this object.
		/// </summary>
		public EdgeColorCustomization() { }

		public EdgeColorCustomization(EdgeStyle style, bool printPreviewBlackOrWhite)
		{
			// Must run before InicCustomization, which reads the four color fields set here to
			// create the brushes, pens and arrows.
			ColorScheme(style.Dependency.DependencyType, printPreviewBlackOrWhite);
			InicCustomization();
		}

		public IArrow DimmedArrow
		{
			get => m_dimmedArrow;
			set => m_dimmedArrow = value;
		}

		public IArrow DimmedArrowsDark
		{
			get => m_dimmedArrowsDark;
			set => m_dimmedArrowsDark = value;
		}

		public Brush DimmedEdgeBrushDark
		{
			get => m_dimmedEdgeBrushDark;
			set => m_dimmedEdgeBrushDark = value;
		}

		public Color DimmedEdgeColor
		{
			get => m_dimmedEdgeColor;
			set => m_dimmedEdgeColor = value;
		}

		public Color DimmedEdgeColorDark
		{
			get => m_dimmedEdgeColorDark;
			set => m_dimmedEdgeColorDark = value;
		}

		public Pen DimmedEdgePen
		{
			get => m_dimmedEdgePen;
			set => m_dimmedEdgePen = value;
		}

		public Pen DimmedEdgePenDark
		{
			get => m_dimmedEdgePenDark;
			set => m_dimmedEdgePenDark = value;
		}

		public Brush DimmedEgdeBrush
		{
			get => m_dimmedEgdeBrush;
			set => m_dimmedEgdeBrush = value;
		}

		public Brush EdgeBrush
		{
			get => m_edgeBrush;
			set => m_edgeBrush = value;
		}

		public Brush EdgeBrushDark
		{
			get => m_edgeBrushDark;
			set => m_edgeBrushDark = value;
		}

		public Color EdgeColor
		{
			get => m_edgeColor;
			set => m_edgeColor = value;
		}

		/// <summary>
		/// Backs the dark-theme base color, which InicCustomization turns into EdgeBrushDark,
		/// EdgePenDark and TargetArrowsDark.
		/// </summary>
		public Color EdgeColorDar
		{
			get => m_edgeColorDark;
			set => m_edgeColorDark = value;
		}

		public Pen EdgePen
		{
			get => m_edgePen;
			set => m_edgePen = value;
		}

		public Pen EdgePenDark
		{
			get => m_edgePenDark;
			set => m_edgePenDark = value;
		}

		public IArrow SourceArrow
		{
			get => m_sourceArrow;
			set => m_sourceArrow = value;
		}

		public IArrow TargetArrow
		{
			get => m_targetArrow;
			set => m_targetArrow = value;
		}

		public IArrow TargetArrowsDark
		{
			get => m_targetArrowsDark;
			set => m_targetArrowsDark = value;
		}

		private void ColorScheme(DependencyType dependencyType, bool printPreviewBlackOrWhite)
		{
			// Print preview ignores the dependency type. Light and dark use the same near-black,
			// and the dimmed variant has alpha 65 of 255, roughly 25% opacity. The early return
			// skips the type-based schemes.
			if (printPreviewBlackOrWhite)
			{
				m_edgeColor = Color.FromArgb(255, 30, 30, 30);
				m_dimmedEdgeColor = Color.FromArgb(65, 30, 30, 30);

				m_edgeColorDark = Color.FromArgb(255, 30, 30, 30);
				m_dimmedEdgeColorDark = Color.FromArgb(65, 30, 30, 30);

				return;
			}

			// Each scheme below sets four colors. Dimmed light colors use alpha 65 and dimmed dark
			// colors use alpha 92, about 36% opacity, over the same RGB as the full color.
			if (dependencyType == DependencyType.Foreign)
			{
				m_edgeColor = Color.FromArgb(80, 142, 253);
				m_dimmedEdgeColor = Color.FromArgb(65, 80, 142, 253);

				m_edgeColorDark = Color.FromArgb(27, 133, 184);
				m_dimmedEdgeColorDark = Color.FromArgb(92, 27, 133, 184);
			}
			else if (dependencyType == DependencyType.Schema ||
			         dependencyType == DependencyType.Master || dependencyType == DependencyType.DataTuning)
			{
				// Schema, Master and DataTuning share one scheme, the same grouping EdgeStaticData
				// uses to pick their shared icon.
				m_edgeColor = Color.FromArgb(226, 110, 110);
				m_dimmedEdgeColor = Color.FromArgb(65, 226, 110, 110);

				m_edgeColorDark = Color.FromArgb(217, 150, 148);
				m_dimmedEdgeColorDark = Color.FromArgb(92, 217, 150, 148);
			}
			else
			{
				// Any other dependency type, including values not listed above, gets this scheme.
				m_edgeColor = Color.FromArgb(128, 176, 96);
				m_dimmedEdgeColor = Color.FromArgb(65, 128, 176, 96);

				m_edgeColorDark = Color.FromArgb(53, 98, 68);
				m_dimmedEdgeColorDark = Color.FromArgb(92, 53, 98, 68);
			}
		}

		/// <summary>
		/// Creates one solid brush, one arrow and one 2-unit pen for each of the four colors:
		/// normal, dark, dimmed and dimmed-dark.
		/// </summary>
		private void InicCustomization()
		{
			m_edgeBrush = new SolidBrush(m_edgeColor);
			m_edgeBrushDark = new SolidBrush(m_edgeColorDark);

			m_dimmedEgdeBrush = new SolidBrush(m_dimmedEdgeColor);
			m_dimmedEdgeBrushDark = new SolidBrush(m_dimmedEdgeColorDark);

			TargetArrow = new Arrow(m_edgeColor);
			m_targetArrowsDark = new Arrow(m_edgeColorDark);

			DimmedArrow = new Arrow(m_dimmedEdgeColor);
			m_dimmedArrowsDark = new Arrow(m_dimmedEdgeColorDark);

			// No arrowhead at the source end, so an edge is marked only at its target.
			SourceArrow = Arrows.None;

			m_edgePen = new Pen(m_edgeColor, 2);
			m_edgePenDark = new Pen(m_edgeColorDark, 2);

			m_dimmedEdgePen = new Pen(m_dimmedEdgeColor, 2);
			m_dimmedEdgePenDark = new Pen(m_dimmedEdgeColorDark, 2);
		}
	}
}
