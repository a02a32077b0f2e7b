/*
 * Matches procedure hints backed by a system object; any other hint type, a non-ObjectHint, or a
 * null Object yields false.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionSystemProcedures : IFilterCondition
    {
        public bool IsFiltered(BaseHint hint)
        {
            if (hint.HintType == HintType.Procedure &&
                hint is ObjectHint objectHint && objectHint.Object != null)
                return objectHint.Object.IsSystemObject;

            return false;
        }
    }
}
