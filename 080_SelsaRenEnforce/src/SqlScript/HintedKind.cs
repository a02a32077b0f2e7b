/*
 * Table hint presence: no hints, hints without the WITH keyword, or hints with it.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum HintedKind
    {
        NoHints = 0,
        HintedNoWith,
        Hinted
    }
}
