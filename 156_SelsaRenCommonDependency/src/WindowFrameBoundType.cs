/*
 * Window frame bounds: unbounded or counted preceding, the current row, and unbounded or counted
 * following.
 */
namespace SelsaRen.Common.Dependency
{
	internal enum WindowFrameBoundType
	{

		UnboundedPreceding = 0,
		IntegerPreceding,
		CurrentRow,
		UnboundedFollowing,
		IntegerFollowing
	}
}
