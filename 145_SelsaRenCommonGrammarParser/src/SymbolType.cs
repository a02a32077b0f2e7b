/*
 * Symbol kinds separating grammar terminals and nonterminals from whitespace, comments, end and
 * error markers.
 */
namespace SelsaRen.Common.GrammarParser
{
    public enum SymbolType
    {
        Nonterminal = 0,
        Terminal = 1,
        WhiteSpace = 2,
        End = 3,
        CommentBlock = 4,
        CommentEnd = 5,
        CommentLine = 6,
        Error = 7
    }
}
