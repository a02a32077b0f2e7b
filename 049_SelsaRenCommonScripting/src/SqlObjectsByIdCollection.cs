/*
 * Object collection keyed by the 64-bit ObjectId value, so lookup depends on class and id rather
 * than name; Contains returns false for a null object or id.
 */
namespace SelsaRen.Common.Scripting
{
	public class SqlObjectsByIdCollection : ObjectsCollection
	{
        internal SqlObjectsByIdCollection() : base("Objects") {}
        internal SqlObjectsByIdCollection(string caption) : base(caption) {}

        public void Add(ISqlObject obj)
        {
            Add(obj.ObjectId.Id, obj);
        }

        public void Remove(ISqlObject obj)
        {
            Remove(obj.ObjectId.Id);
        }

        public ISqlObject this[SqlObjectId id]
        {
            get { return objects[id.Id] as ISqlObject; }
            set { objects[id.Id] = value; }
        }

        public bool Contains(ISqlObject obj)
        {
            return obj != null && Contains(obj.ObjectId.Id);
        }

        public bool Contains(SqlObjectId id)
        {
            if (id == null) return false;
            return Contains(id.Id);
        }
	}
}
