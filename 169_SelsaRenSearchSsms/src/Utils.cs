namespace SelsaRen.Search.Ssms
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using SelsaRen.Common.CommonLib;
    using SelsaRen.Common.CommonLib.Command;
    using SelsaRen.Common.Db;
    using SelsaRen.Common.Enum;
    using SelsaRen.Common.IO;
    using SelsaRen.Common.License;
    using SelsaRen.Common.Objects;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.Security;
    using SelsaRen.Common.UI;
    using SelsaRen.Search.Core;
    using SelsaRen.Search.Ssms.SsmsLibrary;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.UI.ConnectionDlg;
    using Microsoft.Win32;
    using APEX = SelsaRen.Common;
    using STRUCT = SelsaRen.Common.Structs;
    using SelsaRen.Common.Db.Ado;
    using SelsaRen.Common;
    using SelsaRen.Common.License.WinForms;
    using SelsaRen.Search.Core.Properties;
    using System.Linq;
    using Microsoft.VisualStudio.CommandBars;
    using SelsaRen.Search.ToolWindow;
    #endregion Usings

    public static class Utils
    {
        private const string FORUM_LINK = @"http://www.forum.example/default.asp";

        /// <summary>
        /// Pool of already used controls to avoid loading of the assembly every time the tool window is displayed
        /// The dictionary key is a full name of the window's type (e.g. SelsaRen.Search.SearchForm2008R2)
        /// </summary>
        private static readonly object s_padLock = new object();
        /// <summary>
        /// The pool is keyed by the full type name of the window's Object, so windows hosting the
        /// same control type share one list; every access goes through s_padLock.
        /// </summary>
        private static readonly Dictionary<string, List<Window2>> s_toolWindowPool = new Dictionary<string, List<Window2>>();

        #region Public methods

        /// <summary>
        /// Creates and displays the exception reporter
        /// </summary>
        /// <param name="ex">Exception that should be reported</param>
        public static void DisplayExceptionReporter(Exception ex)
        {
            //try/catch Connection string for collation 

            string sEmailMessage = string.Empty;

            string collation = string.Empty;
            // Any failure while reading the connection or querying collation is logged and
            // swallowed so the report is still shown, just without collation.
            try
            {
                //Get collation
                string connectionstring = ((Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeContext)SsmsManager.CurrentNodeInfo).Connection.ConnectionString;
                // An empty connection string skips the server query and leaves collation empty.
                if (!string.IsNullOrEmpty(connectionstring))
                {
                    collation = SqlCommon.GetCollationInfo(new SqlConnection(connectionstring));
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Error obtaining server collation information for exception reporter; ", exc);
            }
            // The version line is always present; collation is appended after a blank line only
            // when it was obtained. Example: version "12.0" with collation "X" gives the version
            // line, two newlines, then "X".
            collation = "Microsoft SQL Server Management Studio " + Application.ProductVersion +
                        (string.IsNullOrEmpty(collation) ? string.Empty : Environment.NewLine + Environment.NewLine + collation);

            LogHelper.LogException("Reported Exception;", ex);

            ErrorHandlingSupport.DisplayException(ex, false, sEmailMessage, collation, null);
        }

        /// <summary>
        /// Returns specific user control to the return pool
        /// </summary>
        /// <param name="toolWindow">Active tool window</param>
        public static void ReturnToolWindowControlToPool(EnvDTE80.Window2 toolWindow)
        {
            if (toolWindow != null)
            {
                lock (s_padLock)
                {
                    // The key comes from toolWindow.Object, so a window whose Object is null
                    // cannot be pooled.
                    string key = toolWindow.Object.GetType().FullName;
                    if (!s_toolWindowPool.ContainsKey(key))
                    {
                        s_toolWindowPool.Add(toolWindow.Object.GetType().FullName, new List<Window2>());
                    }

                    // A window already in the pool is skipped, so returning it twice neither
                    // duplicates the entry nor runs Cleanup a second time.
                    if (!s_toolWindowPool[key].Contains(toolWindow))
                    {
                        // Cleanup runs only for controls implementing IApexToolWindow, and only
                        // when the window is first pooled.
                        if (toolWindow.Object is IApexToolWindow)
                        {
                            (toolWindow.Object as IApexToolWindow).Cleanup();
                        }

                        s_toolWindowPool[key].Add(toolWindow);
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the secect DTE is SSMS 2012.
        /// </summary>
        /// <param name="dte"></param>
        /// <returns>A value indicating whether the secect DTE is SSMS 2012.</returns>
        internal static bool IsSsms2012(DTE2 dte)
        {
            // SSMS 2012 is recognised by a DTE version starting with "2011", not "2012".
            return dte.Version.StartsWith("2011", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks that the secect DTE is SSMS 2014.
        /// </summary>
        /// <param name="dte"></param>
        /// <returns>A value indicating whether the secect DTE is SSMS 2014.</returns>
        internal static bool IsSsms2014(DTE2 dte)
        {
            return dte.Version.StartsWith("2014", StringComparison.OrdinalIgnoreCase);
        }

        #endregion Public methods

        #region Event handlers

        /// <summary>
        /// Executed when specific tool window is hiden
        /// </summary>
        /// <param name="window">Tool window that was hiden</param>
        private static void ToolWindow_WindowHiding(Window window)
        {
            // The handler acts only when the window is no longer visible; a still-visible window
            // is neither stopped nor pooled.
            if (!window.Visible)
            {
                if (window.Object != null && !window.Visible)
                {
                    // Only the two known search controls are stopped; any other content is pooled
                    // without stopping.
                    TextSearchWraper textSearchWraper = window.Object as TextSearchWraper;
                    if (textSearchWraper != null)
                    {
                        (textSearchWraper).SearchControl.StopSearching();
                    }
                    else if (window.Object is DatabaseObjectSearchForm)
                    {
                        ((DatabaseObjectSearchForm)window.Object).StopSearching();
                    }
                }

                // A window that is not a Window2 becomes null here and is ignored by the pool
                // method.
                ReturnToolWindowControlToPool(window as Window2);
            }
        }

        #endregion
    }
}
