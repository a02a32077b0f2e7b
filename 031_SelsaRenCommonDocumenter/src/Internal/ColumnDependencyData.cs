/*
 * Immutable pair linking a dependency object to the column dependency that belongs to it, both set
 * once in the constructor and exposed read-only.
 */
namespace SelsaRen.Common.Documenter.Internal
{
	using System.Diagnostics.CodeAnalysis;
	using Dependency;

	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	internal class ColumnDependencyData : System.Object
	{
		internal ColumnDependencyData(Dependency dependencyObject, ColumnDependency columnDependency)
		{
			Object = dependencyObject;
			ColumnDependency = columnDependency;
		}

		internal ColumnDependency ColumnDependency { get; }
		internal Dependency Object { get; }
	}
}
