/*
 * Flat record that describes a tree node by its type, connection string and the names of its
 * server, database, schema and itself. The setters are internal, so only this assembly can fill
 * it.
 */
using SelsaRen.UnitTest.Data;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;

namespace SelsaRen.UnitTest.Objects
{
    public class MappedObjectImpl : IMappedObject
    {
        public ObjectType NodeType { get; internal set; }
        public string ConnectionString { get; internal set; }
        public string Server { get; internal set; }
        public string Database { get; internal set; }
        public string Schema { get; internal set; }
        public string Name { get; internal set; }
    }
}
