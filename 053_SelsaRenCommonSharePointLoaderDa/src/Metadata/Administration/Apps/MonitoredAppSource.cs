/*
 * Two app sources, with Marketplace at zero and therefore the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    public enum MonitoredAppSource
    {
        Marketplace = 0,
        CorporateCatalog = 1
    }
}
