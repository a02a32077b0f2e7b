using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    /// A single item in parser stack. This item can be a shift item (Symbol + Token) or reduce item(Rule).
    /// </summary>
    public class ParserStackItem
    {
        /// <summary>
        /// The setters are internal, so only the parser fills these. A shift item carries Symbol
        /// and Token, and a reduce item carries Rule.
        /// </summary>
        Rule m_rule;
        LRState m_state;
        Symbol m_symbol;
        Token m_token;

        public Rule Rule
        {
            get { return m_rule; }
            internal set { m_rule = value; }
        }

        public LRState State
        {
            get { return m_state; }
            internal set { m_state = value; }
        }

        public Symbol Symbol
        {
            get { return m_symbol; }
            internal set { m_symbol = value; }
        }

        public Token Token
        {
            get { return m_token; }
            internal set { m_token = value; }
        }
    }
}
