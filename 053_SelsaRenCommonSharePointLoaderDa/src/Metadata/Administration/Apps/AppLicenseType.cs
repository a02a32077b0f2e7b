/*
 * Four license kinds numbered 0 to 3, so a default value reads PerpetualMultiUser.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    public enum AppLicenseType
    {
        PerpetualMultiUser = 0,
        PerpetualAllUsers = 1,
        TrialMultiUser = 2,
        TrialAllUsers = 3
    }
}
