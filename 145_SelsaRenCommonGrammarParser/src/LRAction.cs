/*
 * Kinds of LR parse table actions, with None as the zero default.
 */
namespace SelsaRen.Common.GrammarParser
{
    public enum LRAction
    {
        None = 0,
        Shift = 1,
        Reduce = 2,
        Goto = 3,
        Accept = 4,
        Error = 5,
    }
}
