namespace SelsaRen.Common.DependencyViewer.Drawing
{
	/// <summary>
	/// The shapes an object type can be drawn as (the diagram's basic stencil items of these names).
	/// </summary>
	public enum ItemStencil
	{
		Ellipse,
		RoundedRectangle,
		Diamond,
		Octagon,
		RightTriangle,
		LeftTriangle,
		TopTriangle,
		BottomTriangle
	}
}
