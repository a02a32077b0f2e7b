/*
 * Holds one SQL object's type, ids, name, fragmentation, optional index type or database state,
 * and last error. Enumerating it yields five of those values in a fixed order, read from a list
 * that is filled once in the constructor.
 */
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.Controls
{
    public class SqlObjectInfo: IEnumerable<object>
    {
        readonly List<object> m_objects;

        public SqlObjectInfo(
            SqlObjectType type, 
            int id, 
            object sqlId, 
            string name, 
            double fragmentation, 
            IndexType? indexType = null, 
            DatabaseState? state = null)
        {
            Type = type;
            Id = id;
            SqlId = sqlId;
            Name = name;
            IndexType = indexType;
            Fragmentation = fragmentation;
            DatabaseState = state;

            // This order sets the enumeration order: Id, SqlId, Name, Fragmentation, IndexType.
            // The list keeps the values held at construction, so later assignments through the
            // SqlId, Name or Fragmentation setters do not change what enumeration yields.
            m_objects = new List<object>(5) { Id, SqlId, Name, Fragmentation, IndexType };
        }

        public SqlObjectType Type { get; private set; }

        public int Id { get; private set; }

        public object SqlId { get; set; }

        public string Name { get; set; }

        public IndexType? IndexType { get; private set; }

        public double Fragmentation { get; set; }

        public DatabaseState? DatabaseState { get; set; }

        public string LastError { get; set; }

        public IEnumerator<object> GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }
    }
}
