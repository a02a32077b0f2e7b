/*
 * Two export methods: ExportAll at zero, the default, and ExportChanges at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum ExportMethodType
    {
        ExportAll = 0,
        ExportChanges = 1
    }
}
