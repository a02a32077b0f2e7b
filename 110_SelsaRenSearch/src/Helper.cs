using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Search
{
    /// <summary>
    /// Settings paths and shared search state for the search feature.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Assembly major version, passed to the folder name formatter.
        /// </summary>
        private static readonly int s_major = Assembly.GetExecutingAssembly().GetName().Version.Major;
        /// <summary>
        /// Computed once on first use and cached.
        /// </summary>
        public static string SettingsFolder
            => s_configPath ?? (s_configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringUtility.Format("SelsaRen\\SelsaRenSearch", s_major)));
        private static string s_configPath;
        public static string OptionsFilePath
            => s_optionsFilePath ?? (s_optionsFilePath = Path.Combine(SettingsFolder, "Options.xml"));
        private static string s_optionsFilePath;

        /// <summary>
        /// Static slot shared by all callers; it holds whatever Session was set last, null until
        /// then.
        /// </summary>
        public static Session TempSession
        {
            get => s_tempSession;
            set => s_tempSession = value;
        }
        private static Session s_tempSession = null;

        /// <summary>
        /// The session of the Object Explorer node a search window is opened for, set by the add-in before it makes the
        /// window (null until then).
        /// </summary>
        public static SelsaRen.Common.Db.CurrentSession CSession { get; set; }

        /// <summary>
        /// The object a search window is opened for: its node type, schema and name (and a column's name), set by the
        /// add-in before it makes the window; null for a search of the whole database.
        /// </summary>
        public static object[] CallingObjects { get; set; }

        /// <summary>
        /// Whether the search window may change the host's menus, set by the add-in before it makes the window.
        /// </summary>
        public static bool ChangeVSMenu { get; set; }

        /// <summary>
        /// Returns the text before the first '@' for parameter types, otherwise before the first
        /// '.'; for example "dbo.Orders" gives "dbo" and "usp_Get@id" gives "usp_Get". Returns an
        /// empty string when either argument is null or empty.
        /// </summary>
        internal static string GetSqlObjectParentName(string objectType, string stringContainParentName)
        {
            var result = string.Empty;
            if (string.IsNullOrEmpty(objectType) || string.IsNullOrEmpty(stringContainParentName))
            {
                return result;
            }
            if (objectType == "Parameter" || objectType == "Procedure parameter" || objectType == "Function parameter")
            {
                var splitedParameterName = stringContainParentName.Split('@');
                // Split always returns at least one element, so the null branch is never taken;
                // input with no '@' comes back whole.
                result = splitedParameterName.Length > 0 ? splitedParameterName[0] : null;
            }
            else
            {
                var splitedName = stringContainParentName.Split('.');
                result = splitedName.Length > 0 ? splitedName[0] : null;
            }
            return result;
        }
    }
}
