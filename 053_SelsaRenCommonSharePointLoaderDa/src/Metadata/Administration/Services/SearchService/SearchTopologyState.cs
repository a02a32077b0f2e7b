/*
 * Four topology states numbered 0 to 3, with Inactive as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum SearchTopologyState
    {
        Inactive,
        Active,
        Activating,
        Deactivating
    }
}
