/*
 * Matches a hint when its type is in a set of hint types and, if an object name is given, when the
 * hint also passes CheckOnObjectName against that name. Types are stored as bits in a BitSet
 * indexed by the integer value of HintType.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterCondition : IFilterCondition
    {
        #region Constructors

        /// <summary>
        /// Sets one bit per given type. Duplicates set the same bit again, and an empty sequence
        /// gives a condition that matches nothing.
        /// </summary>
        public FilterCondition(ObjectName objectName, IEnumerable<HintType> inTypes)
        {
            ObjectName = objectName;
            Types = new BitSet();
            foreach (var type in inTypes)
            {
                Types.SetBit((int)type);
            }
        }

        public FilterCondition(ObjectName objectName, BitSet types)
        {
            ObjectName = objectName;
            Types = types;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Condition for <see cref="ObjectName"/>
        /// </summary>
        public ObjectName ObjectName { get; }

        /// <summary>
        /// Types of hints for filter. If <see cref="BitSet.GetBit"/> = True, then condition contains the given hint type.
        /// </summary>
        internal BitSet Types { get; }

        #endregion

        #region Methods

        public virtual bool IsFiltered(BaseHint hint)
        {
            // A null ObjectName accepts any name, so the result then depends on the type bit
            // alone.
            return Types.GetBit((int)hint.HintType) && (ObjectName == null || hint.CheckOnObjectName(ObjectName));
        }

        /// <summary>
        /// True as soon as any given type has its bit set; an empty sequence returns false.
        /// </summary>
        internal bool IsFilteredTypes(IEnumerable<HintType> hintTypes)
        {
            foreach (var type in hintTypes)
            {
                if (Types.GetBit((int)type))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
