using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Creates filter condition that fakes only for system variables
    /// </summary>
    internal class FilterConditionSystemVariables : IFilterCondition
    {
        #region Methods

        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is system variable else false</returns>
        public bool IsFiltered(BaseHint hint)
        {
        	// Matches by runtime type only, whatever the HintType value is.
        	return hint is SystemVariableHint;
        }

        #endregion
    }
}
