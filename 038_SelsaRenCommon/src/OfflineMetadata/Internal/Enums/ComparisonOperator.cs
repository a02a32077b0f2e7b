/*
 * Relational operators for comparing two values, with underlying values 0 to 5.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	public enum ComparisonOperator
	{
		Equals,
		NotEquals,
		Greater,
		Less,
		GreaterOrEquals,
		LessOrEquals
	}
}
