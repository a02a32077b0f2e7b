/*
 * Permission state with explicit hex values; None is 0xffff, not zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum PermissionState
    {
        None = 0xffff,
        Deny = 0x44,
        Grant = 0x47,
        GrantWithGrant = 0x57,
        Revoke = 0x52
    }
}
