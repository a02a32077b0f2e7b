/*
 * A column alias hint that exposes its parent object name.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
  internal interface IColumnAliasHint
  {
    ObjectName ParentName { get; }
  }
}
