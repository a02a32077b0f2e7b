/*
 * Ready is 1 and Offline is 2, while IndexSplitDone stands apart at 103.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum QueryComponentState
    {
        Uninitialized = 0,
        Ready = 1,
        Offline = 2,
        IndexSplitDone = 103
    }
}
