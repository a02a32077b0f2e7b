using System;

namespace SelsaRen.Updater
{
    internal static class ProductUpdater
    {
        private static string s_selsaRenUpdaterFolder;

        public static string UpdaterBaseFolder
        {
            get
            {
                if (string.IsNullOrEmpty(s_selsaRenUpdaterFolder))
                {
                    s_selsaRenUpdaterFolder = string.Format("{0}{1}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        @"\SelsaRen\SelsaRenUpdater");
                }

                return s_selsaRenUpdaterFolder;
            }
        }
    }
}
