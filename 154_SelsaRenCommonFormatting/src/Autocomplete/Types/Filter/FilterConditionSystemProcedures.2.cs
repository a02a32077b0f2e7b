using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionSystemProcedures class with the necessary
    /// functionality for filter system procedures in autocomplete
    /// </summary>
    internal class FilterConditionSystemProcedures : IFilterCondition
    {
        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is system procedure else false</returns>
        public bool IsFiltered(BaseHint hint)
        {
			// Procedures with no known object are never matched.
			if (hint.HintType == HintType.Procedure)
			{
				var objectHint = hint as ObjectHint;
				if (objectHint != null && objectHint.Object != null)
					return objectHint.Object.IsSystemObject;
			}

			return false;
        }
    }
}
