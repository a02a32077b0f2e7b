/*
 * Four search location kinds numbered 0 to 3, LocalSharepoint first. It shares its name with the
 * Excel LocationType.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum LocationType
    {
        LocalSharepoint,
        OpenSearch,
        FASTSearch,
        Custom
    }
}
