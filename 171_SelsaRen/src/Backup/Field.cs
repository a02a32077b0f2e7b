/*
 * Represents one value in a row as an abstract field. Concrete subclasses supply the typed value,
 * visitor dispatch and same-type comparison. Name, type and key membership come from the linked
 * Column, while the validity, null, blob and size flags are stored on each field. Blob content is
 * reached through GetBinaryStream, which prefers a stream set from outside. Otherwise it creates
 * one internal BlobBinaryStream lazily under a lock and hands out fresh clones of it. Equality and
 * ordering share one rule set: reference cases first, then type, then validity and null ordering,
 * then a stream or subclass comparison.
 */
namespace SelsaRen.Backup
{
	using System;
	using System.Runtime.Serialization;
    using SelsaRen.Common;
	using SelsaRen.Engine;

    [Serializable]
	public abstract partial class Field : IField, ISerializable, IDisposable
	{
        #region Variables
		
        /// <summary>
        /// ThreadStatic gives each thread its own visitor. The initializer runs only once, so any
        /// other thread sees null until it assigns one.
        /// </summary>
        [NonSerialized]
        [ThreadStatic]
        static FieldFactoryVisitor t_fieldFactoryVisitor = null;

        static internal string NULL_STRING = "NULL";
        static internal string INVALID_VALUE_STRING = NULL_STRING + "/*" + "INVALID VALUE" + "*/";
		
    	/// <summary>
    	/// Handle released in Dispose(bool) and excluded from serialization.
    	/// </summary>
    	[NonSerialized]
        readonly CoreFieldHandle m_coreField;

        Column m_column;
        
        private Row m_row;

    	uint m_size;
    	
        Boolean m_isValid;
    	
        Boolean m_isNull;
    	
        Boolean m_isBlob;

		/// <summary>
		/// Stream supplied through SetBinaryStream. When set, it takes precedence over the internal
		/// stream and is returned as is, without cloning.
		/// </summary>
		[NonSerialized]
		BinaryStream m_externallySetBinaryStream;

		/// <summary>
		/// Template stream created on the first internal GetBinaryStream call; callers get only
		/// clones of it.
		/// </summary>
		[NonSerialized]
		BlobBinaryStream m_internalBinaryStream;
    	
        Byte[] m_binaryData;

        /// <summary>
        /// Lock object guarding the creation of m_internalBinaryStream.
        /// </summary>
        object m_monitor;

		#region Cached to ToString() functionality

		/// <summary>
		/// Single visitor instances shared by all fields for ToString and SQL-string output.
		/// </summary>
		[NonSerialized]
		private static FieldToStringVisitor s_fieldToStringVisitor = new FieldToStringVisitor();
		
		[NonSerialized]
		private static FieldToSqlStringVisitor s_fieldToSqlStringVisitor = new FieldToSqlStringVisitor();
		
        #endregion Cached to ToString() functionality
		
        #endregion Variables

        #region Interface Member Functions

        public abstract object Accept(IFieldVisitor visitor);

        virtual public Boolean IsValid
        {
            get
            {
                return m_isValid;
            }
        }

        virtual public Boolean IsNull
        {
            get
            {
                return m_isNull;
            }
        }

        virtual public Boolean IsBlob
        {
            get
            {
                return m_isBlob;
            }
        }

        virtual public string Name
        {
            get
            {
                return m_column.Name;
            }
        }

        virtual public uint SizeInBytes
        {
            get
            {
                return m_size;
            }
        }

		virtual public string SqlServerTypeDeclaration
		{
			get
			{
                return m_column.SqlServerTypeDeclaration;
			}
		}

        virtual public string FullTypeDeclaration
        {
            get
            {
                return m_column.FullTypeDeclaration;
            }
        }

        virtual public DatabaseFieldType Type
        {
            get
            {
                return m_column.Type;
            }
        }

        virtual public int ColumnId
        {
            get
            {
                return m_column.Id;
            }
        }

        virtual public IColumn Column
        {
            get
            {
                return m_column;
            }
        }

        virtual public Boolean IsPartOfPrimaryKey
        {
            get
            {
                return m_column.IsPartOfPrimaryKey;
            }
        }

        virtual public Boolean IsPartOfClusteredIndex
        {
            get
            {
                return m_column.IsPartOfClusteredIndex;
            }
        }

        public abstract object GetValue();

        /// <summary>
        /// An external stream is read with no lock and returned as the same shared object. An
        /// internal stream is returned as a fresh clone at position 0, which the caller owns and
        /// disposes.
        /// </summary>
        virtual public BinaryStream GetBinaryStream()
        {
            BinaryStream externallySetBinaryStream = m_externallySetBinaryStream;
            if (externallySetBinaryStream != null)
            {
                return externallySetBinaryStream;
            }

			lock (m_monitor)
			{
                BlobBinaryStream internalBinaryStream = m_internalBinaryStream;
				if (internalBinaryStream != null)
				{
					return internalBinaryStream.CreateFreshCloneStream();
				}
				else
				{
					// The first call creates the template and keeps it, so later calls skip
					// CreateBinaryStream and only clone.
					BlobBinaryStream retVal = CreateBinaryStream();
					m_internalBinaryStream = retVal;
					BinaryStream retValCasted = retVal.CreateFreshCloneStream();
					return retValCasted;
				}
			}
        }

        virtual public void SetBinaryStream(BinaryStream stream)
        {
			m_externallySetBinaryStream = stream;
        }
        
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
        /// <summary>
        /// After the reference cases and the type check, two valid, non-null, non-blob fields of
        /// different runtime classes are unequal at once. This also keeps ContentCompareTo from
        /// throwing its runtime-class error for them.
        /// </summary>
        public virtual Boolean Equals(IField other)
        {
            ReferenceComparisonHelper.ReferenceComparisonResult referenceComparisonResult = ReferenceComparisonHelper.ReferenceComparisonRight(this, other);
            if (ReferenceComparisonHelper.CanConvertResultToEqualsResult(referenceComparisonResult))
            {
                return ReferenceComparisonHelper.ConvertResultToEqualsResult(referenceComparisonResult);
            }

            if (Type != other.Type)
            {
                return false;
            }

            if (IsValid && other.IsValid && !IsNull && !other.IsNull && !IsBlob && !other.IsBlob && GetType() != other.GetType())
            {
                return false;
            }

            return ContentCompareTo(other) == 0;
        }

        public override Boolean Equals(object other)
        {
            return Equals(other as IField);
        }


        /// <summary>
        /// For a different field Type this throws ArgumentException from ContentCompareTo, where
        /// Equals returns false first.
        /// </summary>
        public virtual int CompareTo(IField other)
        {
            ReferenceComparisonHelper.ReferenceComparisonResult referenceComparisonResult = ReferenceComparisonHelper.ReferenceComparisonRight(this, other);
            if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(referenceComparisonResult))
            {
                return ReferenceComparisonHelper.ConvertResultToCompareToResult(referenceComparisonResult);
            }

            return ContentCompareTo(other);
        }

        public virtual int CompareTo(object other)
        {
            return CompareTo(other as IField);
        }

		#region Operators

		static public Boolean operator == (Field first, Field second)
		{
            // Settles reference-equality and null cases through ReferenceComparison before calling
            // first.Equals.
            ReferenceComparisonHelper.ReferenceComparisonResult referenceComparisonResult = ReferenceComparisonHelper.ReferenceComparison(first, second);
            if (ReferenceComparisonHelper.CanConvertResultToEqualsResult(referenceComparisonResult))
            {
                return ReferenceComparisonHelper.ConvertResultToEqualsResult(referenceComparisonResult);
            }

			return first.Equals(second);
		}

		static public Boolean operator != (Field first, Field second)
		{
			return !(first == second);
		}

		/// <summary>
		/// The ordering operators call CompareTo on first directly, so a null first operand throws
		/// NullReferenceException.
		/// </summary>
		static public Boolean operator < (Field first, Field second)
		{
			return first.CompareTo(second) < 0;
		}

		static public Boolean operator <= (Field first, Field second)
		{
			return first.CompareTo(second) <= 0;
		}

		static public Boolean operator > (Field first, Field second)
		{
			return first.CompareTo(second) > 0;
		}

		static public Boolean operator >= (Field first, Field second)
		{
			return first.CompareTo(second) >= 0;
		}
		
		#endregion Operators
		
        #region Serialization Support

        /// <summary>
        /// Runs LazyReadCoreField and then copies each serializable instance field into info.
        /// Members marked NonSerialized, such as the core handle and the streams, are skipped.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            LazyReadCoreField();
            Utility.SerializeAllMembers(this, info, context);
        }

        #endregion Serialization Support

        #endregion Interface Member Functions

        #region Factories

        internal Row Row
        {
            get
            {
                return m_row;
            }
        }

        byte[] Data
        {
            get
            {
				// Reading through LazyReadCoreField means m_binaryData is returned only after that
				// call has run.
				LazyReadCoreField();
				return m_binaryData;
            }
        }
		
		#endregion Factories

        #region Top Level Transaction Element Values Lazy Initialization

        void LazyInitialization()
        {
            LazyReadCoreField();
        }

        #endregion Top Level Transaction Element Values Lazy Initialization

		#region ContentCompareTo() Support

        /// <summary>
        /// Invalid sorts below valid, and null sorts below non-null; validity is checked before
        /// null. For example, this invalid and other valid gives ~0, which is -1, while two null
        /// fields give 0.
        /// </summary>
        int ContentCompareTo(IField other)
        {
            BinaryStream thisBinaryStream = null;
            BinaryStream thatBinaryStream = null;
            try
            {
                if (Type != other.Type)
                {
                    throw new ArgumentException("CompareTo() can compare only objects of the same type. (1)");
                }

                if (!IsValid)
                {
                    int retVal = 0;

                    if (other.IsValid)
                        retVal = ~retVal;

                    return retVal;
                }

                if (!other.IsValid)
                {
                    return 1;
                }

                if (IsNull)
                {
                    int retVal = 0;

                    if (!other.IsNull)
                        retVal = ~retVal;

                    return retVal;
                }

                if (other.IsNull)
                {
                    return 1;
                }

                // If either side is a blob, the two streams are compared. Only the internal clones
                // each caller owns are disposed in finally; an externally set stream is kept.
                if (IsBlob || other.IsBlob)
                {
                    BinaryStream thisStream = GetBinaryStream();
                    if (!object.ReferenceEquals(thisStream, m_externallySetBinaryStream))
                    {
                        thisBinaryStream = thisStream;
                    }

                    BinaryStream thatStream = other.GetBinaryStream();
                    // An IField that is not a Field has no external-stream member to check, so its
                    // stream is always disposed here.
                    Field otherField = other as Field;
                    if (otherField == null || !object.ReferenceEquals(thatStream, otherField.m_externallySetBinaryStream))
                    {
                        thatBinaryStream = thatStream;
                    }

                    return thisStream.CompareTo(thatStream);
                }
                else
                {
                    // Non-blob values must share the runtime class, so CompareToVirtual receives
                    // an other of the same concrete type.
                    if (GetType() != other.GetType())
                    {
                        throw new ArgumentException("CompareTo() can compare only objects of the same type. (2)");
                    }

                    return CompareToVirtual(other);
                }
            }
            finally
            {
                // The finally disposes the recorded clones on every return path and when the
                // comparison throws.
                if (thisBinaryStream != null)
                {
                    thisBinaryStream.Dispose();
                }

                if (thatBinaryStream != null)
                {
                    thatBinaryStream.Dispose();
                }
            }
            
        }

        abstract protected int CompareToVirtual(IField other);


		#endregion ContentCompareTo() Support
		
        #region Dispose Pattern Implementation

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The core field handle is released inside a finally block, so a thread abort
                // cannot interrupt it.
                try
                {
                }
                finally
                {
                    m_coreField.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // This statement notifies the garbage collector to not call the finalizer method on an object that is already destructed
            GC.SuppressFinalize(this);
        }

		#endregion Dispose Pattern Implementation
	}
}
