/*
 * Kinds of parenthesized construct, from operator groups and value or column lists to nested
 * selects and SQL types.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum ParenthesisTypes
  {
    Arithmetic,
    Comparison,
    Logical,
    Columns,
    Values,
    WhereInValues,
    NestedSelect,
    SqlType,
    Nothing,
    Parameters,
    Assignments
  }
}
