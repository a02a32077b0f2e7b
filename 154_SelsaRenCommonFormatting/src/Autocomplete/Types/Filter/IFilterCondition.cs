/*
 * A predicate that decides whether a given base hint is filtered.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
  internal interface IFilterCondition
  {
    bool IsFiltered(Hints.BaseHint hint);
  }
}
