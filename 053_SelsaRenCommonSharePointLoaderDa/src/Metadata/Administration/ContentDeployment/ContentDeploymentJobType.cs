/*
 * Starts at ServerToServer = 1, so RemoteImport is 2 and the default zero has no name.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum ContentDeploymentJobType
    {
        ServerToServer = 1,
        RemoteImport
    }
}
