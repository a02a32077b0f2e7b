/*
 * Loads one localized string from a package's resources through the IVsShell service taken from
 * the shared ServiceCache provider, logs it and returns it.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.Ssms
{
	internal class LocalizationShortcuts
	{
        /// <summary>
        /// This method allows you to get localized shortcut.
        /// </summary>
        /// <returns>SSMS localized string resource.</returns>
        internal string SetLocalization()
        {
            // The shell service is looked up again on every call; nothing in this class keeps it.
            IVsShell shell = ServiceCache.ServiceProvider.GetService(new Guid("FD9DC8E3-2FFC-446D-8C50-99CA4A3D2D1C")) as IVsShell;
            Guid clsId;
            string localizedAlt = string.Empty;
            string formattedBinding = string.Empty;
            // LoadPackageString takes the package identifier by ref, so it is held in a local
            // rather than passed inline.
            clsId = new Guid("DA9FB551-C724-11d0-AE1F-00A0C90FFFC3"); //CLSID package
            int resourceId = 13018;

            //Load localized package string
            shell.LoadPackageString(ref clsId, (uint)resourceId, out localizedAlt);
            // The loaded text is logged and returned unchanged; no formatting is applied.
            formattedBinding = localizedAlt;
            LogHelper.LogInformation(string.Format("Binding:: {0}", formattedBinding));
            return formattedBinding;
        }
	}
}
