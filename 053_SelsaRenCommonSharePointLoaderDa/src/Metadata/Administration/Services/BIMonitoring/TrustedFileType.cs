/*
 * Two trusted file kinds: DataSource is 0 and Content is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BIMonitoring
{
    public enum TrustedFileType
    {
        DataSource,
        Content
    }
}
