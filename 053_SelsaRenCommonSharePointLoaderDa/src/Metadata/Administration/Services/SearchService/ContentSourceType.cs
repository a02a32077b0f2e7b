/*
 * Business is pinned at zero, and the other ten follow implicitly, ending with PushedContent at
 * 10.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ContentSourceType
    {
        Business = 0,
        O12Business,
        CustomRepository,
        Custom,
        Exchange,
        File,
        LotusNotes,
        SharePoint,
        TopicPages,
        Web,
        PushedContent
    }
}
