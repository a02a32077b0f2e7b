using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Writes object scripts into the versioned folder and reloads metadata from files.
    /// </summary>
    internal interface ISourceControlOperation
    {
        /// <summary>
        /// Writes the script of the given type of script to the given file.
        /// </summary>
        /// <param name="omi">Object mapping info for which to write the script.</param>
        /// <param name="path">Path of the file to write the schema script to.</param>
        void WriteScript(IObjectMappingInfo omi, string path, SelsaRen.Common.SourceControl.UI.Core.OptionalAction action = 0);

        /// <summary>
        /// Writes the schema/data script of the given object metadata to the file in the temp folder.
        /// </summary>
        /// <param name="omiData">Object mapping info for which to write the data script.</param>
        /// <param name="temporaryFolder">Temporary folder to write the file to.</param>
        void WriteInsertScriptToTempFolderFile(IObjectMappingInfo omiData, string temporaryFolder);

        /// <summary>
        /// Errors collected during the operation; callers inspect this after writing.
        /// </summary>
        IList<string> Errors { get; }
        bool IsApplyingLabel { get; }


        IFileSystem FileSystemOperations();


        /// <summary>
        /// Rebuilds scripting metadata from the given files.
        /// </summary>
        IScripting ReloadMetadata(IList<string> files);
    }
}
