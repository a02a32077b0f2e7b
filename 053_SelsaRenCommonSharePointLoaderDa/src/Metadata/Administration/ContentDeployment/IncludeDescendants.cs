/*
 * Descendant inclusion levels 0 to 2, rising from None to All.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum IncludeDescendants
    {
        None = 0,
        Content = 1,
        All = 2
    }
}
