/*
 * Two assembly locations: GAC is 0 and LocalFile is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public enum AssemblyLocation
    {
        GAC,
        LocalFile
    }
}
