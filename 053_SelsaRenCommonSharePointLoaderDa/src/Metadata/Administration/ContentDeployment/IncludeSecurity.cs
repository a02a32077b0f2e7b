/*
 * Security inclusion levels 0 to 2, rising from None to All.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum IncludeSecurity
    {
        None = 0,
        WssOnly = 1,
        All = 2
    }
}
