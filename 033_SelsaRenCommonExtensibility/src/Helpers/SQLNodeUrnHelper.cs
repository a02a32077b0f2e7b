/*
 * Resolves the SMO URN and parent URN of an object-explorer node from a loosely spelled object
 * type, schema, name and parent name, then stores them on the node. SetURN is the entry point: it
 * checks a static cache keyed by connection string and the raw inputs, and on a miss builds an SMO
 * Server through GetSMOServer, opens the session's database and dispatches on the type string to
 * GetURN or GetParameterUrn. Both helpers walk SMO collections by property name and return the Urn
 * object or null. Successful lookups are kept in the static cache; failed ones are logged and not
 * cached, so they are tried again on the next call.
 */
using SelsaRen.Common.Extensibility.DataCollector.Data;
using SelsaRen.Common.Extensibility.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Holds no state except m_urnCache, which SetURN shares across all nodes and sessions.
    /// </summary>
    public static class SQLNodeUrnHelper
    {
        /// <summary>
        /// Maps a lookup key to the pair (urn, parentUrn); Item2 may be null when the SMO object
        /// had no Parent. The key is built from the type string as passed in, before the switch
        /// reassigns it, so "Table" and "User table" for the same object occupy separate entries.
        /// </summary>
        internal static Dictionary<UrnCacheKey, Tuple<string, string>> m_urnCache = new Dictionary<UrnCacheKey, Tuple<string, string>>();

        // Gets Urn and Parent Urn if possible
        internal static void SetURN(EFCurrentSession cs, string type, string schema, string name, string parentName, SQLNode node)
        {
            // temp holds the SMO Urn object found on a cache miss; urn and parentUrn hold the
            // strings that end up on the node.
            object temp = null;
            string urn = null;
            string parentUrn = null;

            // A node that already carries a URN is left as is, so repeated calls for that node
            // skip both the cache and SMO.
            if (!String.IsNullOrEmpty(node.Urn))
                return;
            // Databases are skipped before any lookup; the test is an exact, case-sensitive match
            // on the raw type, so "database" would fall through to the switch and match no case.
            if ("Database" == type)
                return;

            // The dictionary compares keys with the default struct field-by-field equality, so all
            // five strings must match, including the original connection string.
            UrnCacheKey cacheKey = new UrnCacheKey(cs.ConnectionStringOriginal, type, schema, name, parentName);
            if (m_urnCache.ContainsKey(cacheKey))
            {
                // On a cache hit temp stays null, so only the last block below runs and copies the
                // cached values onto the node.
                urn = m_urnCache[cacheKey].Item1;
                parentUrn = m_urnCache[cacheKey].Item2;
            }
            else
            {
                try
                {
                    // A new SMO Server is built from the session's connection details on every
                    // cache miss.
                    var serverobject = GetSMOServer(cs);
                    object databases = serverobject.GetProperty("Databases");

                    // All lookups below run inside the session's current database, fetched by name
                    // from the server's Databases collection.
                    object db = databases.GetProperty("Item", new object[] { cs.Session.DatabaseName }, new Type[] { typeof(string) });

                    object trigger = null;
                    // Several spellings of a type share one SMO collection; the last argument to
                    // GetURN selects how that collection is indexed.
                    switch (type)
                    {
                        case "Table":
                        case "User table":
                        case "System table":
                            type = "Table";
                            temp = GetURN(name, schema, db, "Tables", 1);
                            break;
                        case "Procedure":
                        case "Stored procedure":
                            type = "Procedure";
                            temp = GetURN(name, schema, db, "StoredProcedures", 1);
                            break;
                        case "Function":
                        case "User function":
                        case "Table function":
                        case "Inline table function":
                            type = "Function";
                            temp = GetURN(name, schema, db, "UserDefinedFunctions", 1);
                            break;
                        case "Parameter":
                        case "Procedure parameter":
                        case "Function parameter":
                            type = "Parameter";
                            // Parameters are searched under stored procedures first and then under
                            // user-defined functions, with parentName naming the procedure or
                            // function.
                            temp = GetParameterUrn(name, schema, db, parentName, "StoredProcedures", "Parameters", "UserDefinedFunctions");
                            break;
                        case "Column":
                        case "Table column":
                            type = "Column";
                            // Columns, indexes, checks and foreign keys use the same pattern,
                            // trying Tables first and Views second.
                            temp = GetParameterUrn(name, schema, db, parentName, "Tables", "Columns", "Views");
                            break;
                        case "DDLTrigger":
                            type = "DDL Trigger";
                            // DDL triggers are read from the database's own Triggers collection by
                            // name only, not from a table.
                            temp = GetURN(name, schema, db, "Triggers", 2);
                            break;
                        case "Trigger":
                            // Table triggers hang off a table, so the parent table is fetched by
                            // parentName and schema first; a missing table or trigger breaks out
                            // with temp still null.
                            object parentTable = db.GetProperty("Tables").GetProperty("Item", new object[] { parentName, schema }, new Type[] { typeof(string), typeof(string) });
                            if (parentTable == null)
                                break;
                            trigger = parentTable.GetProperty("Triggers").GetProperty("Item", new object[] { name }, new Type[] { typeof(string) });
                            if (trigger == null)
                                break;
                            temp = trigger.GetProperty("Urn");
                            break;
                        case "Index":
                            type = "Index";
                            temp = GetParameterUrn(name, schema, db, parentName, "Tables", "Indexes", "Views");
                            break;
                        case "Assembly":
                            type = "Assembly";
                            temp = GetURN(name, schema, db, "Assemblies", 2);
                            break;
                        case "Asymmetric key":
                        case "AsymmetricKey":
                            type = "Asymetric key";
                            temp = GetURN(name, schema, db, "AsymmetricKeys", 2);
                            break;
                        case "Certificate":
                            type = "Certificate";
                            temp = GetURN(name, schema, db, "Certificates", 2);
                            break;
                        case "Contract":
                            type = "Contract";
                            // Service Broker objects such as contracts, message types, queues,
                            // routes, services and remote service bindings use mode 3, which reads
                            // them through db.ServiceBroker.
                            temp = GetURN(name, schema, db, "ServiceContracts", 3);
                            break;
                        case "Check":
                            type = "Checks";
                            temp = GetParameterUrn(name, schema, db, parentName, "Tables", "Checks", "Views");
                            break;
                        case "DataType":
                            type = "DataType";
                            temp = GetURN(name, schema, db, "UserDefinedDataTypes", 2);
                            // Data types are tried first as scalar user types by name only, then
                            // as table types by name and schema.
                            if (temp == null)
                                temp = GetURN(name, schema, db, "UserDefinedTableTypes", 1);
                            break;
                        case "Default":
                            type = "Default";
                            temp = GetURN(name, schema, db, "Defaults", 2);
                            break;
                        case "Foreign key":
                            type = "ForeignKey";
                            temp = GetParameterUrn(name, schema, db, parentName, "Tables", "ForeignKeys", "Views");
                            break;
                        case "Full text catalog":
                        case "FulltextCatalog":
                            type = "Full text catalog";
                            temp = GetURN(name, schema, db, "FullTextCatalogs", 2);
                            break;
                        case "Message type":
                        case "MessageType":
                            type = "Message type";
                            temp = GetURN(name, schema, db, "MessageTypes", 3);
                            break;
                        case "Partition function":
                        case "PartitionFunction":
                            type = "Partition function";
                            temp = GetURN(name, schema, db, "PartitionFunctions", 2);
                            break;
                        case "Partition schema":
                            type = "Partition schema";
                            temp = GetURN(name, schema, db, "PartitionSchemas", 2);
                            break;
                        case "Queue":
                            type = "Queue";
                            temp = GetURN(name, schema, db, "Queues", 3);
                            break;
                        case "Remote Service Binding":
                        case "RemoteServiceBinding":
                            type = "Remote service binding";
                            temp = GetURN(name, schema, db, "RemoteServiceBindings", 3);
                            break;
                        case "Role":
                            type = "Role";
                            temp = GetURN(name, schema, db, "Roles", 2);
                            break;
                        case "Route":
                            type = "Route";
                            temp = GetURN(name, schema, db, "Routes", 3);
                            break;
                        case "Rule":
                            type = "Rule";
                            temp = GetURN(name, schema, db, "Rules", 2);
                            break;
                        case "Schema":
                            temp = GetURN(name, schema, db, "Schemas", 2);
                            break;
                        case "SecurityPolicy":
                            type = "SecurityPolicies";
                            // Security policies are looked up under the fixed schema "Security"
                            // instead of the caller's schema.
                            temp = GetURN(name, "Security", db, "SecurityPolicies", 1);
                            break;
                        case "Service":
                            type = "Service";
                            temp = GetURN(name, schema, db, "Services", 3);
                            break;
                        case "Symmetric key":
                        case "SymmetricKey":
                            type = "SymmetricKey";
                            temp = GetURN(name, schema, db, "SymmetricKeys", 2);
                            break;
                        case "Synonym":
                            type = "Synonym";
                            temp = GetURN(name, schema, db, "Synonyms", 1);
                            break;
                        case "User Function":
                        case "User defined function":
                        case "System function":
                            temp = GetURN(name, schema, db, "UserDefinedFunctions", 1);
                            break;
                        case "View":
                            temp = GetURN(name, schema, db, "Views", 1);
                            break;
                        case "Xml schema collection":
                        case "XmlSchemaCollection":
                            temp = GetURN(name, schema, db, "XmlSchemaCollections", 1);
                            break;
                        case "User":
                            temp = GetURN(name, schema, db, "Users", 2);
                            break;
                        case "Full text stoplist":
                        case "FulltextStopList":
                            type = "Full text stoplist";
                            temp = GetURN(name, schema, db, "FullTextStopLists", 2);
                            break;
                        case "Sequence":
                            type = "Sequence";
                            temp = GetURN(name, schema, db, "Sequences", 1);
                            break;
                        case "Search Property List":
                        case "SearchPropertyList":
                            type = "Search property list";
                            temp = GetURN(name, schema, db, "SearchPropertyLists", 2);
                            break;
                    }

                    // A null temp here means no lookup matched or the type label matched no case;
                    // nothing is cached, so the same lookup runs again on the next call.
                    if (temp == null)
                    {
                        // Objects in the sys schema get their own message instead of the generic
                        // not-found one.
                        if (schema == "sys")
                            ExtensibilityLogger.Instance.Error("Navigate to object explorer node doesn't support system objects");
                        else
                            ExtensibilityLogger.Instance.Error("{0} object was not found in object explorer nodes", name);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the SMO calls is logged and swallowed; temp stays null,
                    // so the node is left unchanged.
                    ExtensibilityLogger.Instance.Error("Error during URN calculation");
                    ExtensibilityLogger.Instance.Exception(ex);
                }
            }

            // temp is only set on a cache miss, so the new values are cached here.
            if (temp != null)
            {
                // The URN string is the Urn object's string form; its Parent property, when
                // present, gives the URN one level up, such as a column's table.
                urn = temp.ToString();

                object uOperator = temp.GetProperty("Parent");
                if (uOperator != null)
                {
                    parentUrn = uOperator.ToString();
                }

                // Stored even when parentUrn is null, so a later cache hit sets only node.Urn.
                m_urnCache[cacheKey] = new Tuple<string, string>(urn, parentUrn);
            }

            if (urn != null)
            {
                node.Urn = urn;
                // A null or empty parent URN never overwrites a ParentUrn the node already has.
                if (!String.IsNullOrEmpty(parentUrn))
                    node.ParentUrn = parentUrn;

                // The matching SSMS tree node is searched only when none is attached yet and the
                // node has an Owner to search through.
                if (node.SsmsDataNode == null && !String.IsNullOrEmpty(node.Urn) && node.Owner != null)
                {
                    node.SsmsDataNode = node.Owner.FindSSMSNodeByUrn(node.Urn);
                }
            }
        }

        /// <summary>
        /// Returns the SMO Urn object of one named object in db, or null. Enum selects the lookup:
        /// 1 indexes db.&lt;type&gt; by name and schema, 2 by name only, 3 reads
        /// db.ServiceBroker.&lt;type&gt; by name, and any other value returns null. For example
        /// GetURN("Orders", "dbo", db, "Tables", 1) reads db.Tables.Item("Orders", "dbo").Urn.
        /// </summary>
        internal static object GetURN(string name, string schema, object db, string type, int Enum)
        {
            object temp = null;
            object uOperator = null;
            if (Enum == 1)
                uOperator = db.GetProperty(type).GetProperty("Item", new object[] { name, schema }, new Type[] { typeof(string), typeof(string) });
            else if (Enum == 2)
                uOperator = db.GetProperty(type).GetProperty("Item", new object[] { name }, new Type[] { typeof(string) });
            else if (Enum == 3)
                uOperator = db.GetProperty("ServiceBroker").GetProperty(type).GetProperty("Item", new object[] { name }, new Type[] { typeof(string) });

            // Only a found object yields its Urn; otherwise null goes back to SetURN.
            if (uOperator != null)
                temp = uOperator.GetProperty("Urn");

            return temp;
        }

        /// <summary>
        /// Finds a child object such as a parameter, column, index, check or foreign key by name
        /// under a parent. The parent is looked up in parentType by parentName and schema, and in
        /// parentType2 only when that returns null; the collection named by type is then scanned
        /// for an item whose Name equals name exactly, case included. If the parent is found in
        /// parentType but has no matching child, parentType2 is not tried and null is returned.
        /// Example: column Id of view dbo.V1 is looked for in Tables first, then in Views.Columns.
        /// </summary>
        private static object GetParameterUrn(string name, string schema, object db, string parentName, string parentType, string type, string parentType2)
        {
            object temp = null;
            object uOperator = null;
            temp = db.GetProperty(parentType).GetProperty("Item", new object[] { parentName, schema }, new Type[] { typeof(string), typeof(string) });
            if (temp != null)
            {
                foreach (object item in temp.GetProperty(type) as System.Collections.IEnumerable)
                {
                    // Items whose Name is not a string are skipped, and the first match ends the
                    // scan.
                    string itemName = item.GetProperty("Name") as string;
                    if (itemName != null && itemName == name)
                    {
                        uOperator = item.GetProperty("Urn");
                        return uOperator;
                    }
                }
            }
            else
            {
                temp = db.GetProperty(parentType2).GetProperty("Item", new object[] { parentName, schema }, new Type[] { typeof(string), typeof(string) });
                if (temp != null)
                {
                    foreach (object item in temp.GetProperty(type) as System.Collections.IEnumerable)
                    {
                        string itemName = item.GetProperty("Name") as string;
                        if (itemName != null && itemName == name)
                        {
                            uOperator = item.GetProperty("Urn");
                            return uOperator;
                        }
                    }
                }
            }
            return uOperator;
        }

        /// <summary>
        /// Builds an SMO Server object by reflection over assemblies already loaded into the
        /// AppDomain. Returns null when no loaded assembly name contains the ConnectionInfo name,
        /// or when any step throws, in which case the exception is logged.
        /// </summary>
        internal static object GetSMOServer(EFCurrentSession session)
        {
            try
            {
                // Matches on a substring of the assembly's simple name and takes the first loaded
                // assembly that matches.
                var mgmtAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name.Contains("Microsoft.SqlServer.ConnectionInfo"));
                if (mgmtAssembly != null)
                {
                    var sqlConnInfoType = mgmtAssembly.GetType("Microsoft.SqlServer.Management.Common.SqlConnectionInfo");
                    var serverConnType = mgmtAssembly.GetType("Microsoft.SqlServer.Management.Common.ServerConnection");

                    var authMethodEnum = mgmtAssembly.GetType("Microsoft.SqlServer.Management.Common.SqlConnectionInfo+AuthenticationMethod");
                    // The connection info starts from the session's server name only; trusted
                    // sessions skip the block below and keep the constructor's settings.
                    var connInfo = sqlConnInfoType.GetConstructor(new Type[] { typeof(string) }).Invoke(new object[] { session.Session.ServerName });
                    if (!session.Session.TrustedConnection)
                    {
                        connInfo.SetProperty("UseIntegratedSecurity", false);
                        connInfo.SetProperty("UserName", session.Session.Login);
                        connInfo.SetProperty("Password", session.Session.Password);
                        connInfo.SetProperty("Authentication", session.Session.AuthenticationMethod);
                        // Active Directory interactive sign-in also sets the universal-auth flag
                        // and then replaces the Authentication value assigned just above.
                        if (session.Session.AuthenticationMethod == Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
                        {
                            connInfo.SetProperty("IsActiveDirectoryUniversalAuth",true);
                            connInfo.SetProperty("Authentication", 5);
                            //IsActiveDirectoryUniversalAuth was added to higher versions of SMO, set Authentication to ActiveDirectoryUniversal for lower versions
                        }
                    }
                    // Each constructor takes the object built before it: SqlConnectionInfo, then
                    // ServerConnection, then the SMO Server.
                    var sn = serverConnType.GetConstructor(new Type[] { sqlConnInfoType }).Invoke(new object[] { connInfo });

                    var smoAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name.Contains("Microsoft.SqlServer.Smo"));
                    var smoServerType = smoAssembly.GetType("Microsoft.SqlServer.Management.Smo.Server");
                    var server = smoServerType.GetConstructor(new Type[] { serverConnType }).Invoke(new object[] { sn });
                    return server;
                }
            }
            catch(Exception ex) 
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
            return null;
        }

        /// <summary>
        /// Used only as a dictionary key; it defines no Equals or GetHashCode of its own, so
        /// lookups rely on ValueType's default comparison of all five private fields.
        /// </summary>
        internal struct UrnCacheKey
        {
            public UrnCacheKey(string cs, string type, string schema, string name, string parentName)
            {
                ConnectionString = cs;
                Type = type;
                Schema = schema;
                Name = name;
                ParentName = parentName;
            }
            private string ConnectionString;
            private string Type;
            private string Schema;
            private string Name;
            private string ParentName;
        }

    }
}
