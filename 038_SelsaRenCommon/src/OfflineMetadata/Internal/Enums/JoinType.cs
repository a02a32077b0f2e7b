/*
 * Available join kinds: inner and left, with underlying values 0 and 1.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	public enum JoinType
	{
		Inner,
		Left
	}
}
