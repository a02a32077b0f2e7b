/*
 * Four notification settings with implicit values 0 to 3, with None at zero.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum ContentDeploymentNotificationSettings
    {
        None,
        SendEmailOnFailure,
        SendEmailOnSuccess,
        SendEmailOnAlways
    }
}
