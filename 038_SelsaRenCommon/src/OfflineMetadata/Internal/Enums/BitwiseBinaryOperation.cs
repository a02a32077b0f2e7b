/*
 * Bitwise operators that combine two operands; only AND and OR exist.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	public enum BitwiseBinaryOperation
	{
		And,
		Or
	}
}
