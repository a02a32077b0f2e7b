/*
 * Names seven comparison operators, with implicit values from 0 (Equal) to 6 (Between).
 */
namespace SelsaRen.Comply.Reports.Custom.Filtering.Expressions
{
    public enum OperatorTypes
    {
        Equal,
        NotEqual,
        GreaterThan,
        LessThan,
        Like,
        NotLike,
        Between
    }
}
