/*
 * Holds one entry of an LR parse state: the symbol it applies to, the action with its integer
 * value, and a second action copy that can be changed apart from the first.
 */
namespace SelsaRen.Common.GrammarParser
{
    #region Class LRStateAction
    /// <summary>
    /// Represents LRStateAction
    /// </summary>
    public class LRStateAction
    {
        #region Fields and Constants
        /// <summary>
        /// Null for the default entry that Grammar puts at index 0 of each state's action list, so
        /// every symbol with no entry, whose vector slot stays zero, finds this None action.
        /// </summary>
        private readonly Symbol m_symbol;
        private LRAction m_action;
        private readonly int m_value;
        private LRAction m_azureAction;
        #endregion

        #region Ctors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="symbol">Symbol.</param>
        /// <param name="action">Action.</param>
        /// <param name="value">Value.</param>
        public LRStateAction(Symbol symbol, LRAction action, int value)
        {
            m_symbol = symbol;
            // Both actions start equal; afterwards each setter changes only its own field, so
            // setting Action leaves the second action as it was loaded.
            m_action = m_azureAction = action;
            m_value = value;
        } 
        #endregion

        #region Properties
        /// <summary>
        /// Gets Symbol.
        /// </summary>
        public Symbol Symbol
        {
            get
            {
                return m_symbol;
            }
        }

        /// <summary>
        /// Gets or sets LRAction.
        /// </summary>
        public LRAction Action
        {
            get
            {
                return m_action;
            }

            set
            {
                m_action = value;
            }
        }

        /// <summary>
        /// Gets Value.
        /// </summary>
        public int Value
        {
            get
            {
                return m_value;
            }
        }

        /// <summary>
        /// Gets or sets AzureAction.
        /// </summary>
        public LRAction AzureAction
        {
            get
            {
                return m_azureAction;
            }

            set
            {
                m_azureAction = value;
            }
        }
        #endregion
    } 
    #endregion
}
