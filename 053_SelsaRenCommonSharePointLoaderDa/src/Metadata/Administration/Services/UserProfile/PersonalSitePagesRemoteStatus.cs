/*
 * Remote statuses numbered 0 to 2, with None at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum PersonalSitePagesRemoteStatus
    {
        None = 0,
        CloudStorage = 1,
        SitesPage = 2
    }
}
