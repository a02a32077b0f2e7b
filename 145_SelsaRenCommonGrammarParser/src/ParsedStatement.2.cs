namespace SelsaRen.Common.GrammarParser
{
    using SelsaRen.Common.GrammarParser.Tokens;

    #region Class ParsedStatement
    /// <summary>
    /// Represents parsed statement.
    /// </summary>
    public class ParsedStatement
    {
        #region Constants and Fields
        
        /// <summary>
        /// root
        /// </summary>
        private readonly NonterminalToken m_root;

        /// <summary>
        /// error statement
        /// </summary>
        private readonly string m_errorStatement;
        /// <summary>
        /// Stored by reference, not copied. Later Initialize or Next calls on the same Location
        /// object change what this statement reports.
        /// </summary>
        private readonly Location m_location;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="location">location of the statement</param>
        /// <param name="root">root element in parse tree</param>
        /// <param name="errorStatement">error statement</param>
        public ParsedStatement(Location location, NonterminalToken root, string errorStatement)
        {
            // Arguments are stored as given, with no null checks.
            m_root = root;
            m_errorStatement = errorStatement;
            m_location = location;
        } 
        #endregion

        #region Properties
        /// <summary>
        /// Gets Root.
        /// </summary>
        public NonterminalToken Root
        {
            get
            {
                return m_root;
            }
        }

        /// <summary>
        /// Gets ErrorStatement.
        /// </summary>
        public string ErrorStatement
        {
            get
            {
                return m_errorStatement;
            }
        }

        /// <summary>
        /// Gets Location
        /// </summary>
        public Location Location
        {
            get
            {
                return m_location;
            }
        }
        #endregion
    } 
    #endregion
}
