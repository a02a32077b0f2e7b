/*
 * Builds the per-user folder layout for updater data under the local application-data folder: a
 * company-named base folder holding a Common and a Common2010 folder, with the server list, the
 * updater options file and the Updater download area placed inside them. Folder paths are computed
 * on first use and cached in static fields, so later calls return the same strings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UpdaterService
{
	/// <summary>
	///	Contains all application settings and related information
	///	Settings folder
	///	Used for storing all the settings
	/// </summary>
	public class CommonSettings
	{
		#region Constants
        private const string COMMON_FOLDER = "Common";
        private const string COMMON_FOLDER_2010 = "Common2010";

        private const string SERVER_LIST_FILENAME = "ServerList.xml";

        private const string UPDATER_FOLDER = "Updater";
		private const string UPDATER_SETTINGS_FILE = "options.xml";
		#endregion

		#region Private members
        private static string m_baseFolder;
        private static string m_commonFolder;
        private static string m_commonFolder2010;
        #endregion

        #region Private properties

        internal static string ServerListFile
        {
            get
            {
                return Path.Combine(CommonFolderPath, SERVER_LIST_FILENAME);
            }
        }

        internal static string ServerListFile2010
        {
            get
            {
                return Path.Combine(CommonFolderPath2010, SERVER_LIST_FILENAME);
            }
        }

		internal static string UpdaterSettingsDirectory
		{
			get
			{
				// AppUpdaterEx.DefaultDownloadDirectory appends the product name to this path, and
				// AppUpdaterEx.CheckForUpdates deletes and recreates that subfolder on each run.
				return Path.Combine(CommonFolderPath, UPDATER_FOLDER);
			}
		}

		internal static string UpdaterSettingsFile
		{
			get
			{
				// The options file sits directly in the Common folder, not inside the Updater
				// subfolder.
				return Path.Combine(CommonFolderPath, UPDATER_SETTINGS_FILE);
			}
		}

        private static string BaseFolderPath
        {
            get
            {
                // Only a null or empty cache triggers the combine, so once computed the value
                // stays fixed for the rest of the process.
                if (String.IsNullOrEmpty(m_baseFolder))
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                    m_baseFolder = Path.Combine(appData, Misc.IProductInfo.CompanyName);
                }

                return m_baseFolder;
            }
        }

        private static string CommonFolderPath
        {
            get
            {
                if (String.IsNullOrEmpty(m_commonFolder))
                {
                    m_commonFolder = Path.Combine(BaseFolderPath, COMMON_FOLDER);
                }

                return m_commonFolder;
            }
        }

        internal static string CommonFolderPath2010
        {
            get
            {
                if (String.IsNullOrEmpty(m_commonFolder2010))
                {
                    m_commonFolder2010 = Path.Combine(BaseFolderPath, COMMON_FOLDER_2010);
                }

                return m_commonFolder2010;
            }
        }
        #endregion
	}
}
