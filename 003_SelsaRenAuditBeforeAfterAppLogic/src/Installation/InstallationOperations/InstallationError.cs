namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Represents an error raised during the execution of part of the installation process
    /// </summary>
    public class InstallationError
    {
        /// <summary>
        /// Gets or sets the description of the SQL or other error invoked during the installation processs
        /// </summary>
        public string ErrorDescription
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets whether the installation process must abort as a result of this error. Non-fatal errors are usually related to objects that cannot be deleted because they do not exist
        /// </summary>
        public bool IsFatalError
        {
            get;
            set;
        }
    }
}
