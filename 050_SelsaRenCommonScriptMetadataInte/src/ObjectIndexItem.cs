/*
 * Holds four mutable values for one object: its SqlTypes flags, an id and two int indexes named
 * for the file and the object. The constructor fills all four, and each has a plain getter and
 * setter, so the item enforces no rules of its own. Any holder may rewrite any field. Note that
 * the constructor takes fileIndex before objectIndex, unlike the field order.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    /// <summary>
    /// Helper class that represents an index element that holds internal information about an object.
    /// </summary>
    internal class ObjectIndexItem
    {
        private SqlTypes objectType;
        private int objectId;
        private int objectIndex;
        private int fileIndex;

        /// <summary>
        /// Initializes a new index element.
        /// </summary>
        internal ObjectIndexItem(SqlTypes objectType, int objectId, int fileIndex, int objectIndex)
        {
            this.objectType = objectType;
            this.objectId = objectId;
            this.fileIndex = fileIndex;
            this.objectIndex = objectIndex;
        }

        public SqlTypes ObjectType
        {
            get
            {
                return objectType;
            }
            set
            {
                objectType = value;
            }
        }

        public int ObjectId
        {
            get
            {
                return objectId;
            }
            set
            {
                objectId = value;
            }
        }

        public int ObjectIndex
        {
            get
            {
                return objectIndex;
            }
            set
            {
                objectIndex = value;
            }
        }

        public int FileIndex
        {
            get
            {
                return fileIndex;
            }
            set
            {
                fileIndex = value;
            }
        }
    }
}
