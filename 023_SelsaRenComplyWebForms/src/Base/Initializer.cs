/*
 * Sets up logging and the reports library from web.config appSettings. The static constructor runs
 * before the first use of any Initializer member, so a call to the empty Initialize method is
 * enough to start it. It points the logger at a file in the site root, builds a SQL Server
 * connection string and a page size, and passes both to the reports library's own initializer.
 */
using System.Web;

using SelsaRen.Common.Logging;
using SelsaRen.Comply.Reports;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace SelsaRen.Comply.WebForms.Base
{
	public class Initializer
	{

        static Initializer()
        {
            Logger.Level = LoggingLevel.Error;
            Logger.LogFileName = "SelsaRen.Audit.Web.log";
            Logger.LogFolder = DefaultWebDataFolder;
            Logger.Info("Application started.");
            InitializeReporting();
        }


        /// <summary>
        /// Takes Server and Database from appSettings, and adds UserID and Password only when
        /// IntegratedSecurity parses as false; for example IntegratedSecurity set to "False"
        /// switches to SQL authentication.
        /// </summary>
        public static string GetConnectionStringFromWebConfig()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

            //default to integrated security
            builder.IntegratedSecurity = true;
            builder.ApplicationName = "SelsaRen Audit Web Reports";
            builder.DataSource = WebConfigurationManager.AppSettings["Server"];
            builder.InitialCatalog = WebConfigurationManager.AppSettings["Database"];

            // If the setting is missing or not a boolean, parsing fails and leaves false, and
            // integrated security stays on.
            bool isIntegratedSecurity = false;
            if (bool.TryParse(
                    WebConfigurationManager.AppSettings["IntegratedSecurity"],
                    out isIntegratedSecurity))
            {
                builder.IntegratedSecurity = isIntegratedSecurity;
            }

            if (!builder.IntegratedSecurity)
            {
                builder.UserID = WebConfigurationManager.AppSettings["UserID"];
                builder.Password = WebConfigurationManager.AppSettings["Password"];
            }

            return builder.ConnectionString;
        }

		private static void InitializeReporting()
		{
			string connectionString = GetConnectionStringFromWebConfig();
			ReportingConfiguration configuration = new ReportingConfiguration()
			{
				ConnectionString = connectionString,
				PageSize = int.Parse(WebConfigurationManager.AppSettings["PageSize"]),
			};

			SelsaRen.Comply.Reports.Initializer.Initialize(configuration);
		}

		public static string DefaultWebDataFolder 
        {
            get 
            {
                // MapPath("~") gives the physical folder of the application root; it needs a
                // current HttpContext, so it works only while a request is being handled.
                return HttpContext.Current.Server.MapPath("~");
            }
        }

        /// <summary>
        /// The body is empty; calling it runs the static constructor first if it has not run yet.
        /// </summary>
        internal static void Initialize()
        {
        }
    }
}
