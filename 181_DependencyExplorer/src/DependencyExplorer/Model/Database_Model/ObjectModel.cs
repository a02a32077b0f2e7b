/*
 * Holds one database object as a serializable record: where it lives (server, database, schema),
 * how it is identified (id, name, class), its script text and a list of dependency records. Each
 * property is a plain get/set over a private field, with no checks. SetObjectType is the only
 * logic. It turns an ItemClass value into a readable label, stores it in the same field that backs
 * ObjectType, and returns it. Because both write one field, whichever of SetObjectType or the
 * ObjectType setter runs last wins. It does not touch ObjectClass or ObjectClassName, so callers
 * must set those separately.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency;

namespace DependencyExplorer.Model.Database_Model
{
    /// <summary>
    /// Marked serializable so the whole object graph can be serialized by field, including the
    /// dependency list; DependencyModel must be serializable too for that to succeed.
    /// </summary>
    [Serializable]
    public class ObjectModel
    {
        private string m_databaseName;
        /// <summary>
        /// Not initialised here, so Dependencies is null until a caller assigns a list; code that
        /// enumerates it must assign it first or check for null.
        /// </summary>
        private IList<DependencyModel> m_dependencies;
        /// <summary>
        /// ObjectClass, ObjectClassName and the label in m_objectType are independent fields;
        /// nothing in this class keeps them consistent with one another.
        /// </summary>
        private ItemClass m_objectClass;
        private string m_objectClassName;
        private int m_objectId;
        private string m_objectName;
        /// <summary>
        /// Shared by the ObjectType property and SetObjectType.
        /// </summary>
        private string m_objectType;
        private string m_schemaName;
        private string m_script;
        private string m_serverName;

        public string DatabaseName {
            get { return m_databaseName; }
            set { m_databaseName = value; }
        }

        public IList<DependencyModel> Dependencies {
            get { return m_dependencies; }
            set { m_dependencies = value; }
        }

        public ItemClass ObjectClass {
            get { return m_objectClass; }
            set { m_objectClass = value; }
        }

        public string ObjectClassName {
            get { return m_objectClassName; }
            set { m_objectClassName = value; }
        }

        public int ObjectId {
            get { return m_objectId; }
            set { m_objectId = value; }
        }

        public string ObjectName {
            get { return m_objectName; }
            set { m_objectName = value; }
        }

        public string ObjectType {
            get { return m_objectType; }
            set { m_objectType = value; }
        }

        public string SchemaName {
            get { return m_schemaName; }
            set { m_schemaName = value; }
        }

        public string Script {
            get { return m_script; }
            set { m_script = value; }
        }

        public string ServerName {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        /// <summary>
        /// Maps the class to a display label, writes it to m_objectType and returns that field, so
        /// a caller can store and use the label in one step. For example, ItemClass.Stats gives
        /// "Statistics" and ItemClass.DdlTr gives "Ddl trigger".
        /// </summary>
        internal string SetObjectType(ItemClass objectType)
        {
                switch (objectType)
                {
                    // Unknown writes nothing, so the method returns whatever label was stored
                    // before, which is null on a new instance.
                    case ItemClass.Unknown:
                        break;
                    // Column falls through to the Table case, so a column is labelled "Table".
                    case ItemClass.Table:
                    case ItemClass.Column:
                        m_objectType = ("Table");
                        break;
                    case ItemClass.Procedure:
                        m_objectType = ("Procedure");
                        break;
                    case ItemClass.Rule:
                        m_objectType = ("Rule");
                        break;
                    case ItemClass.View:
                        m_objectType = ("View");
                        break;
                    case ItemClass.Default:
                        m_objectType = ("Default");
                        break;
                    case ItemClass.Function:
                        m_objectType = ("Function");
                        break;
                    case ItemClass.Trigger:
                        m_objectType = ("Trigger");
                        break;
                    case ItemClass.User:
                        m_objectType = ("User");
                        break;
                    case ItemClass.Stats:
                        m_objectType = ("Statistics");
                        break;
                    case ItemClass.Sequence:
                        m_objectType = ("Sequence");
                        break;
                    case ItemClass.Type:
                        m_objectType = ("Type");
                        break;
                    case ItemClass.Index:
                        m_objectType = ("Index");
                        break;
                    case ItemClass.Schema:
                        m_objectType = ("Schema");
                        break;
                    case ItemClass.Queue:
                        m_objectType = ("Queue");
                        break;
                    case ItemClass.Synonym:
                        m_objectType = ("Synonym");
                        break;
                    case ItemClass.DdlTr:
                        m_objectType = ("Ddl trigger");
                        break;
                    case ItemClass.Credential:
                        m_objectType = ("Credential");
                        break;
                    case ItemClass.Constraint:
                        m_objectType = ("Constraint");
                        break;
                    case ItemClass.ClMember:
                        m_objectType = ("Class member");
                        break;
                    case ItemClass.Application:
                        m_objectType = ("Application role");
                        break;
                    case ItemClass.AssemblyCls:
                        m_objectType = ("Assembly");
                        break;
                    case ItemClass.Aggregate:
                        m_objectType = ("Aggregate");
                        break;
                    case ItemClass.Message:
                        m_objectType = ("Message type");
                        break;
                    case ItemClass.Contract:
                        m_objectType = ("Contract");
                        break;
                    case ItemClass.Service:
                        m_objectType = ("Service");
                        break;
                    case ItemClass.Route:
                        m_objectType = ("Route");
                        break;
                    case ItemClass.Binding:
                        m_objectType = ("Remote service binding");
                        break;
                    case ItemClass.Catalog:
                        m_objectType = ("Fulltext catalog");
                        break;
                    case ItemClass.Event:
                        m_objectType = ("Event");
                        break;
                    // FileGrp, Log, Transform, DataSpace, Distribution and AlterFt store an empty
                    // label instead of keeping the old one, so after these the result is an empty
                    // string, never null or a stale label.
                    case ItemClass.FileGrp:
                        m_objectType = "";
                        break;
                    case ItemClass.Log:
                        m_objectType = "";
                        break;
                    case ItemClass.Transform:
                        m_objectType = "";
                        break;
                    case ItemClass.SymmKey:
                        m_objectType = ("Symmetric key");
                        break;
                    case ItemClass.AssyKey:
                        m_objectType = ("Asymmetric key");
                        break;
                    case ItemClass.Certif:
                        m_objectType = ("Certificate");
                        break;
                    case ItemClass.Xml:
                        m_objectType = ("Xml schema collection");
                        break;
                    case ItemClass.DataSpace:
                        m_objectType = "";
                        break;
                    case ItemClass.PartitionFunc:
                        m_objectType = ("Partition function");
                        break;
                    case ItemClass.PartitionScheme:
                        m_objectType = ("Partition scheme");
                        break;
                    case ItemClass.Role:
                        m_objectType = ("Role");
                        break;
                    case ItemClass.Distribution:
                        m_objectType = "";
                        break;
                    case ItemClass.CreateFtIndex:
                        m_objectType = ("Create FT index statement");
                        break;
                    case ItemClass.CreateFtStopList:
                        m_objectType = ("Create FT stop list statement");
                        break;
                    case ItemClass.AlterFt:
                        m_objectType = "";
                        break;
                    case ItemClass.FtSignature:
                        m_objectType = ("Fulltext stop list");
                        break;
                    case ItemClass.ExternalDataSource:
                        m_objectType = ("External data source");
                        break;
                    case ItemClass.ExternalFileFormat:
                        m_objectType = ("External file format");
                        break;
                    // Any ItemClass value not listed above behaves like Unknown: the stored label
                    // is left unchanged and returned.
                    default:
                        break;
                }

            return m_objectType;
        }
    }
}
