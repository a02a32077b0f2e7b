/*
 * Two resource kinds: SingleLine is 0 and MultiLine is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum ResourceType
    {
        SingleLine = 0,
        MultiLine = 1
    }
}
