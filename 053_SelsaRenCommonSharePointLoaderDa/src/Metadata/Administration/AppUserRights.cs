/*
 * Gives 64-bit unsigned names to two rights values, None at zero and TenantAdmin at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum AppUserRights : ulong
    {
        None = 0,
        TenantAdmin = 1
    }
}
