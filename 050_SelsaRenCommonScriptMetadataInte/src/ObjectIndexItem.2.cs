namespace SelsaRen.Common.ScriptMetadata.Internal
{
    using SelsaRen.Common.ScriptMetadata.Internal.Enums;

    /// <summary>
    /// A simple class for storing object metadata
    /// </summary>
    internal class ObjectIndexItem
    {
        /// <summary>
        /// The type of the object. It can not contain composite masks
        /// like CHECK_TABLE_CONSTRAINTS
        /// </summary>
        private SqlTypes objectType;

        /// <summary>
        /// Contains the ID of the object o RefcObjectId value
        /// </summary>
        private int objectId;

        /// <summary>
        /// The index of object in SqlObjectCollection or in the SPCollection
        /// </summary>
        private int objectIndex;

        /// <summary>
        /// The index of file in FileTable
        /// </summary>
        private int fileIndex;

        /// <summary>
        /// Initializes a new instance of the ObjectIndexItem class.
        /// </summary>
        /// <param name="objectType">The type of the object</param>
        /// <param name="objectId">The ID of the object</param>
        /// <param name="fileIndex">The index of file in FileTable</param>
        /// <param name="objectIndex">The index of object</param>
        internal ObjectIndexItem(SqlTypes objectType, int objectId, int fileIndex, int objectIndex)
        {
            // The type must be a single SqlTypes value, not a composite mask.
            this.objectType = objectType;
            this.objectId = objectId;
            this.fileIndex = fileIndex;
            this.objectIndex = objectIndex;
        }

        /// <summary>
        /// Every field is mutable after construction, so an instance kept as a key must not be
        /// changed while it is stored.
        /// </summary>
        public SqlTypes ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public int ObjectId
        {
            get { return objectId; }
            set { objectId = value; }
        }

        public int ObjectIndex
        {
            get { return objectIndex; }
            set { objectIndex = value; }
        }

        /// <summary>
        /// Index into the file table, independent of ObjectIndex, which indexes the object or
        /// stored procedure collection.
        /// </summary>
        public int FileIndex
        {
            get { return fileIndex; }
            set { fileIndex = value; }
        }
    }
}
