using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;
using System.Windows;

namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// SQL Server status view model
    /// </summary>
    public class SqlServerStatusViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sqlServerStatus">SQLServer status object</param>
        public SqlServerStatusViewModel(SqlServerStatus sqlServerStatus)
        {
            // The status may be null; every display property then shows "n\a" instead of throwing.
            SqlServerStatus = sqlServerStatus;
        }

        /// <summary>
        /// True if SQL Server is CLR enabled, otherwise false
        /// </summary>
        public string ClrEnabledString
        {
            get
            {
                // The doubled backslash yields the literal text n\a, the placeholder used
                // throughout these view models.
                if (SqlServerStatus == null) return "n\\a";

                return SqlServerStatus.IsClrEnabled
                    ? "CLR user code execution enabled"
                    : "CLR user code execution disabled";
            }
        }

        /// <summary>
        /// True if SQL Server is clustered, otherwise false
        /// </summary>
        public string ClusterString
        {
            get
            {
                if (SqlServerStatus == null) return "n\\a";

                // When clustered, the cluster name itself is shown rather than a yes/no text.
                return SqlServerStatus.IsClustered ? SqlServerStatus.ClusterName : "Not clustered";
            }
        }

        /// <summary>
        /// SQL Server connection string
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (SqlServerStatus == null) return "n\\a";

                return SqlServerStatus.ConnectionString;
            }
        }

        /// <summary>
        /// Exception message
        /// </summary>
        public string ExceptionMessage
        {
            get
            {
                if (SqlServerStatus == null) return "n\\a";

                return SqlServerStatus.ExceptionMessage;
            }
        }

        /// <summary>
        /// Is connectable yes or no
        /// </summary>
        public string IsConnectableString
        {
            get
            {
                if (SqlServerStatus == null) return "n\\a";

                return SqlServerStatus.IsConnectable ? "Connectable" : "Not connectable";
            }
        }

        /// <summary>
        /// SQL Server status
        /// </summary>
        public SqlServerStatus SqlServerStatus { get; set; }

        /// <summary>
        /// Version string
        /// </summary>
        public string VersionString
        {
            get
            {
                // VersionString is checked separately because a present status can still carry a
                // null version; the value is trimmed of surrounding whitespace.
                if (SqlServerStatus != null && SqlServerStatus.VersionString != null)
                {
                    return SqlServerStatus.VersionString.Trim();
                }

                return "n\\a";
            }
        }

        /// <summary>
        /// Exception message visibility
        /// </summary>
        public Visibility VisibilityException
        {
            get
            {
                // A null status yields "n\a", which is not empty, so the exception area stays
                // visible even without a status.
                if (string.IsNullOrEmpty(ExceptionMessage)) return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }
    }
}
