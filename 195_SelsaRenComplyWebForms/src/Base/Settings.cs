using System.IO;
using System.Web;
using System.Web.Configuration;
using SelsaRen.Comply.Shared.Helpers  ;

namespace SelsaRen.Comply.WebForms.Base
{
    /// <summary>
    /// Contains properties to reference settings in web.config
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// The folder relative to the application root that will
        /// contain export output.
        /// </summary>
        const string EXPORT_PATH_ROOT = "UserFiles";

        /// <summary>
        /// Returns a property wrapper around the user's settings file.
        /// </summary>
        public static Settings Default
        {
            get { return s_defaultInstance; }
        }

        /// <summary>
        /// Gets the location where reports output files
        /// </summary>
        public string ExportPath
        {
            get
            {
                string folder = WebConfigurationManager.AppSettings["ExportPath"];
                if (string.IsNullOrEmpty(folder))
                    folder = Initializer.DefaultWebDataFolder;
                // The export folder always ends in "UserFiles", under either the configured path
                // or the application root.
                return Path.Combine(folder, EXPORT_PATH_ROOT);
            }
        }

        /// <summary>
        /// Gets the account that's considered the "admin".
        /// </summary>
        public string Admin
        {
            get
            {
                string admin = WebConfigurationManager.AppSettings["Admin"];
                if (string.IsNullOrEmpty(admin))
                {
                    // A blank value is only logged; null or empty is still returned.
                    LogHelper.Error("\"Admin\" setting in web.config is blank");
                }
                return admin;
            }
        }

        /// <summary>
        /// Declared after the properties but initialised when the type loads, before Default is
        /// first read.
        /// </summary>
        static Settings s_defaultInstance = new Settings();

        /// <summary>
        /// Checks if current user has manage data sources privileges
        /// </summary>
        /// <returns>True if current user is admin</returns>
        public static bool UserHasManageDataSourcesPrivilege()
        {
            // The account match ignores case. If Admin is null and the user is anonymous with an
            // empty name, string.Compare puts null before "", so the result is false.
            return string.Compare(Default.Admin, HttpContext.Current.User.Identity.Name, true) == 0;
        }
    }
}
