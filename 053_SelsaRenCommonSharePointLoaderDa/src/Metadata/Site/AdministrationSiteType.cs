/*
 * Two site kinds: None is 0 and the default, and TenantAdministration is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum AdministrationSiteType
    {
        None,
        TenantAdministration
    }
}
