/*
 * Builds exception reports for Management Studio and keeps a pool of tool windows for reuse. The
 * report joins the product version with the server collation from the current Object Explorer
 * node's connection. Pooled windows are keyed by the full type name of the object each window
 * hosts, and one lock guards the shared dictionary. When a window is hidden, the handler stops any
 * search its hosted control is running and then returns the window to the pool, where cleanup runs
 * before it is stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Search.Ssms.SsmsLibrary;
using SelsaRen.Search.ToolWindow;
using SelsaRen.Common.Commons;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRenCommonLib;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms
{
    /// <summary>
    /// Defines variety of utility functions
    /// </summary>
    public static partial class Utils
    {
        #region Members

        /// <summary>
        /// Lock object
        /// </summary>
        static readonly object s_padLock = new object();

        /// <summary>
        /// Maps tool window with the specified type name.
        /// </summary>
        static readonly Dictionary<string, List<Window2>> s_toolWindowPool = new Dictionary<string, List<Window2>>();

        /// <summary>
        /// Forum link
        /// </summary>
        private const string FORUM_LINK = "http://www.forum.example/forum/default.asp";
        #endregion

        /// <summary>
        /// Logs the exception and shows it with version details; a failed collation lookup is
        /// logged and ignored, so the report is still shown.
        /// </summary>
        public static void DisplayExceptionReporter(System.Exception ex)
        {
            string sMessage = string.Empty;
            string sVersion = string.Empty;

            try
            {
                // Any failure here, such as no current node or a failed cast, falls to the catch
                // below.
                sVersion = ((Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeContext)SsmsManager.CurrentNodeInfo).Connection.ConnectionString;
                if (!string.IsNullOrEmpty(sVersion))
                {
                    // The variable is reused: the connection string is replaced by the collation
                    // text read through that connection.
                    sVersion = SqlCommon.GetCollationInfo(new System.Data.SqlClient.SqlConnection(sVersion));
                }
            }
            catch (System.Exception exEnv)
            {
                LogHelper.LogException("Error obtaining server collation information for exception reporter; ", exEnv);
                // Reset so a connection string left over from a partial failure is never appended
                // to the report.
                sVersion = string.Empty;
            }
            // With empty collation text the result is just the product name plus ProductVersion;
            // otherwise two newlines and the collation text follow.
            sVersion = "Microsoft SQL Server Management Studio " + System.Windows.Forms.Application.ProductVersion + 
                (string.IsNullOrEmpty(sVersion)? string.Empty : System.Environment.NewLine + System.Environment.NewLine + sVersion);

            LogHelper.LogException("Reported Exception;", ex);
            // sMessage is still empty at this point.
            ErrorHandlingSupport.DisplayException(ex, false, sMessage, sVersion, null);
        }

        /// <summary>
        /// Return tool window control to the internal pool
        /// </summary>
        /// <param name="toolWindow">Tool window to return</param>
        public static void ReturnToolWindowControlToPool(Window2 toolWindow)
        {
            // A null window is ignored.
            if (toolWindow != null)
            {
                string typeName;
                // The lock covers the lookup, list creation, cleanup and insertion, so two
                // concurrent returns of one window cannot add it twice.
                lock (s_padLock)
                {
                    // The key is the hosted object's type, not the window's own type.
                    typeName = toolWindow.Object.GetType().FullName;
                    if (!s_toolWindowPool.ContainsKey(typeName))
                    {
                        s_toolWindowPool.Add(toolWindow.Object.GetType().FullName, new List<Window2>());
                    }

                    // A window already in the pool is skipped, so its Cleanup is not run a second
                    // time.
                    if (!s_toolWindowPool[typeName].Contains(toolWindow))
                    {
                        // Only hosted objects that implement IApexToolWindow are cleaned up; other
                        // objects are pooled as they are.
                        if (toolWindow.Object is IApexToolWindow)
                        {
                            // Cleanup tool window
                            ((IApexToolWindow)toolWindow.Object).Cleanup();
                        }

                        // Add tool window to the internal pool
                        s_toolWindowPool[typeName].Add(toolWindow);
                    }

                }
            }
        }

        /// <summary>
        /// Returns true if passed DTE instance is SSMS 2012
        /// </summary>
        /// <param name="dte">DTE instance</param>
        internal static bool IsSsms2012(DTE2 dte)
        {
            // Compares the start of the version string ordinally, ignoring case; a null dte
            // throws.
            return dte.Version.StartsWith("2011", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true if passed DTE instance is SSMS 2014
        /// </summary>
        /// <param name="dte">DTE instance</param>
        internal static bool IsSsms2014(DTE2 dte)
        {
            // For example, a Version beginning "2014." returns true.
            return dte.Version.StartsWith("2014", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// WindowHiding event handler. 
        /// </summary>
        /// <param name="window">Window object</param>
        private static void ToolWindow_WindowHiding(Window window)
        {
            // Acts only once the window is no longer visible; afterwards the window is pooled even
            // if it hosts no object, and a window that is not a Window2 reaches the pool call as
            // null and is ignored.
            if (window.Visible == false)
            {
                // Tell tool window to give up control
                if (window.Object != null)
                {
                    if (window.Visible == false)
                    {
                        // Text search is checked first; otherwise a database object search form is
                        // stopped, and any other hosted type is pooled without being stopped.
                        TextSearchWraper textSearchWraper = window.Object as TextSearchWraper;
                        if (textSearchWraper != null)
                        {
                            textSearchWraper.SearchControl.StopSearching();
                        }
                        else
                        {
                            if (window.Object is DatabaseObjectSearchForm)
                            {
                                ((DatabaseObjectSearchForm)window.Object).StopSearching();
                            }
                        }
                    }
                }

                // Return to pool
                ReturnToolWindowControlToPool(window as Window2);
            }
        }
    }
}
