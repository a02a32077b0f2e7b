// The Visual Studio add-in's utilities, like this generation's copy in the Refactor add-in (107's Utils, for its own
// Server Explorer object): the exception report, the owner window, the password of a Server Explorer connection that
// keeps none (asked once per connection and kept for the session), the Visual Studio 2005 check, the tool-window pool
// (a hidden search window stops searching and is kept for reuse) and the new query window the search screens open their
// scripts in.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.UI;
using SelsaRen.Search.ToolWindow;

namespace SelsaRen.Search.Msvs
{
    public static class Utils
    {
        /// <summary>
        /// Forum link for getting help, datails, and technological assistance
        /// </summary>
        const string FORUM_LINK = "http://www.forum.example/forum/default.asp";

        /// <summary>
        /// Passwords entered in this session, keyed by the full connection string.
        /// </summary>
        static readonly Dictionary<string, string> m_connectionDictForSe = new Dictionary<string, string>();

        static readonly object s_padLock = new object();

        /// <summary>
        /// Hidden tool windows kept for reuse, by the full name of the control they hold.
        /// </summary>
        static readonly Dictionary<string, List<Window2>> s_toolWindowPool = new Dictionary<string, List<Window2>>();

        /// <summary>
        /// Hiding events of the windows made here, kept so that their handlers stay attached.
        /// </summary>
        static readonly List<WindowVisibilityEvents> s_visibilityEvents = new List<WindowVisibilityEvents>();

        /// <summary>
        /// Generates error report on exception
        /// </summary>
        public static void DisplayExceptionReporter(Exception ex)
        {
            string extraInfo = "Microsoft Visual Studio " + Application.ProductVersion;

            LogHelper.LogException("Reported Exception;", ex);

            // The report does not end the host.
            ErrorHandlingSupport.AllowTerminateApplication = false;
            ErrorHandlingSupport.DisplayException(ex, true, string.Empty, FORUM_LINK, extraInfo);
        }

        public static IWin32Window GetOwnerForm()
        {
            IntPtr process = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            return Control.FromHandle(process);
        }

        /// <summary>
        /// Checks if exist a password stored for the current connection
        /// </summary>
        /// <param name="force">Forces the function to ask for a password regardless</param>
        /// <param name="obj">Connection object</param>
        public static bool CheckConnectionForSelectedNode(bool force, MSVSObjectInformation obj)
        {
            // Integrated security and objects the add-in does not handle need no password.
            if (obj.IsApplicable && !obj.IntegratedSecurity)
            {
                if (force || obj.Password == null)
                {
                    string pass = null;

                    if (!m_connectionDictForSe.TryGetValue(obj.ConnectionString, out pass) || force)
                    {
                        using (PasswordForm passForm = new PasswordForm(obj.Username))
                        {
                            if (passForm.ShowDialog(GetOwnerForm()) == DialogResult.OK)
                            {
                                m_connectionDictForSe.Remove(obj.ConnectionString);
                                m_connectionDictForSe.Add(obj.ConnectionString, passForm.Passwrod);
                                pass = passForm.Passwrod;
                            }
                        }
                    }

                    if (pass != null)
                    {
                        obj.Password = pass;
                        return true;
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true if passed DTE instance is Visual Studio 2005
        /// </summary>
        internal static bool IsMsvs2005(DTE2 dte)
        {
            return dte.Version.StartsWith("8.", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Shows a tool window holding a control of the given type: one returned to the pool is set up again and
        /// reused, else a new one is made (and goes back to the pool when hidden).
        /// </summary>
        public static Window2 GetToolWindowControlFromPool(DTE2 dte, AddIn addIn, string assemblyPath, string className,
            string windowCaption, ref object controlObject, bool visible)
        {
            Window2 window = null;
            lock (s_padLock)
            {
                if (s_toolWindowPool.ContainsKey(className) && s_toolWindowPool[className].Count > 0)
                {
                    window = s_toolWindowPool[className][0];
                    s_toolWindowPool[className].RemoveAt(0);
                    controlObject = window.Object;
                    if (controlObject is IApexToolWindow)
                        ((IApexToolWindow)controlObject).Init();
                }
            }

            if (window == null)
            {
                window = (Window2)((Windows2)dte.Windows).CreateToolWindow2(addIn, assemblyPath, className, windowCaption,
                    Guid.NewGuid().ToString("B"), ref controlObject);
                WindowVisibilityEvents visibilityEvents = ((Events2)dte.Events).get_WindowVisibilityEvents(window);
                visibilityEvents.WindowHiding += ToolWindow_WindowHiding;
                lock (s_padLock)
                {
                    s_visibilityEvents.Add(visibilityEvents);
                }
            }

            window.Visible = visible;
            return window;
        }

        /// <summary>
        /// Opens a script a search window made in a new query window.
        /// </summary>
        internal static void OpenQueryWindow(string title, string sql, Session session)
        {
            RefactorManager.Instance.OpenNewFile(title, sql);
        }

        /// <summary>
        /// A hidden search window stops searching, gives up its screen and is kept for reuse.
        /// </summary>
        private static void ToolWindow_WindowHiding(Window window)
        {
            if (window.Visible || window.Object == null)
                return;

            TextSearchWraper textSearchWraper = window.Object as TextSearchWraper;
            if (textSearchWraper != null && textSearchWraper.SearchControl != null)
                textSearchWraper.SearchControl.StopSearching();

            lock (s_padLock)
            {
                string typeName = window.Object.GetType().FullName;
                if (!s_toolWindowPool.ContainsKey(typeName))
                    s_toolWindowPool.Add(typeName, new List<Window2>());
                Window2 toolWindow = window as Window2;
                if (toolWindow != null && !s_toolWindowPool[typeName].Contains(toolWindow))
                {
                    if (toolWindow.Object is IApexToolWindow)
                        ((IApexToolWindow)toolWindow.Object).Cleanup();
                    s_toolWindowPool[typeName].Add(toolWindow);
                }
            }
        }
    }
}
