/*
 * Holds one parse-stack entry, pairing a rule, LR state, symbol and token that only this assembly
 * can set.
 */
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
    public class ParserStackItem
    {
        #region Properties

        public Rule Rule { get; internal set; }

        public LRState State { get; internal set; }

        public Symbol Symbol { get; internal set; }

        public Token Token { get; internal set; }

        #endregion
    }
}
