/*
 * Matches any SystemVariableHint instance whatever its HintType; every other hint is rejected.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionSystemVariables : IFilterCondition
    {
        public bool IsFiltered(BaseHint hint)
        {
            return hint is SystemVariableHint;
        }
    }
}
