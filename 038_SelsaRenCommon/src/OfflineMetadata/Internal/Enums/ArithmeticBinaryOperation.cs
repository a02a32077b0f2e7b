/*
 * Binary arithmetic operators over two operands, with underlying values 0 to 3.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
	public enum ArithmeticBinaryOperation
	{
		Addition,
		Subtraction,
		Multiplication,
		Division
	}
}
