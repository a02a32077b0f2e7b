using SelsaRen.Common.SCC.Enums;


namespace SelsaRen.Common.SCC
{
    /// <summary>
    /// Pairs a path with the status the provider reported for it; both values are fixed at
    /// construction and never change.
    /// </summary>
    public class FileWithStatus
    {
        /// <summary>
        /// File name member withg full path.
        /// </summary>
        private readonly string fileName;


        /// <summary>
        /// Status member.
        /// </summary>
        private readonly FileStatus status;

        // ----------------------------------------------------------------------------------------
        #region Constructors


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inFileName">File name with path member.</param>
        /// <param name="inStatus">Status member.</param>
        public FileWithStatus(string inFileName, FileStatus inStatus)
        {
            // Stored as given, with no null or empty check on the file name.
            fileName = inFileName;
            // Status arrives as a raw provider integer cast to FileStatus, so it may hold a value
            // with no named member.
            status = inStatus;
        }
        #endregion Constructors

        // ----------------------------------------------------------------------------------------
        #region Properties

        /// <summary>
        /// This property is used as value container.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }


        /// <summary>
        /// This property is used as value container.
        /// </summary>
        public FileStatus Status
        {
            get { return status; }
        }
        #endregion Properties
    }
}
