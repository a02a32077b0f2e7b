/*
 * Static helpers for an extension hosted in Visual Studio or SSMS. They create tool windows,
 * search WPF visual trees by element name or ToString prefix, and pick context menu levels and IDE
 * versions from Wrapper or DTE.Version. They also build a ContextMenuStrip from Items.
 * GetConnectionFromUIConnection and GetUIConnectionInfoFromCurrentSession convert between an IDE
 * connection object, read and written through reflection, and EFCurrentSession, with
 * authentication types mapped as integer indexes. Tool window creation through DTE is serialized
 * on s_padLock.
 */
#region usings
using SelsaRen.Common.Db;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Managed.AssemblyParser;
using SelsaRen.Common.Extensibility.Properties;
using SelsaRen.Common.Extensibility.UI.Dialogs;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Sql.Dom;
using SelsaRen.Common.UI.Dialogs;
using EnvDTE;
using EnvDTE80;
using Microsoft.Data.SqlClient;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data.Core;
using Microsoft.VisualStudio.Data.Services.SupportEntities;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Constants = EnvDTE.Constants;
#endregion

namespace SelsaRen.Common.Extensibility.Utils
{
    public static class Utils
    {
        #region Variable declaration
        private static readonly Dictionary<string, List<Window2>> s_toolWindowPool = new Dictionary<string, List<Window2>>();
        private static readonly Dictionary<string, List<Window2>> s_allToolWindows = new Dictionary<string, List<Window2>>();
        private static readonly Dictionary<string, string> s_connectionDictForSe = new Dictionary<string, string>();
        /// <summary>
        /// Lock taken around every CreateToolWindowControl call, so DTE tool windows are created
        /// one at a time.
        /// </summary>
        private static readonly object s_padLock = new object();

        /// <summary>
        /// Name matcher used as the predicate in FindChild's FirstOrDefault.
        /// </summary>
        private class FindComparer<T> where T : FrameworkElement
        {
            public string Name;
            internal bool Equals(T obj)
            {
                bool retVal = false;
                // Any exception while reading the element's Name counts as no match instead of
                // ending the search.
                try
                {
                    retVal = obj.Name == Name;
                }
                catch
                {
                }

                return retVal;
            }

        }
        #endregion

        #region Methods
        public static Window2 CreateToolWindowControl(DTE2 dte, AddIn addIn, string assemblyPath, string className, string windowCaption, ref object controlObject, string guidPosition)
        {
            Window2 window = null;

            lock (s_padLock)
            {
                Windows2 windows = dte.Windows as Windows2;
                // A null position becomes the empty GUID in braced "B" format, e.g.
                // "{00000000-0000-0000-0000-000000000000}".
                guidPosition = guidPosition ?? Guid.Empty.ToString("B");
                // controlObject is passed by ref so the caller receives the control instance the
                // window hosts. A result that is not a Window2 becomes null.
                window = windows.CreateToolWindow2(addIn, assemblyPath, className, windowCaption, guidPosition, ref controlObject) as Window2;
            }

            return window;
        }
        public static T FindChild<T>(DependencyObject parent, string childName) where T : FrameworkElement
        {
            T foundChild = null;
            try
            {
                var comparer = new FindComparer<T>() { Name = childName };
                // A null parent returns null without walking anything.
                if (null == parent)
                {
                    foundChild = default(T);
                }
                else
                {
                    // Collects every T in the whole subtree first, including parent itself, then
                    // returns the first whose Name equals childName in depth-first pre-order. Any
                    // exception yields null.
                    foundChild = FindVisualChildren<T>(parent).FirstOrDefault(comparer.Equals);
                }
            }
            catch (Exception)
            { }

            return foundChild;
        }
        /// <summary>
        /// Builds a flat pre-order list of the node itself, when it is a T, followed by each
        /// child's subtree in child index order. An exception at one level is swallowed and returns
        /// what that level had gathered so far.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            var foundedChildren = new List<T>();
            try
            {
                if (dependencyObject is T)
                {
                    foundedChildren.Add(dependencyObject as T);
                }
                var childCount = VisualTreeHelper.GetChildrenCount(dependencyObject);

                for (int iChildIndex = 0; iChildIndex < childCount; iChildIndex++)
                {
                    var child = VisualTreeHelper.GetChild(dependencyObject, iChildIndex);
                    foundedChildren.AddRange(FindVisualChildren<T>(child));
                }
            }
            catch (Exception)
            { }

            return foundedChildren;
        }
        /// <summary>
        /// Only Visual Studio yields a level name; SSMS or any other IDE returns null. Database
        /// objects always map to "Server Explorer". Other types map to "Single objet" when Version
        /// is 8 and to "Object Node" otherwise.
        /// </summary>
        public static string GetContextMenuLevelForType(ServerObjectType type, Wrapper wrapper)
        {
            string retVal = null;
            if (wrapper.IDE == IDE.VS)
            {
                if (wrapper.Version == 8)
                {
                    if (type == ServerObjectType.Database)
                    {
                        retVal = "Server Explorer";
                    }
                    else
                    {
                        retVal = "Single objet";
                    }
                }
                else
                {
                    if (type == ServerObjectType.Database)
                    {
                        retVal = "Server Explorer";
                    }
                    else
                    {
                        retVal = "Object Node";
                    }
                }
            }

            return retVal;
        }
        /// <summary>
        /// Depth-first pre-order search that returns the first node whose ToString() starts with
        /// name, or null if none or obj is null. Once a node matches, its children are not visited.
        /// </summary>
        public static object GetObjectByClassName(DependencyObject obj, string name)
        {
            if (obj != null)
            {
                if (obj.ToString().StartsWith(name))
                {
                    return obj;
                }

                int numChildren = VisualTreeHelper.GetChildrenCount(obj);
                for (int i = 0; i < numChildren; ++i)
                {
                    object retVal = GetObjectByClassName(VisualTreeHelper.GetChild(obj, i), name);
                    if (retVal != null)
                    {
                        return retVal;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Unlike GetObjectByClassName, this keeps descending below matched nodes, so nested
        /// matches are all appended to res in pre-order. res must already be a list.
        /// </summary>
        public static void GetObjectsByClassName(DependencyObject obj, string name, ref List<DependencyObject> res)
        {
            if (obj != null)
            {
                if (obj.ToString().StartsWith(name))
                {
                    res.Add(obj);
                }

                int numChildren = VisualTreeHelper.GetChildrenCount(obj);
                for (int i = 0; i < numChildren; ++i)
                {
                    GetObjectsByClassName(VisualTreeHelper.GetChild(obj, i), name, ref res);
                }
            }
        }
        /// <summary>
        /// Enum.Parse is case-sensitive and also accepts numeric strings. "Database" gives
        /// ServerObjectType.Database, while "database", "foo" or null give Unknown, since
        /// ArgumentNullException derives from ArgumentException. A number beyond the enum's
        /// underlying type raises OverflowException and also gives Unknown.
        /// </summary>
        public static ServerObjectType StringTypeToEnum(string type)
        {
            try
            {
                return (ServerObjectType)Enum.Parse(typeof(ServerObjectType), type);
            }
            catch (ArgumentException)
            {
                return ServerObjectType.Unknown;
            }
            catch (OverflowException)
            {
                return ServerObjectType.Unknown;
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// True when DTE.Version starts with "2011", compared case-insensitively.
        /// </summary>
        internal static bool CheckIsSsms2012(DTE dte)
        {
            return dte.Version.StartsWith("2011", StringComparison.OrdinalIgnoreCase);
        }
        internal static bool CheckIsSsms2014(DTE dte)
        {
            return dte.Version.StartsWith("2014", StringComparison.OrdinalIgnoreCase);
        }
        internal static IVsWindowFrame CreateToolWindow(ILocalServiceProvider serviceProvider, string caption, string guid, Control userControl)
        {
            // Passed by ref for both the tool class id and the auto-activate GUID. Because the
            // control instance itself is supplied, no class needs to be created from an id.
            Guid MSSQL_OBJECTEXPLORER = Guid.Empty;
            int[] cookie = new int[1] { 0 };

            IVsWindowFrame frame = null;

            var uiShell = (IVsUIShell)serviceProvider.GetServiceLocal(typeof(SVsUIShell));
            // guid must be a valid GUID string or the Guid constructor throws. It becomes the
            // persistence slot that identifies the window.
            Guid guidTool = new Guid(guid);

            // CTW_fInitNew creates the window frame without restoring saved state. The created
            // frame is returned through the out parameter, and the shell's HRESULT is not checked.
            uiShell.CreateToolWindow((uint)__VSCREATETOOLWIN.CTW_fInitNew, 0, userControl, ref MSSQL_OBJECTEXPLORER, ref guidTool, ref MSSQL_OBJECTEXPLORER, null, caption, cookie, out frame);

            return frame;
        }

        /// <summary>
        /// Convert from an object: Microsoft.VisualStudio.Data.ConnectionInfo to a EFCurrentSession
        /// </summary>
        internal static EFCurrentSession GetConnectionFromUIConnection(object uiConn, bool needProviderMFA)
        {
            EFCurrentSession retVal = new EFCurrentSession();

            Type objType = uiConn.GetType();

            #region Connection options
            // Each property is read through public-instance reflection by name, so the UI type
            // must expose ServerName, AdvancedOptions, AuthenticationType, UserName and Password.
            string serverName = objType.GetProperty("ServerName", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as string;
            retVal.Session.ServerName = serverName;

            NameValueCollection advOptions = objType.GetProperty("AdvancedOptions", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as NameValueCollection;
            if (null != advOptions)
            {
                string[] values = advOptions.GetValues("DATABASE");
                if (null != values)
                {
                    retVal.Session.DatabaseName = values[0];
                    // Only the first DATABASE value is used, and the literal "<multiple>" is
                    // replaced with "master".
                    retVal.Session.DatabaseName = retVal.Session.DatabaseName.Replace("<multiple>", "master");
                }

                values = advOptions.GetValues("CONNECTION_TIMEOUT");
                if (null != values)
                {
                    // Timeout and encryption are copied only when the option exists; their text
                    // must parse as an unsigned integer and a boolean.
                    retVal.Session.Timeout = Convert.ToUInt32(values[0]);
                }

                values = advOptions.GetValues("ENCRYPT_CONNECTION");
                if (null != values)
                {
                    retVal.Session.Encrypt = Convert.ToBoolean(values[0]);
                }
            }
            int authTypeNum = Convert.ToInt32(objType.GetProperty("AuthenticationType", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null));
            // Only authentication type 0 is a trusted (integrated Windows) connection.
            if (authTypeNum != 0)
            {
                retVal.Session.TrustedConnection = false;
            }
            else
            {
                retVal.Session.TrustedConnection = true;
            }

            // Types 0, 1 and unknown values all map to NotSpecified, and types 4 and 5 both map to
            // ActiveDirectoryInteractive. For example, 4 gives TrustedConnection false and
            // Interactive, and 1 gives TrustedConnection false and NotSpecified.
            switch (authTypeNum)
            {
                case 0:
                case 1:
                    retVal.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                    break;
                case 2:
                    retVal.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryPassword;
                    break;
                case 3:
                    retVal.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryIntegrated;
                    break;
                case 4:
                case 5:
                    retVal.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryInteractive;
                    break;
                default:
                    retVal.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                    break;
            }

            string userName = objType.GetProperty("UserName", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as string;
            // Login and password are read in every case but stored only for non-trusted
            // connections.
            if (!retVal.Session.TrustedConnection) { retVal.Session.Login = userName; }

            string password = objType.GetProperty("Password", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as string;
            if (!retVal.Session.TrustedConnection) { retVal.Session.Password = password; }

            if (retVal.Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
            {
                // Only interactive sessions record needProviderMFA. For every other method
                // UseProvider is left as constructed.
                retVal.Session.AzureInteractive.UseProvider = needProviderMFA;
            }

            #endregion
            var serverType = ReflectionHelper.GetProperty(uiConn, "ServerType");
            if (serverType != null)
            {
                // ServerType is read through ReflectionHelper and must hold a Guid when present.
                retVal.ServerType = (Guid)serverType;
            }

            //No database given: read the login's default database from the server
            if (string.IsNullOrEmpty(retVal.Session.DatabaseName) && retVal.Session.AuthenticationMethod == SqlAuthenticationMethod.NotSpecified)
            {
                SqlConnection connection = new SqlConnection(retVal.Session.ConnectionString);
                try
                {
                    // SUSER_ID() is the current login's principal id, so the query returns that
                    // login's default database name.
                    SqlCommand cmd = new SqlCommand("SELECT sp.default_database_name FROM sys.server_principals sp " +
                                                     "WHERE sp.principal_id = (SELECT SUSER_ID())");
                    cmd.Connection = connection;
                    connection.Open();

                    if (connection.State == System.Data.ConnectionState.Open)
                    {
                        SqlDataReader reader = cmd.ExecuteReader();
                        // The first row's single column replaces the database name only when it is
                        // non-empty. Otherwise DatabaseName stays empty.
                        if (reader.HasRows && reader.FieldCount == 1)
                        {
                            reader.Read();
                            string database = reader.GetString(0);
                            if (!string.IsNullOrEmpty(database))
                            {
                                retVal.Session.DatabaseName = database;
                            }
                        }
                    }

                }
                catch (Exception x)
                {
                    // Failures are logged, not rethrown, so the session is still returned with an
                    // empty database name.
                    ExtensibilityLogger.Instance.Exception(x);
                }
                finally
                {
                    // Runs on both success and failure, so the connection opened for the
                    // default-database lookup is always released.
                    connection.Close();
                    connection.Dispose();
                }
            }

            return retVal;
        }
        /// <summary>
        /// Reverses GetConnectionFromUIConnection. It creates uiType through its public
        /// parameterless constructor and writes the session back through reflection.
        /// </summary>
        internal static object GetUIConnectionInfoFromCurrentSession(Type uiType, EFCurrentSession session)
        {
            object uiConnInfo = uiType.GetConstructor(new Type[] { }).Invoke(new object[] { });

            ReflectionHelper.SetProperty(uiConnInfo, "ServerName", session.Session.ServerName);
            int authenticationIdx;
            // The index is the same AuthenticationType number read by
            // GetConnectionFromUIConnection. NotSpecified splits into 0 or 1 on TrustedConnection,
            // and Interactive always writes 5. An incoming 4 therefore round-trips as 5.
            switch (session.Session.AuthenticationMethod)
            {
                case SqlAuthenticationMethod.ActiveDirectoryPassword:
                    //active directory
                    authenticationIdx = 2;
                    break;
                case SqlAuthenticationMethod.SqlPassword:
                    //sql authentication
                    authenticationIdx = 1;
                    break;
                case SqlAuthenticationMethod.ActiveDirectoryIntegrated:
                    authenticationIdx = 3;
                    break;
                case SqlAuthenticationMethod.NotSpecified:
                    authenticationIdx = session.Session.TrustedConnection ? 0 : 1;
                    break;
                case SqlAuthenticationMethod.ActiveDirectoryInteractive:
                    authenticationIdx = 5;
                    break;
                default:
                    authenticationIdx = 0;
                    break;
            }

            // An empty ServerType is not written, so the new object keeps its own default.
            if (session.ServerType.CompareTo(Guid.Empty) != 0)
            {
                ReflectionHelper.SetProperty(uiConnInfo, "ServerType", session.ServerType);
            }
            ReflectionHelper.SetProperty(uiConnInfo, "AuthenticationType", authenticationIdx);
            // The database always goes into AdvancedOptions under "DATABASE", even when it is null
            // or empty.
            ReflectionHelper.Invoke(ReflectionHelper.GetProperty(uiConnInfo, "AdvancedOptions"), "Set", new object[] { "DATABASE", session.Session.DatabaseName }, true);
            // SQL (1) and ActiveDirectoryPassword (2) need both credentials, and Interactive (5)
            // needs only the user name. Trusted and integrated logins get neither.
            if (authenticationIdx == 1 || authenticationIdx == 2)
            {
                ReflectionHelper.SetProperty(uiConnInfo, "UserName", session.Session.Login);
                ReflectionHelper.SetProperty(uiConnInfo, "Password", session.Session.Password);
            }
            if (authenticationIdx == 5)
            {
                ReflectionHelper.SetProperty(uiConnInfo, "UserName", session.Session.Login);
            }

            return uiConnInfo;
        }
        /// <summary>
        /// Check if is Visual Studio 2005.
        /// </summary>
        internal static bool IsMsvs2005(DTE dte)
        {
            // A null dte gives false rather than throwing. The dot after the major number keeps,
            // for example, "8." from matching "80.0".
            return dte != null && dte.Version.StartsWith("8.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Same check as the DTE overload, for DTE2 callers.
        /// </summary>
        internal static bool IsMsvs2005(DTE2 dte)
        {
            return dte != null && dte.Version.StartsWith("8.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Check if is Visual Studio 2008.
        /// </summary>
        internal static bool IsMsvs2008(DTE dte)
        {
            return dte != null && dte.Version.StartsWith("9.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Same check as the DTE overload, for DTE2 callers.
        /// </summary>
        internal static bool IsMsvs2008(DTE2 dte)
        {
            return dte != null && dte.Version.StartsWith("9.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Check if is Visual Studio 2010.
        /// </summary>
        internal static bool IsMsvs2010(DTE dte)
        {
            return dte != null && dte.Version.StartsWith("10.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Same check as the DTE overload, for DTE2 callers.
        /// </summary>
        internal static bool IsMsvs2010(DTE2 dte)
        {
            return dte != null && dte.Version.StartsWith("10.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Check if is Visual Studio 2012.
        /// </summary>
        internal static bool IsMsvs2012(DTE dte)
        {
            return dte != null && dte.Version.StartsWith("11.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Same check as the DTE overload, for DTE2 callers.
        /// </summary>
        internal static bool IsMsvs2012(DTE2 dte)
        {
            return dte != null && dte.Version.StartsWith("11.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Check if is Visual Studio 2013.
        /// </summary>
        internal static bool IsMsvs2013(DTE dte)
        {
            return dte != null && dte.Version.StartsWith("12.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Same check as the DTE overload, for DTE2 callers.
        /// </summary>
        internal static bool IsMsvs2013(DTE2 dte)
        {
            return dte != null && dte.Version.StartsWith("12.", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Convert list of all added Item to context menu strip
        /// </summary>
        /// <param name="menus"> List of all Items created from base</param>
        /// <returns>
        /// ContextMenuStrip control
        /// </returns>
        internal static ContextMenuStrip ItemsToContextMenu(List<Item> menus)
        {
            ContextMenuStrip retVal = new ContextMenuStrip();
            foreach (var menu in menus)
            {
                // Each Item must build its menu item before MenuItem is read. Strip order follows
                // list order, and an empty list gives an empty strip.
                menu.CreateContextMenuItem();

                ToolStripItem t = menu.MenuItem;
                retVal.Items.Add(t);
            }

            return retVal;
        }
        #endregion
    }
}
