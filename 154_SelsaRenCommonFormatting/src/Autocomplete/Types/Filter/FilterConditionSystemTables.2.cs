using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionSystemTables class with the necessary
    /// functionality for filter system tables in autocomplete
    /// </summary>
    internal class FilterConditionSystemTables : IFilterCondition
    {
        #region Methods

        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is system table else false</returns>
        public bool IsFiltered(BaseHint hint)
        {
			// Covers tables, views and table-valued functions; hints without an object are not
			// matched.
			if (hint.HintType == HintType.Table || hint.HintType == HintType.View || hint.HintType == HintType.TableValuedFunction)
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
