/*
 * Join kinds; Inner is zero, so an unset JoinType reads as an inner join.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum JoinType
    {
       Inner = 0,
       Left,
       Right,
       Full,
       Cross
    }
}
