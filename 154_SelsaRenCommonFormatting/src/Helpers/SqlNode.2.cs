/*
 * Describes one database object: its name, schema, type, optional parent, a sub-object URN, and
 * the Session used to reach its database. A node is built from plain strings, from a scripted
 * ISqlObject or from an ISqlSubObject, each through a private Init overload that fills the same
 * properties. Server, Database, UserName and Password read and write the Session directly, so they
 * share its rules, such as an empty login turning into a trusted connection. For temporal history
 * tables the object-based routes search the scripter's table list to record which system-versioned
 * table owns the history table.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Helpers
{
    public class SqlNode
    {
        /// <summary>
        /// Replaced by every Init; the string overload substitutes a new Session for null, while
        /// the object overloads store the given session as is, so the forwarding properties then
        /// need a non-null session.
        /// </summary>
        Session m_session = new Session();
        /// <summary>
        /// Empty means no schema was given; the getter then reports dbo.
        /// </summary>
        private string m_schemaName = string.Empty;
        /// <summary>
        /// Stays empty unless an Init overload derives it, always in the form left=right.
        /// </summary>
        private string m_subUrn = string.Empty;

        /// <summary>
        /// Server name
        /// </summary>
        public string Server
        {
            get
            {
                return m_session.ServerName;
            }
            set
            {
                m_session.ServerName = value;
            }
        }

        /// <summary>
        /// Database name
        /// </summary>
        public string Database
        {
            get
            {
                return m_session.DatabaseName;
            }
            set
            {
                m_session.DatabaseName = value;
            }
        }

        /// <summary>
        /// Username
        /// </summary>
        public string UserName
        {
            get
            {
                return m_session.Login;
            }
            set
            {
                // Goes through Session.Login, so an empty user name is stored as null and switches
                // the session to a trusted connection.
                m_session.Login = value;
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get
            {
                return m_session.Password;
            }
            set
            {
                m_session.Password = value;
            }
        }

        /// <summary>
        /// Object name
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Schema name
        /// </summary>
        public string SchemaName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_schemaName))
                {
                    return m_schemaName;
                }

                // Covers both null and empty, so a node created with schemaName "" reports dbo,
                // which also feeds IsSystemObject.
                return "dbo"; //Default schema name
            }
            set
            {
                m_schemaName = value;
            }
        }

        /// <summary>
        /// Parent name
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// Parent schema name
        /// </summary>
        public string ParentSchemaName { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Parent type
        /// </summary>
        public string ParentType { get; set; }

        /// <summary>
        /// Gets or sets the current session.
        /// </summary>
        /// <value>The current session.</value>
        public Session Session
        {
            get { return m_session; }
            set { m_session = value; }
        }

        /// <summary>
        /// Determines whether this object is system object
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                // Uses the defaulted schema, so a node with no schema and object name sysdiagrams
                // counts as a system object, as does any object in the cdc, sys or
                // INFORMATION_SCHEMA schema.
                return SqlHelper.IsSystemObject(SchemaName, ObjectName);
            }
        }

        /// <summary>
        /// Determines is sub object
        /// </summary>
        public bool IsSubObject
        {
            get
            {
                // Only ParentName decides; the object-based routes set it for triggers and for
                // sub-objects that have a parent.
                return !string.IsNullOrEmpty(ParentName);
            }
        }

        /// <summary>
        /// Sub object URN
        /// </summary>
        public string SubUrn
        {
            get
            {
                return m_subUrn;
            }
        }

        /// <summary>
        /// Init node 
        /// </summary>
        /// <param name="objectName">Object name</param>
        /// <param name="schemaName">Schema name</param>
        /// <param name="parentName">Parent name</param>
        /// <param name="parentSchemaName">Parent schema name</param>
        /// <param name="type">Type</param>
        /// <param name="parentType">Parent type</param>
        /// <param name="session">Database session</param>
        /// <param name="ownerName">Owner name</param>
        private void Init
        (
            string objectName = "",
            string schemaName = "",
            string parentName = "",
            string parentSchemaName = "",
            string type = "",
            string parentType = "",
            Session session = null,
            string ownerName = null
        )
        {
            ObjectName = objectName;
            SchemaName = schemaName;
            ParentName = parentName;
            ParentSchemaName = parentSchemaName;
            Type = type;
            ParentType = parentType;
            m_session = session;
            // A null session falls back to an empty Session, so the forwarding properties have an
            // object to read.
            if (session == null)
            {
                m_session = new Session();
            }

            // An owner name is used only to form the URN: a user table pairs it with its own name,
            // anything else with the parent name, e.g. owner T, type "User table", object H gives
            // "T=H".
            if (ownerName != null)
            {
                if (type == "User table")
                {
                    m_subUrn = string.Format("{0}={1}", ownerName, objectName);
                }
                else
                {
                    m_subUrn = string.Format("{0}={1}", ownerName, parentName);
                }
            }
        }

        /// <summary>
        /// Init node by object and database session
        /// </summary>
        /// <param name="sqlObject"></param>
        /// <param name="session"></param>
        private void Init(ISqlObject sqlObject, Session session, IScripting scripter = null)
        {
            ObjectName = sqlObject.Name;
            // Schema and parent names are cleared first so only the branches below fill them;
            // ParentType is left untouched on this route.
            SchemaName = "";
            ParentName = "";
            ParentSchemaName = "";
            
            if (sqlObject is SqlTrigger)
            {
                // Triggers are the only objects on this route that record a parent, and so the
                // only ones for which IsSubObject is true.
                var trigger = sqlObject as SqlTrigger;
                ParentName = trigger.ParentName;
            }

            // The enum name of the object class, whereas the sub-object route uses
            // ObjectClassName.
            Type = sqlObject.ObjectClass.ToString();
            // Schema-scoped objects report their schema; other objects fall back to their owner
            // name.
            if (sqlObject is Sql2005SchemaScopedObject)
            {
                SchemaName = ((Sql2005SchemaScopedObject)sqlObject).SchemaName;
            }
            else
            {
                SchemaName = sqlObject.Owner;
            }

            m_session = session;

            // For a temporal history table, scans the scripter's tables for the system-versioned
            // table whose HistoryTable is this table, stopping at the first match; scripter must
            // be supplied in this case.
            if (sqlObject is Sql2016Table)
            {
                var historyTable = sqlObject as Sql2016Table;

                if (historyTable.TemporalType == (int)TableTemporalType.HistoryTable)
                {
                    Sql2016Table systemVersioningtable = null;
                    
                    foreach(var t in scripter.Tables.AsICollection)
                    {
                        if(t is Sql2016Table)
                        {
                            var table = t as Sql2016Table;

                            if(table.TemporalType == (int)TableTemporalType.SystemVersionedTemporal && table.HistoryTable == historyTable)
                            {
                                systemVersioningtable = table;
                                break;
                            }
                        }
                    }

                    // With no owning table found SubUrn stays empty; otherwise it reads
                    // owner=history, e.g. Orders=OrdersHistory.
                    if(systemVersioningtable != null)
                    {
                        m_subUrn = string.Format("{0}={1}", systemVersioningtable.Name, historyTable.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Init node by object and database session
        /// </summary>
        /// <param name="sqlObject"></param>
        /// <param name="session"></param>
        private void Init(ISqlSubObject sqlObject, Session session, IScripting scripter = null)
        {
            ObjectName = sqlObject.Name;
            SchemaName = "";
            ParentName = "";
            ParentSchemaName = "";
            Type = sqlObject.ObjectClassName;
            ISqlObject parent = sqlObject.Parent;
            // The sub-object takes its parent's schema or owner, so SchemaName and
            // ParentSchemaName end up equal; a null parent leaves both empty and SchemaName reads
            // dbo.
            if (parent is Sql2005SchemaScopedObject)
            {
                SchemaName = ((Sql2005SchemaScopedObject)parent).SchemaName;
            }
            else if (parent != null)
            {
                SchemaName = parent.Owner;
            }

            if (parent != null)
            {
                if (parent is Sql2005SchemaScopedObject)
                {
                    ParentName = parent.Name;
                    ParentSchemaName = ((Sql2005SchemaScopedObject)parent).SchemaName;
                    ParentType = parent.ObjectClass.ToString();
                }
                else
                {
                    ParentName = parent.Name;
                    ParentSchemaName = parent.Owner;
                    ParentType = parent.ObjectClass.ToString();
                }
            }

            // Same history-table lookup as the object route, applied to the parent: a sub-object
            // of a history table gets owner=history in SubUrn, and scripter is required whenever
            // the parent is such a table.
            if(sqlObject.Parent is Sql2016Table)
            {
                Sql2016Table systemVersioningtable = sqlObject.Parent as Sql2016Table;

                if (systemVersioningtable != null && systemVersioningtable.TemporalType == (int)TableTemporalType.HistoryTable)
                {
                    Sql2016Table table = null;

                    foreach (var t in scripter.Tables.AsICollection)
                    {
                        if (t is Sql2016Table)
                        {
                            var systemTable = t as Sql2016Table;

                            if (systemTable.TemporalType == (int)TableTemporalType.SystemVersionedTemporal && systemTable.HistoryTable == systemVersioningtable)
                            {
                                table = systemTable;
                                break;
                            }
                        }
                    }

                    if (table != null)
                    {
                        m_subUrn = string.Format("{0}={1}", table.Name, systemVersioningtable.Name);
                    }
                }
            }

            // Assigned last and without the null fallback of the string-based Init.
            m_session = session;
        }

        #region Init Constructors
        public SqlNode()
        {
            // All defaults: empty names, a schema that reads dbo, and a new Session replacing the
            // one from the field initializer.
            Init();
        }

        /// <summary>
        /// Initialize node by object and database session
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="objectName">Object name</param>
        /// <param name="schemaName">Schema name</param>
        /// <param name="parentName">Parent name</param>
        /// <param name="parentSchemaName">Parent schema name</param>
        /// <param name="type">Type</param>
        /// <param name="parentType">Parent type</param>
        public SqlNode
        (
            string objectName,
            string schemaName,
            string parentName, 
            string parentSchemaName,
            string type,
            string parentType,
            Session session,
            string ownerName = null
        )
        {
            // A null session is allowed here; Init creates an empty Session in its place.
            Init(objectName, schemaName, parentName, parentSchemaName, type, parentType, session, ownerName);
        }

        /// <summary>
        /// Initialize node by object and database session
        /// </summary>
        /// <param name="sqlObject">SqlObject</param>        
        /// <param name="session">Session</param>
        public SqlNode(ISqlObject sqlObject, Session session, IScripting scripter = null)
        {
            // scripter may be omitted unless sqlObject is a Sql2016Table marked as a history
            // table.
            Init(sqlObject, session, scripter);
        }

        /// <summary>
        /// Initialize node by object and database session
        /// </summary>
        /// <param name="sqlObject">Sql sub object</param>
        /// <param name="session">Session</param>
        public SqlNode(ISqlSubObject sqlObject, Session session, IScripting scripter = null)
        {
            // scripter may be omitted unless the sub-object's parent is a Sql2016Table marked as a
            // history table.
            Init(sqlObject, session, scripter);
        }
        #endregion
    }
}
