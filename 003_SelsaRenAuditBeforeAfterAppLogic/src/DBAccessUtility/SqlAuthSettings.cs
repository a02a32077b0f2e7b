using System.Dynamic;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility
{
    /// <summary>
    /// Authentication settings for connecting to a SQL Server database
    /// </summary>
    public class SqlAuthSettings
    {
        /// <summary>
        /// Whether or not to use integrated windows authentication
        /// </summary>
        public bool IsIntegratedAuthentication { get; set; }

        /// <summary>
        /// The SQL username to present when connecting (when using SQL-level auth)
        /// </summary>
        public string SQLUserName { get; set; }

        /// <summary>
        /// The SQL password to present when connecting (when using SQL-level auth)
        /// </summary>
        public string SQLPassword { get; set; }
    }
}
