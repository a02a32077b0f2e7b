/*
 * Nine roles with implicit values. Invalid is 0 and the default, while None comes last as 8.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum ServerRole
    {
        Invalid,
        WebFrontEnd,
        Application,
        SingleServer,
        SingleServerFarm,
        DistributedCache,
        Search,
        Custom,
        None
    }
}
