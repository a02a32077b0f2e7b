using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.WebForms.Base
{
    /// <summary>
    /// Provides initialization services
    /// </summary>
    public class Initializer
    {
        /// <summary>
        /// Static constructor
        /// </summary>
        static Initializer()
        {
            // The static constructor runs once per AppDomain, on the first touch of Initializer,
            // which makes logging and reporting setup happen exactly once.
            Logger.Level = LoggingLevel.Debug;
            Logger.LogFileName = "SelsaRen.Comply.Web.log";
            // DefaultWebDataFolder reads HttpContext.Current, so this first touch must happen
            // during a request or Application_Start, or it throws.
            Logger.LogFolder = DefaultWebDataFolder;
            Logger.Info("Application started.");

            ProductUrl.InitializeProductInfo(typeof(Initializer).Assembly);
            // Runs after the logger is configured so that failures while building the connection
            // string can still be logged.
            InitializeReporting();
        }

        /// <summary>
        /// Parses web.config connection settings into a connection string
        /// </summary>
        /// <returns></returns>
        public static string GetConnectionStringFromWebConfig()
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            // Integrated security is the default; it changes only when the "IntegratedSecurity"
            // setting parses as a boolean.
            b.IntegratedSecurity = true;
            b.ApplicationName = "SelsaRen Comply Web Reports";
            b.DataSource = WebConfigurationManager.AppSettings["Server"];
            b.InitialCatalog = WebConfigurationManager.AppSettings["Database"];

            bool isIntegratedSecurity = false;

            if (bool.TryParse(WebConfigurationManager.AppSettings["IntegratedSecurity"], out isIntegratedSecurity))
            {
                b.IntegratedSecurity = isIntegratedSecurity;
            }

            // A missing or unparseable "IntegratedSecurity" setting leaves integrated security on,
            // so UserID and Password are applied only for an explicit "false".
            if (!b.IntegratedSecurity)
            {
                // Not using integrated security
                b.UserID = WebConfigurationManager.AppSettings["UserID"];
                b.Password = WebConfigurationManager.AppSettings["Password"];
            }

            return b.ConnectionString;
        }

        private static void InitializeReporting()
        {
            string connectionString = GetConnectionStringFromWebConfig();

            ReportingConfiguration initOptions = new ReportingConfiguration()
            {
                ConnectionString = connectionString
            };

            SelsaRen.Comply.Reports.Initializer.Initialize(initOptions);
        }

        /// <summary>
        /// Gets the folder path containing web application data
        /// </summary>
        public static string DefaultWebDataFolder
        {
            get { return HttpContext.Current.Server.MapPath("~"); }
        }

        /// <summary>
        /// Has no body; calling it from Global forces the static constructor to run at application
        /// start.
        /// </summary>
        internal static void Initialize() { }
    }
}
