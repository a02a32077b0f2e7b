// The tool-window pool's taking side and the new query window the search screens open their scripts in (SSMS's).
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Search.Ssms.SsmsLibrary;
using SelsaRen.Search.ToolWindow;

namespace SelsaRen.Search.Ssms
{
    public static partial class Utils
    {
        /// <summary>
        /// Hiding events of the windows made here, kept so that their handlers stay attached.
        /// </summary>
        static readonly List<WindowVisibilityEvents> s_visibilityEvents = new List<WindowVisibilityEvents>();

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
            SsmsManager.OpenQuery(sql, false);
        }
    }
}
