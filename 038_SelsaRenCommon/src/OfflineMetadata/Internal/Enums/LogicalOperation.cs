/*
 * Boolean connectives for joining two conditions: AND or OR.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	public enum LogicalOperation
	{
		And,
		Or
	}
}
