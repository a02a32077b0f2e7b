/*
 * Four cache usage modes numbered 0 to 3, with Default at zero.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public enum CacheUsage
    {
        Default,
        Online,
        Cached,
        Offline
    }
}
