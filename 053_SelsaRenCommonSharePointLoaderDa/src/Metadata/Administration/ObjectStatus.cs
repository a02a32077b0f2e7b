/*
 * Seven object states with implicit values 0 to 6, with Online as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum ObjectStatus
    {
        Online,
        Disabled,
        Offline,
        Unprovisioning,
        Provisioning,
        Upgrading,
        Patching
    }
}
