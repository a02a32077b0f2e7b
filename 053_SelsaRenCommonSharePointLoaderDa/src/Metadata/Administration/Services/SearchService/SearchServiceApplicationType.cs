/*
 * Two application kinds: Regular is 0 and ExtendedConnector is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum SearchServiceApplicationType
    {
        Regular = 0,
        ExtendedConnector = 1
    }
}
