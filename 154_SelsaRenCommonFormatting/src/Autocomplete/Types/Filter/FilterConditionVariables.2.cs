using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionVariables class with the necessary
    /// functionality for filter variable objects in autocomplete
    /// </summary>
    internal class FilterConditionVariables : IFilterCondition
    {
        #region Methods

        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is variable or table variable else false</returns>
        public bool IsFiltered(BaseHint hint)
        {
            // Matches both scalar and table variables by HintType, whatever the runtime class is.
            return (hint.HintType == HintType.Variable || hint.HintType == HintType.TableVariable);
        }

		#endregion
	}
}
