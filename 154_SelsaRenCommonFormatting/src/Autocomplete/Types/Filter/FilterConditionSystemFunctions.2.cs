using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionSystemFunctions class with the necessary
    /// functionality for filter system functions in autocomplete
    /// </summary>
    internal class FilterConditionSystemFunctions : IFilterCondition
    {
        #region Methods

        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is system function else false</returns>
        public bool IsFiltered(BaseHint hint)
        {
			// Only function and aggregate types are checked; any hint without an object is not
			// matched.
			if (hint.HintType == HintType.PartitionFunction 
                || hint.HintType == HintType.ScalarFunction 
                || hint.HintType == HintType.Aggregate 
                || hint.HintType == HintType.SystemAggregate)
			{
				var objectHint = hint as ObjectHint;
				if (objectHint != null && objectHint.Object != null)
					return objectHint.Object.IsSystemObject;
			}

			return false;
        }

        #endregion
    }
}
