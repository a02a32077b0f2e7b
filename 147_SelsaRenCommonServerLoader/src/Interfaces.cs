using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// A wrapper that can be written to a snapshot file and read back from it.
    /// </summary>
    public interface IXmlSerializable
    {
        int UniqId { get; set; }

        int ParentId { get; set; }

        int XmlItemIndex { get; set; }

        string XmlElementName { get; }

        void FromXml(SnapReader reader, SnapOptions options, int parentId);

        void ToXml(XmlWriter xmlWriter, int parentId, SnapOptions options);
    }

    /// <summary>
    /// A wrapped server object, known by its name.
    /// </summary>
    public interface ISqlObject
    {
        string Name { get; }
    }

    /// <summary>
    /// A wrapped server object that can give its T-SQL script.
    /// </summary>
    public interface ISqlScriptableObject
    {
        StringCollection Script();
    }

    /// <summary>
    /// A named collection of wrapped server objects.
    /// </summary>
    public interface ISqlObjectCollection : IEnumerable
    {
        string Name { get; }

        int Count { get; }

        bool Refresh();

        bool Contains(string Name);
    }

    /// <summary>
    /// A named collection of wrapped server objects, looked up by name or index.
    /// </summary>
    public interface ISqlObjectCollection<T> : ISqlObjectCollection, IEnumerable<T>
    {
        T this[string Name] { get; }

        T this[int Index] { get; }
    }
}
