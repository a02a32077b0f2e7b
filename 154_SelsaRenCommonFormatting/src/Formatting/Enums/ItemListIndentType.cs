/*
 * Indent choice for item lists: fixed or aligned with keyword.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum ItemListIndentType
  {
    Fixed,
    AlignWithKeyword
  }
}
