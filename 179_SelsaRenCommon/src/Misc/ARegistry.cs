/*
 * Reads and writes per-user application settings under HKEY_CURRENT_USER\Software\<COMPANY_NAME>,
 * with nested classes for product-specific and shared keys. Every key access goes through a
 * RootKey property that calls CreateSubKey, so the path is created on first use and a fresh key
 * object is returned each time. Product places its keys under a subkey named by ProductKey and
 * stores logon details, form placement and the theme. Common handles named subkeys directly below
 * the company key, including lists of server names. The static Get, GetBool, GetInt and Set
 * helpers work on any open key and supply defaults for missing values.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using SelsaRen.Common;
using System.Collections.Specialized;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Provides access to the default settings for our products.
    /// </summary>
    [Obsolete]
    public abstract class ARegistry
    {
        /// <summary>
        /// Logon conf. param. for logon server page.
        /// </summary>
        public const string knLogon = "Logon";
        /// <summary>
        /// Logon conf. param. for remember  server credentials.
        /// </summary>
        public const string knLogon2 = "Logon2";
        /// <summary>
        /// Logon conf. param. for LoginType.
        /// </summary>
        public const string knLoginType = "LoginType";
        /// <summary>
        /// Logon conf. param. for Server
        /// </summary>
        public const string knServerName = "Server";
        
        /// <summary>
        /// Logon conf. param. for User.
        /// </summary>
        public const string knUser = "User";
        /** Conf. param. for Interface page. */
        private const string knInterface = "Interface";
        /** Conf. param. for Options page. */
        private const string knOptions = "Options";
        /** Conf. param. for Window State. */
        private const string knWindowState = "WindowState";
        /** Conf. param. for Left Window coordinate. */
        private const string knLeft = "Left";
        /** Conf. param. for Top Window coordinate. */
        private const string knTop = "Top";
        /** Conf. param. for Window width. */
        private const string knWidth = "Width";
        /** Conf. param. for Window height. */
        private const string knHeight = "Height";
        /** Conf. param. for Theme. */
        private const string knTheme = "Theme";
        /** Parameters' hierarchy root. */
        private static readonly string knRootKey = SelsaRen.Rebranding.CompanyInfo.COMPANY_NAME;
        /// <summary>
        /// Opens or creates Software\&lt;COMPANY_NAME&gt; under the current user on each access,
        /// and hands callers a new writable key every time.
        /// </summary>
        private static RegistryKey RootKey
        {
            get { return Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(knRootKey); }
        }

        /// <summary>
        /// Returns defaultValue when the value is absent; otherwise the value comes back in
        /// whatever type the registry holds.
        /// </summary>
        public static object Get(RegistryKey rk, string name, object defaultValue)
        {
            return rk.GetValue(name, defaultValue);
        }

        /// <summary>
        /// Convert.ToBoolean accepts a stored string such as "True" or "false", and a stored
        /// number, where zero means false. Other strings throw FormatException.
        /// </summary>
        public static bool GetBool(RegistryKey rk, string name, bool defaultValue)
        {
            return Convert.ToBoolean(Get(rk, name, defaultValue));
        }

        /// <summary>
        /// A string value is parsed by Convert.ToInt32, so "42" gives 42 and non-numeric text
        /// throws FormatException.
        /// </summary>
        public static int GetInt(RegistryKey rk, string name, int defaultValue)
        {
            return Convert.ToInt32(Get(rk, name, defaultValue));
        }

        public static void Set(RegistryKey rk, string name, object value)
        {
            rk.SetValue(name, value);
        }

        /** Name of the current product's subkey. */
        private static string ProductKey
        {
            get
            {
                // At major version 2008 the version is appended to the name, except for one
                // excluded product name. For example, name "Tool" at version 2008 gives "Tool
                // 2008", and at version 5 gives just "Tool".
                string productName = ProductInfo.Instance.ProductName;
                int majorVersion = ProductInfo.Instance.Version.Major;
                string key;
                if (majorVersion == 2008 && "SelsaRen Enforce" != productName)
                {
                    key = string.Format("{0} {1}", productName, majorVersion);
                }
                else
                {
                    key = productName;
                }
                return key;
            }
        }

        /// <summary>
        /// Together with abstract, the private constructor keeps code outside the class from
        /// creating or deriving from it; the nested classes use its static members.
        /// </summary>
        private ARegistry() { }

        /// <summary>
        /// Provides access to the default settings for the current product.
        /// </summary>
        [Obsolete]
        public class Product
        {
            #region Private stuff
            /// <summary>
            /// Product subkey under the company key, for example Software\&lt;COMPANY_NAME&gt;\Tool
            /// 2008, created if it is missing.
            /// </summary>
            private static RegistryKey RootKey
            {
                get { return ARegistry.RootKey.CreateSubKey(ProductKey); }
            }

            /// <summary>
            /// Reads a value straight from the product key; the key object opened for this is not
            /// closed here.
            /// </summary>
            internal static object Get(string name, object defaultValue)
            {
                return RootKey.GetValue(name, defaultValue);
            }

            internal static void Set(string name, object value)
            {
                RootKey.SetValue(name, value);
            }

            #endregion Private stuff
            /// <summary>
            /// Interface and Options subkeys are created if missing on each access, and each access
            /// returns a new key that the caller must close.
            /// </summary>
            public static RegistryKey InterfaceKey
            {
                get { return RootKey.CreateSubKey(knInterface); }
            }

            public static RegistryKey OptionsKey
            {
                get { return RootKey.CreateSubKey(knOptions); }
            }
            
            /** Registry key holding logon info. */
            private static RegistryKey LogonKey
            {
                // Logon and Logon2 hold two separate sets of logon details under the same value
                // names.
                get { return RootKey.CreateSubKey(knLogon); }
            }

            /** Registry key holding logon info. */
            private static RegistryKey LogonKey2
            {
                get { return RootKey.CreateSubKey(knLogon2); }
            }

            #region Product specific methods

            /// <summary>
            /// Provides access to a product's subkey.
            /// </summary>
            /// <param name="keyName">The name of the subkey.</param>
            /// <returns>The registry key for the product's subkey.</returns>
            public static RegistryKey GetKey(string keyName)
            {
                return ARegistry.Product.RootKey.CreateSubKey(keyName);
            }

            #endregion Product specific methods

            #region Logon access

            /// <summary>
            /// Restores the logon info.
            /// </summary>
            public static void GetLogonInfo(ref bool isSecure, ref string serverName, ref string userName)
            {
                // Logon info
                GetLogonInfo(LogonKey, ref isSecure, ref serverName, ref userName);
            }

            /// <summary>
            /// Restores the logon info.
            /// </summary>
            public static void GetLogonInfo2(ref bool isSecure, ref string serverName, ref string userName)
            {
                // Logon info
                GetLogonInfo(LogonKey2, ref isSecure, ref serverName, ref userName);
            }

            /// <summary>
            /// The ref arguments act as defaults, so a value absent from the key leaves the
            /// caller's variable unchanged. The key is closed afterwards, so it must be one opened
            /// just for this call.
            /// </summary>
            private static void GetLogonInfo(RegistryKey rk,
                ref bool isSecure, ref string serverName, ref string userName)
            {
                // Logon info
                isSecure = Convert.ToBoolean(rk.GetValue(knLoginType, isSecure));
                // The cast throws InvalidCastException if the stored value is not a string.
                serverName = (string)rk.GetValue(knServerName, serverName);
                userName = (string)rk.GetValue(knUser, userName);
                rk.Close();
            }

            /// <summary>
            /// Saves the logon info.
            /// </summary>
            public static void SetLogonInfo(bool isSecure, string serverName, string userName)
            {
                // Logon info
                SetLogonInfo(LogonKey, isSecure, serverName, userName);
            }

            /// <summary>
            /// Saves the logon info.
            /// </summary>
            public static void SetLogonInfo2(bool isSecure, string serverName, string userName)
            {
                // Logon info
                SetLogonInfo(LogonKey2, isSecure, serverName, userName);
            }

            /// <summary>
            /// Stores isSecure as the string "True" or "False", which GetLogonInfo parses back with
            /// Convert.ToBoolean, and closes the key when done.
            /// </summary>
            private static void SetLogonInfo(RegistryKey rk, bool isSecure,
                string serverName, string userName)
            {
                // Logon info
                rk.SetValue(knLoginType, isSecure.ToString());
                // RegistryKey.SetValue throws ArgumentNullException for a null value, so
                // serverName and userName must not be null.
                rk.SetValue(knServerName, serverName);
                rk.SetValue(knUser, userName);
                rk.Close();
            }

            #endregion Logon access

            #region Other params

            /// <summary>
            /// Stores window information - state, size, position.
            /// </summary>
            /// <param name="form">The form to store information about.</param>
            public static void SaveFormInfo(Form form)
            {
                // Each form gets its own subkey named after Form.Name, so two forms with the same
                // name share one entry.
                RegistryKey rk = GetKey(form.Name);
                // Form's information.
                rk.SetValue(knWindowState, Convert.ToInt32(form.WindowState));
                rk.SetValue(knLeft, form.Left);
                rk.SetValue(knTop, form.Top);
                rk.SetValue(knWidth, form.Width);
                rk.SetValue(knHeight, form.Height);
                rk.Close();
            }

            /// <summary>
            /// Loads form info.
            /// </summary>
            /// <param name="form">The form to retrieve info about.</param>
            public static void LoadFormInfo(Form form)
            {
                RegistryKey rk = GetKey(form.Name);

                // The state is stored as an integer. When it is absent, the form's current state
                // serves as the default.
                form.WindowState = (FormWindowState)rk.GetValue(knWindowState, form.WindowState);
                // Each coordinate and size falls back to the form's current value when its entry
                // is missing.
                form.Left = GetInt(rk, knLeft, form.Left);
                form.Top = GetInt(rk, knTop, form.Top);
                form.Width = GetInt(rk, knWidth, form.Width);
                form.Height = GetInt(rk, knHeight, form.Height);

                rk.Close();
            }

            public static void SaveTheme(int theme)
            {
                RegistryKey rk = OptionsKey;
                rk.SetValue(knTheme, theme);
                rk.Close();
            }

            public static int LoadTheme()
            {
                RegistryKey rk = OptionsKey;
                // Theme 1 is used when nothing has been saved.
                int theme = GetInt(rk, knTheme, 1);
                rk.Close();
                return theme;
            }

            #endregion Other params
        }

        [Obsolete]
        public class Common
        {
            /// <summary>
            /// Subkey names directly below the company key, shared by all products rather than
            /// placed under a product subkey.
            /// </summary>
            private const string knServers = "Servers";
            private const string knLocatedServers = "LocatedServers";
            private const string knRecentConnections = "RecentConnections";

            #region Common methods

            public static object Get(string keyName, string name, object defaultValue)
            {
                // GetKey creates the subkey if it is missing, so even a read creates it; the key
                // is not closed.
                RegistryKey rk = GetKey(keyName);
                return rk.GetValue(name, defaultValue);
            }

            public static void Set(string keyName, string name, object value)
            {
                RegistryKey rk = GetKey(keyName);
                // Values are always stored as strings: null becomes an empty string and anything
                // else its ToString text, so 5 is stored as "5".
                rk.SetValue(name, (value == null) ? string.Empty : value.ToString());
            }

            public static RegistryKey GetKey(string keyName)
            {
                return ARegistry.RootKey.CreateSubKey(keyName);
            }

            /// <summary>
            /// Opens the subkey read-only. Returns null both when it does not exist and when
            /// opening throws, for example for lack of permission.
            /// </summary>
            public static RegistryKey OpenKey(string keyName)
            {
                try
                {
                    return ARegistry.RootKey.OpenSubKey(keyName);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// Unlike GetConnectionsKey, this does not create the subkey and may return null.
            /// </summary>
            internal static RegistryKey RecentConnectionsKey()
            {
                return OpenKey(knRecentConnections);
            }

            public static RegistryKey GetConnectionsKey()
            {
                return GetKey(knRecentConnections);
            }

            public static RegistryKey GetServersKey()
            {
                return GetKey(knServers);
            }

            /// <summary>
            /// Keeps each string value, trimmed, and drops empty values and case-insensitive
            /// duplicates, so the first spelling seen wins. A missing key yields an empty array.
            /// The result follows the hashtable's key enumeration order, not the numeric value
            /// names.
            /// </summary>
            private static string[] LoadServers(string keyName)
            {
                RegistryKey rk = OpenKey(keyName);

                if (rk == null)
                {
                    return new string[] { };
                }

                string[] valueNames;
                Hashtable servers;

                using (rk)
                {
                    valueNames = rk.GetValueNames();
                    servers = CollectionsUtil.CreateCaseInsensitiveHashtable();
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        // Values that are not strings, such as DWORDs, become null through the as
                        // cast and are skipped.
                        string server = rk.GetValue(valueNames[i]) as string;
                        if (server != null)
                        {
                            server = server.Trim();
                            if (StrUtils.HasLength(server) && !servers.Contains(server))
                            {
                                servers.Add(server, null);
                            }
                        }
                    }

                    string[] result = new string[servers.Count];
                    servers.Keys.CopyTo(result, 0);
                    return result;
                }
            }

            /// <summary>
            /// Replaces the key's contents: all old values are deleted, then each distinct
            /// non-empty trimmed name is written under "0", "1" and so on. For example, {" a ",
            /// "A", "", "b"} gives "0"="a" and "1"="b". A null entry throws on Trim.
            /// </summary>
            private static void SaveServers(string keyName, string[] servers)
            {
                using (RegistryKey rk = GetKey(keyName))
                {
                    string[] valueNames = rk.GetValueNames();
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        rk.DeleteValue(valueNames[i]);
                    }

                    Hashtable encountered = CollectionsUtil.CreateCaseInsensitiveHashtable();
                    int serverNo = 0;
                    foreach (string server_ in servers)
                    {
                        string server = server_.Trim();
                        if (StrUtils.HasLength(server) && !encountered.Contains(server))
                        {
                            encountered.Add(server, null);
                            rk.SetValue(serverNo.ToString(), server);
                            serverNo++;
                        }
                    }
                }
            }

            /// <summary>
            /// Located servers and saved servers live in separate subkeys, but both lists follow
            /// the same load and save rules.
            /// </summary>
            public static string[] GetLocatedServers()
            {
                return LoadServers(knLocatedServers);
            }

            public static void SetLocatedServers(string[] locatedServers)
            {
                SaveServers(knLocatedServers, locatedServers);
            }

            public static string[] GetServers()
            {
                return LoadServers(knServers);
            }

            public static void SetServers(string[] servers)
            {
                SaveServers(knServers, servers);
            }
            #endregion Common methods
        }
    }
}
