using System;
using System.Collections;

namespace SelsaRen.Common.Scripting
{
    ///<summary>Represents an Object ID to be used by the processing engine</summary>
    /// <remarks>Unique identifier is always of ULong type even though derived from a uint value for backward compatibilty</remarks>

    public class SqlObjectId : IComparable
    {
        private ulong objectId;

        ///<summary>Returns the empty SqlObjectId instance</summary>
        public static SqlObjectId Empty
        {
            get { return empty; }
        }

        /// <summary>
        /// Indicates if this instance of SqlObjectId equals the empty identifier
        /// </summary>
        public bool IsEmpty
        {
            get { return Equals(empty); }
        }

        private static int maxSessionId = 0;
        ///<summary>Returns the next session id to be used for evaluation objects</summary>
        public static int MaxId
        {
            get
            {
                maxSessionId++;
                return maxSessionId;
            }
        }

        private void SetObjectId(int type, int id)
        {
            SetObjectId(type, id, 0);
        }

        private void SetObjectId(int type, int id, ushort databaseIndex)
        {
            // Bit layout: the object id uses bits 0-31, the class position starts at bit 32 and
            // the database index at bit 48. Class positions of 65536 or more would overlap the
            // database bits.
            ulong database = Convert.ToUInt64(databaseIndex);
            database <<= 48;
            ulong objType = (uint)type;
            objType <<= 32;
            // Casting to uint first stops a negative id from sign-extending into the class and
            // database bits. For example, -1 becomes 0xFFFFFFFF.
            ulong objIndex = (uint)id;
            objectId = objIndex | database | objType;
        }

        static readonly SqlObjectId empty = new SqlObjectId();

        private SqlObjectId()
        {
        }

        internal SqlObjectId(SqlObjClass type, int id)
        {
            SetObjectId(SqlObjClassToInt(type), id);
        }

        /// <summary>
        /// Get an uint64 object identifier
        /// </summary>
        /// <remarks>
        /// Uses the low 32 bits for the object id, the bits from 32 on for the class id, and stores the database index from bit 48 on
        /// </remarks>
        public ulong Id
        {
            get { return objectId; }
        }
        #region IComparable Members
        /// <summary>
        /// CompareTo using a unique integer 64-bit ID
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            if (obj == null || !(obj is SqlObjectId))
                return 1;
            // This compares the ulong with the SqlObjectId object itself, so it relies on the
            // value's own CompareTo accepting that argument type.
            return objectId.CompareTo(((SqlObjectId)obj));
        }

        #endregion IComparable Members

        #region Object members

        /// <summary>
        /// Unique identifier is always of ulong type even though derived from a uint value for backward compatibilty
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument fails the is test and returns false.
            if (!(obj is SqlObjectId))
                return false;
            return objectId.Equals((obj as SqlObjectId).Id);
        }

        ///<summary>Computes the hash code based on a unique 64-bit identifier</summary>
        public override int GetHashCode()
        {
            return objectId.GetHashCode();
        }
        #endregion Object members

        #region Overloaded operators
        /// <summary>
        /// Convert an SqlObjectId to a 64-bit integer
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static implicit operator ulong(SqlObjectId id)
        {
            // A null argument throws a NullReferenceException.
            return id.Id;
        }
        #endregion Overloaded operators

        #region Id generation methods
        /// <summary>
        /// Convert an SqlObjClass flag to its one-based bit position
        /// </summary>
        /// <param name="type"></param>  
        /// <returns></returns>
        public static int SqlObjClassToInt(SqlObjClass type)
        {
            ulong typeValue = (ulong)type;

            const int nBits = 64;
            // Returns the one-based position of the lowest set bit among bits 0-62. For example, a
            // flag 0x8 gives 4. When no bit is set, or only bit 63, it returns 0.
            for (int i = 1; i < nBits; i++)
            {
                ulong mask = 1;
                mask <<= i - 1;
                if ((typeValue & mask) > 0)
                    return (i);
            }
            return 0;
        }
        #endregion Id generation methods
    }

    internal class ObjectByIdCollection
    {
        private readonly Hashtable collection = new Hashtable();

        public bool Add(SqlObjectId id, object obj)
        {
            // The empty id is never stored, so lookups for it always fail.
            if (id.IsEmpty)
                return false;

            if (Contains(id))
                return false;

            collection.Add(id, obj);
            return true;
        }

        public bool Contains(SqlObjectId id)
        {
            return !id.IsEmpty && collection.ContainsKey(id);
        }

        public bool Contains(object obj)
        {
            return collection.ContainsValue(obj);
        }

        public object Find(SqlObjectId id)
        {
            return !Contains(id) ? null : collection[id];
        }

        public void Clear()
        {
            collection.Clear();
        }
    }
}
