using System;
using System.Security.Principal;
using SelsaRen.UnitTest.UI.Controls;
using SelsaRen.UnitTest.UI.Forms;
using DevExpress.LookAndFeel;
using Microsoft.Win32;
using System.Management;

namespace SelsaRen.UnitTest.UI
{
    public static class SSMS_Addin_Theming
    {
        /// <summary>
        /// Only one watcher is held; calling StartWatcher again replaces the reference without
        /// stopping the previous one.
        /// </summary>
        private static ManagementEventWatcher watcher;
        /// <summary>
        /// Creates a new instance of a <see cref="ManagementEventWatcher"/> object to detect changes of the SSMS theme.
        /// </summary>
        /// <param name="ssmsVersion">SSMS version on which <see cref="ManagementEventWatcher"/> will be placed.</param>
        /// <returns><see cref="ManagementEventWatcher"/> object to react when SSMS theme is changed</returns>
        private static ManagementEventWatcher CreateWatcher(string ssmsVersion)
        {
            WqlEventQuery query = null;
            // Registry events are watched under HKEY_USERS by the user's SID, because
            // RegistryTreeChangeEvent cannot watch HKEY_CURRENT_USER directly.
            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
            // Version "15.0" keeps its settings under the "18.0_IsoShell" key, so it gets a fixed
            // path; any other version is put into the path escaped.
            if (ssmsVersion != "15.0")
            {
                // Backslashes are doubled because WQL string literals treat a backslash as an
                // escape.
                query =
                new WqlEventQuery("SELECT * FROM RegistryTreeChangeEvent " +
                    "WHERE Hive = \'HKEY_USERS\' " +
                    "AND RootPath = \'" + currentUser.User.Value + "\\\\Software\\\\Microsoft\\\\SQL Server Management Studio\\\\" + EscapeWqlString(ssmsVersion) + "\\\\ApplicationPrivateSettings\\\\Microsoft\\\\VisualStudio\'");
            }
            else
            {
                query =
                new WqlEventQuery("SELECT * FROM RegistryTreeChangeEvent " +
                    "WHERE Hive = \'HKEY_USERS\' " +
                    "AND RootPath = \'" + currentUser.User.Value + "\\\\Software\\\\Microsoft\\\\SQL Server Management Studio\\\\18.0_IsoShell\\\\ApplicationPrivateSettings\\\\Microsoft\\\\VisualStudio\'");
            }
           
            var mw = new ManagementEventWatcher(query);
            mw.EventArrived += new EventArrivedEventHandler((sender, args) =>
            {
                // The handler runs on a WMI thread, not the UI thread.
                KeyValueChanged(ssmsVersion);
            });
            // The watcher is already started here, and StartWatcher calls Start again on the
            // returned object.
            mw.Start();

            return mw;

        }
        /// <summary>
        /// Escapes a value for use inside a quoted WQL string literal.
        /// </summary>
        /// <param name="value">Value to escape.</param>
        /// <returns>Escaped value.</returns>
        private static string EscapeWqlString(string value)
        {
            // Backslashes are escaped first so that the backslashes added for quotes are not
            // doubled. For example a'b becomes a\'b.
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        /// <summary>
        /// Starts <see cref="ManagementEventWatcher"/> object to listen to SSMS theme changes.
        /// </summary>
        /// <param name="sssmsVersion">SSMS version for which watcher will be started.</param>
        public static void StartWatcher(string sssmsVersion)
        {
            watcher = CreateWatcher(sssmsVersion);
            watcher.Start();
        }
        /// <summary>
        /// Stops <see cref="ManagementEventWatcher"/> object to listen to SSMS theme changes.
        /// </summary>
        public static void StopWatcher()
        {
            // Throws if StartWatcher was never called, because the field is still null.
            watcher.Stop();
            watcher.Dispose();
        }
        /// <summary>
        /// Reacts to SSMS theme change and applies the theme.
        /// </summary>
        /// <param name="ssmsVersion">SSMS version on which theme will be applied.</param>
        private static void KeyValueChanged(string ssmsVersion)
        {
            ApplySSMSAddinTheme(ssmsVersion, true);
        }
 
        /// <summary>
        /// Applies SSMS theme on SSMS add-in.
        /// </summary>
        /// <param name="version">SSMS version on which the add-in is installed.</param>
        /// <param name="FromEvent">true if this method is called from change of SSMS theme; otherwise false.</param>
     
        public static void ApplySSMSAddinTheme(string version, bool FromEvent = false)
        {
            if (!string.IsNullOrEmpty(version))
            {
                try
                {
                    string keyPath = string.Empty;
                    if (version != "15.0")
                    {
                        // Read through HKEY_CURRENT_USER, which is the same location the watcher
                        // monitors under HKEY_USERS by SID.
                        keyPath = "Software\\Microsoft\\SQL Server Management Studio\\" + version + "\\ApplicationPrivateSettings\\Microsoft\\VisualStudio";
                    }
                    else
                    {
                        keyPath = "Software\\Microsoft\\SQL Server Management Studio\\18.0_IsoShell\\ApplicationPrivateSettings\\Microsoft\\VisualStudio";
                    }
                    // A missing key or value leads to a null reference, and a missing "*" makes
                    // Substring throw; both end in the catch, which falls back to Blue.
                    var theme = (string)Registry.CurrentUser.OpenSubKey(keyPath).GetValue("ColorTheme");
                    // Keeps the text from the last "*" onwards, with the asterisk, so the
                    // comparisons below include it.
                    var themeGUID = theme.Substring(theme.LastIndexOf("*"));
                    
                    {
                        if (themeGUID == "*de3dbbcd-f642-433c-8353-8f1df4370aba")
                        {
                            // On a live change, only the skins of these two forms are set, not the
                            // global default; at startup the global default is set.
                            if (FromEvent)
                            {
                                UnitTestsWindow.SkinName = "Visual Studio 2013 Light";
                                OptionsForm.SkinName = "Visual Studio 2013 Light";
                            }
                            else
						    {
                                UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Light";
						    }
                        }
                        else if (themeGUID == "*a4d6a176-b948-4b29-8c66-53c97a1ed7d0")
						{
							if (FromEvent)
							{
                                UnitTestsWindow.SkinName = "Visual Studio 2013 Blue";
                                OptionsForm.SkinName = "Visual Studio 2013 Blue";
							}
							else
							{
                                UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Blue";
							}
						}
                        else if (themeGUID == "*1ded0138-47ce-435e-84ef-9ec1f439b749")
						{
							if (FromEvent)
							{                                
                                UnitTestsWindow.SkinName = "Visual Studio 2013 Dark";
                                OptionsForm.SkinName = "Visual Studio 2013 Dark";
							}
							else
							{
                                UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Dark";
							}
						}
					}
				}
				catch
				{
                    // Any failure reading or parsing the theme, when a version is given, gives the
                    // Blue skin.
                    UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Blue";
				}
			}
			else
			{
				// With no version supplied, the registry is not read at all.
				DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "VS2010";
			}
		}
	}
}
