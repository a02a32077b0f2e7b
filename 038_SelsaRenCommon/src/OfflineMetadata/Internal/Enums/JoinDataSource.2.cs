/*
 * Marks the join side, Left or Right, that a JoinExpression reads from. Evaluation ignores it.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	internal enum JoinDataSource
	{
		#region Constants and Fields

		Left,

		Right

		#endregion
	}
}
