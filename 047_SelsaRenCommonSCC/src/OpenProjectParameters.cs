namespace SelsaRen.Common.SCC
{
    /// <summary>
    /// Stores all parameters needed to open project
    /// </summary>
    public class OpenProjectParameters
    {
        private string userName;
        private string projectName;
        private string localProjectPath;
        private string auxProjPath;
        private bool isNew;

        /// <summary>
        /// Starts every string empty rather than null, because the project open code treats empty
        /// as "fall back to the current session value".
        /// </summary>
        public OpenProjectParameters()
        {
            UserName = string.Empty;
            ProjectName = string.Empty;
            LocalProjectPath = string.Empty;
            AuxProjectPath = string.Empty;
        }

        /// <summary>
        /// Copies the session values once, so later changes to the session do not reach this
        /// object. IsNew keeps its default of false.
        /// </summary>
        public OpenProjectParameters(Session session)
        {
            UserName = session.UserName;
            ProjectName = session.ProjectName;
            LocalProjectPath = session.LocalProjectPath;
            AuxProjectPath = session.AuxProjectPath;
        }

        #region Properties

        /// <summary>
        /// Gets or sets user name
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Gets or sets project name
        /// </summary>
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        /// <summary>
        /// Gets or sets local project path
        /// </summary>
        public string LocalProjectPath
        {
            get { return localProjectPath; }
            set { localProjectPath = value; }
        }

        /// <summary>
        /// Gets or sets auxilliary project path
        /// </summary>
        public string AuxProjectPath
        {
            get { return auxProjPath; }
            set { auxProjPath = value; }
        }

        /// <summary>
        /// Is project new
        /// </summary>
        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }
        #endregion Properties
    }
}
