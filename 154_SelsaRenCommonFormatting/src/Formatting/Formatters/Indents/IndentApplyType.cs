/*
 * Whether an indent is applied after or before.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
  internal enum IndentApplyType
  {
    After,
    Before
  }
}
