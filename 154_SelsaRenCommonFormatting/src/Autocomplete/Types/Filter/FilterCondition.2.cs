using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterCondition class with the necessary
    /// functionality for filter objects in autocomplete
    /// </summary>
    internal class FilterCondition : IFilterCondition
    {
        #region Local Variable

        readonly ObjectName m_objectName;
        readonly BitSet m_types;

        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the FilterCondition class
        /// </summary>
        /// <param name="objectName">Table name</param>
        /// <param name="inTypes">List of types</param>
        public FilterCondition(ObjectName objectName, IEnumerable<HintType> inTypes)
        {
            m_objectName = objectName;
            m_types = new BitSet();
            // Each HintType value is used as a bit index in the set.
            foreach (HintType type in inTypes)
            {
                Types.SetBit((int)type);    
            }
        }

        /// <summary>
        /// Initializes a new instance of the FilterCondition class
        /// </summary>
        /// <param name="objectName">Table name</param>
        /// <param name="inTypes">Types</param>
        public FilterCondition(ObjectName objectName, params HintType[] inTypes)
            : this(objectName, (IEnumerable<HintType>)inTypes)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FilterCondition class
        /// </summary>
        /// <param name="objectName">Table name</param>
        /// <param name="types">List of types</param>
        public FilterCondition(ObjectName objectName, BitSet types)
        {
            m_objectName = objectName;
            m_types = types;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets object name for management
        /// </summary>
        public ObjectName ObjectName
        {
            get { return m_objectName; }
        }

        /// <summary>
        /// Gets bitset of HintTypes parsed from parameters
        /// </summary>
        internal BitSet Types
        {
            get { return m_types; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Filter hint by name and type
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is contained in filter types and hint.CheckOnObjectName(m_objectName) is true else false</returns>
        public virtual bool IsFiltered(BaseHint hint)
        {
            // With no object name the condition matches on type alone.
            return (Types.GetBit((int)hint.HintType)) &&
                    (m_objectName == null ||
                     hint.CheckOnObjectName(m_objectName));
        }

        internal bool IsFilteredTypes(IEnumerable<HintType> hintTypes)
        {
            foreach (HintType type in hintTypes)
            {
                if (Types.GetBit((int)type))
                    return true;
            }

            return false;
        }

        #endregion
    }
}
