/*
 * Matches hints typed Variable that are also VariableHint instances; a Variable hint of another
 * class does not match.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionUserVariables : IFilterCondition
    {
        public bool IsFiltered(BaseHint hint)
        {
            return hint.HintType == HintType.Variable && hint is VariableHint;
        }
    }
}
