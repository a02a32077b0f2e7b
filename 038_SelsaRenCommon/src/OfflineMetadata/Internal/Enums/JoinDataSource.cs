/*
 * Internal selector naming one of the two inputs of a join.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	internal enum JoinDataSource
	{
		Left,
		Right
	}
}
