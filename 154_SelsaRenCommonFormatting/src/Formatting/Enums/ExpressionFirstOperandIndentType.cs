/*
 * Indent for an expression's first operand: fixed or same position.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum ExpressionFirstOperandIndentType
  {
    Fixed,
    SamePosition
  }
}
