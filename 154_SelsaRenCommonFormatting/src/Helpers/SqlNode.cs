/*
 * Identifies one database object by name, schema, type and optional parent, paired with a Session
 * whose server, database, login and password are exposed as pass-through properties. Each
 * constructor hands its arguments to an Init overload: one takes raw strings, one reads an
 * ISqlObject, and one reads an ISqlSubObject and its parent. An empty schema reads back as "dbo".
 * SubUrn stays empty unless an owner name is given or the object, or its parent, is a temporal
 * history table that a system-versioned table in the scripter points to.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Sql object
    /// </summary>
    public class SqlNode
    {
        /// <summary>
        /// session of sql node
        /// </summary>
        public Session Session { get; set; }  = new Session();

        /// <summary>
        /// Urn of sub object 
        /// </summary>
        public string SubUrn { get; private set; } = string.Empty;

        /// <summary>
        /// Backing value for SchemaName; a null or empty value here makes the property read "dbo".
        /// </summary>
        private string m_schemaName = string.Empty;

        /// <summary>
        /// All names become empty strings and a fresh Session is created.
        /// </summary>
        public SqlNode()
        {
            Init();
        }

        /// <summary>
        /// A non-null ownerName also sets SubUrn; see the string Init.
        /// </summary>
        public SqlNode(string objectName, string schemaName, string parentName, string parentSchemaName, string type, string parentType, Session session, string ownerName = null)
        {
            Init(objectName, schemaName, parentName, parentSchemaName, type, parentType, session, ownerName);
        }

        /// <summary>
        /// scripter is read only when sqlObject is a temporal history table, to search its tables
        /// for the owning table.
        /// </summary>
        public SqlNode(ISqlObject sqlObject, Session session, IScripting scripter = null)
        {
            Init(sqlObject, session, scripter);
        }

        /// <summary>
        /// scripter is read only when the sub-object's parent is a temporal history table.
        /// </summary>
        public SqlNode(ISqlSubObject sqlObject, Session session, IScripting scripter = null)
        {
            Init(sqlObject, session, scripter);
        }

        /// <summary>
        /// Gets a value specifying whether this instance is sub-object.
        /// </summary>
        public bool IsSubObject
        {
            // True whenever ParentName is non-empty, which Init from an ISqlObject sets only for
            // triggers.
            get { return !string.IsNullOrEmpty(ParentName); }
        }

        /// <summary>
        /// Database token
        /// </summary>
        public string Database
        {
            // Server, Database, UserName and Password read and write the current Session, so nodes
            // that share a Session share these values.
            get { return Session.DatabaseName; }
            set { Session.DatabaseName = value; }
        }

        /// <summary>
        /// Gets whether object node is system object
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                // Uses the SchemaName property, so an object with no schema is checked as "dbo".
                return SqlHelper.IsSystemObject(SchemaName, ObjectName);
            }
        }

        /// <summary>
        /// Object name token
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Parent object name token
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// Parent object schema name token
        /// </summary>
        public string ParentSchemaName { get; set; }

        /// <summary>
        /// Parent type token
        /// </summary>
        public string ParentType { get; set; }

        /// <summary>
        /// Password token
        /// </summary>
        public string Password
        {
            get { return Session.Password; }
            set { Session.Password = value; }
        }

        /// <summary>
        /// Schema name token
        /// </summary>
        public string SchemaName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_schemaName))
                {
                    return m_schemaName;
                }
                else
                {
                    return "dbo";
                }
            }
            set { m_schemaName = value; }
        }

        /// <summary>
        /// Server name token
        /// </summary>
        public string Server
        {
            get { return Session.ServerName; }
            set { Session.ServerName = value; }
        }

        /// <summary>
        /// Type, table, view, etc.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// User name token
        /// </summary>
        public string UserName
        {
            get { return Session.Login; }
            set { Session.Login = value; }
        }

        /// <summary>
        /// A null session is replaced by a new one. With ownerName "o", objectName "T" and type
        /// "User table", SubUrn is "o=T"; any other type uses parentName instead, for example
        /// "o=P". Without ownerName, SubUrn stays empty.
        /// </summary>
        private void Init(string objectName = "", string schemaName = "", string parentName = "", string parentSchemaName = "", string type = "", string parentType = "", Session session = null, string ownerName = null)
        {
            ObjectName = objectName;
            SchemaName = schemaName;
            ParentName = parentName;
            ParentSchemaName = parentSchemaName;
            Type = type;
            ParentType = parentType;
            Session = session;

            if (session == null)
            {
                Session = new Session();
            }

            if (ownerName != null)
            {
                if (type == "User table")
                {
                    SubUrn = $"{ownerName}={objectName}";
                }
                else
                {
                    SubUrn = $"{ownerName}={parentName}"; 
                }
            }
        }

        /// <summary>
        /// Only a trigger gets a ParentName here. The schema comes from SchemaName for
        /// schema-scoped objects and from Owner otherwise, and session is stored as given, without
        /// the null replacement of the string Init.
        /// </summary>
        private void Init(ISqlObject sqlObject, Session session, IScripting scripter = null)
        {
            ObjectName = sqlObject.Name;
            SchemaName = "";
            ParentName = "";
            ParentSchemaName = "";
            if (sqlObject is SqlTrigger trigger)
            {
                ParentName = trigger.ParentName;
            }
            Type = sqlObject.ObjectClass.ToString();

            if (sqlObject is Sql2005SchemaScopedObject)
            {
                SchemaName = (sqlObject as Sql2005SchemaScopedObject).SchemaName;
            }
            else
            {
                SchemaName = sqlObject.Owner;
            }

            Session = session;
            // For a history table, the owning table is the system-versioned one whose HistoryTable
            // is this very instance. For owner Orders and history OrdersHistory, SubUrn becomes
            // "Orders=OrdersHistory"; if no table matches, SubUrn is left unchanged.
            if (sqlObject is Sql2016Table table && table.TemporalType == TemporalTypes.HistoryTable)
            {
                Sql2016Table parent = null;
                foreach (var ssTable in scripter.Tables.AsICollection)
                {
                    var sst = ssTable as Sql2016Table;
                    // Matches by reference, not by name, so only the same table object in the
                    // scripter counts.
                    if (sst?.TemporalType == TemporalTypes.SystemVersioned && ReferenceEquals(sst.HistoryTable, table))
                    {
                        parent = sst;
                        break;
                    }
                }

                if (parent != null)
                {
                    SubUrn = $"{parent.Name}={table.Name}";
                }
            }
        }

        /// <summary>
        /// A sub-object without a parent leaves the schema and parent fields empty.
        /// </summary>
        private void Init(ISqlSubObject sqlObject, Session session, IScripting scripter = null)
        {
            // Name and class come from the sub-object. The schema and parent fields come from its
            // parent, with ParentSchemaName equal to SchemaName.
            ObjectName = sqlObject.Name;
            SchemaName = "";
            ParentName = "";
            ParentSchemaName = "";
            Type = sqlObject.ObjectClassName;

            var parent = sqlObject.Parent;
            
            if (parent is Sql2005SchemaScopedObject)
            {
                SchemaName = (parent as Sql2005SchemaScopedObject).SchemaName;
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
                    ParentSchemaName = (parent as Sql2005SchemaScopedObject).SchemaName;
                    ParentType = parent.ObjectClass.ToString();
                }
                else
                {
                    ParentName = parent.Name;
                    ParentSchemaName = parent.Owner;
                    ParentType = parent.ObjectClass.ToString();
                }
            }

            // When the parent is a history table, SubUrn names the owning system-versioned table
            // and that history table, not the sub-object itself.
            if (sqlObject.Parent is Sql2016Table tab && tab.TemporalType == TemporalTypes.HistoryTable)
            {
                Sql2016Table parentTable = null;
                foreach (var ssTable in scripter.Tables.AsICollection)
                {
                    var sst = ssTable as Sql2016Table;
                    if (sst?.TemporalType == TemporalTypes.SystemVersioned && ReferenceEquals(sst.HistoryTable, tab))
                    {
                        parentTable = sst;
                        break;
                    }
                }

                if (parentTable != null)
                {
                    SubUrn = $"{parentTable.Name}={tab.Name}";
                }
            }

            Session = session;
        }
    }
}
