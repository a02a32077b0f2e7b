/*
 * Windows login access: Undefined is zero, Grant one, Deny two, non-Windows logins 99.
 */
namespace SelsaRen.Enforce.SqlMetaData
{
    public enum WindowsLoginAccessType
    {
        Deny = 2,
        Grant = 1,
        NonNTLogin = 99,
        Undefined = 0
    }


}
