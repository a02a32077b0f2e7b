namespace SelsaRen.Engine
{
	using System;
	using System.IO;

	/// <summary>
    /// Common base-class for all binary stream classes. (Due to .NET limitations of generics this shouldn't be a template class) 
    /// </summary>
    public abstract class BinaryStream : Stream, IEquatable<BinaryStream>, IComparable<BinaryStream>, IComparable
    {
        #region Construction...
        /// <summary> 
        /// Don't allow default or copy construction
        /// </summary>
        protected BinaryStream()
            : base()
        {
        }
        #endregion


        #region Stream implementation (partial)...
        /// <summary>
        /// Each derived stream supplies its own byte array here. Equality and ordering in this
        /// class are abstract too, so the base class itself never reads this value.
        /// </summary>
        public abstract byte[] DataHash
        {
            get;
        }


        #endregion


        #region Object overrides...
        /// <summary>
        /// Object comparison - abstract
        /// </summary>
        public abstract int CompareTo(object other);
        #endregion


        #region Generic comparison - abstract...
        /// <summary>
        /// Comparison - abstract
        /// </summary>
        public abstract int CompareTo(BinaryStream other);


        /// <summary>
        /// Operation - abstract
        /// </summary>
        public abstract bool Equals(BinaryStream other);
        #endregion


        #region Abstract Nullable...
        /// <summary>
        /// Nullable - abstract
        /// </summary>
        public abstract bool IsNull
        {
            // Lets an instance stand for an absent value without being a null reference. Derived
            // classes decide when it holds, and comparisons that use it are theirs.
            get;
        }
        #endregion


        #region Abstract initialization...
        /// <summary>
        ///  Creates fresh clone of the disk based BinaryStream created by the specific base class implementation
        /// </summary>
        /// <remarks>The source stream is not closed due to the RLBackup Stream Ownership policy.
        /// The stream contents are written with flush, and not closed.</remarks>
        abstract public BinaryStream CreateFreshCloneStream();
        #endregion
    }
}
