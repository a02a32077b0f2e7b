/*
 * Locates the Visual Studio 2019 IDE folder from the instances reported by the setup configuration
 * API, logging each install path as it is read. Only the last reported path is checked for 2019,
 * and a match gets the IDE subfolder appended. If it does not match, the method probes a default
 * folder for each edition name in the enum and returns the first one that exists. GetQuery falls
 * back to the native DLL export when the COM class is not registered. The method returns an empty
 * string when nothing is found.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Setup.Configuration;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Extensibility
{
    internal class VS2019Helper
    {
        /// <summary>
        /// The {0} placeholder is filled with an edition name, so Enterprise gives C:\Program Files
        /// (x86)\Microsoft Visual Studio\2019\Enterprise\Common7\IDE.
        /// </summary>
        private const string DEFAULT_VS2019_INSTALLATION_PATH = @"C:\Program Files (x86)\Microsoft Visual Studio\2019\{0}\Common7\IDE";
        private const string VS2019_PATH_PART = @"\Common7\IDE";
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
        /// <summary>
        /// Enum.GetNames yields these names in declaration order, so Community is probed first,
        /// then Professional, Enterprise and Preview.
        /// </summary>
        private enum vsVersion { Community, Professional, Enterprise, Preview };

        [System.Runtime.InteropServices.DllImport("Microsoft.VisualStudio.Setup.Configuration.Native.dll", ExactSpelling = true, PreserveSig = true)]
        private static extern int GetSetupConfiguration(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), Out]
                 out ISetupConfiguration configuration,
            IntPtr reserved);

        public static string GetVS2019InstallPath()
        {
            IEnumSetupInstances enumerator = ((ISetupConfiguration2)GetQuery()).EnumAllInstances();
            string installPath = string.Empty;
            int count;
            var instances = new ISetupInstance[1];

            // Reads instances one at a time until Next reports zero fetched; each one replaces
            // installPath, leaving the last instance for the check below.
            do
            {
                enumerator.Next(1, instances, out count);

                if (count > 0)
                {
                    installPath = instances[0].GetInstallationPath();
                    Logger.Info(installPath);
                }
            }
            while (count > 0);

            if (!string.IsNullOrEmpty(installPath) && installPath.Contains("2019"))
            {
                return string.Format("{0}{1}", installPath, VS2019_PATH_PART);
            }
            else
            {
                // The first edition folder found on disk wins, e.g. if both Professional and
                // Enterprise exist, the Professional folder is returned.
                foreach (string vs2019Version in Enum.GetNames(typeof(vsVersion)))
                {
                    if (Directory.Exists(string.Format(DEFAULT_VS2019_INSTALLATION_PATH, vs2019Version)))
                    {
                        return string.Format(DEFAULT_VS2019_INSTALLATION_PATH, vs2019Version);
                    }
                }
            }
            return string.Empty;
        }

        private static ISetupConfiguration GetQuery()
        {
            try
            {
                return new SetupConfiguration() as ISetupConfiguration;
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == REGDB_E_CLASSNOTREG)
                {
                    // Native fallback used only for the class-not-registered error; a negative
                    // HRESULT is raised as a COMException with that code.
                    int hr = GetSetupConfiguration(out ISetupConfiguration query, IntPtr.Zero);

                    if (hr < 0)
                    {
                        throw new COMException("Failed to get query", hr);
                    }

                    return query;
                }

                // COM errors other than class-not-registered yield null to the caller.
                return null;
            }
        }
    }
}
