/*
 * Extends the type and name match of FilterCondition so that, for chosen hint types, hints whose
 * object is marked as a system object are rejected.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionNotSystemObjects : FilterCondition
    {
        #region Constructors

        internal FilterConditionNotSystemObjects(ObjectName objectName, BitSet types,
            IEnumerable<HintType> notSystemHintTypes)
            : base(objectName, types)
        {
            // The bits mark the hint types for which system objects are excluded; all other types
            // fall back to the base match.
            m_notSystemHintTypes = new BitSet();
            foreach (var type in notSystemHintTypes)
            {
                m_notSystemHintTypes.SetBit((int)type);
            }
        }

        #endregion

        #region Fields

        private readonly BitSet m_notSystemHintTypes;

        #endregion

        #region Methods

        public override bool IsFiltered(BaseHint hint)
        {
            // Script object hints skip the system check and use only the base type and name match.
            if(hint is ScriptObjectHint)
                return base.IsFiltered(hint);
            // Hints that are neither ScriptObjectHint nor ObjectHint never match. For an
            // ObjectHint whose type is not in the excluded set, the base match decides; for a type
            // in the set, a system object is rejected.
            var objectHint = hint as ObjectHint;
            if (objectHint == null)
                return false;

            //filter only objects which are not from system objects list
            if (!m_notSystemHintTypes.GetBit((int)hint.HintType))
                return base.IsFiltered(hint);

            //skip a system object
            if (objectHint.Object != null && objectHint.Object.IsSystemObject)
                return false;
            // Reached for a listed type whose object is null or not a system object; such hints
            // still need the base type and name match.
            return base.IsFiltered(hint);
        }

        #endregion
    }
}
