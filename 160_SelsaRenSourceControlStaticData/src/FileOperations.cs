using System.IO;

namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// File operations
    /// </summary>
    internal class FileOperations : IFileOperations
    {
        /// <summary>
        /// Deletes the file at given path file
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        public void DeleteFile(string filePath)
        { 
            File.Delete(filePath);
        }
    }
}
