/*
 * Matches every hint typed Variable or TableVariable, whatever its class, so table variables count
 * as well.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionVariables : IFilterCondition
    {
        public bool IsFiltered(BaseHint hint)
        {
            return hint.HintType == HintType.Variable || hint.HintType == HintType.TableVariable;
        }
    }
}
