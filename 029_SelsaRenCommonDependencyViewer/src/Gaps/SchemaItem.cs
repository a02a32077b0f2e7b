namespace SelsaRen.Common.DependencyViewer.Shared
{
	public class SchemaItem
	{
	}
}
