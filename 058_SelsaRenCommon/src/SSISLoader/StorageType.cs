/*
 * Where a package is stored; FileSystem and SsisDbCatalog decide which path the file reader opens.
 */
namespace SelsaRen.Common.SsisLoader
{
    public enum StorageType
    {
        MsSql,

        SsisPackageStore,

        FileSystem,
         
        SsisDbCatalog
    }
}
