using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Misc
{
    public class CommonSettings
    {
        #region Consts

        private const string COMMON_FOLDER = "Common";

        #endregion

        /// <summary>
        /// Lazily builds and creates the per-user SelsaRen folder under local application data; not
        /// locked, so two threads may both create it, which CreateDirectory tolerates.
        /// </summary>
        private static string BaseFolderPath
        {
            get
            {
                // Cached after the first call, so a folder deleted later is not recreated here.
                if (string.IsNullOrEmpty(s_baseFolder))
                {
                    // Combines with LocalApplicationData; the folder is per user and per machine.
                    s_baseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen");
                    if (!Directory.Exists(s_baseFolder))
                    {
                        Directory.CreateDirectory(s_baseFolder);
                    }
                }

                return s_baseFolder;
            }
        }

        /// <summary>
        /// Common subfolder under the SelsaRen folder, created on first access; like the base path,
        /// it is cached afterwards.
        /// </summary>
        public static string CommonFolderPath
        {
            get
            {
                if (string.IsNullOrEmpty(s_commonFolder))
                {
                    // Reading BaseFolderPath first makes sure the parent exists before the
                    // subfolder is created.
                    s_commonFolder = Path.Combine(BaseFolderPath, COMMON_FOLDER);
                    if (!Directory.Exists(s_commonFolder))
                    {
                        Directory.CreateDirectory(s_commonFolder);
                    }
                }

                return s_commonFolder;
            }
        }

        #region Variables

        private static string s_baseFolder;
        private static string s_commonFolder;

        #endregion
    }
}
