/*
 * Transition statuses numbered 0 to 4, with Executing at zero as the default value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum QueryComponentTransitionStatus
    {
        Executing = 0,
        Completed = 1,
        RollingBack = 2,
        Canceled = 3,
        Failed = 4
    }
}
