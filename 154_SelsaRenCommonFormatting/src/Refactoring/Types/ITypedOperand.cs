/*
 * An operand that exposes its type as a string.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Types
{
  internal interface ITypedOperand
  {
    string Type { get; }
  }
}
