/*
 * Wraps one Object Explorer node as an IMappedObject. The constructor turns the node's navigation
 * path into server, database, schema, name and object class, and copies the connection details.
 * GetNavigationContext builds that path first, adding a Folder segment with Name and Type when a
 * node's path equals its parent's. NodeContextParser then splits the path into parts, which the
 * constructor walks in order, with later parts overwriting earlier ones. Two static tables map
 * node type names and folder names to SqlObjClass, and the results are checked against
 * ScConnectionInfoEx.SupportedObjectTypes; the node itself is kept as a service provider for later
 * tree lookups.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.Common;
using SelsaRen.SourceControl.Ssms.ContextParser;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC;
using System.Globalization;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal class SsmsNodeContext : IMappedObject
    {
        private readonly string m_server;
        private readonly string m_database;
        private readonly string m_schema;
        private readonly string m_nodeName;
        private readonly string m_nodeType;
        private readonly string m_serverVersion;
        private readonly string m_userName;
        private readonly string m_password;
        private readonly bool m_integratedSecurity;
        private readonly string m_connectionString;
        /// <summary>
        /// The path as built by GetNavigationContext, kept even when parsing it failed.
        /// </summary>
        private readonly string m_fullContext;
        private readonly SqlObjClass m_objectClass;
        /// <summary>
        /// The Type attribute of the last Folder part: a ';'-separated list of node type names,
        /// each optionally followed by a bracketed condition, as GetContainedTypes and
        /// HasSystemObjectFilter read it; null when no Folder part exists.
        /// </summary>
        private readonly string m_queryHint;
        /// <summary>
        /// The node passed to the constructor. INodeInformation and INavigableItem are requested
        /// from it on demand, so those answers reflect the node at call time, not at construction.
        /// </summary>
        private readonly IServiceProvider m_serviceProvider;       

        public SsmsNodeContext(INodeInformation node)
        {
            m_serviceProvider = node;
            string context = SsmsNodeContext.GetNavigationContext(node);

            NodeContextParser parser = new NodeContextParser();
            // A parse failure leaves the list null, so the node fields stay null and m_objectClass
            // keeps its default, while the connection fields below are still filled.
            List<NodeContext> nodeContextParts = null;
            try
            {
                nodeContextParts = parser.Parse(context);
            }
            catch(Exception)
            {
            }

            SqlOlapConnectionInfoBase connection = node.Connection;
            if(nodeContextParts != null)
            {
                // Every part writes m_nodeType and m_objectClass, so both end up describing the
                // last part; name, schema and hint keep the last value any part set.
                foreach(NodeContext partContext in nodeContextParts)
                {
                    m_nodeType = partContext.NodeTypeName;
                    switch(partContext.NodeTypeName)
                    {
                        case "Server":
                            // The server name comes from the connection, not the part. Only a
                            // leading dot is replaced: with machine name HOST, ".\INST" becomes
                            // "HOST\INST" and "." becomes "HOST".
                            string serverName = connection.ServerName;
                            if(serverName.StartsWith("."))
                            {
                                string computerName = serverName.Remove(0, 1);
                                serverName = string.Format("{0}{1}", System.Environment.MachineName, computerName);
                            }
                            m_server = serverName;
                            m_objectClass = SqlObjClass.NoneObj;
                            break;
                        case "Database":
                            m_database = partContext["Name"];
                            m_objectClass = SqlObjClass.NoneObj;
                            break;
                        case "Folder":
                            m_queryHint = partContext["Type"];
                            m_objectClass = SqlObjClass.NoneObj;
                            m_nodeName = partContext["Name"];
                            break;
                        // An unrecognised type sets NoneObj but leaves the name and schema from
                        // earlier parts, so a folder name survives a trailing unknown part.
                        default:
                            m_objectClass = SsmsNodeContext.GetObjectClassFromNodeType(partContext.NodeTypeName);
                            if(SqlObjClass.NoneObj != m_objectClass)
                            {
                                // Schema is written only when this part carries a non-empty one;
                                // otherwise it keeps the value from an earlier part, or null.
                                if(false == string.IsNullOrEmpty(partContext["Schema"]))
                                {
                                    m_schema = partContext["Schema"];
                                }
                                m_nodeName = partContext["Name"];
                            }
                            break;
                    }
                }
            }
            // The version is converted to a string only when present; otherwise null.
            m_serverVersion = (null == connection.ServerVersion ? null : connection.ServerVersion.ToString());
            m_userName = connection.UserName;
            m_password = connection.Password;
            m_integratedSecurity = connection.UseIntegratedSecurity;
            m_connectionString = connection.ConnectionString;
            m_fullContext = context;
        }

        public string Server
        {
            get { return m_server; }
        }

        public string Database
        {
            get { return m_database; }
        }

        public string Schema
        {
            get { return m_schema; }
        }

        public string NodeName
        {
            get	{ return m_nodeName; }
        }
      
        /// <summary>
        /// Same field as NodeName.
        /// </summary>
        public string Name
        {
            get	{ return m_nodeName; }
        }

        /// <summary>
        /// The type name of the last parsed part, such as "Folder" or "StoredProcedure"; null when
        /// parsing failed.
        /// </summary>
        public string NodeType
        {
            get { return m_nodeType; }
        }

        public string ServerVersion
        {
            get { return m_serverVersion; }
        }

        public string UserName
        {
            get { return m_userName; }
        }

        public string Password
        {
            get { return m_password; }
        }

        public bool IntegratedSecurity
        {
            get { return m_integratedSecurity; }
        }

        public string ConnectionString
        {
            get { return m_connectionString; }
        }

        public string FullContext
        {
            get { return m_fullContext; }
        }

        public SqlObjClass ObjectType
        {
            get { return m_objectClass; }
        }

        /// <summary>
        /// Folder nodes only: true when the folder's own hint turns on the IsSystemObject filter,
        /// or when its name begins with "System".
        /// </summary>
        public bool IsSystemObjectsFolder
        {
            get
            {
                if("Folder" != m_nodeType)
                {
                    return false;
                }
                if(SsmsNodeContext.HasSystemObjectFilter(m_queryHint)) return true;
                if(m_nodeName != null && m_nodeName.StartsWith("System")) return true;
                return false;
            }
        }

        /// <summary>
        /// Reads the parent node's live QueryHint rather than this context's parsed fields, so it
        /// answers for an object listed under a system-object filter. It returns false when the
        /// node or its parent is unavailable.
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                INodeInformation info = m_serviceProvider.GetService(typeof (INodeInformation)) as INodeInformation;
                if (info != null)
                {
                    INodeInformation parent = info.Parent;
                    if (parent != null)
                    {
                        string temp = parent["QueryHint"] as string;
                        return SsmsNodeContext.HasSystemObjectFilter(temp);
                    }

                }
                return false;
            }
        }

        private static bool HasSystemObjectFilter(string hint)
        {
            if(hint == null) return false;
            const string attribute = "[@IsSystemObject";
            int index = hint.IndexOf(attribute, StringComparison.Ordinal);
            if(index < 0) return false;
            string rest = hint.Substring(index + attribute.Length).TrimStart();
            if(!rest.StartsWith("=", StringComparison.Ordinal)) return true;
            rest = rest.Substring(1).TrimStart();
            return !(rest.StartsWith("0", StringComparison.Ordinal) || rest.StartsWith("false", StringComparison.OrdinalIgnoreCase));
        }

        public IServiceProvider ServiceProvider
        {
            get { return m_serviceProvider; }
        }

        /// <summary>
        /// True only inside a database, and only for four fixed folder names matched
        /// case-sensitively.
        /// </summary>
        public bool IsObjectGroupFolder
        {
            get
            {
                if(string.IsNullOrEmpty(this.Database)) return false;

                switch (m_nodeName)
                {
                    case "UserProgrammability":
                    case "ServiceBroker":
                    case "StorageNew":
                    case "DatabaseSecurity":
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Maps the folder name and returns the class only when it is listed in
        /// SupportedObjectTypes; non-folder nodes and unknown or unsupported names give NoneObj.
        /// </summary>
        public SqlObjClass GetSupportedTypeFromFolderName()
        {
            if (m_nodeType != "Folder") 
                return SqlObjClass.NoneObj;

            SqlObjClass folderType = GetObjectClassFromFolderName();
            foreach (SqlObjClass supportedType in ScConnectionInfoEx.SupportedObjectTypes)
            {
                if (supportedType == folderType)
                    return folderType;
            }

            return SqlObjClass.NoneObj;

        }

        /// <summary>
        /// The item's Tag holds a WeakReference to the tree node, which may already be collected.
        /// The result is null when the service, the reference or its target is missing, or the
        /// target is not a TreeNode.
        /// </summary>
        public TreeNode GetTreeNode()
        {
            INavigableItem item = m_serviceProvider.GetService(typeof(INavigableItem)) as INavigableItem;
            if(item != null)
            {
                WeakReference weakTreeNode = item.Tag as WeakReference;
                if(weakTreeNode != null && weakTreeNode.IsAlive) return weakTreeNode.Target as TreeNode;
            }

            return null;
        }

        public INavigableItem GetNavigableItem()
        {
            INavigableItem item = m_serviceProvider.GetService(typeof(INavigableItem)) as INavigableItem;
            return item;
        }

        /// <summary>
        /// The same lookup as GetTreeNode, but for an item the caller already holds.
        /// </summary>
        public TreeNode GetTreeNodeFromNavigableItem(INavigableItem item)
        {
            if (item != null)
            {
                WeakReference weakTreeNode = item.Tag as WeakReference;
                if (weakTreeNode != null && weakTreeNode.IsAlive) return weakTreeNode.Target as TreeNode;
            }

            return null;
        }

        public SqlObjClass[] GetContainedTypes()
        {
            List<SqlObjClass> containedTypes = new List<SqlObjClass>();
            SqlObjClass[] supportedTypes = ScConnectionInfoEx.SupportedObjectTypes;

            if("Folder" == m_nodeType)
            {
                if(m_queryHint != null)
                {
                    string[] folderTypes = m_queryHint.Split(new char[] { ';' });
                    foreach(string folderType in folderTypes)
                    {
                        int bracket = folderType.IndexOf('[');
                        // A '[' at position 0 keeps the whole entry, which then maps to NoneObj.
                        string containType = (bracket > 0 ? folderType.Substring(0, bracket) : folderType);

                        SqlObjClass objClass = SsmsNodeContext.GetObjectClassFromNodeType(containType);
                        foreach(SqlObjClass supportedType in supportedTypes)
                        {
                            if(supportedType == objClass)
                            {
                                containedTypes.Add(objClass);
                                break;
                            }
                        }
                    }
                }
                else if(m_nodeName != null)
                {
                    SqlObjClass objClass = SsmsNodeContext.GetObjectClassFromFolderName(m_nodeName);
                    foreach(SqlObjClass supportedType in supportedTypes)
                    {
                        if(supportedType == objClass)
                        {
                            containedTypes.Add(objClass);
                            break;
                        }
                    }
                }
            }

            return containedTypes.ToArray();
        }

        /// <summary>
        /// Folder nodes map their name and any other node gives NoneObj; unlike
        /// GetSupportedTypeFromFolderName, there is no support check.
        /// </summary>
        public SqlObjClass GetObjectClassFromFolderName()
        {
            return ("Folder" == m_nodeType ? SsmsNodeContext.GetObjectClassFromFolderName(m_nodeName) : SqlObjClass.NoneObj);
        }

        private static string GetNavigationContext(INodeInformation nodeInfo)
        {
            string context = nodeInfo.Context;
            if(nodeInfo.Parent != null && nodeInfo.Context == nodeInfo.Parent.Context)
            {
                string uniqueName = nodeInfo["UniqueName"] as string;
                if(string.IsNullOrEmpty(uniqueName))
                {
                    uniqueName = nodeInfo.Name;
                }

                string queryHint = nodeInfo["QueryHint"] as string;
                if(string.IsNullOrEmpty(queryHint))
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}']", nodeInfo.Context, SsmsNodeContext.EscapeString(uniqueName));
                }
                return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}' and @Type='{2}']", nodeInfo.Context, SsmsNodeContext.EscapeString(uniqueName), SsmsNodeContext.EscapeString(queryHint));
            }

            return context;
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted attribute: "a'b" becomes
        /// "a''b". The text must not be null.
        /// </summary>
        private static string EscapeString(string text)
        {
            StringBuilder builder = new StringBuilder();
            foreach(char c in text)
            {
                builder.Append(c);
                if('\'' == c)
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Maps node type names, with or without a "ServiceBroker/" prefix, to object classes;
        /// several names share one class, such as Table and FileTable. Unknown names and null give
        /// NoneObj. The pairs agree with the folder table: BrokerService and the folder Services
        /// both give ServiceQueueObj.
        /// </summary>
        private static SqlObjClass GetObjectClassFromNodeType(string nodeType)
        {
            switch (nodeType)
            {
                case "ApplicationRole":
                    return SqlObjClass.ApplicationObj;
                case "AsymmetricKey":
                    return SqlObjClass.AsymmetricKeyObj;
                case "Certificate":
                    return SqlObjClass.CertificateObj;
                case "DdlTrigger":
                    return SqlObjClass.DatabaseDdlTriggerObj;
                case "Default":
                    return SqlObjClass.DefaultObj;
                case "FullTextCatalog":
                    return SqlObjClass.FullTextCatalogObj;
                case "FullTextStopList":
                    return SqlObjClass.FullTextStopListObj;
                case "PartitionScheme":
                    return SqlObjClass.PartitionSchemeObj;
                case "PartitionFunction":
                    return SqlObjClass.PartitionFunctionObj;
                case "Role":
                    return SqlObjClass.RoleObj;
                case "Rule":
                    return SqlObjClass.RuleObj;
                case "BrokerService":
                case "ServiceBroker/BrokerService":
                    return SqlObjClass.ServiceQueueObj;
                case "MessageType":
                case "ServiceBroker/MessageType":
                    return SqlObjClass.ServiceMessageTypeObj;
                case "RemoteServiceBinding":
                case "ServiceBroker/RemoteServiceBinding":
                    return SqlObjClass.RemoteServiceBindingObj;
                case "ServiceContract":
                case "ServiceBroker/ServiceContract":
                    return SqlObjClass.ServiceContractObj;
                case "ServiceQueue":
                case "ServiceBroker/ServiceQueue":
                    return SqlObjClass.ServiceMessageQueueObj;
                case "ServiceRoute":
                case "ServiceBroker/ServiceRoute":
                    return SqlObjClass.ServiceRouteObj;
                case "SearchPropertyList":
                    return SqlObjClass.SearchPropertyListObj;
                case "Sequence":
                    return SqlObjClass.SquenceObj;
                case "Schema":
                    return SqlObjClass.SchemaObj;
                case "SqlAssembly":
                    return SqlObjClass.AssemblyObj;
                case "StoredProcedure":
                    return SqlObjClass.StoreProcObj;
                case "SymmetricKey":
                    return SqlObjClass.SymmetricKeyObj;
                case "Synonym":
                    return SqlObjClass.SynonymObj;
                case "Table":
                case "FileTable":
                    return SqlObjClass.TableObj;
                case "View":
                    return SqlObjClass.ViewObj;
                case "User":
                    return SqlObjClass.UserObj;
                case "UserDefinedAggregate":
                case "UserDefinedFunction":
                    return SqlObjClass.FunctionObj;
                case "UserDefinedType":
                case "UserDefinedDataType":
                case "UserDefinedTableType":
                    return SqlObjClass.UserDataTypeObj;
                case "XmlSchemaCollection":
                    return SqlObjClass.XmlSchemaObj;
                case "Trigger":
                    return SqlObjClass.TriggereObj;
                default:
                    return SqlObjClass.NoneObj;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and null or unknown names give NoneObj.
        /// "Functions" and "UsrDbFunctions" share a class, as do "UserTables" and "FileTables".
        /// </summary>
        public static SqlObjClass GetObjectClassFromFolderName(string nodeName)
        {
            switch (nodeName)
            {
                case "Assemblies":
                    return SqlObjClass.AssemblyObj;
                case "Certificates":
                    return SqlObjClass.CertificateObj;
                case "Contracts":
                    return SqlObjClass.ServiceContractObj;
                case "DatabaseTriggers":
                    return SqlObjClass.DatabaseDdlTriggerObj;
                case "Defaults":
                    return SqlObjClass.DefaultObj;
                case "FullTextCatalogs":
                    return SqlObjClass.FullTextCatalogObj;
                case "FullTextStopLists":
                    return SqlObjClass.FullTextStopListObj;
                case "Functions":
                case "UsrDbFunctions":
                    return SqlObjClass.FunctionObj;
                case "MessageTypes":
                    return SqlObjClass.ServiceMessageTypeObj;
                case "PartitionSchemes":
                    return SqlObjClass.PartitionSchemeObj;
                case "PartitionFunctions":
                    return SqlObjClass.PartitionFunctionObj;
                case "Queues":
                    return SqlObjClass.ServiceMessageQueueObj;
                case "RemoteServiceBindings":
                    return SqlObjClass.RemoteServiceBindingObj;
                case "Routes":
                    return SqlObjClass.ServiceRouteObj;
                case "Rules":
                    return SqlObjClass.RuleObj;
                case "SearchPropertyLists":
                    return SqlObjClass.SearchPropertyListObj;
                case "Sequences":
                    return SqlObjClass.SquenceObj;
                case "Services":
                    return SqlObjClass.ServiceQueueObj;
                case "Schemas":
                    return SqlObjClass.SchemaObj;
                case "StoredProcedures":
                    return SqlObjClass.StoreProcObj;
                case "Synonyms":
                    return SqlObjClass.SynonymObj;
                case "Types":
                    return SqlObjClass.UserDataTypeObj;
                case "Users":
                    return SqlObjClass.UserObj;
                case "UserTables":
                case "FileTables":
                    return SqlObjClass.TableObj;
                case "Views":
                    return SqlObjClass.ViewObj;
                case "XMLSchemaCollections":
                    return SqlObjClass.XmlSchemaObj;
                default:
                    return SqlObjClass.NoneObj;
            }
        }
    }
}
