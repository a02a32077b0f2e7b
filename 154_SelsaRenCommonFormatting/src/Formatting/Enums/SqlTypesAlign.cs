/*
 * Aligns SQL type names either to the left or to the right.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum SqlTypesAlign
  {
    Left,
    Right
  }
}
