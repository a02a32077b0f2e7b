/*
 * A tree node with name, type, parent, children, run State and connection string; Rename returns a
 * new IObject.
 */
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Interfaces
{
    public interface IObject
    {
        string Name { get; }
        ObjectType ObjectType { get; }
        IObject Parent { get; }
        IObject[] Childs { get; }
        State State { get; set; }
        string ConnectionString { get; }
        bool HasOldResult { get; set; }

        IObject Rename(string newName);
    }
}
