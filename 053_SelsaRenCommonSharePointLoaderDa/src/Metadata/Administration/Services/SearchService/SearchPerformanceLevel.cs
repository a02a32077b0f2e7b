/*
 * Performance levels numbered 0 to 2, rising from Reduced to Maximum.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum SearchPerformanceLevel
    {
        Reduced = 0,
        PartlyReduced = 1,
        Maximum = 2
    }
}
