using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionNotSystemObjects class with the necessary
    /// functionality for filter database objects in autocomplete
    /// </summary>
    internal class FilterConditionNotSystemObjects : FilterCondition
    {
        #region Local Variable

        private readonly BitSet m_notSystemHintTypes;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FilterConditionNotSystemObjects class
        /// </summary>
        /// <param name="objectName">Table name</param>
        /// <param name="types">List of types</param>
        /// <param name="notSystemHintTypes">List of types for filtering by object scheme</param>
        internal FilterConditionNotSystemObjects(ObjectName objectName, BitSet types, IEnumerable<HintType> notSystemHintTypes)
            : base(objectName,types)
        {
            m_notSystemHintTypes = new BitSet();
            foreach (HintType type in notSystemHintTypes)
            {
                m_notSystemHintTypes.SetBit((int)type);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Filters hint by name, type and scheme
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is not system object else false</returns>
        public override bool IsFiltered(BaseHint hint)
        {
            // Script objects have no system flag, so they use only the type and name check.
            if (hint is ScriptObjectHint)
                return base.IsFiltered(hint);

            var objectHint = hint as ObjectHint;

            if (objectHint == null)
                return false;

            // The system object check applies only to types in m_notSystemHintTypes; other types
            // use the base check.
            if (!m_notSystemHintTypes.GetBit((int)hint.HintType))
                return base.IsFiltered(hint);

            // A missing object is not treated as a system object.
            if (objectHint.Object != null
                && objectHint.Object.IsSystemObject)
                return false;

            return base.IsFiltered(hint);
        }

        #endregion
    }
}
