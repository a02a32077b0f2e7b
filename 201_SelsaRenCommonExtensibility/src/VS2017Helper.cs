/*
 * Locates the Visual Studio 2017 IDE folder by walking every instance reported by the Visual
 * Studio setup configuration API. If the last instance reported is a 2017 install, it appends the
 * IDE subfolder to that path; otherwise it uses a fixed Enterprise folder if one exists. GetQuery
 * supplies the setup configuration object, using the native DLL export when the COM class is not
 * registered. Unlike the SSMS helpers, this one returns an empty string rather than null, and it
 * does not catch exceptions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Setup.Configuration;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Extensibility
{
    internal class VS2017Helper
    {
        private const string DEFAULT_VS2017_INSTALLATION_PATH = @"C:\Program Files (x86)\Microsoft Visual Studio\2017\Enterprise\Common7\IDE";
        private const string VS2017_PATH_PART = @"\Common7\IDE";
        /// <summary>
        /// HRESULT for a COM class that is not registered; GetQuery compares COMException.ErrorCode
        /// with it to decide whether to use the native export.
        /// </summary>
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        [System.Runtime.InteropServices.DllImport("Microsoft.VisualStudio.Setup.Configuration.Native.dll", ExactSpelling = true, PreserveSig = true)]
        private static extern int GetSetupConfiguration(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), Out]
                 out ISetupConfiguration configuration,
            IntPtr reserved);

        public static string GetVS2017InstallPath()
        {
            IEnumSetupInstances enumerator = ((ISetupConfiguration2)GetQuery()).EnumAllInstances();
            string installPath = string.Empty;
            int count;
            var instances = new ISetupInstance[1];

            // Next fetches one instance per call. installPath is overwritten each time, so after
            // the loop it holds the last instance reported, and it stays empty when there are
            // none.
            do
            {
                enumerator.Next(1, instances, out count);

                if (count > 0)
                {
                    installPath = instances[0].GetInstallationPath();
                }
            }
            while (count > 0);

            // A plain substring test on the whole path: a path containing 2017 is returned with
            // \Common7\IDE appended.
            if (!string.IsNullOrEmpty(installPath) && installPath.Contains("2017"))
            {
                return string.Format("{0}{1}", installPath, VS2017_PATH_PART);
            }
            else
            {
                if (Directory.Exists(DEFAULT_VS2017_INSTALLATION_PATH))
                {
                    return DEFAULT_VS2017_INSTALLATION_PATH;
                }
            }
            return String.Empty;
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
                    // Asks the native export for the configuration instead; a negative HRESULT
                    // means failure and is rethrown as a COMException carrying that code.
                    int hr = GetSetupConfiguration(out ISetupConfiguration query, IntPtr.Zero);

                    if (hr < 0)
                    {
                        throw new COMException("Failed to get query", hr);
                    }

                    return query;
                }

                // Any other COM error gives the caller null instead of a configuration object.
                return null;
            }
        }
    }
}
