/*
 * Classifies a numeric input as empty, below, within or above its allowed bounds.
 */
namespace SelsaRen.Refactor
{
    internal enum NumericValueStatus
    {
        Empty = -2,
        BelowBounds = -1,
        InBounds = 0,
        OverBounds = 1
    }
}
