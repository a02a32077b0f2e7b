/*
 * Reads appSettings from web.config through one shared instance and checks whether the current
 * user is the configured administrator. Each property read goes back to the configuration, so
 * nothing is cached.
 */
using System.IO;
using System.Web;
using System.Web.Configuration;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.WebForms.Base
{
	public class Settings
	{
        private static Settings s_defaultInstance = new Settings();
        private const string EXPORT_PATH_ROOT = "UserFiles";
		public static Settings Default
		{
			get
			{
				return s_defaultInstance;
			}
		}

        

        /// <summary>
        /// When ExportPath is unset, it falls back to the site root; a setting of C:\Exports gives
        /// C:\Exports\UserFiles.
        /// </summary>
        public string ExportPath
        {
            get
            {
				string exportPath = WebConfigurationManager.AppSettings["ExportPath"];
				if (string.IsNullOrEmpty(exportPath))
				{
					exportPath = Initializer.DefaultWebDataFolder;
				}
				return Path.Combine(exportPath, EXPORT_PATH_ROOT);
            }
        }

        /// <summary>
        /// A blank value is logged as an error on every read but is still returned.
        /// </summary>
        public string Admin
        {
            get
            {
                string admin = WebConfigurationManager.AppSettings["Admin"];
                if (string.IsNullOrEmpty(admin))
                {
                    LogHelper.Error("\"Admin\" setting in web.config is blank");
                }
                return admin;
            }
        
        }

        /// <summary>
        /// Compares the names case-insensitively with the authenticated user's name; a blank Admin
        /// setting grants the privilege to nobody.
        /// </summary>
        public static bool UserHasManageDataSourcesPrivilege()
        {
            string admin = Settings.Default.Admin;
            return !string.IsNullOrEmpty(admin) && string.Compare(admin, HttpContext.Current.User.Identity.Name, true) == 0;


        }
    }
}
