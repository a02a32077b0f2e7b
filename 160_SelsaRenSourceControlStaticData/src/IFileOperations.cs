using System;

namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// File operations
    /// </summary>
    public interface IFileOperations
    {
        /// <summary>
        /// Deletes the file at given path file
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        void DeleteFile(String filePath);
    }
}
