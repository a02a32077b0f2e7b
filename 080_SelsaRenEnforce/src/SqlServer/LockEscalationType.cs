/*
 * Lock escalation setting; Table is zero, Disable one, Auto two.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum LockEscalationType
    {
        Auto = 2,
        Disable = 1,
        Table = 0
    }
}
