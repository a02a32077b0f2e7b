/*
 * Selects the grammar; MsSql and ExpressionGrammar are aliases for 0 and 1.
 */
namespace SelsaRen.Common.GrammarParser
{
    public enum GrammarType
    {
        MS_SQL = 0,
        Expression,
        MsSql = MS_SQL,
        ExpressionGrammar = Expression,
    }
}
