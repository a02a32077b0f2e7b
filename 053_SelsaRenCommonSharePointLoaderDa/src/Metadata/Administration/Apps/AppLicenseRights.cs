/*
 * Names two license rights as separate bits, 1 and 2, with None at zero.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    public enum AppLicenseRights
    {
        None = 0x00000000,
        UserAllotment = 0x00000001,
        ManageRights = 0x00000002
    }
}
