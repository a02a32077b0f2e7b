using System.IO;
using SelsaRen.UnitTest.Interfaces.Providers;

namespace SelsaRen.UnitTest.Data.Providers
{
    /// <summary>
    /// Provides a data of file system.
    /// </summary>
    public class FileSystemProvider : IFileSystemProvider
    {
        /// <summary>
        /// Checks if file exists in given path.
        /// </summary>
        /// <param name="filePath">Full qualified path.</param>
        /// <returns><c>True</c> if file exists; otherwise <c>False</c>.</returns>
        public bool FileExists(string filePath)
        {
            // Returns false for a null, empty or invalid path and for missing access rights,
            // rather than throwing.
            return File.Exists(filePath);
        }

        /// <summary>
        /// Moves a file from source path to destination.
        /// </summary>
        /// <param name="srcFile">Source file.</param>
        /// <param name="destFile">Destination file.</param>
        public void MoveFile(string srcFile, string destFile)
        {
            // Throws if the destination already exists or the source is missing; existing files
            // are never overwritten.
            File.Move(srcFile, destFile);
        }

        /// <summary>
        /// Checks if directory exists.
        /// </summary>
        /// <param name="dir">Directory.</param>
        /// <returns><c>True</c> if directory exists; otherwise <c>False</c>.</returns>
        public bool DirectoryExists(string dir)
        {
            return Directory.Exists(dir);
        }

        /// <summary>
        /// Creates a directory
        /// </summary>
        /// <param name="dir">Directory.</param>
        public void CreateDirectory(string dir)
        {
            // Creates all missing parent folders and does nothing when the directory already
            // exists.
            Directory.CreateDirectory(dir);
        }
    }
}
