/*
 * Connection modes numbered 0 to 3, with Auto at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public enum UPAConnectionMode
    {
        Auto = 0,
        Local = 1,
        CrossFarm = 2,
        CrossGeo = 3
    }
}
