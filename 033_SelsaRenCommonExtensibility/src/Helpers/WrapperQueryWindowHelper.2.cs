using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Extensibility;
using EnvDTE;
using EnvDTE80;
using Microsoft;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    ///     Helper class with static methods, which minimize code in Wrapper.cs
    /// </summary>
    public static class WrapperQueryWindowHelper
    {
        /// <summary>
        ///     Query window by document
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="queryWindows">List of query windows</param>
        /// <returns>Query window</returns>
        internal static QueryWindow FindByDocument(Document document,
            List<QueryWindow> queryWindows)
        {
            // Matches by reference to the document the window holds; returns null when no tracked
            // window holds it or the list is empty.
            return queryWindows.FirstOrDefault(w => w.EnvWindow.Document == document);
        }

        /// <summary>
        ///     Get command bar by name
        /// </summary>
        /// <param name="name">Command bar name</param>
        /// <param name="dte">IDE or DTE object</param>
        /// <returns>Command bar or null</returns>
        internal static CommandBar TryGetCommandBar(string name, DTE dte)
        {
            // The indexer throws rather than returning null for an unknown bar name, so a lookup
            // miss is turned into a null result here.
            var commandBars = dte.CommandBars as CommandBars;
            CommandBar commandBar = null;

            try
            {
                commandBar = commandBars[name];
            }
            catch
            {
                // ignore
            }

            return commandBar;
        }

        /// <summary>
        ///     Check if document is a SQL document
        /// </summary>
        /// <param name="document">Document</param>
        /// <returns>True if language is SQL or file has .sql extension</returns>
        internal static bool InternalIsSqlDocument(Document document)
        {
            const string sqlExtension = ".sql";
            const string sqlLanguage = "SQL";

            // Either test alone is enough: a document counts as SQL if its language name contains
            // "SQL" (case-sensitive) or its path ends in ".sql" in any case, e.g. "Query1.SQL".
            return document.Language != null && document.Language.Contains(sqlLanguage) ||
                   document.FullName != null && document.FullName.EndsWith(sqlExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        ///     Check if window holds a SQL document
        /// </summary>
        /// <param name="window">Window</param>
        /// <returns>True or false</returns>
        internal static bool IsSqlWindow(EnvDTE.Window window)
        {
            // Any missing piece of the window means it cannot be a SQL window, so this returns
            // false before touching the document.
            if (window == null || window.Document == null || window.DTE == null)
            {
                return false;
            }

            // Reading document properties can throw for some window kinds; such a failure is
            // logged and reported as not a SQL window.
            try
            {
                if (!InternalIsSqlDocument(window.Document))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
            }

            return false;
        }

        /// <summary>
        ///     Set query window by window
        /// </summary>
        /// <param name="window">Window</param>
        /// <param name="queryWindows">List of query windows</param>
        /// <returns>Query window</returns>
        internal static QueryWindow FindByWindow(EnvDTE.Window window,
            List<QueryWindow> queryWindows)
        {
            // Captions are compared after trimming and with an ordinal compare, so two windows
            // whose captions differ only by surrounding spaces count as the same.
            return queryWindows.FirstOrDefault(w =>
            {
                try
                {
                    // try is needed because Caption is a property which is not present in all windows (e.g. code behind of SSRS SQL query)
                    return w.EnvWindow.Caption.Trim().CompareTo(window.Caption.Trim()) == 0;
                }
                catch (Exception)
                {
                    //ignore
                }

                return false;
            });
        }

        /// <summary>
        ///     Set query window by window2
        /// </summary>
        /// <param name="window">Window</param>
        /// <param name="queryWindows">List of query windows</param>
        /// <returns>Query window</returns>
        internal static QueryWindow FindByWindow2(EnvDTE.Window window,
            List<QueryWindow> queryWindows)
        {
            // Unlike FindByWindow, this matches on the window object itself rather than its
            // caption.
            return queryWindows.FirstOrDefault(w => w.EnvWindow == window);
        }

        /// <summary>
        /// Keeps at most one query window marked active: the previous one is cleared before the new
        /// one is set, and passing null just clears the current one. The caller must store the
        /// returned value as the new active window.
        /// </summary>
        internal static QueryWindow SetActiveQueryWindow(QueryWindow activatedWindow,
            QueryWindow activeQueryWindow)
        {
            // deactivate previous active window
            if (activeQueryWindow != null)
                activeQueryWindow.IsActive = false;

            // activate new
            activeQueryWindow = activatedWindow;

            if (activeQueryWindow != null)
            {
                activeQueryWindow.IsActive = true;
            }

            return activeQueryWindow;
        }

        /// <summary>
        ///     Update selection color for active selected text in a query window
        /// </summary>
        /// <param name="queryWindow">Query window</param>
        /// <param name="dte">IDE or DTE object</param>
        internal static void UpdateSelectionColorForWindow(
            QueryWindow queryWindow, DTE dte)
        {
            if (queryWindow == null)
                return;

            var properties = dte.Properties["FontsAndColors", "TextEditor"];
            var fontsAndColorsItems = properties.Item("FontsAndColorsItems").Object as FontsAndColorsItems;
            var colorableItems = fontsAndColorsItems.Item("Selected Text");

            // ToOle packs the colour with red in the low byte, e.g. pure red gives 0x000000FF,
            // which is the order the editor's Background property expects.
            var color = System.Drawing.ColorTranslator.ToOle(queryWindow.SelectionColor);

            // convert to little endian for SSMS
            colorableItems.Background = (uint) color;
        }

        /// <summary>
        ///     Check if query window connection is correct. If not, create new CurrentSession
        /// </summary>
        /// <param name="w">Query window</param>
        /// <param name="wrapper">Wrapper instance</param>
        internal static void checkQueryWindowConnection(QueryWindow w, Wrapper wrapper)
        {
            // Check connection of the *active* query window (in some circumstances, SSMS does not update the connection object)
            var connection = ReflectionHelper.GetField(ReflectionHelper.GetField(
                w.ScriptEditorControl.QueryExecutorWrapper.QueryExec, "_connectionStrategy"),
                "_connectionInfo");

            // A null connection means the editor has no connection yet, so the window's session is
            // left untouched.
            if (connection != null)
            {
                // SSMS 2019 and later and VS 16 and later use the newer connection object layout;
                // anything older is treated as legacy when converting.
                var isLegacyIde = !(wrapper.IDE == IDE.SSMS && wrapper.Version >= 2019 ||
                                    wrapper.IDE == IDE.VS && wrapper.Version >= 16);

                var session = Utils.Utils.GetConnectionFromUIConnection(connection, isLegacyIde);

                // The old session is removed before the new one is added so the collection holds
                // only the window's current connection string.
                if (w.Session != null)
                {
                    // remove old connection from a collection
                    wrapper.RemoveSession(w.Session.Session.ConnectionString);
                }

                // add new connection
                wrapper.AddSession(session.Session.ConnectionString, session);

                // refresh current session
                w.Session = session;

                // let client know when new connection is made and is about to fetch metadata
                w.RaiseOnNewConnectionForScript();
            }
        }

        /// <summary>
        /// Opens a live connection first and hands it to the query executor by reflection, so a
        /// connection failure throws here before any field is replaced.
        /// </summary>
        internal static void setQueryWindowConnection(QueryWindow w, EFCurrentSession session)
        {
            var sqlConnection = new SqlConnection(session.Session.ConnectionString);
            sqlConnection.Open();

            var connectionStrategy = ReflectionHelper.GetField(w.ScriptEditorControl.QueryExecutorWrapper.QueryExec, "_connectionStrategy");
            // The connection info object is built with the exact type of the private field so the
            // reflected assignment below accepts it.
            var ci = Utils.Utils.GetUIConnectionInfoFromCurrentSession(connectionStrategy.GetType().GetField("_connectionInfo", BindingFlags.NonPublic | BindingFlags.Instance).FieldType, session);
            ReflectionHelper.SetField(connectionStrategy, "_connectionInfo", ci);
            // The connection info is set before SetDbConnection is called, so the connection
            // strategy already holds the new info when the opened connection is handed in.
            ReflectionHelper.Invoke(connectionStrategy, "SetDbConnection", new object[] { sqlConnection }, true);
        }

        /// <summary>
        ///     Set selection color for SSMS and VS. Essencial because solution wide color pref is not changed in options
        /// </summary>
        /// <param name="color">Selection color to set</param>
        /// <param name="dte">IDE or DTE object</param>
        internal static void SetSelectionColor(uint color, DTE dte)
        {
            var properties = dte.Properties["FontsAndColors", "TextEditor"];
            var fontsAndColorsItems = properties.Item("FontsAndColorsItems").Object as FontsAndColorsItems;
            var colorableItems = fontsAndColorsItems.Item("Selected Text");

            // This changes the shared "Selected Text" colour for the whole text editor, not just
            // one window.
            colorableItems.Background = color;
        }

        /// <summary>
        ///     Get selection color for SSMS and VS. Essencial because soltion wide color pref is not changed in options
        /// </summary>
        /// <param name="dte">IDE or DTE object</param>
        /// <returns>Selection color object set in "Text Editor"; default "Selected Text"</returns>
        internal static uint
            GetSelectionColor(DTE dte)
        {
            var properties = dte.Properties["FontsAndColors", "TextEditor"];
            var fontsAndColorsItems = properties.Item("FontsAndColorsItems").Object as FontsAndColorsItems;
            var colorableItems = fontsAndColorsItems.Item("Selected Text");

            return colorableItems.Background;
        }

        /// <summary>
        ///     Return list of selected SolutionNodes in solution explorer
        /// </summary>
        /// <param name="wrapper">Wrapper instance</param>
        /// <returns>List of selected SolutionNodes</returns>
        internal static List<SolutionNode>
            getSolutionNodes(Wrapper wrapper)
        {
            var nodeList = new List<SolutionNode>();

            var solExp = ((DTE2) wrapper.Dte).ToolWindows.SolutionExplorer;

            // path of a solution
            var projectPathTupleDictionary = new Dictionary<string, Tuple<string, XmlDocument>>();
            // Stays empty outside SSMS and keeps the last matched project folder across selected
            // items.
            var solutionPath = "";
            // search if current IDE is SSMS
            var isSsms = wrapper.IDE == IDE.SSMS;

            if (isSsms)
            {
                try
                {
                    // get solution path from project path
                    foreach (Project project in wrapper.Dte.Solution.Projects)
                    {
                        // Each project file is parsed as XML so its FileNode entries can be
                        // matched to selected items by name.
                        var document = new XmlDocument();
                        // have to add file stream like this, otherwise VS complains about URI in document.Load()
                        using (var fileStream = new System.IO.FileStream(
                            project.FullName,
                            System.IO.FileMode.Open,
                            System.IO.FileAccess.Read,
                            System.IO.FileShare.ReadWrite))
                        {
                            document.Load(fileStream);
                        }

                        // Add throws on a duplicate project name; the catch below then stops
                        // loading the remaining projects.
                        projectPathTupleDictionary.Add(
                            project.Name, new Tuple<string, XmlDocument>(
                                (System.IO.Path.GetDirectoryName(project.FullName) + "\\"),
                                document));
                    }
                }
                catch (Exception)
                {
                    // ignore
                }
            }

            try
            {
                // Any failure while reading the selection is logged, and only the nodes built up
                // to that point are returned.
                foreach (object selectedItem in (object[]) solExp.SelectedItems)
                {
                    var node = new SolutionNode();
                    var item = selectedItem as UIHierarchyItem;
                    var x = item;
                    UIHierarchyItem parent2 = null;
                    UIHierarchyItem parent1 = null;

                    // Walks to the tree root; afterwards parent2 is the topmost ancestor and
                    // parent1 the one just below it, e.g. for Solution > Project > Queries >
                    // a.sql, parent2 is Solution and parent1 is Project.
                    while (x != null)
                    {
                        x = x.Collection.Parent as UIHierarchyItem;
                        if (x != null)
                        {
                            parent1 = parent2;
                            parent2 = x;
                        }
                    }

                    var projitem = item.Object as ProjectItem;
                    String path = null;

                    if (projitem != null)
                    {
                        try
                        {
                            // Items without a FullPath property leave path null.
                            path = projitem.Properties.Item("FullPath").Value.ToString();
                        }
                        catch (Exception)
                        {
                            // ignore
                        }
                    }

                    if (isSsms)
                    {
                        // get values of file parts from parent1, save folder path (.Item1) to solutionPath, and save XmlDocument (.Item2) to doc
                        //          if parent1 is Project ==>       (  path to solution  )         (path to .csproj file parsed as xml) 
                        XmlDocument doc = null;

                        if (parent1 != null)
                        {
                            if (projectPathTupleDictionary.ContainsKey(parent1.Name))
                            {
                                solutionPath = projectPathTupleDictionary[parent1.Name].Item1;
                                doc = projectPathTupleDictionary[parent1.Name].Item2;
                            }


                            // queries are not part of solution, miscellaneous too, so lets try searching there
                            if (item.Name.Equals(@"Queries") || item.Name.Equals(@"Miscellaneous") ||
                                parent2.Name.Equals("Miscellaneous Files"))
                            {
                                // These nodes are not listed in the project file, so the project
                                // folder is used as their path.
                                path = solutionPath;
                            }
                            else if (doc != null)
                            {
                                // go through all queries and search for item.name
                                foreach (XmlNode node1 in doc.GetElementsByTagName("FileNode"))
                                {
                                    // Case-sensitive match of the item name against each FileNode
                                    // Name attribute.
                                    if (item.Name.CompareTo(node1.Attributes["Name"].Value.ToString()) == 0)
                                    {
                                        path = solutionPath + item.Name;
                                        break;
                                    }
                                }

                                // lets try parent2 from this item (if this item is not a file, but a folder), has to be check for a file name
                                // e.g. solution folder, with solution subfolder with file, we need solution subfolder to match one in .csproj file
                                if (path == null && item.Collection != null)
                                {
                                    // Reuses parent2 to hold the direct parent of the item,
                                    // replacing the root found above.
                                    parent2 = item.Collection.Parent as UIHierarchyItem;
                                    if (parent2 != null)
                                    {
                                        if (parent2.Name.Equals(@"Queries") || parent2.Name.Equals(@"Miscellaneous") ||
                                            parent2.Name.Equals("Miscellaneous Files"))
                                        {
                                            path = solutionPath + item.Name;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    node.Name = item.Name;
                    node.Path = path;
                    if (path != null)
                    {
                        // A trailing backslash marks a folder, as project folders are stored with
                        // one appended; a null path leaves the node type unset.
                        if (path.EndsWith("\\"))
                        {
                            node.NodeType = SolutionNode.SolutionNodeType.Folder;
                        }
                        else
                        {
                            node.NodeType = SolutionNode.SolutionNodeType.File;
                        }
                    }

                    nodeList.Add(node);
                }
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
            }

            return nodeList;
        }

        /// <summary>
        ///     Find addin or query window by IVsWindowFrame object
        /// </summary>
        /// <param name="varValueNew">IVsWindowFrame object</param>
        /// <param name="wrapper">Wrapper reference</param>
        /// <returns>Window or null</returns>
        internal static Windows.Window FindWindowByFrame(object varValueNew, Wrapper wrapper)
        {
            if (varValueNew == null)
            {
                return null;
            }

            // Add-in windows are checked before query windows, so a frame owned by both resolves
            // to the add-in window.
            foreach (var window in wrapper.AddinWindows)
            {
                if (window.WindowFrame == varValueNew)
                {
                    return window;
                }
            }

            foreach (var queryWindow in wrapper.QueryWindows)
            {
                if (wrapper.IDE == IDE.SSMS && queryWindow.WindowFrame == varValueNew)
                {
                    // query window
                    return queryWindow;
                }

                if (wrapper.IDE == IDE.VS)
                {
                    // when clicking on list in query history, Activated event is fired with RootFrame of currently opened windows,
                    // not ones inside that win that asks to be Activated, so lets verify it here

                    // newVarValue.RootFrame is of the same type as queryWindow.WindowFrame, so reflection is needed to get this value
                    var rootFrame =
                        ReflectionHelper.GetProperty(varValueNew, @"RootFrame", null);

                    // The frame itself must differ from the query window's frame, so only a child
                    // frame whose root is this window matches.
                    if (rootFrame != null && rootFrame == queryWindow.WindowFrame &&
                        queryWindow.WindowFrame != varValueNew)
                    {
                        // query window
                        return queryWindow;
                    }
                }
            }

            return null;
        }
    }
}
