/*
 * Decides which SQL Server objects get documented, using selection settings read from XML nodes.
 * LoadDbNames registers servers and their databases first. LoadSelectedObjects and
 * LoadSelectedServerLevelObjects then fill in selections, but only for servers and databases that
 * are already registered; LoadSelectedServerEngineLevelObjects registers its servers itself.
 * Prepare must run after all loading and before any IsFiltered* call, because the lookups
 * binary-search lists that Prepare sorts. Every IsFiltered* method returns true when the object
 * should be included. It returns false for unknown servers and for types that are not selected for
 * analysis.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal
{
    internal class Filter
    {
        /// <summary>
        /// Per-type flag meaning every object of the type is included, whatever the item lists say.
        /// The database-level and server-level loaders both write to this shared map.
        /// </summary>
        private readonly Dictionary<ObjectType, bool> selectedAll = new Dictionary<ObjectType, bool>();
        /// <summary>
        /// Per-type flag saying whether the type is analyzed at all. A type missing from the map
        /// counts as false, so its objects are never included.
        /// </summary>
        private readonly Dictionary<ObjectType, bool> selectedForAnalyze = new Dictionary<ObjectType, bool>();
        /// <summary>
        /// Selections keyed by the server name, matched against the data source's Server property.
        /// </summary>
        private readonly Dictionary<string, SelectedServer> servers = new Dictionary<string, SelectedServer>();
        /// <summary>
        /// When true, the database-level item lists mean exclusions rather than inclusions. The
        /// IsFiltered* methods get this by XOR-ing the flag with whether the item is listed.
        /// </summary>
        private bool treatAsExcludeDbObjects;
        /// <summary>
        /// Shared by the server-level and engine-level loaders, so whichever TreatAsExclude node is
        /// read last sets the mode for both.
        /// </summary>
        private bool treatAsExcludeServerObjects;

        /// <summary>
        /// When false, system objects are rejected, except schemas and roles, which are still
        /// evaluated.
        /// </summary>
        internal bool LoadSystemObjects { get; set; }

        private static bool GetOptionValue(IDictionary<ObjectType, bool> options, ObjectType objectType)
        {
            // A missing entry and an explicit false both give false.
            return options.TryGetValue(objectType, out var retValue) && retValue;
        }

        /// <summary>
        /// Returns the existing selection for the server, or creates and registers an empty one.
        /// </summary>
        private SelectedServer GetServerWithAdd(string server)
        {
            if (!servers.TryGetValue(server, out var selectedServer))
            {
                selectedServer = new SelectedServer();
                servers.Add(server, selectedServer);
            }
            return selectedServer;
        }

        internal bool IsAnalyzedType(ObjectType objectType)
        {
            return GetOptionValue(selectedForAnalyze, objectType);
        }

        /// <summary>
        /// Decides inclusion of a database-level object on a server. The database name comes from
        /// scripting.Description.Name, and the key is obj.Key encoded with XmlConvert.EncodeName,
        /// so stored ids must use the same encoded form. With exclude mode on, a listed key gives
        /// true ^ true = false and an unlisted key gives true ^ false = true.
        /// </summary>
        internal bool IsFilteredObject(DataSources.ServerDataSource server, Scripting.Scripting scripting, SqlObject obj)
        {
            if (!LoadSystemObjects && obj.IsSystemObject &&
                !(obj is Sql2005Schema) && !(obj is SqlRole))
            {
                return false;
            }

            if (servers.TryGetValue(server.Server, out SelectedServer selectedServer) && selectedServer != null)
            {
                // The scripting class is mapped to the filter's ObjectType so the per-type options
                // can be looked up.
                ObjectType objectType = SqlObjectUtil.GetObjectTypeByScriptingClass(obj.ObjectClass);

                if (!IsAnalyzedType(objectType))
                {
                    return false;
                }

                return GetOptionValue(selectedAll, objectType) ||
                    treatAsExcludeDbObjects ^ selectedServer.Databases.IsFilteredObject(scripting.Description.Name, objectType,
                    XmlConvert.EncodeName(obj.Key));
            }

            return false;
        }

        /// <summary>
        /// Offline contexts include every object that passes the system-object check. Any other
        /// context is treated as online and uses its server for the full check.
        /// </summary>
        internal bool IsFilteredObject(IDatabaseContext<IDatabaseDatasource> context, Scripting.Scripting scripting, SqlObject obj)
        {
            OnlineDatabaseContext onlineContext = context as OnlineDatabaseContext;
            OfflineDatabaseContext offlineContext = context as OfflineDatabaseContext;

            if (!LoadSystemObjects && obj.IsSystemObject &&
                !(obj is Sql2005Schema) && !(obj is SqlRole))
            {
                return false;
            }

            if (offlineContext != null)
            {
                return true;
            }

            return IsFilteredObject(onlineContext.Server, scripting, obj);
        }

        internal bool IsFilteredObject(ServerDataSource server, ServerObject obj)
        {
            // Only credentials, operators and logins are traced, on entry and on exit.
            bool filterLog = obj.Type == ObjectType.Credential
                || obj.Type == ObjectType.Operator || obj.Type == ObjectType.Login;
            if (filterLog)
            {
                SelsaRen.Common.Logging.Logger.Trace("+ IsFilteredObject: server = {0}; type = {1}; name = \"{2}\"; key = \"{3}\"",
                    server.Server, GeneralHelper.GetFilterIdByObjectType(obj.Type), obj.Name, obj.FilterKey);
            }

            if (servers.TryGetValue(server.Server, out SelectedServer selectedServer) && selectedServer != null)
            {
                ObjectType objectType = obj.Type;

                if (!IsAnalyzedType(objectType))
                {
                    if (filterLog)
                    {
                        SelsaRen.Common.Logging.Logger.Trace("- IsFilteredObject: not analyzed type");
                    }
                    return false;
                }

                bool allOfType = GetOptionValue(selectedAll, objectType);
                // When the type is not selected as a whole, inclusion depends on whether FilterKey
                // (filter id, "..", name) is listed, inverted in exclude mode.
                bool result = allOfType ||
                    treatAsExcludeServerObjects ^ selectedServer.ServerObjects.IsFilteredObject(objectType, obj.FilterKey);

                // result equals treatAsExcludeServerObjects only when the first lookup missed.
                // Server role names carry brackets in FilterKey, so a second lookup without
                // brackets lets either stored form match.
                if (!allOfType && result == treatAsExcludeServerObjects &&
                    objectType == ObjectType.ServerRole)
                {
                    // check also id without enclosing brackets
                    result = treatAsExcludeServerObjects ^ selectedServer.ServerObjects.IsFilteredObject(objectType,
                        obj.FilterKey.Replace("[", String.Empty).Replace("]", String.Empty));
                }

                if (filterLog)
                {
                    SelsaRen.Common.Logging.Logger.Trace("- IsFilteredObject: result = {0}", result);
                }
                return result;
            }

            return false;
        }

        /// <summary>
        /// Unlike the other checks, the key here is the ObjectType's own string plus ".." plus the
        /// name, not the filter id. So stored engine-level ids must use that form.
        /// </summary>
        internal bool IsFilteredServerEngineObject(ServerLoaderDatasource server, ObjectType objectType, string name)
        {
            string key = objectType + ".." + name;

            if (servers.TryGetValue(server.Server, out SelectedServer selectedServer) && selectedServer != null)
            {
                if (!IsAnalyzedType(objectType))
                {
                    return false;
                }

                // If no items of this type were stored for the server, every object of the type is
                // included, whatever the exclude mode.
                if (!selectedServer.ServerObjects.IsFilteredType(objectType))
                {
                    return true;
                }

                return GetOptionValue(selectedAll, objectType) ||
                    treatAsExcludeServerObjects ^ selectedServer.ServerObjects.IsFilteredObject(objectType, key);
            }

            return false;
        }

        internal bool IsSelectedAllType(ObjectType objectType)
        {
            return GetOptionValue(selectedAll, objectType);
        }

        /// <summary>
        /// Legacy settings mark database-name nodes with type "0", current ones with "1"; other
        /// nodes are ignored. Child items whose id is not "DbName" are skipped. A database name
        /// repeated under one server makes SortedDictionary.Add throw.
        /// </summary>
        internal void LoadDbNames(XmlNode node, bool isLegacy)
        {
            string selectedObjectType = "1";
            if (isLegacy)
            {
                selectedObjectType = "0";
            }

            if (node.Attributes["type"].Value == selectedObjectType)
            {
                string server = node.Attributes["val"].Value;
                SelectedDatabases databases = GetServerWithAdd(server).Databases;
                foreach (XmlNode itemNode in node.ChildNodes)
                {
                    string db = itemNode.Attributes["val"].Value;
                    if (itemNode.Attributes["id"].Value == "DbName")
                    {
                        databases.AddDatabase(db);
                    }
                }
            }
        }

        /// <summary>
        /// Reads database-level settings. Each child node must carry the attributes its case reads,
        /// and numeric values must parse as integers; only 1 means true. Servers and databases not
        /// registered by LoadDbNames are silently skipped.
        /// </summary>
        internal void LoadSelectedObjects(XmlNode node)
        {
            foreach (XmlNode itemNode in node.ChildNodes)
            {
                switch (itemNode.Name)
                {
                    case "TreatAsExclude":
                        {
                            string val = itemNode.Attributes["val"].Value;
                            treatAsExcludeDbObjects = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        }
                    case "SelectedTypes":
                        {
                            string id = itemNode.Attributes["id"].Value;
                            string analyze = itemNode.Attributes["SelectedForAnalyze"].Value;
                            string all = itemNode.Attributes["SelectedAll"].Value;
                            // Both maps are shared with the server-level loaders, and
                            // SetValueForOption never clears a flag that is already true.
                            SetValueForOption(selectedForAnalyze, id, analyze);
                            SetValueForOption(selectedAll, id, all);
                            break;
                        }
                    case "Server":
                        {
                            string server = itemNode.Attributes["id"].Value;
                            if (servers.TryGetValue(server, out SelectedServer selectedServer))
                            {
                                foreach (XmlNode subnode in itemNode.ChildNodes)
                                {
                                    string db = subnode.Attributes["id"].Value;
                                    SelectedObjects selectedObject = selectedServer.Databases.GetSelectedObjects(db);
                                    if (selectedObject != null)
                                    {
                                        foreach (XmlNode item in subnode.ChildNodes)
                                        {
                                            string type = item.Attributes["type"].Value;
                                            string id = item.Attributes["id"].Value;
                                            string val = item.Attributes["val"].Value;
                                            // Only items with val 1 are stored. Items are added
                                            // unsorted, so Prepare has to sort them before
                                            // lookups.
                                            if (Int32.Parse(val, CultureInfo.InvariantCulture) == 1)
                                            {
                                                selectedObject.AddObject(GeneralHelper.GetObjectTypesByFilterType(type), id);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads server-engine settings. Unlike the other loaders, it creates a server entry for
        /// any SqlServer node, so it does not depend on LoadDbNames.
        /// </summary>
        internal void LoadSelectedServerEngineLevelObjects(XmlNode node)
        {
            foreach (XmlNode itemNode in node.ChildNodes)
            {
                switch (itemNode.Name)
                {
                    case "TreatAsExclude":
                        {
                            string val = itemNode.Attributes["val"].Value;
                            treatAsExcludeServerObjects = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        }
                    case "SelectedTypes":
                        {
                            string id = itemNode.Attributes["id"].Value;
                            string analyze = itemNode.Attributes["SelectedForAnalyze"].Value;
                            string all = itemNode.Attributes["SelectedAll"].Value;
                            SetValueForOption(selectedForAnalyze, id, analyze);
                            SetValueForOption(selectedAll, id, all);
                            break;
                        }
                    case "SqlServer":
                        {
                            string server = itemNode.Attributes["id"].Value;
                            SelectedServer selectedServer = GetServerWithAdd(server);
                            SelectedObjects serverObjects = selectedServer.ServerObjects;
                            if (serverObjects != null)
                            {
                                foreach (XmlNode item in itemNode.ChildNodes)
                                {
                                    string type = item.Attributes["type"].Value;
                                    string id = item.Attributes["id"].Value;
                                    string val = item.Attributes["val"].Value;
                                    if (Int32.Parse(val, CultureInfo.InvariantCulture) == 1)
                                    {
                                        serverObjects.AddObject(GeneralHelper.GetObjectTypesByFilterType(type), id);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads server-level object settings into the ServerObjects list of servers that are
        /// already registered. Nodes for unknown servers are ignored.
        /// </summary>
        internal void LoadSelectedServerLevelObjects(XmlNode node)
        {
            foreach (XmlNode itemNode in node.ChildNodes)
            {
                switch (itemNode.Name)
                {
                    case "TreatAsExclude":
                        {
                            string val = itemNode.Attributes["val"].Value;
                            treatAsExcludeServerObjects = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        }
                    case "SelectedTypes":
                        {
                            string id = itemNode.Attributes["id"].Value;
                            string analyze = itemNode.Attributes["SelectedForAnalyze"].Value;
                            string all = itemNode.Attributes["SelectedAll"].Value;
                            SetValueForOption(selectedForAnalyze, id, analyze);
                            SetValueForOption(selectedAll, id, all);
                            break;
                        }
                    case "Server":
                        {
                            string server = itemNode.Attributes["id"].Value;
                            if (servers.TryGetValue(server, out SelectedServer selectedServer))
                            {
                                SelectedObjects serverObjects = selectedServer.ServerObjects;
                                if (serverObjects != null)
                                {
                                    foreach (XmlNode item in itemNode.ChildNodes)
                                    {
                                        string type = item.Attributes["type"].Value;
                                        string id = item.Attributes["id"].Value;
                                        string val = item.Attributes["val"].Value;
                                        if (Int32.Parse(val, CultureInfo.InvariantCulture) == 1)
                                        {
                                            serverObjects.AddObject(GeneralHelper.GetObjectTypesByFilterType(type), id);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sorts every stored key list, which the BinarySearch lookups need. Calling it again after
        /// more loading re-sorts and is harmless.
        /// </summary>
        internal void Prepare()
        {
            foreach (KeyValuePair<string, SelectedServer> pair in servers)
            {
                pair.Value.Prepare();
            }
        }

        /// <summary>
        /// True is sticky. If the same type shows up in several SelectedTypes nodes, for example
        /// first with SelectedForAnalyze 1 and later with 0, the flag stays true.
        /// </summary>
        private static void SetValueForOption(IDictionary<ObjectType, bool> options, string id, string analyze)
        {
            ObjectType objectType = GeneralHelper.GetObjectTypeByFilterId(id);
            bool value = Int32.Parse(analyze, CultureInfo.InvariantCulture) == 1;

            if (!GetOptionValue(options, objectType))
            {
                options[objectType] = value;
            }
        }

        /// <summary>
        /// Per-server map from database name to that database's selected items. Databases must be
        /// added before items can be stored for them.
        /// </summary>
        private class SelectedDatabases
        {
            private readonly SortedDictionary<string, SelectedObjects> dbNames = new SortedDictionary<string, SelectedObjects>();

            internal void AddDatabase(string db)
            {
                dbNames.Add(db, new SelectedObjects());
            }

            internal SelectedObjects GetSelectedObjects(string db)
            {
                if (dbNames.TryGetValue(db, out SelectedObjects selectedObject))
                {
                    return selectedObject;
                }
                return null;
            }

            /// <summary>
            /// An unregistered database counts as having no listed items, so the caller's XOR with
            /// the exclude flag decides alone.
            /// </summary>
            internal bool IsFilteredObject(string dbName, ObjectType objectType, string key)
            {
                SelectedObjects selectedObjects = GetSelectedObjects(dbName);
                return selectedObjects != null && selectedObjects.IsFilteredObject(objectType, key);
            }

            internal void Prepare()
            {
                foreach (KeyValuePair<string, SelectedObjects> pair in dbNames)
                {
                    pair.Value.Prepare();
                }
            }
        }

        /// <summary>
        /// Selected item keys grouped by type. Duplicates are allowed, and lists must be sorted by
        /// Prepare before IsFilteredObject is used.
        /// </summary>
        private class SelectedObjects
        {
            private readonly SortedDictionary<ObjectType, List<string>> objects = new SortedDictionary<ObjectType, List<string>>();

            internal void AddObject(ObjectType objectType, string key)
            {
                if (!objects.TryGetValue(objectType, out List<string> values))
                {
                    values = new List<string>();
                    objects.Add(objectType, values);
                }
                values.Add(key);
            }

            internal bool IsFilteredObject(ObjectType objectType, string key)
            {
                // BinarySearch uses the same default string comparer as Sort in Prepare. An
                // unsorted list can miss keys that are present.
                return objects.TryGetValue(objectType, out List<string> values) && (values.BinarySearch(key) >= 0);
            }

            internal bool IsFilteredType(ObjectType type)
            {
                return objects.ContainsKey(type);
            }

            internal void Prepare()
            {
                foreach (KeyValuePair<ObjectType, List<string>> pair in objects)
                {
                    pair.Value.Sort();
                }
            }
        }

        /// <summary>
        /// Holds one server's database-level and server-level selections. Both are created with the
        /// server, so neither is ever null.
        /// </summary>
        private class SelectedServer
        {
            internal SelectedDatabases Databases { get; } = new SelectedDatabases();
            public SelectedObjects ServerObjects { get; } = new SelectedObjects();

            internal void Prepare()
            {
                ServerObjects.Prepare();
                Databases.Prepare();
            }
        }
    }
}
