/*
 * Sort direction of an ordered column; Asc is zero, the default.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum OrderedDirection
    {
       Asc = 0,
       Desc
    }
}
