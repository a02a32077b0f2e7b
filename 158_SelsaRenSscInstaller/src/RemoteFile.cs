using System.IO;

namespace SelsaRen.Ssc.Installer
{
    /// <summary>
    ///     Represents file wrapper that is going to be copied/executed on remote host
    /// </summary>
    public class RemoteFile
    {
        /// <summary>
        ///     Filename
        /// </summary>
        public string Filename { get; }

        /// <summary>
        ///     Check if it is necessary to copy the file to remote desired path
        /// </summary>
        public bool IgnoreCopyFail { get; set; }

        /// <summary>
        ///     If it is executable, it can be executed after copying (in case it needs to be executed)
        /// </summary>
        public bool ExecuteAfterCopy { get; set; }

        /// <summary>
        ///     Check if it is necessary to delete the file
        /// </summary>
        public bool DeleteAfterExecute { get; set; }

        /// <summary>
        ///     Check if it is necessary to ignore the execution errors (includes exit code)
        /// </summary>
        public bool IgnoreExecutionErrors { get; set; }

        /// <summary>
        ///     If it is executable, specifies the parameters for execution
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        ///     Sub folder of the file destination (relative)
        /// </summary>
        public string SubFolder { get; set; }

        private RemoteFile()
        {
            // Files are only executed when a caller opts in.
            ExecuteAfterCopy = false;
        }

        /// <summary>
        ///     Creates a new instance of <see cref="RemoteFile"/>
        /// </summary>
        /// <param name="filename">Filename, it won't be relative, it should have local path</param>
        /// <param name="subFolder">Optional, sub folder of the file destination (relative as "foldername\"), if it is not null</param>
        public RemoteFile(string filename, string subFolder = null) : this()
        {
            // Filename is joined both to the remote destination folder and to the local source
            // folder, so it should be a name relative to those folders.
            Filename = filename;
            SubFolder = subFolder;
        }

        /// <summary>
        ///     Returns the destination path for a file that is going to be copied to remote machine
        /// </summary>
        /// <param name="sourcePath">Registry default path where the files are installed after uninstalling the SSC agent</param>
        public string GetDestinationPath(string sourcePath)
        {
            // A null or empty SubFolder puts the file directly in the base folder.
            if (string.IsNullOrEmpty(SubFolder))
                return sourcePath;

            // Path.Combine returns SubFolder alone if it is rooted, so it has to stay relative to
            // land under the base folder.
            return Path.Combine(sourcePath, SubFolder);
        }
    }
}
