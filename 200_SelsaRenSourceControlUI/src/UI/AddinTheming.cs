/*
 * Keeps the DevExpress skin in step with the SSMS color theme. ApplySsmsAddinTheme stores the SSMS
 * version, reads the ColorTheme value from that version's settings key under the current user,
 * maps it to a skin name and applies it. StartWatcher subscribes to WMI registry change events for
 * the same key and reapplies the theme when it changes. Call ApplySsmsAddinTheme before
 * StartWatcher, because the watcher query is built from the stored version. Call StopWatcher only
 * after StartWatcher. Any failure or unknown theme falls back to DEFAULT_SKIN.
 */
using System;
using System.Management;
using System.Security.Principal;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControlUI.UI.Controls;
using DevExpress.LookAndFeel;
using Microsoft.Win32;

namespace SelsaRen.SourceControlUI.UI
{
    /// <summary>
    /// Used to change the theming for the entire UI, based on the selected SSMS theme.
    /// </summary>
    public static class AddinTheming
    {
        #region Variables

        private const string VS13_LIGHT = "Visual Studio 2013 Light";
        private const string VS13_BLUE = "Visual Studio 2013 Blue";
        private const string VS13_DARK = "Visual Studio 2013 Dark";
        private const string DEFAULT_SKIN = "Visual Studio 2013 Blue";

        /// <summary>
        /// Set by ApplySsmsAddinTheme; used both in the watcher query and when the change event
        /// reapplies the theme.
        /// </summary>
        private static string s_version;
        private static ManagementEventWatcher s_watcher;
        /// <summary>
        /// Last applied skin name, exposed as ActiveLookAndFeel.
        /// </summary>
        private static string s_themeName;
        #endregion

        #region Properties

        /// <summary>
        /// Get current active DevExpress lookAndFeel with name.
        /// </summary>
        public static string ActiveLookAndFeel => s_themeName;
        #endregion

        #region Methods

        /// <summary>
        /// Creates watcher for changes of the SSMS settings registry key of the current user.
        /// </summary>
        private static ManagementEventWatcher CreateWatcher()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            // The query targets HKEY_USERS with the user's SID, since WMI registry events cannot
            // target HKEY_CURRENT_USER directly. Path separators are doubled because WQL string
            // literals treat a backslash as an escape.
            string query = "SELECT * FROM RegistryTreeChangeEvent WHERE Hive = 'HKEY_USERS' AND RootPath = '" + EscapeWql(identity.User?.Value) +
                string.Format("\\\\Software\\\\Microsoft\\\\SQL Server Management Studio\\\\{0}\\\\ApplicationPrivateSettings\\\\Microsoft\\\\VisualStudio'", EscapeWql(s_version));
            return new ManagementEventWatcher(new WqlEventQuery(query));
        }

        private static string EscapeWql(string value)
        {
            // Doubles backslashes and escapes single quotes so a value can sit inside a quoted WQL
            // literal. A null value stays null.
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        public static void StartWatcher()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // WMI registry events and the user's SID exist on Windows only
            s_watcher = CreateWatcher();
            // Each registry change under the key reapplies the theme using the version stored at
            // that time.
            s_watcher.EventArrived += (sender, args) => KeyValueChanged();
            s_watcher.Start();
        }

        public static void StopWatcher()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            // s_watcher is set only by StartWatcher, so calling this first throws.
            s_watcher.Stop();
            s_watcher.Dispose();
        }

        private static void KeyValueChanged()
        {
            ApplySsmsAddinTheme(s_version, true);
        }

        /// <summary>
        /// Applies the skin matching the SSMS color theme of the given version.
        /// </summary>
        public static void ApplySsmsAddinTheme(string version, bool fromEvent = false)
        {
            // The version is stored even when empty, and the watcher reuses whatever is stored
            // here.
            s_version = version;
            if (!string.IsNullOrEmpty(version))
            {
                try
                {
                    s_themeName = GetThemeName(s_version);
                    MetroMessageSC.ActiveLookAndFeel = s_themeName;
                    // Event-driven updates set ActionCenter.Skin. Direct calls set the global
                    // default look and feel.
                    if (fromEvent)
                    {
                        ActionCenter.Skin = s_themeName;
                    }
                    else
                    {
                        UserLookAndFeel.Default.SkinName = s_themeName;
                    }
                }
                catch
                {
                    // An exception while reading the registry or applying the skin resets every
                    // skin holder to the default.
                    UserLookAndFeel.Default.SkinName = DEFAULT_SKIN;
                    s_themeName = DEFAULT_SKIN;
                    MetroMessageSC.ActiveLookAndFeel = DEFAULT_SKIN;
                }
            }
            else
            {
                // No version means no key to read, so the default skin is used.
                UserLookAndFeel.Default.SkinName = DEFAULT_SKIN;
                s_themeName = DEFAULT_SKIN;
                MetroMessageSC.ActiveLookAndFeel = DEFAULT_SKIN;
            }
        }

        private static string GetThemeId(string version)
        {
            string keyPath = string.Format("Software\\Microsoft\\SQL Server Management Studio\\{0}\\ApplicationPrivateSettings\\Microsoft\\VisualStudio", version);
            // A missing key or value yields null, which becomes an empty id and then the default
            // skin.
            string colorTheme = (string)Registry.CurrentUser.OpenSubKey(keyPath)?.GetValue("ColorTheme");
            if (string.IsNullOrEmpty(colorTheme))
            {
                return string.Empty;
            }
            // Keeps everything from the last '*' onward, including the '*' itself, which is the
            // form the cases in GetThemeName expect. For "abc*xyz" this returns "*xyz". A value
            // with no '*' makes Substring(-1) throw, which ApplySsmsAddinTheme catches and turns
            // into the default skin.
            return colorTheme.Substring(colorTheme.LastIndexOf("*", StringComparison.Ordinal));
        }

        private static string GetThemeName(string version)
        {
            // Any id not listed, including an empty one, maps to DEFAULT_SKIN, which is the same
            // name as the blue skin.
            switch (GetThemeId(version))
            {
                case "*de3dbbcd-f642-433c-8353-8f1df4370aba":
                    return VS13_LIGHT;
                case "*a4d6a176-b948-4b29-8c66-53c97a1ed7d0":
                    return VS13_BLUE;
                case "*1ded0138-47ce-435e-84ef-9ec1f439b749":
                    return VS13_DARK;
                default:
                    return DEFAULT_SKIN;
            }
        }
        #endregion
    }
}
