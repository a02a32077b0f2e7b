/*
 * Wraps file existence checks and moves, plus directory existence checks and creation.
 */
namespace SelsaRen.UnitTest.Interfaces.Providers
{
    public interface IFileSystemProvider
    {
        bool FileExists(string filePath);
        void MoveFile(string srcFile, string destFile);
        bool DirectoryExists(string dir);
        void CreateDirectory(string dir);
    }
}
