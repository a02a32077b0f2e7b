/*
 * Zones numbered 0 to 4. Default is zero, and Extranet comes after Custom.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum UrlZone
    {
        Default = 0,
        Intranet = 1,
        Internet = 2,
        Custom = 3,
        Extranet = 4
    }
}
