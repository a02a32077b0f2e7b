/*
 * Classifies a numeric value against bounds; negative values mean empty or too low.
 */
namespace SelsaRen.Refactor
{
    internal enum NumericValueStatus
    {
        Empty = -2,
        BelowBounds = -1,
        InBounds = 0,
        OverBounds = 1,
    }
}
