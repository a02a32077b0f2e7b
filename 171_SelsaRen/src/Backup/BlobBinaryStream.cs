/*
 * Exposes blob content as a read-only, seekable BinaryStream whose bytes come from one of several
 * back ends hidden behind a private interface: binary data, a blob handle, or a field read through
 * a table. Beyond the back end in m_pImpl, each stream keeps its own read position, while the
 * interface supplies reading, length, null state, a data hash and content ordering. Cloning a
 * stream clones its back end, so each BlobBinaryStream disposes only its own back end. The
 * binary-data back end shares a reference count so that the last holder disposes the data.
 * Equality and ordering first settle reference and null cases, then compare back ends directly
 * when both sides are blob streams.
 */
namespace SelsaRen.Backup
{
	using System;
	using System.IO;
	using System.Threading;
	using SelsaRen.Common;
	using SelsaRen.Engine;
	
	public sealed partial class BlobBinaryStream : BinaryStream
	{
		/// <summary>
		/// Contract for every back end. Read takes an explicit position, so the read offset lives
		/// in the stream and not in the back end, and clones over the same data keep separate
		/// positions.
		/// </summary>
		private interface IBlobStreamImplementation : IDisposable
		{
			int Read(byte[] buffer, int bufferOffset, Int64 position, int count);
			Int64 GetLength();
			bool IsNull();
			byte[] GetDataHash();
			
			/// <summary>
			/// Returns a back end that the caller owns and must dispose; the private copying
			/// constructor relies on this.
			/// </summary>
			IBlobStreamImplementation Clone();

			/// <summary>
			/// Orders two back ends by content; ContentCompareTo uses it when both streams are
			/// BlobBinaryStream instances.
			/// </summary>
			int CompareTo(IBlobStreamImplementation other);
		}

		#region Variables

		/// <summary>
		/// Back end owned by this stream: set once by a constructor and disposed together with the
		/// stream.
		/// </summary>
		private IBlobStreamImplementation m_pImpl;
		
		/// <summary>
		/// Current read offset in bytes from the start of the blob. Clones made by
		/// CreateFreshCloneStream do not copy it and start at 0.
		/// </summary>
		private Int64 m_position = 0;

		#endregion Variables

		#region Statistics Variables

		/// <summary>
		/// Process-wide call counters, raised through Interlocked.Increment so that increments from
		/// concurrent threads are not lost.
		/// </summary>
		private static int s_statisticsEqualsInvoked = 0;
		private static int s_statisticsEqualsGenericInvoked = 0;
		private static int s_statisticsCompareToInvoked = 0;
		private static int s_statisticsCompareToGenericInvoked = 0;
		private static int s_statisticsContentCompareTonvoked = 0;
		private static int s_statisticsGeneralizedContentCompareTonvoked = 0;
		private static int s_statisticsBinaryStreamFromBinaryDataCompareToInvoked = 0;
		private static int s_statisticsBinaryStreamFromBlobCompareToInvoked = 0;

		#endregion Statistics Variables

        #region Interface Member Function Implementations

        #region System.IO.Stream Member Functions

        public override Boolean CanRead
        {
            get
            {
                return true;
            }
        }

        public override Boolean CanSeek
        {
            get
            {
                return true;
            }
        }

        public override Boolean CanWrite
        {
            get
            {
                // blobs are readonly by definition
                return false;
            }
        }

        /// <summary>
        /// Writing is never supported, so there is nothing to flush; callers get
        /// NotImplementedException instead of a silent no-op.
        /// </summary>
        public sealed override void Flush()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override Int64 Position
        {
            get
            {
                return m_position;
            }
            set
            {
                // The upper bound is inclusive, so Position may equal Length, which is the end of
                // the stream; for a 10-byte blob, Position = 10 is accepted and Position = 11
                // throws.
                if (value > Length)
                {
                    throw new IndexOutOfRangeException("Position cannot be greater than the length.");
                }

                m_position = value;
            }
        }

        /// <summary>
        /// Computes the new offset from the chosen origin and stores it. For a 10-byte blob at
        /// position 4, Seek(2, Current) gives 6 and Seek(-3, End) gives 7. An origin outside the
        /// three cases leaves the position unchanged and returns it.
        /// </summary>
        public sealed override Int64 Seek(Int64 offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    m_position = offset;
                    break;
                case SeekOrigin.Current:
                    m_position += offset;
                    break;
                case SeekOrigin.End:
                    m_position = Length + offset;
                    break;
            }

            return m_position;
        }

        public sealed override void SetLength(Int64 value)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public sealed override void Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion System.IO.Stream Member Functions

        #region SelsaRen.Engine.BinaryStream Member Functions

        /// <summary>
        /// Builds a new stream over a clone of the same back end, starting at position 0. The
        /// caller gets an independent reader that it must dispose separately.
        /// </summary>
        public sealed override BinaryStream CreateFreshCloneStream()
        {
            return new BlobBinaryStream(m_pImpl, 0);
        }
        
        #endregion SelsaRen.Engine.BinaryStream Member Functions

        /// <summary>
        /// ReferenceComparisonHelper settles the reference and null cases first. Otherwise a length
        /// mismatch returns false before any content comparison runs.
        /// </summary>
        public sealed override Boolean Equals(BinaryStream other)
        {
            ReferenceComparisonHelper.ReferenceComparisonResult referenceComparisonResult = ReferenceComparisonHelper.ReferenceComparisonRight(this, other);
            if (ReferenceComparisonHelper.CanConvertResultToEqualsResult(referenceComparisonResult))
            {
                return ReferenceComparisonHelper.ConvertResultToEqualsResult(referenceComparisonResult);
            }

            if (Length != other.Length)
            {
                return false;
            }

            return ContentCompareTo(other) == 0;
        }

        public sealed override Boolean Equals(object other)
        {
            Interlocked.Increment(ref s_statisticsEqualsInvoked);
            // A non-BinaryStream argument becomes null through the as cast and is then settled by
            // the reference-comparison step of Equals(BinaryStream).
            return Equals(other as BinaryStream);
        }

        /// <summary>
        /// Folds each byte of DataHash into the result with Hasher.Combine, so the read position
        /// has no effect on the hash; an empty hash yields 0.
        /// </summary>
        public sealed override int GetHashCode()
        {
            int hashCode = 0;

            byte[] data = DataHash;

            for (int i = 0; i < data.Length; i++)
            {
                Hasher.Combine(ref hashCode, data[i]);
            }

            return hashCode;
        }
        
        public sealed override int CompareTo(Object other)
        {
            Interlocked.Increment(ref s_statisticsCompareToInvoked);
            return CompareTo(other as BinaryStream);
        }

        /// <summary>
        /// Unlike Equals, this goes straight from the reference step to the content comparison,
        /// with no length shortcut.
        /// </summary>
        public sealed override int CompareTo(BinaryStream other)
        {
            Interlocked.Increment(ref s_statisticsCompareToGenericInvoked);
            ReferenceComparisonHelper.ReferenceComparisonResult referenceComparisonResult = ReferenceComparisonHelper.ReferenceComparisonRight(this, other);
            if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(referenceComparisonResult))
            {
                return ReferenceComparisonHelper.ConvertResultToCompareToResult(referenceComparisonResult);
            }

            return ContentCompareTo(other);
        }
        
        #endregion Interface Member Function Implementations

        /// <summary>
        /// When the other stream is also a BlobBinaryStream, the two back ends compare themselves;
        /// any other BinaryStream goes through GeneralizedContentCompareTo.
        /// </summary>
        int ContentCompareTo(BinaryStream other)
        {
            Interlocked.Increment(ref s_statisticsContentCompareTonvoked);
            BlobBinaryStream otherCasted = other as BlobBinaryStream;
            if (otherCasted != null)
            {
                return m_pImpl.CompareTo(otherCasted.m_pImpl);
            }
            else
            {
                return GeneralizedContentCompareTo(other);
            }
        }

        #region Construction/Destruction

        /// <summary>
        /// Used for cloning. It stores a clone of the given back end, not the instance itself, so
        /// the source stream and the new one each dispose their own back end.
        /// </summary>
        BlobBinaryStream(IBlobStreamImplementation pImpl, Int64 position)
        {
            m_pImpl = pImpl.Clone();
            m_position = position;
        }

        //
        // Binary data as source construction support
        //
        partial class BinaryStreamFromBinaryData : IBlobStreamImplementation
        {
            #region Variables

            /// <summary>
            /// Data shared by this back end and every clone made from it.
            /// </summary>
            public readonly BinaryData m_data;

            // Number of back-end objects sharing m_data; the last one to be disposed disposes it.
            private int[] m_refCount = new int[] { 1 };
            /// <summary>
            /// Stops a second Dispose on the same instance from lowering the shared count twice.
            /// </summary>
            private bool m_disposed = false;

            #endregion Variables

            #region Interface Member Functions

            /// <summary>
            /// The clone gets the same m_data, and its own starting array is replaced by this
            /// object's count array after the count is raised. For example, an original plus two
            /// clones give a count of 3, and the third Dispose brings it to 0 and disposes the
            /// data.
            /// </summary>
            public virtual IBlobStreamImplementation Clone()
            {
                BinaryStreamFromBinaryData clone = new BinaryStreamFromBinaryData(m_data);
                Interlocked.Increment(ref m_refCount[0]);
                clone.m_refCount = m_refCount;
                return clone;
            }

            #endregion Interface Member Functions

            #region Destruction

            protected virtual void Dispose(bool disposing)
            {
                // Destroy members first
                if (disposing)
                {
                    // The work sits in a finally block, which keeps it from being interrupted by a
                    // thread abort on runtimes that support one.
                    try
                    {
                    }
                    finally
                    {
                        if (!m_disposed)
                        {
                            m_disposed = true;
                            // Interlocked keeps the count correct when clones are disposed on
                            // different threads; only the holder that brings it to zero disposes
                            // m_data.
                            if (Interlocked.Decrement(ref m_refCount[0]) == 0)
                            {
                                m_data.Dispose();
                            }
                        }
                    }
                }
            }

            // construction, destruction, and suppressing base class finalizer are taken care of by a common pattern through a protected method
            public void Dispose()
            {
                // Perform actual destruction
                Dispose(true);

                // Suppress member destruction since they are now done
                GC.SuppressFinalize(this);
            }

            #endregion Destruction
        };

        unsafe BlobBinaryStream(CoreBinaryData* data)
        {
            // A fresh binary-data back end starts with its own count of 1, and the stream starts
            // at position 0.
            m_pImpl = new BinaryStreamFromBinaryData(data);
            m_position = 0;
        }

        //
        // BlobFromDataSource as source construction support
        //

        unsafe BlobBinaryStream(ITable table, CoreField* coreField)
        {
            m_pImpl = new BinaryStreamFromBlobFromDataSource(table, coreField);
            m_position = 0;
        }

        //
        // CoreBlob as source construction support
        //
        partial class BinaryStreamFromBlob : IBlobStreamImplementation
        {
            #region Variables

            public readonly CoreBlobHandle m_blob;

            #endregion Variables

            #region Interface Member Functions

            /// <summary>
            /// Passes this back end's handle to a new instance. Unlike the binary-data back end,
            /// there is no shared count, and each instance disposes the handle it stores.
            /// </summary>
            public virtual IBlobStreamImplementation Clone()
            {
                return new BinaryStreamFromBlob(m_blob);
            }

            #endregion Interface Member Functions

            #region Destruction

            protected virtual void Dispose(bool disposing)
            {
                // Destroy members first
                if (disposing)
                {
                    try
                    {
                    }
                    finally
                    {
                        m_blob.Dispose();
                    }
                }
            }

            // construction, destruction, and suppressing base class finalizer are taken care of by a common pattern through a protected method
            public void Dispose()
            {
                // Perform actual destruction
                Dispose(true);

                // Suppress member destruction since they are now done
                GC.SuppressFinalize(this);
            }

            #endregion Destruction
        };

        unsafe BlobBinaryStream(CoreBlob* blob)
        {
            m_pImpl = new BinaryStreamFromBlob(blob);
            m_position = 0;
        }

        #endregion Constructon/Destruction

        #region Factories

        /// <summary>
        /// The constructors are private, so code outside the class builds these streams through the
        /// internal factories.
        /// </summary>
        static internal unsafe BlobBinaryStream CreateFromCoreBlob(CoreBlob* blob)
        {
            return new BlobBinaryStream(blob);
        }

        static internal unsafe BlobBinaryStream CreateFromField(ITable table, CoreField* coreField)
        {
            return new BlobBinaryStream(table, coreField);
        }

        static internal unsafe BlobBinaryStream CreateFromBinaryData(CoreBinaryDataView* data)
        {
            return new BlobBinaryStream(data);
        }

        static internal unsafe BlobBinaryStream CreateFromBinaryData(CoreBinaryData* data)
        {
            return new BlobBinaryStream(data);
        }
        #endregion Factories

        #region Dispose pattern implementation

        /// <summary>
        /// When disposing, the stream disposes its own back end, and the finally makes
        /// base.Dispose(true) run even if that call throws. The finalizer path leaves the back end
        /// alone and only passes false to the base class.
        /// </summary>
        protected sealed override void Dispose(bool disposing)
        {
            // Destroy members first
            if (disposing)
            {
                try
                {
                    if (m_pImpl != null)
                    {
                        m_pImpl.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        
        #endregion Dispose pattern implementation
    }
}
