/*
 * Reads SQL connection details from Visual Studio automation objects. It checks whether a
 * document's path marks a query window opened from Server Explorer. It reads a connection string
 * out of a SqlConnection through a non-public property. It also climbs the Server Explorer tree
 * from the single selected node to the node directly under "Data Connections" to get that node's
 * name. Every lookup that cannot finish returns null instead of throwing.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.Data.SqlClient;
using Microsoft.VisualStudio.Data.Services;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace SelsaRen.Common.Extensibility.Utils
{
    internal static class ServerExplorerHelper
    {
        private const string DATA_CONNECTIONS_ITEM_NAME = "Data Connections";
        private const string QUERY_WINDOW_PATH_START = "mssql::";
        private const string USER_CONNECTION_OPTIONS_PROPERTY_NAME = "UserConnectionOptions";
        private const string USERS_CONNECTION_STRING_METHOD_NAME = "UsersConnectionString";

        public static bool IsCreatedFromServerExplorer(Document document)
        {
            // The comparison ignores case, so "MSSQL::..." also counts. A null or empty path is
            // false.
            return !string.IsNullOrEmpty(document.Path) &&
                   document.Path.StartsWith(QUERY_WINDOW_PATH_START, StringComparison.OrdinalIgnoreCase);
        }

        private static string GetConnectionStringFromSqlConnection(SqlConnection connection)
        {
            try
            {
                // The property is non-public, so it is read by name. If SqlConnection no longer
                // has it, the method returns null.
                PropertyInfo propertyInfo = typeof(SqlConnection).GetProperty(USER_CONNECTION_OPTIONS_PROPERTY_NAME, BindingFlags.NonPublic | BindingFlags.Instance);
                if (propertyInfo == null)
                {
                    return null;
                }

                object userConnectionOptions = propertyInfo.GetValue(connection, null);
                if (userConnectionOptions == null)
                {
                    return null;
                }

                // This calls the one-argument overload of InvokeWithResult, so a one-parameter
                // method with that name is looked up and given false. That call logs its own
                // failures and returns null. The as cast turns any non-string result into null.
                return ReflectionHelper.InvokeWithResult(userConnectionOptions, USERS_CONNECTION_STRING_METHOD_NAME, false) as string;
            }
            catch (AmbiguousMatchException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (MethodAccessException)
            {
            }
            catch (TargetInvocationException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            catch (NotSupportedException)
            {
            }

            return null;
        }

        private static string GetCurrentConnectionDisplayText(DTE2 dte)
        {
            Window window = dte.Windows.Item(EnvDTE.Constants.vsWindowKindServerExplorer);

            if (window == null)
            {
                return null;
            }

            UIHierarchy uiHierarchy = window.Object as UIHierarchy;

            if (uiHierarchy == null)
            {
                return null;
            }

            UIHierarchyItem dataConnectionsItem = uiHierarchy.GetItem(DATA_CONNECTIONS_ITEM_NAME);
            if (dataConnectionsItem == null)
            {
                return null;
            }

            object[] selectedItems = uiHierarchy.SelectedItems as object[];
            // Only a selection of exactly one node can identify a connection. No selection or
            // several selected nodes give null.
            if (selectedItems == null || selectedItems.Length != 1)
            {
                return null;
            }

            if (!(selectedItems[0] is UIHierarchyItem selectedItem))
            {
                return null;
            }

            // Selecting a nested node such as a table still resolves to its connection node. For
            // Connection > Tables > Orders, the walk climbs to Connection.
            UIHierarchyItem selectedDataConnectionItem = GetSelectedDataConnectionItem(dataConnectionsItem, selectedItem);
            if (selectedDataConnectionItem == null)
            {
                return null;
            }

            string itemName = selectedDataConnectionItem.Name;

            return itemName;
        }

        private static string GetIdentifierString(IVsDataObjectIdentifier objIdent)
        {
            StringBuilder sb = new StringBuilder();
            // Relies on the identifier also implementing ICollection<object> and IList<object>.
            // Parts are joined without separators, so "dbo" and "Orders" become "dboOrders".
            for (int i = 0; i < ((ICollection<object>)objIdent).Count; i++)
            {
                sb.Append(((IList<object>)objIdent)[i]);
            }

            return sb.ToString();
        }

        private static UIHierarchyItem GetSelectedDataConnectionItem(UIHierarchyItem dataConnectionsItem, UIHierarchyItem selectedItem)
        {
            // Recursion climbs one level per call. It stops with the current node when its parent
            // is dataConnectionsItem, and with null when the parent is not a UIHierarchyItem,
            // meaning the selection is outside Data Connections.
            UIHierarchyItem parent = selectedItem.Collection.Parent as UIHierarchyItem;

            if (parent == null)
            {
                return null;
            }

            if (parent == dataConnectionsItem)
            {
                return selectedItem;
            }

            return GetSelectedDataConnectionItem(dataConnectionsItem, parent);
        }
    }
}
