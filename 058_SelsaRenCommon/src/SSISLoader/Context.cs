/*
 * Enumerations shared by the loader: whether an element is loaded, where a package is stored, the
 * result of an extension check, and the package format version, whose numbers match a file
 * header's parsed PackageFormatVersion.
 */
namespace SelsaRen.Common.SsisLoader
{
    public enum FilterValueType
    {
        DoNotLoad = 0,

        Load = 1
    }

    public enum PackageFormatVersionType
    {
        None = 0,

        WrongVersion = 1,

        Ssis2005 = 2,

        Ssis2008 = 3,

        Ssis2012 = 5,

        Ssis2014 = 6,

        Ssis2016 = 7,

        Ssis2017 = 8,

        Ssis2019 = 9
    }

    public enum StorageType
    {
        MsSql,

        SsisPackageStore,

        FileSystem,

        SsisDbCatalog,
    }
}

namespace SelsaRen.Common.SsisLoader.Common
{
    public enum FileValidationResult
    {
        Valid = 100,

        IncorectFileExtensions = 200,

        RequireUnzipping = 201,

        MissingExtensions = 203
    }
}
