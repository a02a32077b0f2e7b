/*
 * Wraps a DataSourceViewModel and turns its connection parameters into display strings for the
 * authentication mode, database and server. Each property reads the wrapped source on every call,
 * so it reflects later changes, and returns an empty string when ConnectionParameters is null.
 */
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.UI.Shared.Reports.UserOptions;


namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    public class DataSourceReportOptionsWrapper
    {
        public DataSourceReportOptionsWrapper(DataSourceViewModel ds)
        {
            this.DataSource = ds;
        }

        public string Authentication
        {
            get
            {
                // Empty when the source has no connection parameters; Database and Server do the
                // same.
                if (this.DataSource.ConnectionParameters != null)
                {
                    // A false WindowsAuthentication flag maps to the label "SQL Server"; true maps
                    // to "Windows".
                    if (!this.DataSource.ConnectionParameters.WindowsAuthentication)
                        return "SQL Server";

                    else
                        return "Windows";
                }

                return string.Empty;
            }
        }

        public string Database
        {
            get
            {
                return this.DataSource.ConnectionParameters != null ? this.DataSource.ConnectionParameters.Database : string.Empty;
            }
        }

        public DataSourceViewModel DataSource { get; private set; }

        public string Server
        {
            get
            {
                return this.DataSource.ConnectionParameters != null ? this.DataSource.ConnectionParameters.Server : string.Empty;
            }
        }
    }
}
