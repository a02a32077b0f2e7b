/*
 * Matches function and aggregate hints whose backing object is a system object; any other hint
 * type, a hint that is not an ObjectHint, or a null Object gives false.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionSystemFunctions : IFilterCondition
    {
        public bool IsFiltered(BaseHint hint)
        {
            if ((hint.HintType == HintType.PartitionFunction || hint.HintType == HintType.ScalarFunction ||
                hint.HintType == HintType.Aggregate || hint.HintType == HintType.SystemAggregate) &&
                hint is ObjectHint objectHint && objectHint.Object != null)
                return objectHint.Object.IsSystemObject;

            return false;
        }
    }
}
