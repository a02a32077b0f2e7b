using SelsaRen.Common.Dependency;

namespace SelsaRen.Common.DependencyViewer.Shared
{
	/// <summary>
	/// One end of a dependency: the item at the other end and the kinds of the dependency.
	/// </summary>
	public class DependencyItem
	{
		public DependencyItem(SchemaItem schemaItem, DependencyType dependencyType)
		{
			SchemaItem = schemaItem;
			DependencyType = dependencyType;
		}

		public SchemaItem SchemaItem { get; private set; }

		public DependencyType DependencyType { get; private set; }
	}
}
