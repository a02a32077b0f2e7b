namespace SelsaRen.Common.DependencyViewer.Shared
{
	public enum DependencyDisplayType
	{
		Of,
		DependentByObjects,
		Referenced,
		DependentAndReferenced
	}
}
