/*
 * Operator placement for later operands: after, before, or on its own line.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum ArithmeticSubsequentOperandsPositionType
  {
    PlaceOperatorAfterOperand,
    PlaceOperatorBeforeOperand,
    PlaceOperatorOnSeparateLine
  }
}
