/*
 * Three temporary-file options, with Never at zero as the default value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum TemporaryFilesOption
    {
        Never = 0,
        Always = 1,
        Failure = 2
    }
}
