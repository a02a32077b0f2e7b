/*
 * Callback told of a reduction event with its location and rule.
 */
namespace SelsaRen.Common.GrammarParser
{
    public delegate void ReductionActionHandler(ParserState action, Location location, Rule rule);
}
