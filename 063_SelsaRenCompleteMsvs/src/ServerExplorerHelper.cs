using System;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// The query windows Server Explorer opens and their connection.
    /// </summary>
    internal static class ServerExplorerHelper
    {
        private const string SERVER_EXPLORER = "Server Explorer";

        /// <summary>
        /// A query window Server Explorer opens is a new document with no file of its own, opened while a Server
        /// Explorer node is selected.
        /// </summary>
        internal static bool IsCreatedFromServerExplorer(Document document)
        {
            if (document == null || !string.IsNullOrEmpty(document.Path))
                return false;

            UIHierarchy serverExplorer = ((DTE2)document.DTE).ToolWindows.GetToolWindow(SERVER_EXPLORER) as UIHierarchy;
            Array selectedItems = serverExplorer != null ? serverExplorer.SelectedItems as Array : null;
            return selectedItems != null && selectedItems.Length == 1;
        }

        /// <summary>
        /// The connection string of the Server Explorer connection selected. Server Explorer hands its connections out
        /// only through the data services of Microsoft.VisualStudio.Data.Interop, which no registry serves: none is
        /// read here, so such a window keeps no initial connection (the connection dialog still sets one).
        /// </summary>
        internal static string GetCurrentConnection(DTE2 dte, object serviceProvider)
        {
            return null;
        }
    }
}
