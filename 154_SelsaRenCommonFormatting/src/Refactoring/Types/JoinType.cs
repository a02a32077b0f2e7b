/*
 * Join kinds: inner, left and right.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Types
{
  public enum JoinType
  {
    Inner,
    Left,
    Right
  }
}
