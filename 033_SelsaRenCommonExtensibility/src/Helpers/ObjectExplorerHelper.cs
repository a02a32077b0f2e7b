using SelsaRen.Common.Extensibility.Utils;
using Microsoft.Data.SqlClient;
using Microsoft.VisualStudio.Data.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Threading;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Helper class for handling object explorer operations
    /// </summary>
    public static class ObjectExplorerHelper
    {
        /// <summary>
        /// Expands an SQL node
        /// </summary>
        /// <param name="item">Item node that should be expanded</param>
        /// <param name="expandValue">Value stating should node be expanded or collapsed</param>
        internal static void expandSQLNode(object item, bool expandValue = true)
        {
            //if node is not expanded
            if ((bool)item.GetType().GetProperty("IsExpanded").GetValue(item, null) == false)
            {
                // The wait handle stays null when the node has no ExpandedItemsLoaded event, and
                // then the code never waits.
                EventWaitHandle _waitHandle = null;
                // The event is looked up by name through reflection, so a node type without it is
                // expanded without waiting for its children.
                EventInfo ev = item.GetType().GetEvent("ExpandedItemsLoaded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

                EventHandler handler = null;
                //add event handler 'expanded items added'
                if (ev != null)
                {
                    // Starts unsignaled, so WaitOne blocks until the handler fires or the timeout
                    // passes.
                    _waitHandle = new AutoResetEvent(false);
                    // The handler removes itself on the first firing, so a later expansion of the
                    // same node cannot set this handle again.
                    handler = (sender, eve) =>
                    {
                        ev.RemoveEventHandler(item, handler);
                        _waitHandle.Set();

                    };
                    // The handler is attached before IsExpanded is set, so a load that finishes
                    // during the setter is still caught.
                    ev.AddEventHandler(item, handler);
                }

                //set expanded value to true
                item.GetType().GetProperty("IsExpanded").SetValue(item, expandValue, null);
                if (ev != null)
                {
                    // Waits at most 1000 ms. On timeout the caller goes on with whatever children
                    // are loaded by then, which may be none.
                    _waitHandle.WaitOne(1000);
                    // Removes the handler again for the timeout case, where it never fired and so
                    // never removed itself.
                    ev.RemoveEventHandler(item, handler);
                }
            }

        }

        /// <summary>
        /// Finds a column as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Column server name</param>
        /// <param name="databaseName">Column database name</param>
        /// <param name="schemaName">Column schema name</param>
        /// <param name="tableName">Column table name</param>
        /// <param name="node">Column column</param>
        /// <param name="isSecondPath">Is it a second path for the search</param>
        /// <returns>The column as an object</returns>
        internal static object findColumn(object sqlWindow, string serverName, string databaseName, string schemaName, string tableName, string columnName, SQLNode node, bool isSecondPath = false)
        {
            // Tables are searched first; any failure there, not only a missing table, falls back
            // to Views.
            object table = null;
            try
            {
                table = findTable(node, sqlWindow, serverName, databaseName, schemaName, tableName, "Tables");
            }
            catch (Exception)
            {
                //try to find table in views
                table = findTable(node, sqlWindow, serverName, databaseName, schemaName, tableName, "Views");
            }

            try
            {
                // The folders below the table only exist as children once the table is expanded.
                expandSQLNode(table, true);

                // Columns is the folder used for node types that the switch does not list.
                string folderName = "Columns";
                switch (node.Type)
                {
                    case "Index":
                        if (isSecondPath)
                        {
                            // On the second pass an index is looked for under Keys, because the
                            // first pass under Indexes found nothing.
                            folderName = "Keys";
                        }
                        else
                        {
                            folderName = "Indexes";

                        }
                        break;
                    case "Trigger":
                        folderName = "Triggers";
                        break;
                    case "Statistic":
                        folderName = "Statistics";
                        break;

                }

                // Folders are matched by NodeType, which is an exact, case-sensitive match, and
                // not by their shown label.
                var columnNode = getChildren(table).FirstOrDefault(i => getDisplayItems(i).GetType().GetProperty("NodeType").GetValue(getDisplayItems(i), null).ToString().CompareTo(folderName) == 0);
                if (columnNode != null)
                {
                    expandSQLNode(columnNode, true);

                    var col = getChildren(columnNode).FirstOrDefault(i =>
                    {
                        object displayItem = getDisplayItems(i);
                        var nameIdentifierProp = displayItem.GetType().GetProperty("NameIdentifiers");
                        if (nameIdentifierProp != null)
                        {
                            string[] nameIdentifiers = nameIdentifierProp.GetValue(displayItem, null) as string[];

                            if (nameIdentifiers == null)
                            {
                                return false;
                            }

                            if (nameIdentifiers.Length > 0)
                            {
                                // Only the last name part is compared, case-insensitively. For a
                                // three-part name such as schema, table, column, the column name
                                // decides the match.
                                if (nameIdentifiers[nameIdentifiers.Length - 1].ToLower().CompareTo(columnName.ToLower()) == 0)
                                {
                                    return true;
                                }
                            }
                            // A one-part name that equals the table name also counts as a match.
                            if (nameIdentifiers.Length == 1)
                            {
                                if (nameIdentifiers[0].ToLower().CompareTo(tableName.ToLower()) == 0)
                                {
                                    return true;
                                }
                            }
                        }
                        return false;
                    });
                    if (col != null)
                    {
                        return col;
                    }
                    else
                    {
                        // Collapses the folder again so a failed search does not leave it open in
                        // the tree.
                        expandSQLNode(columnNode, false);
                        //for the indexes part try to find columns on another place in ssoe
                        if (!isSecondPath && "Index".CompareTo(node.Type) == 0)
                        {
                            // Only one retry: the recursive call passes isSecondPath true, so it
                            // cannot recurse again.
                            return findColumn(sqlWindow, serverName, databaseName, schemaName, tableName, columnName, node, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached on any miss and on any exception caught above, so callers cannot tell a
            // missing column from a reflection error.
            throw new Exception(string.Format("Could not find Column '{0}'-'{1}' Table '{2}'.'{3}' Column '{4}'",
                              serverName, databaseName, schemaName, tableName, columnName));

        }

        /// <summary>
        /// Finds an database as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Database server name</param>
        /// <param name="databaseName">Database database name</param>
        /// <returns>The database as an object</returns>
        internal static object findDatabase(object sqlWindow, string serverName, string databaseName)
        {
            try
            {
                // A null window returns null, not an exception. This is the only non-throwing exit
                // besides a match.
                if (sqlWindow == null) { return null; }
                var rootNodes = getRootItems(sqlWindow);
                // The server group is found by its EditLabel text, so only a root node labelled
                // exactly "SQL Server" is searched.
                var dbNode = rootNodes.FirstOrDefault(i => getDisplayItems(i).GetType().GetProperty("EditLabel").GetValue(getDisplayItems(i), null).ToString().CompareTo("SQL Server") == 0);

                if (dbNode != null)
                {
                    expandSQLNode(dbNode, true);
                    foreach (var serv in getChildren(dbNode))
                    {
                        SqlConnectionStringBuilder sqlConn = ObjectExplorerConnectionHelper.getSqlConnection(serv);
                        // Servers are matched on the DataSource of their connection,
                        // case-insensitively. Servers with no connection are skipped.
                        if (sqlConn != null && sqlConn.DataSource.ToLower().CompareTo(serverName.ToLower()) == 0)
                        {
                            expandSQLNode(serv, true);
                            var nodeDatabases = getChildren(serv).FirstOrDefault(i => getDisplayItems(i).GetType().GetProperty("NodeType").GetValue(getDisplayItems(i), null).ToString().CompareTo("Databases") == 0);
                            // Expanded before the null check, so a missing Databases folder throws
                            // here and ends in the "Could not find Database" exception below.
                            expandSQLNode(nodeDatabases, true);
                            if (nodeDatabases != null)
                            {
                                foreach (var db in getChildren(nodeDatabases))
                                {
                                    object displayItem = getDisplayItems(db);
                                    PropertyInfo nameProp = displayItem.GetType().GetProperty("Name");
                                    if (nameProp != null)
                                    {
                                        // A null Name value throws here and ends the whole search
                                        // with the exception below.
                                        if (nameProp.GetValue(displayItem, null).ToString().ToLower().CompareTo(databaseName.ToLower()) == 0)
                                        {
                                            return db;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            // Every failure path, including exceptions caught above, ends in this same message.
            throw new Exception(string.Format("Could not find Database '{0}'-'{1}'.", serverName, databaseName));
        }

        /// <summary>
        /// Finds an assembly as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Assembly server name</param>
        /// <param name="databaseName">Assembly database name</param>
        /// <param name="schemaName">Assembly schema name</param>
        /// <param name="objectName">Assembly object name</param>
        /// <returns>The assembly as an object</returns>
        internal static object findSSOEAssemblies(object sqlWindow, string serverName, string databaseName, string schemaName, string objectName)
        {
            var nodeAssemblies = findSSOENode(sqlWindow, serverName, databaseName, @"Programmability\Assemblies");
            expandSQLNode(nodeAssemblies);

            var s = findSSOENodeInList(getChildren(nodeAssemblies), schemaName, objectName);
            if (s == null)
            {
                throw new Exception(string.Format("Could not find Assembly '{0}'-'{1}'  '{2}' ",
               serverName, databaseName, objectName));
            }
            return s;
        }

        /// <summary>
        /// Finds an DDL trigger as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">DDL trigger server name</param>
        /// <param name="databaseName">DDL trigger database name</param>
        /// <param name="objectName">DDL trigger object name</param>
        /// <returns>The DDL trigger as an object</returns>
        internal static object findSSOEDDLTriggers(object sqlWindow, string serverName, string databaseName, string objectName)
        {
            var nodeTriggers = findSSOENode(sqlWindow, serverName, databaseName, @"Programmability\DatabaseTriggers");
            expandSQLNode(nodeTriggers, true);

            // An empty schema still lets one-part names match by object name alone in
            // findSSOENodeInList.
            var u = findSSOENodeInList(getChildren(nodeTriggers), "", objectName);
            if (u == null)
            {
                throw new Exception(string.Format("Could not find DDL Trigger '{0}'-'{1}'  '{2}' ",
               serverName, databaseName, objectName));
            }
            return u;
        }

        /// <summary>
        /// Finds a given node as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Node server name</param>
        /// <param name="databaseName">Node database name</param>
        /// <param name="nodePath">The type of the node</param>
        /// <returns>The node as an object</returns>
        internal static object findSSOENode(object sqlWindow, string serverName, string databaseName, string nodePath = "Tables")
        {
            // The path is split on backslashes. Each segment must match the NodeType of one child,
            // one level down per segment. For example "Security\Schemas" gives two steps.
            string[] pathNodes = nodePath.Split('\\');
            object currentNode = findDatabase(sqlWindow, serverName, databaseName);
            foreach (string node in pathNodes)
            {
                // Each level is expanded before its children are read, because unexpanded nodes
                // may not list them.
                expandSQLNode(currentNode, true);

                object nodeResult = getChildren(currentNode).FirstOrDefault(i => getDisplayItems(i).GetType().GetProperty("NodeType").GetValue(getDisplayItems(i), null).ToString().CompareTo(node) == 0);
                if (nodeResult == null)
                {
                    throw new Exception(string.Format("Could not find SSOE Node'{0}'-'{1}' Node path '{2}''",
                            serverName, databaseName, nodePath));
                }
                currentNode = nodeResult;
            }
            return currentNode;
        }

        /// <summary>
        /// Finds a node based on the name of the node
        /// </summary>
        /// <param name="nodes">The nodes that should be search</param>
        /// <param name="schemaName">The name of the schema that the node is defined</param>
        /// <param name="objectName">The name of the object that is searched for</param>
        /// <returns></returns>
        internal static object findSSOENodeInList(List<object> nodes, string schemaName, string objectName)
        {
            return nodes.FirstOrDefault(i =>
            {
                // Names have one part (object) or two parts (schema, object). Any other length
                // never matches.
                string[] nameIdentifiers = ReflectionHelper.GetProperty(getDisplayItems(i), "NameIdentifiers") as string[];
                if (nameIdentifiers == null)
                {
                    return false;
                }
                if (nameIdentifiers.Length == 2)
                {
                    // A null schema skips two-part names, but one-part names can still match
                    // below.
                    if (schemaName == null) { return false; }
                    if (nameIdentifiers[0].ToLower().CompareTo(schemaName.ToLower()) == 0 && nameIdentifiers[1].ToLower().CompareTo(objectName.ToLower()) == 0)
                    {
                        return true;
                    }
                }
                if (nameIdentifiers.Length == 1 && nameIdentifiers[0].ToLower().CompareTo(objectName.ToLower()) == 0)
                {
                    return true;
                }
                return false;
            });

        }


        /// <summary>
        /// Same matching as findSSOENodeInList, plus three-part names of schema, parent and object.
        /// Comparisons ignore case.
        /// </summary>
        internal static object findSSOENodeInListWParent(List<object> nodes, string schemaName, string parentName, string objectName)
        {
            return nodes.FirstOrDefault(i =>
            {
                string[] nameIdentifiers = ReflectionHelper.GetProperty(getDisplayItems(i), "NameIdentifiers") as string[];
                if (nameIdentifiers == null)
                {
                    return false;
                }
                if (nameIdentifiers.Length == 3)
                {
                    if (schemaName == null) { return false; }
                    // A null parentName throws here on a three-part name, so callers must pass
                    // one.
                    if (nameIdentifiers[0].ToLower().CompareTo(schemaName.ToLower()) == 0 && nameIdentifiers[1].ToLower().CompareTo(parentName.ToLower()) == 0 && nameIdentifiers[2].ToLower().CompareTo(objectName.ToLower()) == 0)
                    {
                        return true;
                    }
                }
                if (nameIdentifiers.Length == 2)
                {
                    if (schemaName == null) { return false; }
                    if (nameIdentifiers[0].ToLower().CompareTo(schemaName.ToLower()) == 0 && nameIdentifiers[1].ToLower().CompareTo(objectName.ToLower()) == 0)
                    {
                        return true;
                    }
                }
                if (nameIdentifiers.Length == 1 && nameIdentifiers[0].ToLower().CompareTo(objectName.ToLower()) == 0)
                {
                    return true;
                }
                return false;
            });

        }
        /// <summary>
        /// Finds an parameter as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Paramets server name</param>
        /// <param name="databaseName">Paramets database name</param>
        /// <param name="schemaName">Paramets schema name</param>
        /// <param name="objectName">Paramets object name</param>
        /// <returns>the Parameter as an object</returns>
        internal static object findSSOEParam(object sqlWindow, string serverName, string databaseName, string schemaName, string objectName, string parentName)
        {
            object parent = null;
            try
            {
                // A stored procedure is tried first. Failures are swallowed so that user functions
                // can be tried next.
                parent = findSSOEStoredProcedure(sqlWindow, serverName, databaseName, schemaName, parentName);
            }
            catch (Exception)
            {
            }
            if (parent == null)
            {
                try
                {
                    parent = findSSOEUserFunction(sqlWindow, serverName, databaseName, schemaName, parentName);
                }
                catch (Exception)
                {
                }
            }
            if (parent == null)
            {
                throw new Exception(string.Format("Could not find Param '{0}'-'{1}'  '{2}'.'{3}' ",
                              serverName, databaseName, schemaName, parentName));
            }
            expandSQLNode(parent, true);
            // The first child of the procedure or function is taken as the parameters folder,
            // without checking its NodeType.
            var nodeParams = getChildren(parent).FirstOrDefault();
            if (nodeParams != null)
            {
                expandSQLNode(nodeParams, true);

                var param = findSSOENodeInListWParent(getChildren(nodeParams), schemaName, parentName, objectName);
                if (param != null)
                {
                    return param;
                }
            }
            throw new Exception(string.Format("Could not find Param '{0}'-'{1}'  '{2}'.'{3}' - {4} ",
                              serverName, databaseName, schemaName, parentName, objectName));
        }

        /// <summary>
        /// Finds an schema as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">schema server name</param>
        /// <param name="databaseName">schema database name</param>
        /// <param name="schemaName">schema schema name</param>
        /// <param name="objectName">schema object name</param>
        /// <returns>The schema as an object</returns>
        internal static object findSSOESchema(object sqlWindow, string serverName, string databaseName, string schemaName, string objectName)
        {
            var nodeSchemas = findSSOENode(sqlWindow, serverName, databaseName, @"Security\Schemas");
            expandSQLNode(nodeSchemas, true);

            var s = findSSOENodeInList(getChildren(nodeSchemas), schemaName, objectName);
            if (s == null)
            {
                throw new Exception(string.Format("Could not find Schema '{0}'-'{1}'  '{2}'.'{3}' ",
              serverName, databaseName, schemaName, objectName));
            }
            return s;
        }

        /// <summary>
        /// Finds an stored procedure as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Stored procedure server name</param>
        /// <param name="databaseName">Stored procedure database name</param>
        /// <param name="schemaName">Stored procedure schema name</param>
        /// <param name="objectName">Stored procedure object name</param>
        /// <returns>The stored procedure as an object</returns>
        internal static object findSSOEStoredProcedure(object sqlWindow, string serverName, string databaseName, string schemaName, string objectName)
        {
            var nodeStorProc = findSSOENode(sqlWindow, serverName, databaseName, @"Programmability\StoredProcedures");
            expandSQLNode(nodeStorProc, true);

            var sp = findSSOENodeInList(getChildren(nodeStorProc), schemaName, objectName);
            if (sp == null)
            {
                throw new Exception(string.Format("Could not find Stored procedure '{0}'-'{1}'  '{2}'.'{3}' ",
                              serverName, databaseName, schemaName, objectName));
            }
            return sp;
        }

        /// <summary>
        /// Finds an trigger as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Trigger server name</param>
        /// <param name="databaseName">Trigger database name</param>
        /// <param name="schemaName">Trigger schema name</param>
        /// <param name="objectName">Trigger object name</param>
        /// <returns>The trigger as an object</returns>
        internal static object findSSOETrigger(object sqlWindow, string serverName, string databaseName, string schemaName, string objectName, string folderName = "Tables")
        {
            var db = findDatabase(sqlWindow, serverName, databaseName);

            try
            {
                expandSQLNode(db, true);

                var tableNode = getChildren(db).FirstOrDefault(i => getDisplayItems(i).GetType().GetProperty("NodeType").GetValue(getDisplayItems(i), null).ToString().CompareTo(folderName) == 0);
                if (tableNode != null)
                {
                    expandSQLNode(tableNode, true);

                    var tables = getChildren(tableNode).Where(i =>
                    {
                        object displayItem = getDisplayItems(i);
                        var nameIdentifierProp = displayItem.GetType().GetProperty("NameIdentifiers");
                        if (nameIdentifierProp != null)
                        {
                            string[] nameIdentifiers = nameIdentifierProp.GetValue(displayItem, null) as string[];
                            if (nameIdentifiers == null)
                            {
                                return false;
                            }
                            if (nameIdentifiers.Length == 2)
                            {
                                // Every table in the schema is kept, whatever its name, because
                                // the trigger's table is not known in advance.
                                if (nameIdentifiers[0].ToLower().CompareTo(schemaName.ToLower()) == 0)
                                {
                                    return true;
                                }
                            }
                        }
                        return false;
                    }).ToList();

                    if (tables != null && tables.Any())
                    {
                        foreach (var table in tables)
                        {
                            // Each table is expanded in turn and collapsed again below if no
                            // trigger is found, so the tree returns to its earlier state.
                            expandSQLNode(table);

                            var trig = getChildren(table).FirstOrDefault(i => getDisplayItems(i).GetType().GetProperty("NodeType").GetValue(getDisplayItems(i), null).ToString().CompareTo("Triggers") == 0);
                            if (trig != null)
                            {
                                expandSQLNode(trig);
                                var t = getChildren(trig).FirstOrDefault(i =>
                                {
                                    object displayItem = getDisplayItems(i);
                                    var nameIdentifierProp = displayItem.GetType().GetProperty("NameIdentifiers");
                                    if (nameIdentifierProp != null)
                                    {
                                        string[] nameIdentifiers = nameIdentifierProp.GetValue(displayItem, null) as string[];

                                        if (nameIdentifiers == null)
                                        {
                                            return false;
                                        }

                                        if (nameIdentifiers.Length > 0)
                                        {
                                            // Matches on the last name part. The one-part check
                                            // below therefore adds nothing for one-part names.
                                            if (nameIdentifiers[nameIdentifiers.Length - 1].ToLower().CompareTo(objectName.ToLower()) == 0)
                                            {
                                                return true;
                                            }
                                        }
                                        if (nameIdentifiers.Length == 1)
                                        {
                                            if (nameIdentifiers[0].ToLower().CompareTo(objectName.ToLower()) == 0)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                    return false;
                                });
                                if (t != null)
                                {
                                    return t;
                                }

                                expandSQLNode(trig, false);
                            }
                            expandSQLNode(table, false);

                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception in the walk, including one from a null schemaName, ends here with a
            // not-found message.
            throw new Exception(string.Format("Could not find Trigger with name '{0}'", objectName));

        }

        /// <summary>
        /// Finds an user as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">User server name</param>
        /// <param name="databaseName">User database name</param>
        /// <param name="objectName">User object name</param>
        /// <returns>The user as an object</returns>
        internal static object findSSOEUser(object sqlWindow, string serverName, string databaseName, string objectName)
        {
            var nodeUsers = findSSOENode(sqlWindow, serverName, databaseName, @"Security\Users");
            expandSQLNode(nodeUsers, true);

            // Users have no schema, so the empty schema leaves only one-part names able to match.
            var u = findSSOENodeInList(getChildren(nodeUsers), "", objectName);
            if (u == null)
            {
                throw new Exception(string.Format("Could not find User '{0}'-'{1}'  '{2}' ",
               serverName, databaseName, objectName));
            }
            return u;
        }

        /// <summary>
        /// Finds an user function as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">User function server name</param>
        /// <param name="databaseName">User function database name</param>
        /// <param name="schemaName">User function schema name</param>
        /// <param name="objectName">User function object name</param>
        /// <returns>The user function as an object</returns>
        internal static object findSSOEUserFunction(object sqlWindow, string serverName, string databaseName, string schemaName, string objectName)
        {
            object f0 = null;

            // Searched in this order; the first folder with a match wins. A missing folder throws
            // from findSSOENode and ends the search.
            string[] paths = new[] { @"Programmability\Functions\TableValuedFunctions",
                                     @"Programmability\Functions\ScalarValuedFunctions",
                                     @"Programmability\Functions\AggregateFunctions" };

            foreach (var path in paths)
            {
                var nodeUDF = findSSOENode(sqlWindow, serverName, databaseName, path);
                expandSQLNode(nodeUDF, true);

                f0 = findSSOENodeInList(getChildren(nodeUDF), schemaName, objectName);
                if (f0 != null)
                {
                    break;
                }
            }
            // Returns null when no folder matched, unlike most finders here, which throw.
            return f0;
        }

        /// <summary>
        /// Finds an user type as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">User type server name</param>
        /// <param name="databaseName">User type database name</param>
        /// <param name="schemaName">User type schema name</param>
        /// <param name="objectName">User type object name</param>
        /// <returns>The user type as an object</returns>
        internal static object findSSOEUserType(object sqlWindow, string serverName, string databaseName, string schemaName, string objectName)
        {
            object udt0 = null;

            // Searched in this order; the first match wins. Null is returned when none match.
            string[] paths = new[] {@"Programmability\Types\UserDefinedDataTypes",
                                    @"Programmability\Types\UserDefinedTableTypes",
                                    @"Programmability\Types\UserDefinedTypes" };

            foreach (var path in paths)
            {
                var nodeUDT = findSSOENode(sqlWindow, serverName, databaseName, path);
                expandSQLNode(nodeUDT, true);

                udt0 = findSSOENodeInList(getChildren(nodeUDT), schemaName, objectName);
                if (udt0 != null)
                {
                    break;
                }
            }
            return udt0;
        }

        /// <summary>
        /// Finds an table as an object in SSOE
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <param name="serverName">Table server name</param>
        /// <param name="databaseName">Table database name</param>
        /// <param name="schemaName">Table schema name</param>
        /// <param name="tableName">Table table name</param>
        /// <param name="folderName">Table folder name</param>
        /// <returns>The table as an object</returns>
        internal static object findTable(SQLNode node, object sqlWindow, string serverName, string databaseName, string schemaName, string tableName, string folderName = "Tables")
        {
            var db = findDatabase(sqlWindow, serverName, databaseName);

            try
            {
                expandSQLNode(db, true);

                var tableNode = getChildren(db).FirstOrDefault(i => getDisplayItems(i).GetType().GetProperty("NodeType").GetValue(getDisplayItems(i), null).ToString().CompareTo(folderName) == 0);
                if (tableNode != null)
                {
                    expandSQLNode(tableNode, true);

                    var tables = getChildren(tableNode);
                    string nameToFind = tableName;
                    // A temporal table appears twice: the history table is listed before the one
                    // the user can access. The part of Urn before the first '=' picks the outer
                    // node, and the code then descends to the child named tableName.
                    if (!string.IsNullOrEmpty(node.Urn))
                    {
                        //we used urn with '=' to be able to identify histogram on table by urn. In case of temporal tables there is two nodes for every table
                        //one is the underlying history table and the other one is the one the user can access the histogram for.
                        //when they expand the table the history table child is listed before the other one and when it we search for it without the urn we get the one that LIKE can't access. 
                        //With the LINQ code below we get the urn for the temporal table uses '=' while the other use name of the history table. Since we keep the urn on the nod after search for table
                        //is done we need to search for only the first part till the '='
                        string[] urns = node.Urn.Split('=');
                        // For example, a Urn of "Orders=x" searches for "Orders". A Urn with no
                        // '=' searches for the whole Urn.
                        nameToFind = urns[0];

                    }
                    var table = tables.FirstOrDefault(i =>
                    {
                        object displayItem = getDisplayItems(i);
                        var nameIdentifierProp = displayItem.GetType().GetProperty("NameIdentifiers");
                        if (nameIdentifierProp != null)
                        {
                            string[] nameIdentifiers = nameIdentifierProp.GetValue(displayItem, null) as string[];
                            if (nameIdentifiers == null)
                            {
                                return false;
                            }
                            if (nameIdentifiers.Length == 2)
                            {
                                if (nameIdentifiers[0].ToLower().CompareTo(schemaName.ToLower()) == 0 && nameIdentifiers[1].ToLower().CompareTo(nameToFind.ToLower()) == 0)
                                {
                                    return true;
                                }
                            }
                            if (nameIdentifiers.Length == 1 && nameIdentifiers[0].ToLower().CompareTo(nameToFind.ToLower()) == 0)
                            {
                                return true;
                            }

                        }
                        return false;
                    });

                    //when it is temporal table - we need to search for children if the table is the one with '='
                    if (!string.IsNullOrEmpty(node.Urn) && table != null)
                    {
                        expandSQLNode(table, true);

                        // Replaces table with its child named tableName. A missing child leaves
                        // null and leads to the not-found exception.
                        table = getChildren(table).FirstOrDefault(i =>
                        {
                            object displayItem = getDisplayItems(i);
                            var nameIdentifierProp = displayItem.GetType().GetProperty("NameIdentifiers");
                            if (nameIdentifierProp != null)
                            {
                                string[] nameIdentifiers = nameIdentifierProp.GetValue(displayItem, null) as string[];
                                if (nameIdentifiers == null)
                                {
                                    return false;
                                }
                                if (nameIdentifiers.Length == 2)
                                {
                                    if (nameIdentifiers[0].ToLower().CompareTo(schemaName.ToLower()) == 0 && nameIdentifiers[1].ToLower().CompareTo(tableName.ToLower()) == 0)
                                    {
                                        return true;
                                    }
                                }
                                if (nameIdentifiers.Length == 1 && nameIdentifiers[0].ToLower().CompareTo(tableName.ToLower()) == 0)
                                {
                                    return true;
                                }

                            }
                            return false;
                        });
                    }

                    if (table != null)
                    {
                        return table;
                    }
                }
            }
            catch (Exception)
            {

            }
            throw new Exception(string.Format("Could not find Table/View '{0}'-'{1}'-'{2}'.'{3}'.",
                    serverName, databaseName, schemaName, tableName));

        }

        /// <summary>
        /// Gets child nodes of an object
        /// </summary>
        /// <param name="item">The item that is expanded</param>
        /// <returns>The child nodes as a list</returns>
        internal static List<object> getChildren(object item)
        {
            // ChildNodes is read as given, so children not loaded yet are missing. Callers expand
            // the node first.
            return ((System.Collections.IEnumerable)item.GetType().GetProperty("ChildNodes").GetValue(item, null)).Cast<object>().ToList();
        }

        /// <summary>
        /// Gets the items of an object
        /// </summary>
        /// <param name="item">The item property we need</param>
        /// <returns>Items of the item as an object</returns>
        internal static object getDisplayItems(object item)
        {
            // The display item holds NodeType, Name and NameIdentifiers, which the finders match
            // on.
            return ReflectionHelper.GetProperty(item, "Item");

        }

        /// <summary>
        /// Gets the parent of an item
        /// </summary>
        /// <param name="item">The item that is needed</param>
        /// <returns>If the parent property exsists it will return it, otherwise it it will return null</returns>
        internal static object getParent(object item)
        {
            try
            {
                var parent = item.GetType().GetProperty("Parent");
                if (parent != null)
                {
                    return parent.GetValue(item, null);
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the root items of the sql window node
        /// </summary>
        /// <param name="sqlWindow">Current SQL window</param>
        /// <returns>The root items as a list</returns>
        internal static List<object> getRootItems(object sqlWindow)
        {
            // GetRootNodes is a non-public instance method, called through reflection.
            return ((System.Collections.IEnumerable)sqlWindow.GetType().GetMethod("GetRootNodes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(sqlWindow, null)).Cast<object>().ToList();
        }

        /// <summary>
        /// Extracts string from identifier
        /// </summary>
        /// <param name="objIdent"></param>
        /// <returns></returns>
        internal static string GetIdentifierString(IVsDataObjectIdentifier objIdent)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < objIdent.Count; i++)
            {
                // The parts are joined with no separator, so ("dbo","T") and ("db","oT") give the
                // same string.
                sb.Append(objIdent[i]);
            }
            return sb.ToString();
        }


        /// <summary>
        /// "Magic" for dynamic context menu in the SSMS.
        /// Function make a object container for the dynamic menu. 
        /// With MethodBuilder, we makes a new menu container.
        /// </summary>
        /// <param name="iWinformsMenuHandler">Interface for context menu in the SSMS.</param>
        /// <returns></returns>
        internal static Type BuildDinamicContextMenu(Type iWinformsMenuHandler)
        {
            try
            {

                // Each call defines a new dynamic assembly with the same name. The Run access
                // means it is never saved to disk.
                var assemblyName = new AssemblyName("SSMSContext");
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, System.Reflection.Emit.AssemblyBuilderAccess.Run);
                var module = assembly.DefineDynamicModule("SSMSContextModule");

                var type = module.DefineType("SSMSContextmenuItem", System.Reflection.TypeAttributes.Public);

                string fieldName = "MenuItem";
                // A public field, so callers set the menu item on the instance by reflection after
                // creating it.
                System.Reflection.Emit.FieldBuilder menuItemField = type.DefineField(fieldName, typeof(SelsaRen.Common.Extensibility.Item), System.Reflection.FieldAttributes.Public);
                System.Reflection.Emit.FieldBuilder tmpField = type.DefineField("tmp", typeof(System.Windows.Forms.ToolStripItem[]), System.Reflection.FieldAttributes.Public);

                type.AddInterfaceImplementation(iWinformsMenuHandler);

                // Must be Virtual to implement the interface method given to DefineMethodOverride
                // below.
                var funcMethod = type.DefineMethod("GetMenuItems",
                     System.Reflection.MethodAttributes.Public |
                     System.Reflection.MethodAttributes.Virtual, //for override
                     typeof(System.Windows.Forms.ToolStripItem[]), new Type[] { }); // for ToolsStripItem[] GetMenuItems(); override

                var ilGen = funcMethod.GetILGenerator();
                var getMenuItemsMethod = typeof(SelsaRen.Common.Extensibility.Item).GetProperty("MenuItemContext").GetGetMethod();
                // IL for: return this.MenuItem.MenuItemContext. A null MenuItem throws when the
                // method is called.
                ilGen.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                ilGen.Emit(System.Reflection.Emit.OpCodes.Ldfld, menuItemField);
                ilGen.Emit(System.Reflection.Emit.OpCodes.Call, getMenuItemsMethod);
                ilGen.Emit(System.Reflection.Emit.OpCodes.Ret);

                var retType = iWinformsMenuHandler.GetMethod("GetMenuItems");

                type.DefineMethodOverride(funcMethod, iWinformsMenuHandler.GetMethod("GetMenuItems"));

                return type.CreateType();
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
                // Callers get null when building the type fails, and must check for it.
                return null;
            }
        }

        /// <summary>
        /// Gets the default ordering for menu items
        /// </summary>
        /// <param name="defaultOrderingString">Default ordering that is going to be modified to fit in the menu</param>
        /// <param name="name">Name of the current object</param>
        /// <param name="schema">Current schema of the object</param>
        /// <param name="parent">object that is above the current object hierarchy</param>
        /// <param name="currentSession">Current session that is worked on</param>
        /// <returns>Default ordering of the menu item</returns>
        internal static string[] GetDefaultOrdering(string defaultOrderingString, string name, string schema, string parent, EFCurrentSession currentSession)
        {
            // Each comma-separated position is replaced by a value. For example "Db,Name,Parent"
            // with name "T" and parent "P" gives [database, "T", "P"].
            var defOrd = defaultOrderingString.Split(',');

            if (defOrd.Length > 0)
            {
                // Split always returns at least one element, so slot 0 always becomes the session
                // database, whatever it held.
                defOrd[0] = currentSession.Session.DatabaseName;
            }
            if (defOrd.Length >= 2)
            {
                // Slot 1 becomes the name only when it reads "Name". Any other value becomes the
                // schema.
                if (defOrd[1].Trim() == "Name")
                {
                    defOrd[1] = name;
                }
                else
                {
                    defOrd[1] = schema;
                }
            }
            for (int i = 2; i < defOrd.Length; i++)
            {
                // From slot 2 on, "Name" or "Id" becomes the name and anything else becomes the
                // parent.
                if (defOrd[i].Trim() == "Name" || defOrd[i].Trim() == "Id")
                {
                    defOrd[i] = name;
                }
                else
                {
                    defOrd[i] = parent;
                }
            }
            return defOrd;
        }
    }
}
