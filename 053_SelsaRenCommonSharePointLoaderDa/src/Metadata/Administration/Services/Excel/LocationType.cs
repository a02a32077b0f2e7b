/*
 * Three location kinds numbered 0 to 2. The search-service LocationType has the same name, and
 * only the namespace tells the two apart.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public enum LocationType
    {
        SharePoint,
        Unc,
        Http
    }
}
