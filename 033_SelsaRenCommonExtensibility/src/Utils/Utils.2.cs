/*
 * Gathers host helpers for extension code: creating tool windows through EnvDTE or the shell
 * service, searching a WPF visual tree by type, name or ToString prefix, and mapping server object
 * types to context menu names. It also converts between an SSMS UI connection object, read and
 * written by reflection, and an EFCurrentSession, in both directions. It also tests DTE version
 * strings and turns Item lists into context menus. The only shared state the shown methods use is
 * the lock taken around tool window creation.
 */
using EnvDTE80;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using SelsaRen.Common.Extensibility.Enums;

namespace SelsaRen.Common.Extensibility.Utils
{
    /// <summary>
    /// Host application related helper methods. For example different ways to find objects 
    /// inside visual tree of the host application or creating host application related user controls, toolbar, etc.
    /// </summary>
    public static class Utils
    {
        private static readonly Dictionary<string, List<Window2>> s_allToolWindows =
            new Dictionary<string, List<Window2>>();

        private static readonly Dictionary<string, string> s_connectionDictForSe =
            new Dictionary<string, string>();

        /// <summary>
        /// Taken while a tool window is created, so that concurrent callers of
        /// CreateToolWindowControl create their windows one at a time.
        /// </summary>
        private static readonly object s_padLock = new object();

        private static readonly Dictionary<string, List<Window2>> s_toolWindowPool =
            new Dictionary<string, List<Window2>>();

        public static Window2 CreateToolWindowControl(DTE2 dte, EnvDTE.AddIn addIn, string assemblyPath, string className,
            string windowCaption, ref object controlObject, string guidPosition)
        {
            Window2 toolWindow = null;

            lock (s_padLock)
            {
                var winsVs = dte.Windows as Windows2;

                // A null position becomes the empty GUID in braces format. The created control
                // comes back through controlObject, and the window is the result of an "as" cast,
                // so it is null if the host does not return a Window2.
                if (guidPosition == null)
                    guidPosition = Guid.Empty.ToString("B"); //{00000000-0000-0000-0000-000000000000}

                toolWindow = winsVs.CreateToolWindow2(addIn, assemblyPath, className, windowCaption,
                    guidPosition, ref controlObject) as Window2;
            }
            return toolWindow;
        }

        /// <summary>
        /// Returns the specified object and all of its visual descendants of the given type.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject dependencyObject)
            where T : DependencyObject
        {
            // Walks the tree depth first and includes the starting object itself if it matches, so
            // results come in pre-order. Each recursive call builds its own list, which the caller
            // then appends. An exception at any level is swallowed, and that level returns what it
            // had gathered before the exception.
            List<T> result = new List<T>();
            try
            {
                if (dependencyObject is T)
                    result.Add(dependencyObject as T);

                int count = VisualTreeHelper.GetChildrenCount(dependencyObject);
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);
                    result.AddRange(FindVisualChildren<T>(child));
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Finds a visual child of the specified type with the specified name.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="childName"></param>
        /// <returns>Found child or null</returns>
        public static T FindChild<T>(DependencyObject parent, string childName)
            where T : FrameworkElement
        {
            T foundChild = null;
            try
            {
                var comparer = new FindComparer<T> {Name = childName};
                // A null parent gives null without a search. Otherwise the first element in
                // pre-order whose Name equals childName exactly is returned, which can be the
                // parent itself.
                if (parent == null)
                {
                    T result = null;
                    return result;
                }
                foundChild = FindVisualChildren<T>(parent).FirstOrDefault(comparer.Equals);
            }
            catch (Exception)
            {
            }
            return foundChild;
        }

        /// <summary>
        /// Helper class used by FindChild function.
        /// </summary>
        private class FindComparer<T>
            where T : FrameworkElement
        {
            public string Name;

            internal bool Equals(T obj)
            {
                bool result = false;

                try
                {
                    // A null element makes this throw, and the catch turns that into false.
                    result = obj.Name == Name;
                }
                catch
                {
                }
                return result;
            }
        }

        /// <summary>
        /// Return context menu ID for the specified application and specified server object type.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="wrapper"></param>
        /// <returns>Context menu ID</returns>
        public static string GetContextMenuLevelForType(ServerObjectType type, Wrapper wrapper)
        {
            // Only the VS host gives a value; every other IDE gives null. For VS, a Database type
            // always maps to "Server Explorer". Any other type maps to "Single objet" when the
            // version is 8, and to "Object Node" otherwise. For example, a Table on version 10
            // gives "Object Node".
            string result = null;
            switch (wrapper.IDE)
            {
                case IDE.VS:
                    if (wrapper.Version == 8)
                        result = type == ServerObjectType.Database ? "Server Explorer" : "Single objet";
                    else
                        result = type == ServerObjectType.Database ? "Server Explorer" : "Object Node";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns control or visual chield object of the specified visual system in VisualTreeHelper.
        /// </summary>
        /// <param name="obj">Parent DependancyObject in VisualTreeHelper</param>
        /// <param name="name">Child DependancyObject name to find</param>
        public static object GetObjectByClassName(DependencyObject obj, string name)
        {
            if (obj != null)
            {
                // Matches on a prefix of the object's ToString() text, not on its Name property.
                // The search is depth first, and the first match ends it, so deeper or later
                // siblings are never reached once a match is found.
                if (obj.ToString().StartsWith(name))
                    return obj;
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    object result = GetObjectByClassName(VisualTreeHelper.GetChild(obj, i), name);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets array of objects of specified type
        /// </summary>
        /// <param name="obj">Parent DependancyObject in VisualTreeHelper</param>
        /// <param name="name">Child DependancyObject name to find</param>
        /// <param name="res">List the found objects are added to</param>
        public static void GetObjectsByClassName(DependencyObject obj, string name, ref List<DependencyObject> res)
        {
            if (obj != null)
            {
                // Same prefix rule as GetObjectByClassName, but every match in the subtree is
                // appended in pre-order. res must already be a list, because the method adds to it
                // and never creates it.
                if (obj.ToString().StartsWith(name))
                    res.Add(obj);
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    GetObjectsByClassName(VisualTreeHelper.GetChild(obj, i), name, ref res);
                }
            }
        }

        /// <summary>
        /// Method returns enumeration value assigned to the type of the server object.
        /// </summary>
        public static ServerObjectType StringTypeToEnum(string type)
        {
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric strings. A null type
                // raises ArgumentNullException, which is caught as an ArgumentException, so it
                // also gives Unknown.
                return (ServerObjectType) Enum.Parse(typeof (ServerObjectType), type);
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

        internal static bool CheckIsSsms2012(EnvDTE.DTE dte)
        {
            // Compares the DTE version string by its "2014" prefix, ignoring case.
            return dte.Version.StartsWith("2011", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool CheckIsSsms2014(EnvDTE.DTE dte)
        {
            return dte.Version.StartsWith("2014", StringComparison.OrdinalIgnoreCase);
        }

        internal static Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame CreateToolWindow(
            ILocalServiceProvider serviceProvider,
            string caption,
            string guid,
            System.Windows.Forms.Control userControl)
        {
            var windowSharedGuid = Guid.Empty;
            // The guid string must be in a form Guid can parse, or a FormatException is thrown
            // before the shell is asked for anything.
            var toolWindowGuid = new Guid(guid);
            int[] pnFrameCreateFlags = new int[1];
            Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame toolWindow = null;
            Microsoft.VisualStudio.Shell.Interop.IVsUIShell uiShell = (Microsoft.VisualStudio.Shell.Interop.IVsUIShell)serviceProvider.GetServiceLocal(typeof(Microsoft.VisualStudio.Shell.Interop.SVsUIShell));
            int VSWFM_Dock = 0x10000;
            // The empty GUID fills both the tool class and the auto-activate arguments, while
            // toolWindowGuid goes in the persistence slot position. The HRESULT is not checked, so
            // the caller gets whatever frame came out, possibly null.
            uiShell.CreateToolWindow((uint)VSWFM_Dock, 0, userControl, ref windowSharedGuid, ref toolWindowGuid, ref windowSharedGuid, null, caption, pnFrameCreateFlags, out toolWindow);
            return toolWindow;
        }

        /// <summary>
        /// Reads the connection object only by public property names, so it works for any type that
        /// has ServerName, AdvancedOptions, AuthenticationType, UserName and Password. If one of
        /// these properties is missing, the GetValue call fails with a null reference.
        /// </summary>
        internal static EFCurrentSession GetConnectionFromUIConnection(object uiConn, bool needProviderMFA)
        {
            EFCurrentSession session = new EFCurrentSession();
            Type t = uiConn.GetType();
            string serverName = t.GetProperty("ServerName", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as string;

            session.Session.ServerName = serverName;

            //database name is stored with additional connection parameters so need to extract it
            NameValueCollection additionalConnectionParams = t.GetProperty("AdvancedOptions", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as NameValueCollection;
            if (additionalConnectionParams != null)
            {
                // Only the first DATABASE value is used. The text "<multiple>" inside it is
                // replaced by "master", so a multi-database selection becomes master.
                string[] dbNames = additionalConnectionParams.GetValues(("DATABASE"));
                if (dbNames != null)
                {
                    session.Session.DatabaseName = dbNames[0];
                    session.Session.DatabaseName = session.Session.DatabaseName.Replace("<multiple>", "master");
                }
            }

            int authType = Convert.ToInt32(t.GetProperty("AuthenticationType", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null));
            // NotSpecified has the value 0, so only the UI code 0 counts as a trusted connection.
            // Every other code, including unknown ones, leaves credentials to be copied from the
            // UI object.
            if (authType != (int)SqlAuthenticationMethod.NotSpecified) //auth codes in ssms are not same as in SqlClient
                session.Session.TrustedConnection = false;
            else
                session.Session.TrustedConnection = true;

            // Maps the UI codes as follows: 0 and 1 to NotSpecified, 2 to ActiveDirectoryPassword,
            // 3 to ActiveDirectoryIntegrated, and 4 and 5 to ActiveDirectoryInteractive. Anything
            // else also becomes NotSpecified.
            switch (authType)
            {
                case 0:
                case 1:
                    session.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                    break;
                case 2:
                    session.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryPassword;
                    break;
                case 3:
                    session.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryIntegrated;
                    break;
                case 4:
                case 5:
                    session.Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryInteractive;
                    break;
                default:
                    session.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                    break;
            }

            string username = t.GetProperty("UserName", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as string;
            if (!session.Session.TrustedConnection)
                session.Session.Login = username;

            string password = t.GetProperty("Password", BindingFlags.Instance | BindingFlags.Public).GetValue(uiConn, null) as string;
            if (!session.Session.TrustedConnection)
                session.Session.Password = password;

            if (session.Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
                session.Session.AzureInteractive.UseProvider = needProviderMFA;

            //verify server type
            object serverType = ReflectionHelper.GetProperty(uiConn, "ServerType");

            if (serverType != null)
                session.ServerType = (Guid)serverType;

            // When no database is known and the method is NotSpecified, the login's default
            // database is looked up on the server. For example, UI code 1 with no DATABASE option
            // gives TrustedConnection false, a copied login and password, and then the query fills
            // DatabaseName.
            if(String.IsNullOrEmpty(session.Session.DatabaseName) && session.Session.AuthenticationMethod == SqlAuthenticationMethod.NotSpecified)
            {
                SqlConnection conn = new SqlConnection(session.Session.ConnectionString);
                try
                {
                    SqlCommand cmd = new SqlCommand("SELECT sp.default_database_name FROM sys.server_principals sp WHERE sp.principal_id = (SELECT SUSER_ID())");
                    cmd.Connection = conn;
                    conn.Open(); //throws SqlEx if connection fails
                    if (conn.State == System.Data.ConnectionState.Open) //connected
                    {
                        var reader = cmd.ExecuteReader();
                        if (reader.HasRows && reader.FieldCount == 1) 
                        {
                            reader.Read();
                            var defaultCatalog = reader.GetString(0);
                            if(!string.IsNullOrEmpty(defaultCatalog))
                                session.Session.DatabaseName = defaultCatalog;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Connection or query errors are logged and the session is still returned,
                    // just without a database name. The finally block closes and disposes the
                    // connection either way.
                    ExtensibilityLogger.Instance.Exception(e);
                }
                finally
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            return session;
        }

        /// <summary>
        /// Does the reverse of GetConnectionFromUIConnection on a new instance of uiType, which
        /// needs a public parameterless constructor. The codes do not round-trip exactly:
        /// SqlPassword becomes 1, and interactive becomes 5, never 4.
        /// </summary>
        internal static object GetUIConnectionInfoFromCurrentSession(Type uiType, EFCurrentSession session)
        {
            object obj = uiType.GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
            ReflectionHelper.SetProperty(obj, "ServerName", session.Session.ServerName);

            int authType;
            switch (session.Session.AuthenticationMethod)
            {
                case SqlAuthenticationMethod.SqlPassword:
                    authType = 1;
                    break;
                case SqlAuthenticationMethod.ActiveDirectoryPassword:
                    authType = 2;
                    break;
                case SqlAuthenticationMethod.ActiveDirectoryIntegrated:
                    authType = 3;
                    break;
                case SqlAuthenticationMethod.NotSpecified:
                    // NotSpecified splits by trust: a trusted session gets 0, and any other gets
                    // 1, so its login and password are then copied.
                    authType = session.Session.TrustedConnection ? 0 : 1;
                    break;
                case SqlAuthenticationMethod.ActiveDirectoryInteractive:
                    authType = 5;
                    break;
                default:
                    authType = 0;
                    break;
            }

            // The server type is written only when it is not the empty GUID, so a session without
            // one leaves the UI object's default in place.
            if (session.ServerType.CompareTo(Guid.Empty) != 0)
                ReflectionHelper.SetProperty(obj, "ServerType", session.ServerType);

            ReflectionHelper.SetProperty(obj, "AuthenticationType", authType);
            ReflectionHelper.Invoke(ReflectionHelper.GetProperty(obj, "AdvancedOptions"), "Set",
                        new object[] { "DATABASE", session.Session.DatabaseName }, true);

            // The comparison uses SqlAuthenticationMethod's numeric values, SqlPassword at 1 and
            // ActiveDirectoryPassword at 2. So UI codes 1 and 2 get both user name and password,
            // code 5 gets only the user name, and codes 0 and 3 get neither.
            if(authType == (int)SqlAuthenticationMethod.SqlPassword || authType == (int)SqlAuthenticationMethod.ActiveDirectoryPassword)
            {
                ReflectionHelper.SetProperty(obj, "UserName", session.Session.Login);
                ReflectionHelper.SetProperty(obj, "Password", session.Session.Password);
            }

            if(authType == 5) 
                ReflectionHelper.SetProperty(obj, "UserName", session.Session.Login);

            return obj;
        }

        /// <summary>
        /// The IsMsvs checks below all work the same way: a null DTE gives false, and otherwise the
        /// Version string's major number plus dot is tested. The DTE and DTE2 overloads behave the
        /// same.
        /// </summary>
        internal static bool IsMsvs2005(EnvDTE.DTE dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("8.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2005(DTE2 dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("8.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2008(EnvDTE.DTE dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("9.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2008(DTE2 dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("9.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2010(EnvDTE.DTE dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("10.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2010(DTE2 dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("10.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2012(EnvDTE.DTE dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("11.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2012(DTE2 dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("11.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2013(EnvDTE.DTE dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("12.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsMsvs2013(DTE2 dte)
        {
            if (dte == null)
                return false;

            return dte.Version.StartsWith("12.", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts Item collection to ContextMenuStrip
        /// </summary>
        /// <param name="menus">Application independent menu items</param>
        /// <returns>ContextMenuStrip</returns>
        internal static System.Windows.Forms.ContextMenuStrip ItemsToContextMenu(List<Item> menus)
        {
            // Each Item must build its menu item before MenuItem is read, so CreateContextMenuItem
            // is called first. The strip keeps the list order.
            System.Windows.Forms.ContextMenuStrip menu = new System.Windows.Forms.ContextMenuStrip();
            foreach (Item mnu in menus)
            {
                mnu.CreateContextMenuItem();
                System.Windows.Forms.ToolStripItem newItem = mnu.MenuItem;
                menu.Items.Add(newItem);
            }

            return menu;
        }
    }
}
