/*
 * Lock states numbered 0 to 3, with Unlocked at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum LockStatus
    {
        Unlocked = 0,
        NoAccess,
        AddingContentPrevented,
        ReadOnly
    }
}
