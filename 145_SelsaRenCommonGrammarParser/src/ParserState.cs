/*
 * Events reported to parser callbacks, from token, whitespace and comment reads through
 * reductions, statements and acceptance to errors. InternalError implicitly takes value 12.
 */
namespace SelsaRen.Common.GrammarParser
{
    public enum ParserState
    {
        TokenRead = 0,
        WhiteSpaceRead = 1,
        CommentLineRead = 2,
        CommentBlockRead = 3,
        Reduction = 4,
        ReductionEliminated = 5,
        Statement = 6,
        Accept = 7,
        LexicalError = 8,
        SyntaxError = 9,
        BlockCommentError = 10,
        StatementError = 11,
        InternalError
    }
}
