// The address of one database object (server, database, type, schema, name), as 123/124 use it.
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControlTool
{
    public class SqlObjectInfo
    {
        public SqlObjectInfo(SqlObjClass type, string server, string database, string schema, string name)
        {
            Type = type;
            Server = server;
            Database = database;
            Schema = schema;
            Name = name;
        }

        public SqlObjClass Type { get; private set; }

        public string Server { get; private set; }

        public string Database { get; private set; }

        public string Schema { get; private set; }

        public string Name { get; private set; }
    }
}
