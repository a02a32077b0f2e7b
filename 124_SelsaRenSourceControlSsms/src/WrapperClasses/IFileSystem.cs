using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlUI;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// File system wrapper, so source control operations can be tested without touching disk.
    /// </summary>
    internal interface IFileSystem
    {
        bool FileExists(string fileName);
        void CreateDirectoryIfNotExists(string dirPath);
        /// <summary>
        /// With overwrite false an existing destination file causes a failure.
        /// </summary>
        void FileCopy(string sourceFileName, string destinationFileName, bool overwrite);
        void FileDelete(string path);
        IList<string> GetAllFiles(string fromFolder);
        /// <summary>
        /// Returns whether the read-only attributes under the folder could be cleared.
        /// </summary>
        bool RemoveReadonlyAttributes(string folderName);
        void DeleteMigrationScript(string customScriptsPath, IDatabaseMappingInfo dmi);
        MigrationScriptContent GetMigrationScriptContent(string customScriptsPath);
        /// <summary>
        /// Returns new data folder path.
        /// </summary>
        string NewPath { get; }
        /// <summary>
        /// Moves target data folder path from old to new.
        /// </summary>
        void MoveDataFolder();
        /// <summary>
        /// Returns old data folder path.
        /// </summary>
        string OldPath { get; }
        /// <summary>
        /// Returns temporary folder path.
        /// </summary>
        string TemporaryFolder { get; }
    }
}
