using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Crainiate.ERM4;

namespace SelsaRen.Common.DependencyViewer.Drawing
{
	public class ExternalDatabaseStencil : StencilItem
	{
		public ExternalDatabaseStencil()
		{

		}

		protected override void OnDrawShape(GraphicsPath path, Single width, Single height)
		{
			base.OnDrawShape(path, width, height);
			this.Label.Offset = new PointF(10, 10);
		}

		/// <summary>
		/// Draws the figure based on the coordinates
		/// </summary>
		/// <param name="width">The width of the item to draw</param>
		/// <param name="height">The height of the item to draw</param>
		/// <returns>The shape as a GraphicsPath</returns>
		public override GraphicsPath Draw(float width, float height)
		{
			GraphicsPath path = new GraphicsPath();

			// The shaft spans y 30 to 70, and the head widens to full height at x 60.
			path.AddLine(0, 30, 60, 30);
			path.AddLine(60, 30, 60, 0);
			path.AddLine(60, 0, 100, 50);
			path.AddLine(100, 50, 60, 100);
			path.AddLine(60, 100, 60, 70);
			path.AddLine(60, 70, 0, 70);
			path.CloseFigure();

			Matrix scaleMatrix = new Matrix();
			// Points use a 100x100 box. Dividing by 100 fits it to the item, so width 200 puts the
			// tip at x 200.
			scaleMatrix.Scale(width / 100F, height / 100F);
			path.Transform(scaleMatrix);

			return path;
		}
	}
}
