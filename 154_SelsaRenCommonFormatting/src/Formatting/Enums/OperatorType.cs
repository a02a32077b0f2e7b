/*
 * Operator categories: arithmetic, comparison, logical and assignment.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  internal enum OperatorType
  {
    Arithmetic,
    Comparison,
    Logical,
    Assignment
  }
}
