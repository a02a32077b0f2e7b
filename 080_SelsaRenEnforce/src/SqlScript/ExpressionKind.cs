/*
 * Predicate kind of an expression; Common is zero, and each negated form is a separate member.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum ExpressionKind
    {
       Common = 0,
       In,
       Between,
       Exists,
       Like,
       NotIn,
       NotBetween,
       NotLike,
       NotExists,
       Aggregate
    }
}
