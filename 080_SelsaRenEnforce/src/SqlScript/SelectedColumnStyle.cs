/*
 * How a selected column is aliased: not at all, with AS, or as alias = expression.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum SelectedColumnStyle
    {
        NoAliased = 0,
        AsStyle,
        EqualStyle
    }
}
