/*
 * Four topology states numbered 0 to 3, with Inactive first and the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum QueryTopologyState
    {
        Inactive,
        Active,
        Activating,
        Deactivating
    }
}
