/*
 * Identifies an object by node type, connection string, server, database, schema and name.
 */
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Interfaces.ObjectsExplorer
{
    public interface IMappedObject
    {
        ObjectType NodeType { get; }
        string ConnectionString { get; }
        string Server { get; }
        string Database { get; }
        string Schema { get; }
        string Name { get; }
    }
}
