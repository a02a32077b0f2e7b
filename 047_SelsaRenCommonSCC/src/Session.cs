namespace SelsaRen.Common.SCC
{
    /// <summary>
    /// The project opened on a SCC provider: user, project name, local and auxiliary paths.
    /// </summary>
    public class Session
    {
        // ----------------------------------------------------------------------------------------
        #region Constructors


        public Session()
        {
            UserName = string.Empty;
            ProjectName = string.Empty;
            LocalProjectPath = string.Empty;
            AuxProjectPath = string.Empty;
        }
        #endregion Constructors

        // ----------------------------------------------------------------------------------------
        #region Properties


        public string UserName { get; set; }

        public string ProjectName { get; set; }

        public string LocalProjectPath { get; set; }

        public string AuxProjectPath { get; set; }

        /// <summary>
        /// Whether the project is open on the provider.
        /// </summary>
        public bool IsValid { get; set; }
        #endregion Properties
    }
}
