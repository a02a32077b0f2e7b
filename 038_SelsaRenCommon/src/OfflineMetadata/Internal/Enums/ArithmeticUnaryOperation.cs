/*
 * Unary sign operators on one operand: unary plus or negation.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	public enum ArithmeticUnaryOperation
	{
		Positive,
		Negative
	}
}
