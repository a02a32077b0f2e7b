/*
 * Two snapshot settings: None at zero, the default, and CreateNew at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum ContentDeploymentSqlSnapshotSetting
    {
        None,
        CreateNew
    }
}
