/*
 * Forms a column reference can take: named, row GUID, identity or star.
 */
namespace SelsaRen.Common.Dependency {
	public enum ColumnDependencyType
	{
		Named,
		RowGuidCol,
		IdentityCol,
		Star
	}
}
