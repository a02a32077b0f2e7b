namespace SelsaRen.Common.DependencyViewer.Shared
{
	public enum LayoutType
	{
		Hierarchical,
		Circular,
		Orthogonal,
		Symmetric
	}
}
