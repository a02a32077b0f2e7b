/*
 * Three provider kinds: Oledb is 0, Odbc is 1 and OdbcDsn is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public enum DataProviderType
    {
        Oledb,
        Odbc,
        OdbcDsn
    }
}
