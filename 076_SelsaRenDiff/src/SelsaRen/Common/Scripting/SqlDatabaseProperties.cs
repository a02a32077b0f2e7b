/*
 * Wraps a database's extended properties in a ServerRole-derived object so the scripting code can
 * create or drop them like other objects. The constructor copies each property from the given
 * collection. ScriptCreate and ScriptDrop write only extended property statements and always
 * report success.
 */
using SelsaRen.Common.ServerScripting;
using System;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    public class SqlDatabaseProperties : ServerRole
    {
        public SqlDatabaseProperties(IObjectsCollection exProperties)
        {
            objectClass = SqlObjClass.Unknown;
            Name = "Database extended properties ";

            // The foreach casts each element to SqlExProperty, so an element of any other type
            // throws InvalidCastException.
            foreach (SqlExProperty sqlExProp in exProperties)
            {
                AddExtendedProperty(sqlExProp);
            }
        }

        public override string ExistsStatement
        {
            get { return String.Empty; }
        }

        public override SqlObjClass ObjectClass
        {
            get { return objectClass; }
        }

        public override string ObjectClassName
        {
            get { return "SQLDatabaseProperties"; }
        }

        public override bool ScriptCreate(StreamWriter script)
        {
            CreateExProperties(script);
            return true;
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            DropExProperties(script);
            return true;
        }
    }
}
