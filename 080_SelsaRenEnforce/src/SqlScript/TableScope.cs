/*
 * Table scope: #temporary, ##global temporary, or regular; Temporary is zero.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum TableScope
    {
        Temporary = 0,
        GlobalTemporary,
        Regular
    }
}
