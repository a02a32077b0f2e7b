/*
 * Works out the current IDE colour theme by reading a theme id from the current user's registry,
 * with the key path chosen by IDE kind and version. GetThemeId returns the raw id or null.
 * GetCurrentTheme maps that id through a fixed table and falls back to Theme.VS2010 for a missing
 * or unknown id.
 */
using System.Collections.Generic;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Extensibility.Enums;
using Microsoft.Win32;

namespace SelsaRen.Common.Extensibility.Utils
{
    class ThemeUtil
    {
        /// <summary>
        /// Translates the year-style SSMS version reported by the wrapper into the number used in
        /// registry paths and in GetThemeId's comparisons. Both 2018 and 2019 map to 15.
        /// </summary>
        private static readonly IDictionary<int, int> SSMSVersions = new Dictionary<int, int>
        {
            { 2012, 11 },
            { 2014, 12 },
            { 2016, 13 },
            { 2017, 14 },
            { 2018, 15 },
            { 2019, 15 }
        };

        /// <summary>
        /// Keys are 36-character id strings read from the registry. Any id not listed falls back in
        /// GetCurrentTheme.
        /// </summary>
        private static readonly IDictionary<string, Theme> Themes = new Dictionary<string, Theme>
        {
            { "de3dbbcd-f642-433c-8353-8f1df4370aba", Theme.VS2012White },
            { "1ded0138-47ce-435e-84ef-9ec1f439b749", Theme.VS2012Dark },
            { "a4d6a176-b948-4b29-8c66-53c97a1ed7d0", Theme.VS2012Blue },
            { "ce94d289-8481-498b-8ca9-9b6191a315b9", Theme.VS2017BlueEC }
        };

        public static Theme GetCurrentTheme(Wrapper wrapper)
        {
            string currentThemeId = GetThemeId(wrapper);

            if (!string.IsNullOrWhiteSpace(currentThemeId)
                && Themes.TryGetValue(currentThemeId, out Theme result))
            {
                return result;
            }
            else
            {
                return Theme.VS2010;
            }
        }
        public static string GetThemeId(Wrapper wrapper)
        {
            int version = wrapper.Version;

            int vsVersion = 14;

            if (wrapper.IDE == SelsaRen.Common.Extensibility.Enums.IDE.SSMS)
            {
                // On a miss, TryGetValue sets version to 0, which is below 13, so an unlisted SSMS
                // version takes the older VisualStudio\0.0\General path.
                SSMSVersions.TryGetValue(version, out version);
                vsVersion = 13;
            }

            string keyIdeName = string.Empty;
            string subKeyPartial = string.Empty;
            // Example: SSMS 2016 gives version 13, which is at least 13, so the key is SQL Server
            // Management Studio\13.0\ApplicationPrivateSettings\Microsoft\VisualStudio. VS 12 is
            // below 14 and takes the General branch.
            if (version >= vsVersion)
            {
                keyIdeName = (wrapper.IDE == SelsaRen.Common.Extensibility.Enums.IDE.VS) ? "VisualStudio" : "SQL Server Management Studio";
                // SSMS at version 15 uses a fixed key name rather than one built from the version
                // number.
                if (version == 15 && wrapper.IDE == SelsaRen.Common.Extensibility.Enums.IDE.SSMS)
                    subKeyPartial = string.Format(@"Software\Microsoft\{0}\18.0_IsoShell\ApplicationPrivateSettings\Microsoft\VisualStudio", keyIdeName);
                else
                    subKeyPartial = string.Format(@"Software\Microsoft\{1}\{0}.0\ApplicationPrivateSettings\Microsoft\VisualStudio", version, keyIdeName);

                using (RegistryKey colorThemeSubKey = Registry.CurrentUser.OpenSubKey(subKeyPartial))
                {
                    if (colorThemeSubKey != null)
                    {
                        // Version 15 reads ColorThemeNew and other versions read ColorTheme. A
                        // missing value is read as empty and leads to null.
                        string colorTheme = version == 15 ? (string)colorThemeSubKey.GetValue("ColorThemeNew", string.Empty) : (string)colorThemeSubKey.GetValue("ColorTheme", string.Empty);
                        if (!string.IsNullOrEmpty(colorTheme))
                        {
                            var elements = colorTheme.Split('*');
                            if (elements.Length > 2)
                                return version == 15 ? elements[2].Substring(1, 36) : elements[2];
                        }
                    }
                }
            }
            else
            {
                // Versions below the threshold keep the theme id directly in the CurrentTheme
                // value under the General key.
                string subKey = string.Format(@"Software\Microsoft\VisualStudio\{0}.0\{1}", version, "General");

                using (RegistryKey colorThemeSubKey = Registry.CurrentUser.OpenSubKey(subKey))
                {
                    if (colorThemeSubKey != null)
                        return (string)colorThemeSubKey.GetValue("CurrentTheme", string.Empty);
                }
            }

            return null;
        }
    }
}
