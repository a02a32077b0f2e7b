/*
 * Supplies a root directory and a zip file path for a version string.
 */
namespace SelsaRen.UnitTest.Interfaces.Providers
{
    public interface ICommonDataProvider
    {
        string GetRootDir();
        string EvalTSQLTZipPath(string version);
    }
}
