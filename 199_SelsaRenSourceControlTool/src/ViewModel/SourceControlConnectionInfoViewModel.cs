namespace SelsaRen.SourceControlTool.ViewModel
{
    using SelsaRen.Common.SC;

    /// <summary>
    /// Class representing view model for displaying properties in a grid on screen
    /// </summary>
    public class SourceControlConnectionInfoViewModel
    {
        private readonly ISCConnectionInfo m_connInfo;

        /// <summary>
        /// Represents the view model for source control connection info grid
        /// </summary>
        public SourceControlConnectionInfoViewModel(ISCConnectionInfo connInfo)
        {
            // The connection info is not checked for null. A null one fails only when a property
            // is read.
            m_connInfo = connInfo;
        }

        /// <summary> 
        /// Gets a value that represents the repository path
        /// on the system - temporary folder
        /// </summary>
        public string RepositoryPath { get { return m_connInfo.ProjectPath; } }

        /// <summary>
        /// Gets a value that represents the server name
        /// </summary>
        public string Server { get { return m_connInfo.Server; } }

        /// <summary>
        /// Gets a value that represents the repository url
        /// </summary>
        public string RepositoryUrl { get { return m_connInfo.Repository; } }
    }
}
