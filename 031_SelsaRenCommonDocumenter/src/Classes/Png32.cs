/*
 * Identifiers stored as uint and numbered implicitly from zero; EMPTY is last with value 14, and
 * reordering members shifts the numbers.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public enum Png32 : uint
    {
        DATABASE_LIVE,
        DEPENDENCIES_TREE,
        SERVER,
        SSIS,
        SYNCHRONIZATION,
        CUSTOM_TEXT,
        NAMING,
        STYLE,
        FILE_OUTPUT,
        LOGFILE,
        TIME_CONSUMING,
        PACKAGE_DETAILS,
        WARNING,
        SSAS,
        EMPTY
    }
}
