/*
 * Matches table, view and table-valued function hints whose object is a system object; other
 * types, non-ObjectHint hints and a null Object give false.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionSystemTables : IFilterCondition
    {
        public bool IsFiltered(BaseHint hint)
        {
            if ((hint.HintType == HintType.Table || hint.HintType == HintType.View ||
                 hint.HintType == HintType.TableValuedFunction) &&
                hint is ObjectHint objectHint && objectHint.Object != null)
                return objectHint.Object.IsSystemObject;

            return false;
        }
    }
}
