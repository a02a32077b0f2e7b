/*
 * Three routing modes numbered 0 to 2, with Classic at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum RequestRoutingMode
    {
        Classic = 0,
        HostHeaderSiteBasedSchemeSelection = 1,
        HostHeaderSiteBasedMultiUrl = 2
    }
}
