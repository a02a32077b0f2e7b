/*
 * Whether list commas are placed after or before each item.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum CommaPosition
  {
    AfterItem,
    BeforeItem
  }
}
