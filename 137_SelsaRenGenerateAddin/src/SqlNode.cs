/*
 * Describes one database object selected in the host: its name, schema, parent, type names and
 * object class, together with the Session used to reach it. Server, database, login and password
 * are not stored here; they are read and written through the session. The constructors build the
 * node from plain strings, from an ISqlObject or from an ISqlSubObject, each through a matching
 * private Init overload.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Generate.Addin
{
    public class SqlNode
    {
        #region Public properties
        public string Server
        {
            get { return m_session.ServerName; }
            set { m_session.ServerName = value; }
        }
        
        public string Database
        {
            get { return m_session.DatabaseName; }
            set { m_session.DatabaseName = value; }
        }
        
        public string UserName
        {
            get
            {
                return m_session.Login;
            }
            set
            {
                m_session.Login = value;
            }
        }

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

        public string ObjectName { get; set; }

        /// <summary>
        /// An empty or null schema reads back as dbo, so the getter never returns an empty name.
        /// </summary>
        public string SchemaName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_schemaName))
                {
                    return m_schemaName;
                }

                return "dbo";
            }
            set
            {
                m_schemaName = value;
            }
        }
        
        public string ParentName { get; set; }
        
        public string ParentSchemaName { get; set; }
        
        public string Type { get; set; }
        
        public string ParentType { get; set; }
        
        public Session Session
        {
            get
            {
                return m_session;
            }
            set
            {
                m_session = value;
            }
        }

        /// <summary>
        /// True whenever a parent name is set, such as a node built by GetActiveNode from a
        /// selection that had a parent.
        /// </summary>
        public bool IsSubObject
        {
            get
            {
                return !string.IsNullOrEmpty(ParentName);
            }
        }
        #endregion

        #region Implementation of the SqlNode class
        /// <summary>
        /// The field initializer gives every node a session before any constructor body runs, and
        /// each Init then replaces it.
        /// </summary>
        private Session m_session = new Session();
        private string m_schemaName = string.Empty;

        public SqlNode()
        {
            Init();
        }
        
        /// <summary>
        /// Parameter order is object name, schema, parent name, parent schema, type and parent
        /// type, which is the order GetActiveNode passes them in.
        /// </summary>
        public SqlNode(string objectName, string schemaName, string parentName, string parentSchemaName, string type, string parentType, Session session)
        {
            Init(objectName, schemaName, parentName, parentSchemaName, type, parentType, session);
        }

        public SqlNode(ISqlObject sqlObject, Session session)
        {
            Init(sqlObject, session);
            if (sqlObject != null)
            {
                // SqlObjectClass is set only by this constructor. Otherwise it keeps the enum
                // default, which is what LaunchApp compares against User.
                SqlObjectClass = sqlObject.ObjectClass;
            }
        }

        public SqlNode(ISqlSubObject sqlObject, Session session)
        {
            Init(sqlObject, session);
        }

        /// <summary>
        /// Used by the default and string constructors. A null session is replaced with an empty
        /// one, so the delegated properties have an object to work with.
        /// </summary>
        private void Init(string objectName = "", string schemaName = "", string parentName = "", string parentSchemaName = "", string type = "", string parentType = "", Session session = null)
        {
            ObjectName = objectName;
            SchemaName = schemaName;
            ParentName = parentName;
            ParentSchemaName = parentSchemaName;
            Type = type;
            ParentType = parentType;
            m_session = session;
            if (session == null)
            {
                m_session = new Session();
            }
        }

        /// <summary>
        /// Schema-scoped objects supply their schema name, and other objects fall back to their
        /// owner. Type is the object class as text, ParentType is left unset, and the session is
        /// stored exactly as passed.
        /// </summary>
        private void Init(ISqlObject sqlObject, Session session)
        {
            ObjectName = sqlObject.Name;
            SchemaName = string.Empty;
            ParentName = string.Empty;
            ParentSchemaName = string.Empty;
            Type = sqlObject.ObjectClass.ToString();
            if (sqlObject is Sql2005SchemaScopedObject)
            {
                SchemaName = ((Sql2005SchemaScopedObject)sqlObject).SchemaName;
            }
            else
            {
                SchemaName = sqlObject.Owner;
            }
            
            m_session = session;
        }

        /// <summary>
        /// Type comes from the sub-object's class name string. With no parent, the schema, parent
        /// name and parent schema stay empty and ParentType is left unset.
        /// </summary>
        private void Init(ISqlSubObject sqlObject, Session session)
        {
            ObjectName = sqlObject.Name;
            SchemaName = string.Empty;
            ParentName = string.Empty;
            ParentSchemaName = string.Empty;
            Type = sqlObject.ObjectClassName;
            ISqlObject parent = sqlObject.Parent;
            // Both branches set the same parent name and type and differ only in where the
            // parent schema comes from.
            if (parent is Sql2005SchemaScopedObject)
            {
                SchemaName = ((Sql2005SchemaScopedObject)parent).SchemaName;
                ParentName = parent.Name;
                ParentSchemaName = ((Sql2005SchemaScopedObject)parent).SchemaName;
                ParentType = parent.ObjectClass.ToString();
            }
            else if (parent != null)
            {
                SchemaName = parent.Owner;
                ParentName = parent.Name;
                ParentSchemaName = parent.Owner;
                ParentType = parent.ObjectClass.ToString();
            }

            m_session = session;
        }
        #endregion

        public SelsaRen.Common.Scripting.SqlObjClass SqlObjectClass { get; set; }
    }
}
