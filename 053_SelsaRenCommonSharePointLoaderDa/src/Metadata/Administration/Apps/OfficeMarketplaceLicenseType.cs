/*
 * Three license kinds stored in one byte, with Free at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    public enum OfficeMarketplaceLicenseType : byte
    {
        Free = 0,
        Paid = 1,
        Trial = 2
    }
}
