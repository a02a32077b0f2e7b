namespace SelsaRen.Common.GrammarParser
{
    #region Using directives

    using System.Collections.Generic;

    #endregion Using directives

    #region Class LRState
    /// <summary>
    /// Represents LRState.
    /// </summary>
    public class LRState
    {
        #region Private members

        /// <summary>
        /// Indexed by symbol index, and its length equals the grammar's symbol count. Each value is
        /// a position in m_lrStateActions.
        /// </summary>
        private readonly short[] m_transitionVector;
        private readonly IList<LRStateAction> m_lrStateActions;
        private readonly int m_index;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="transitionVector">Vector containing keys and indexes into a LRStateAction list.</param>
        /// <param name="lrStateActions">List of shift/reduce actions.</param>
        /// <param name="index">index of this LRState.</param>
        public LRState(short[] transitionVector, IList<LRStateAction> lrStateActions, int index)
        {
            m_transitionVector = transitionVector;
            m_lrStateActions = lrStateActions;
            m_index = index;
        } 
        #endregion

        #region Properties
        /// <summary>
        /// Gets ShiftReduceActions.
        /// </summary>
        public IList<LRStateAction> LRStateActions
        {
            get
            {
                return m_lrStateActions;
            }
        }

        /// <summary>
        /// Returns index of this LRState.
        /// </summary>
        public int Index
        {
            get
            {
                return m_index;
            }
        }

        /// <summary>
        /// Gets LRStateAction.
        /// </summary>
        public LRStateAction this[int index]
        {
            get
            {
                // Symbols without an action map to entry 0, the shared default None action. An
                // index outside the symbol range throws.
                int vectorIndex = m_transitionVector[index];
                return m_lrStateActions[vectorIndex];
            }
        } 
        #endregion
    } 
    #endregion
}
