/*
 * Callback receiving one progress value as a long count.
 */
namespace SelsaRen.Common.GrammarParser
{
    public delegate void ProgressInfoActionHandler(long progress);
}
