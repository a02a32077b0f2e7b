/*
 * Three-way selector for where packages are taken from: all sources, an SSISDB folder, or an
 * instance.
 */
namespace SelsaRen.Common.SsisLoader.Common.Enums
{
    public enum SsisSource
    {
        ALL,
        SSISDB_FOLDER,
        INSTANCE
    }
}
