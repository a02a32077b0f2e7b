/*
 * Tells whether a variable assignment was written with SET or with SELECT.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum AssignKind
    {
        Set,
        Select
    }
}
