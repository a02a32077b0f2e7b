using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;

using EnvDTE;
using EnvDTE80;

using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.OLE.Interop;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Window = EnvDTE.Window;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Class for internal use, must not be used in user code
    /// </summary>
    public static class WrapperQueryWindowHelper
    {
        #region Methods

        /// <summary>
        /// Gets the query window associated with the specific document, or null if not found.
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="queryWindows">Query windows collection</param>
        /// <returns>Query window or null if not found</returns>
        internal static QueryWindow FindByDocument(Document document, List<QueryWindow> queryWindows)
        {
            // Matches by reference equality on the COM document object, so the window's document
            // must be the same instance, not an equal copy.
            return queryWindows.FirstOrDefault(w => w.EnvWindow.Document == document);
        }

        /// <summary>
        /// Tries to get the command bar with the specified name.
        /// </summary>
        /// <param name="name">Name of the command bar.</param>
        /// <param name="dte">DTE object.</param>
        /// <returns>CommandBar with specified name. Null, if not found.</returns>
        internal static CommandBar TryGetCommandBar(string name, DTE dte)
        {
            // Get collection of command bars within the current DTE.
            CommandBars commandBars = dte.CommandBars as CommandBars;

            // Define a command bar to be returned.
            CommandBar commandBarToReturn = null;

            // The indexer throws when no bar has that name, so the catch turns a miss into a null
            // result.
            try
            {
                // Try to find the command bar with the specified name.
                commandBarToReturn = commandBars[name];
            }
            catch
            {
                // Do nothing, if the command bar not found.
            }

            // Return CommandBar object or null, if command bar not found.
            return commandBarToReturn;
        }

        /// <summary>
        /// Checks if specified document represents the SQL document.
        /// </summary>
        /// <param name="document">Document</param>
        /// <returns>True if document represents SQL document, false otherwise</returns>
        internal static bool InternalIsSqlDocument(Document document)
        {
            var sqlExtension = ".sql";
            var sqlLanguage = "SQL";

            // Either test is enough: a language containing "SQL" or a file name ending in .sql in
            // any letter case, and a null language or name just fails that half.
            return (document.Language != null && document.Language.Contains(sqlLanguage))
                || (document.FullName != null && document.FullName.EndsWith(sqlExtension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Checks if specified window represents the SQL window.
        /// </summary>
        /// <param name="window">Window</param>
        /// <returns>True if window represents a SQL window, false otherwise</returns>
        internal static bool IsSqlWindow(Window window)
        {
            // Each null check guards a later dereference; a window with no document is never a SQL
            // window.
            if (window == null || window.Document == null || window.DTE == null)
                return false;

            try
            {
                if (!InternalIsSqlDocument(window.Document))
                    return false;

                return true;
            }
            catch (System.Exception ex)
            {
                // Reading COM properties of a closed or closing window can throw, so the error is
                // logged and the window is treated as not SQL.
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return false;
        }

        /// <summary>
        /// Sets query window connection
        /// </summary>
        /// <param name="w">Query window.</param>
        /// <param name="session">Session</param>
        internal static void setQueryWindowConnection(QueryWindow w, EFCurrentSession session)
        {
            // The connection is opened before it is handed over, so a bad connection string or
            // unreachable server throws here, before any private field is touched.
            Microsoft.Data.SqlClient.SqlConnection dbConnection = new Microsoft.Data.SqlClient.SqlConnection(session.Session.ConnectionString);
            dbConnection.Open();

            // We are using reflection.
            // We reset database connection to the one we obtained.
            // This is needed for work with SSMS 17 and SQL Server 2016 so the connection works properly.
            object _connectionStrategy = ReflectionHelper.GetField(w.ScriptEditorControl.QueryExecutorWrapper.QueryExec, "_connectionStrategy");
            // The connection info is built to the exact declared type of the private field, since
            // the field can only hold that type.
            object _connectionInfo = Utils.Utils.GetUIConnectionInfoFromCurrentSession(_connectionStrategy.GetType().GetField("_connectionInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).FieldType, session);
            ReflectionHelper.SetField(_connectionStrategy, "_connectionInfo", _connectionInfo);
            // The info field is set before SetDbConnection is invoked, so the strategy already
            // holds the matching info when it takes the open connection.
            ReflectionHelper.Invoke(_connectionStrategy, "SetDbConnection", new object[] { dbConnection }, true);
        }

        /// <summary>
        /// Gets the query window associated with the specific window, or null if not found.
        /// </summary>
        /// <param name="window">Window</param>
        /// <param name="queryWindows">Query windows collection</param>
        /// <returns>Query window or null if not found</returns>
        internal static QueryWindow FindByWindow(Window window, List<QueryWindow> queryWindows)
        {
            return queryWindows.FirstOrDefault(w =>
            {
                try
                {
                    // Captions are compared after trimming, case-sensitively; a window whose
                    // caption cannot be read counts as no match and does not end the search.
                    return w.EnvWindow.Caption.Trim().CompareTo(window.Caption.Trim()) == 0;
                }
                catch (System.Exception)
                {
                }

                return false;
            });
        }

        /// <summary>
        /// Gets the query window associated with the specific window, or null if not found.
        /// </summary>
        /// <param name="window">Window</param>
        /// <param name="queryWindows">Query windows collection</param>
        /// <returns>Query window or null if not found</returns>
        internal static QueryWindow FindByWindow2(Window window, List<QueryWindow> queryWindows)
        {
            // Reference comparison on the EnvDTE window, unlike FindByWindow, which compares
            // captions.
            return queryWindows.FirstOrDefault(w => w.EnvWindow == window);
        }
        
        /// <summary>
        /// Sets the active query window.
        /// </summary>
        /// <param name="activatedWindow">Window that is (or has to be) set as active.</param>
        /// <param name="activeQueryWindow">Current active window.</param>
        /// <returns>New active query window.</returns>
        internal static QueryWindow SetActiveQueryWindow(QueryWindow activatedWindow, QueryWindow activeQueryWindow)
        {
            // The old window is cleared before the new one is set, so at most one window is
            // flagged active even when both arguments are the same window.
            if (activeQueryWindow != null)
                activeQueryWindow.IsActive = false;

            activeQueryWindow = activatedWindow;
            if (activeQueryWindow != null)
                activeQueryWindow.IsActive = true;

            return activeQueryWindow;
        }

        /// <summary>
        /// Updates the selection color for a specific query window.
        /// </summary>
        /// <param name="queryWindow">Query window to update the selection color.</param>
        /// <param name="dte">DTE object.</param>
        internal static void UpdateSelectionColorForWindow(QueryWindow queryWindow, DTE dte)
        {
            // Check if a query window is not null.
            if (queryWindow == null)
                return;

            // Define a property reference that provides FontsAndColors in the TextEditor type.
            EnvDTE.Properties properties = dte.get_Properties("FontsAndColors", "TextEditor");

            // Get FontsAndColorsItems object from Properties & define a selected text for the query window from the given collection.
            ColorableItems colorableItemSelected = (properties.Item("FontsAndColorsItems").Object as FontsAndColorsItems).Item("Selected Text");

            // Convert a selection color of the query window into an OLE (integer) value.
            int color = System.Drawing.ColorTranslator.ToOle(queryWindow.SelectionColor);

            // Set a selection color for the query windows as retrieved from the query window.
            colorableItemSelected.Background = (uint)color;
        }

        /// <summary>
        /// Checks query window connection
        /// </summary>
        /// <param name="w">Object Query window</param>
        /// <param name="wrapper">Wrapper object</param>
        internal static void checkQueryWindowConnection(QueryWindow w, Wrapper wrapper)
        {
            // Get SqlConnectionInfo property from Current Session
            object connectionObj = ReflectionHelper.GetField(
                ReflectionHelper.GetField(w.ScriptEditorControl.QueryExecutorWrapper.QueryExec, "_connectionStrategy"),
                "_connectionInfo");

            if (connectionObj != null)
            {
                //condition for SSMS19 & VS19
                var differentCurrentConnectionRetriever = !(wrapper.IDE == IDE.SSMS && wrapper.Version >= 2019 
                    || wrapper.IDE == IDE.VS && wrapper.Version >= 16);

                // Connection obj convert to current connection
                var connectionObjConverted = Utils.Utils.GetConnectionFromUIConnection(connectionObj,
                    differentCurrentConnectionRetriever);

                //remove old connection
                if (w.Session != null)
                    wrapper.RemoveSession(w.Session.Session.ConnectionString);

                wrapper.AddSession(connectionObjConverted.Session.ConnectionString, connectionObjConverted);
                w.Session = connectionObjConverted;

                // Raised after the session is replaced, so handlers see the new connection.
                w.RaiseOnNewConnectionForScript(); //public method, but don't listening on Analysis
            }
        }

        /// <summary>
        /// Sets the selection color for all query windows.
        /// </summary>
        /// <param name="color">Color to set.</param>
        /// <param name="dte">DTE object.</param>
        internal static void SetSelectionColor(uint color, DTE dte)
        {
            // Define a property reference that provides FontsAndColors in the TextEditor type.
            EnvDTE.Properties properties = dte.get_Properties("FontsAndColors", "TextEditor");

            // Get FontsAndColorsItems object from Properties & define a selected text for the query window from the given collection.
            ColorableItems colorableItemSelected = (properties.Item("FontsAndColorsItems").Object as FontsAndColorsItems).Item("Selected Text");

            // Set a selection color for the query windows.
            colorableItemSelected.Background = color;
        }

        /// <summary>
        /// Gets the selection color for query windows.
        /// </summary>
        /// <param name="dte">DTE object.</param>
        /// <returns>Selection color as uint.</returns>
        internal static uint GetSelectionColor(DTE dte)
        {
            // Define a property reference that provides FontsAndColors in the TextEditor type.
            EnvDTE.Properties properties = dte.get_Properties("FontsAndColors", "TextEditor");

            // Get FontsAndColorsItems object from Properties & define a selected text for the query window from the given collection.
            ColorableItems colorableItemSelected = (properties.Item("FontsAndColorsItems").Object as FontsAndColorsItems).Item("Selected Text");

            // The value is the raw OLE colour as the IDE stores it, the same format
            // SetSelectionColor writes.
            return colorableItemSelected.Background;
        }

        /// <summary>
        /// Gets the list of solution nodes selected in the Solution Explorer.
        /// </summary>
        /// <param name="wrapper">Wrapper object.</param>
        /// <returns>Selected solution nodes with their names and paths.</returns>
        internal static System.Collections.Generic.List<SolutionNode> getSolutionNodes(Wrapper wrapper)
        {
            //list of selected nodes in Solution explorer
            System.Collections.Generic.List<SolutionNode> nodes = new System.Collections.Generic.List<SolutionNode>();
            UIHierarchy h = ((DTE2)wrapper.Dte).ToolWindows.SolutionExplorer;
            var projNames = new System.Collections.Generic.Dictionary<string, Tuple<string, System.Xml.XmlDocument>>();
            string path = "";

            //load for SSMS
            if (wrapper.IDE == IDE.SSMS)
            {
                try
                {
                    foreach (EnvDTE.Project p in ((EnvDTE._Solution)((EnvDTE._DTE)wrapper.Dte).Solution).Projects)
                    {
                        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                        // With no resolver, external DTDs or entities in the project file are not
                        // fetched.
                        xmldoc.XmlResolver = null;
                        // ReadWrite sharing lets the project file be read while the IDE holds it
                        // open for writing.
                        using (FileStream fs = new FileStream(p.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            xmldoc.Load(fs);
                        }

                        // A duplicate project name makes Add throw, and the shared catch then
                        // stops loading every later project. The stored folder ends with a
                        // backslash so file names can be appended to it.
                        projNames.Add(p.Name, new Tuple<string, System.Xml.XmlDocument>(Path.GetDirectoryName(p.FullName) + "\\", xmldoc));
                    }
                }
                catch (System.Exception)
                {
                }
            }

            try
            {
                // Any failure while walking the selection ends the loop, and the nodes gathered so
                // far are still returned.
                foreach (var obj in (Array)h.SelectedItems)
                {
                    SolutionNode node = new SolutionNode();

                    UIHierarchyItem uiHierarchyItem = obj as UIHierarchyItem;
                    UIHierarchyItem parent = null;
                    UIHierarchyItem parentparent = null;
                    UIHierarchyItem tmp = uiHierarchyItem;

                    // Climbs to the root of the tree: parent ends as the topmost item and
                    // parentparent as the one just below it, or null when the item is only one
                    // level deep.
                    while (tmp != null)
                    {
                        tmp = tmp.Collection.Parent as UIHierarchyItem;
                        if (tmp != null)
                        {
                            parentparent = parent;
                            parent = tmp;
                        }
                    }

                    string resultPath = null;
                    ProjectItem projectItem = uiHierarchyItem.Object as ProjectItem;

                    if (projectItem != null)
                    {
                        try
                        {
                            // Items without a FullPath property throw here, and the path is left
                            // null.
                            resultPath = projectItem.Properties.Item("FullPath").Value.ToString();
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    //need to catch path for SSMS
                    if (wrapper.IDE == IDE.SSMS)
                    {
                        System.Xml.XmlDocument UnLoadedItem = null;

                        if (parentparent != null)
                        {
                            if (projNames.ContainsKey(parentparent.Name))
                            {
                                // The path variable is shared across the loop, so an item whose
                                // project is not found reuses the previous item's folder.
                                path = projNames[parentparent.Name].Item1;
                                UnLoadedItem = projNames[parentparent.Name].Item2;
                            }

                            //check for Miscellaneous files folder - or query opened via New Query
                            if (uiHierarchyItem.Name.Equals("Queries") || uiHierarchyItem.Name.Equals("Miscellaneous") || parent.Name.Equals("Miscellaneous Files"))
                            {
                                // These folders map to the project folder itself, which ends with
                                // a backslash and so becomes a Folder node.
                                resultPath = path;
                            }
                            else if (UnLoadedItem != null)
                            {
                                foreach (System.Xml.XmlNode file in UnLoadedItem.GetElementsByTagName("FileNode"))
                                {
                                    // Exact, case-sensitive match of the displayed name against
                                    // each FileNode Name attribute in the project file.
                                    if (uiHierarchyItem.Name.CompareTo(file.Attributes["Name"].Value.ToString()) == 0)
                                    {
                                        resultPath = path + uiHierarchyItem.Name;
                                        break;
                                    }
                                }

                                //no result
                                if (resultPath == null && uiHierarchyItem.Collection != null)
                                {
                                    // From here, parent means the item's direct parent instead of
                                    // the root.
                                    parent = uiHierarchyItem.Collection.Parent as UIHierarchyItem;

                                    if (parent != null)
                                    {
                                        //second check for Miscellaneous files folder - or query opened ar ssms start
                                        if (parent.Name.Equals("Queries") || parent.Name.Equals("Miscellaneous") || parent.Name.Equals("Miscellaneous Files"))
                                        {
                                            resultPath = path + uiHierarchyItem.Name;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    node.Name = uiHierarchyItem.Name;
                    node.Path = resultPath;

                    // A null path leaves NodeType at its default.
                    if (resultPath != null)
                    {
                        // A trailing backslash marks a folder. For example, "C:\\Proj\\" becomes a
                        // Folder and "C:\\Proj\\a.sql" becomes a File.
                        if (resultPath.EndsWith("\\"))
                            node.NodeType = SolutionNode.SolutionNodeType.Folder;
                        else
                            node.NodeType = SolutionNode.SolutionNodeType.File;
                    }

                    nodes.Add(node);
                }
            }
            catch (System.Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
            }

            return nodes;
        }

        /// <summary>
        /// Finds the window by window frame.
        /// </summary>
        /// <param name="varValueNew">Window frame.</param>
        /// <param name="wrapper">Wrapper instance.</param>
        /// <returns>Window instance.</returns>
        internal static Windows.Window FindWindowByFrame(object varValueNew, Wrapper wrapper)
        {
            if (varValueNew == null)
                return null;

            // Add-in windows are checked before query windows, so they win when both hold the same
            // frame.
            foreach (var window in wrapper.AddinWindows)
            {
                if (window.WindowFrame == varValueNew)
                    return window;
            }

            foreach (var queryWindow in wrapper.QueryWindows)
            {
                //check for SSMS
                if (wrapper.IDE == IDE.SSMS && queryWindow.WindowFrame == varValueNew)
                    return queryWindow;

                //check for VS
                if (wrapper.IDE == IDE.VS)
                {
                    // In VS the event frame is a child frame, and the query window is found
                    // through its root frame; the same frame itself is not matched there.
                    object rootFrame = ReflectionHelper.GetProperty(varValueNew, "RootFrame");

                    if (rootFrame != null && rootFrame == (object)queryWindow.WindowFrame && queryWindow.WindowFrame != varValueNew)
                        return queryWindow;
                }
            }

            return null;
        }
        #endregion
    }
}
