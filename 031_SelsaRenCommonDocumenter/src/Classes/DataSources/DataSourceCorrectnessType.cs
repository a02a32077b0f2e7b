/*
 * Enumerates four kinds of data source problem, from database ownership to SSIS compatibility.
 */
namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    public enum DataSourceCorrectnessType
    {
        NotDbOwner = 0,
        DbCheckFailed = 1,
        PackageLoadFailed = 2,
        SsisIncompatibility = 3
    }
}
