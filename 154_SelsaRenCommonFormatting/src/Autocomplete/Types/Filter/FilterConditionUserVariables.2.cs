using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionUserVariables class with the necessary
    /// functionality for filter variable objects in autocomplete
    /// </summary>
    internal class FilterConditionUserVariables : IFilterCondition
    {
        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is user variable else false</returns>
        public bool IsFiltered(BaseHint hint)
        {
            // Both the type and the VariableHint class must match.
            return hint.HintType == HintType.Variable && hint is VariableHint;
        }
    }
}
