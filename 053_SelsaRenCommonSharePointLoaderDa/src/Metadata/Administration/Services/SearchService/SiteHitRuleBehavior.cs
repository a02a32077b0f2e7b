/*
 * Two hit-rule behaviours: SimultaneousRequests is 0 and DelayBetweenRequests is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum SiteHitRuleBehavior
    {
        SimultaneousRequests = 0,
        DelayBetweenRequests = 1
    }
}
