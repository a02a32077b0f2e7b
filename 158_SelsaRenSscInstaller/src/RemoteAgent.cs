namespace SelsaRen.Ssc.Installer
{
    using System.Collections.Generic;
    using System.IO;
    using Communication;

    /// <summary>
    ///     Represents SSC agent definition
    /// </summary>
    public class RemoteAgent
    {
        /// <summary>
        ///     Agent configuration
        /// </summary>
        public ApplicationConfiguration Configuration { get; set; }

        /// <summary>
        ///     List of files that will be copied to remote machine
        /// </summary>
        public List<RemoteFile> Files { get; }

        /// <summary>
        ///     Creates a new instance of <see cref="RemoteAgent"/>
        /// </summary>
        /// <param name="configuration">Full <see cref="ApplicationConfiguration"/></param>
        /// <param name="files">Files that the agent contains, <see cref="RemoteFile"/></param>
        public RemoteAgent(ApplicationConfiguration configuration, IEnumerable<RemoteFile> files)
        {
            // Files is always a list, empty when files is null, so callers can loop over it
            // without a null check.
            Files = new List<RemoteFile>();
            Configuration = configuration;

            if (files != null)
                Files.AddRange(files);
        }

        /// <summary>
        ///     Returns the file path (folder & filename)
        /// </summary>
        public string GetDestinationFilenameWithPath(RemoteFile file)
        {
            // Destination folder under the configured service folder plus the file name, e.g.
            // service folder C:\Agent, SubFolder "bin", file a.exe gives C:\Agent\bin\a.exe.
            return Path.Combine(file.GetDestinationPath(Configuration.ServiceFolder), file.Filename);
        }

        /// <summary>
        ///     Returns the destination path
        /// </summary>
        public string GetDestinationPath(RemoteFile file)
        {
            return file.GetDestinationPath(Configuration.ServiceFolder);
        }
    }
}
