/*
 * Presents a large sequence of items as blocks of at most 4096 items, keeping only one block at a
 * time in a shared Buffer that a subclass fills through FillBuffer. Setting CurrentBlock is what
 * loads a block, and the indexer, the enumerator and the static Compare overloads all work by
 * setting it, so they move the same buffer state. A subclass must call CreateBuffer (data read on
 * demand) or SetBuffer (data already in memory as one block) before any access. The Compare
 * overloads try a checksum shortcut, then walk both providers block by block.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SelsaRen.DataDiff.Engine.Data
{
    [Serializable]
    public abstract class BigDataProvider<T> : IEnumerable<T[]>
    {
        public const int MaxBufferLength = 4096;
        /// <summary>
        /// Zero means no checksum is known: in Compare the shortcut returns 0 only when the two are
        /// equal and at least one is nonzero, which means both are nonzero.
        /// </summary>
        int checksum = 0;

        #region IEnumerable<T[]> Members

        IEnumerator<T[]> IEnumerable<T[]>.GetEnumerator()
        {
            // Each call returns a new enumerator, but that enumerator moves whatever provider
            // ProviderForEnumerator returns.
            return new BigDataEnumerator(this);
        }

        private class BigDataEnumerator: IEnumerator<T[]>
        {
            BigDataProvider<T> provider;
            /// <summary>
            /// Starts at -1 so the first MoveNext moves to block 0.
            /// </summary>
            int index = -1;

            #region IEnumerator<T[]> Members

            public BigDataEnumerator(BigDataProvider<T> filler)
            {
                // A subclass may return a separate provider here; the default is this same
                // instance, so enumerating changes its CurrentBlock and Buffer.
                provider = filler.ProviderForEnumerator;
                Reset();
            }

            T[] IEnumerator<T[]>.Current
            {
                get 
                {
                    // Only ItemsInBuffer items are copied, because the last block is usually
                    // partly filled: with 5000 items the second block holds 904 items in a
                    // 4096-slot buffer.
                    T[] newBuffer = new T[provider.ItemsInBuffer];
                    Array.Copy(provider.Buffer, newBuffer, provider.ItemsInBuffer);            
                    return newBuffer;
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            object IEnumerator.Current
            {
                get 
                {
                    T[] newBuffer = new T[provider.ItemsInBuffer];
                    Array.Copy(provider.Buffer, newBuffer, provider.ItemsInBuffer);
                    return newBuffer;
                }
            }

            public bool MoveNext()
            {
                // Setting CurrentBlock loads the block through FillBuffer; with BlockCount 0 this
                // returns false on the first call.
                if (index < provider.BlockCount - 1)
                {
                    index++;
                    provider.CurrentBlock = index;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                index = -1;
            }
            
            #endregion

            /// <summary>
            /// There is nothing to release; the enumerator holds no resources of its own.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
            }
        }

        protected virtual BigDataProvider<T> ProviderForEnumerator
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// foreach over a provider binds to this public non-generic method, so each element arrives
        /// as object and is cast to T[] by the loop.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<T[]>)this).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Compares only the blocks and the items that both providers have in common, so a value
        /// that is a prefix of the other compares as 0 here; callers such as BlobBase.Compare add
        /// the length check. T must implement the non-generic IComparable, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static int Compare(BigDataProvider<T> p1, BigDataProvider<T> p2)
        {
            if (p1.Checksum != 0 || p2.Checksum != 0)
            {
                if (p1.Checksum == p2.Checksum)
                {
                    return 0;
                }
            }
            int minBlockCount = Math.Min(p1.BlockCount, p2.BlockCount);
            for (int currentBlock = 0; currentBlock < minBlockCount; currentBlock++)
            {
                // Setting both properties loads block currentBlock into each provider's Buffer
                // before the items are read.
                p1.CurrentBlock = p2.CurrentBlock = currentBlock;
                int minItemsInBlock = Math.Min(p1.ItemsInBuffer, p2.ItemsInBuffer);
                for (int i = 0; i < minItemsInBlock; i++)
                {
                    T item1 = p1.Buffer[i];
                    T item2 = p2.Buffer[i];
                    int comparison = ((IComparable)item1).CompareTo(item2);
                    if (comparison != 0)
                    {
                        return comparison;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Orders by block count, then by the item count of each block, and only then by content
        /// through memcmp. Example: 5000 bytes against 4100 bytes gives 2 blocks each; at block 1
        /// the counts are 904 and 4, so the result is 900.
        /// </summary>
        public static int Compare(BigDataProvider<byte> p1, BigDataProvider<byte> p2)
        {
            if (p1.Checksum != 0 || p2.Checksum != 0)
            {
                if (p1.Checksum == p2.Checksum)
                {
                    return 0;
                }
            }

            if (p1.BlockCount != p2.BlockCount)
            {
                // The sign of the difference says which provider has more blocks; its size is not
                // used as a distance.
                return p1.BlockCount - p2.BlockCount;
            }

            int minBlockCount = Math.Min(p1.BlockCount, p2.BlockCount);
            for (int currentBlock = 0; currentBlock < minBlockCount; currentBlock++)
            {
                p1.CurrentBlock = p2.CurrentBlock = currentBlock;
                if (p1.ItemsInBuffer != p2.ItemsInBuffer)
                {
                    return p1.ItemsInBuffer - p2.ItemsInBuffer;
                }
                int minItemsInBlock = Math.Min(p1.ItemsInBuffer, p2.ItemsInBuffer);

                // The two counts are equal at this point, so memcmp covers the whole filled part
                // of both buffers.
                int compareResult = BigDataComparer.memcmp(p1.Buffer, p2.Buffer, minItemsInBlock);
                if (compareResult != 0)
                {
                    return compareResult;
                }
            }

            return 0;
        }

        /// <summary>
        /// Compares characters within each common block first and only then the block fill counts
        /// and the total counts, so content decides before length.
        /// </summary>
        public static int Compare(BigDataProvider<char> p1, BigDataProvider<char> p2)
        {
            if (p1.Checksum != 0 || p2.Checksum != 0)
            {
                if (p1.Checksum == p2.Checksum)
                {
                    return 0;
                }
            }

            int minBlockCount = Math.Min(p1.BlockCount, p2.BlockCount);
            for (int currentBlock = 0; currentBlock < minBlockCount; currentBlock++)
            {
                p1.CurrentBlock = p2.CurrentBlock = currentBlock;
                int minItemsInBlock = Math.Min(p1.ItemsInBuffer, p2.ItemsInBuffer);
                for (int i = 0; i < minItemsInBlock; i++)
                {
                    char item1 = p1.Buffer[i];
                    char item2 = p2.Buffer[i];
                    int comparison = item1.CompareTo(item2);
                    if (comparison != 0)
                    {
                        return comparison;
                    }
                }

                // After a matching common prefix, the block with fewer items belongs to the
                // provider that ran out first.
                if (p1.ItemsInBuffer != p2.ItemsInBuffer)
                {                    
                    return p1.ItemsInBuffer - p2.ItemsInBuffer;
                }
            }
            // Covers data beyond the common blocks: 4096 chars against 4100 chars match through
            // block 0 with 4096 items each, and the result here is 4096 - 4100 = -4.
            if (p1.ItemCount != p2.ItemCount)
            {
                return p1.ItemCount - p2.ItemCount;
            }
            return 0;
        }

        #region [ --- Data --- ]

        /// <summary>
        /// A subclass loads the items that start at startOffset into Buffer and returns how many it
        /// loaded; that count becomes ItemsInBuffer.
        /// </summary>
        protected abstract int FillBuffer(int startOffset);

        public int BlockCount
        {
            get; private set;
        }

        public T[] Buffer
        {
            get; private set;
        }

        /// <summary>
        /// -1 marks that no block has been loaded yet, which makes the CurrentBlock setter load
        /// even a single-block provider once.
        /// </summary>
        public int ItemsInBuffer { get; private set; } = -1;
        /// <summary>
        /// Starts at -1 so that the first assignment of block 0 counts as a change.
        /// </summary>
        int currentBlock = -1;
        
        public int BufferLength
        {
            get
            {
                // Buffer capacity, not the number of valid items in the loaded block.
                return Buffer.Length;
            }
        }

        public int CurrentBlock {
            get
            {
                return currentBlock;
            }
            set
            {
                if (value != currentBlock)
                {
                    currentBlock = value;
                    // A single-block provider that already holds its data is never reloaded; after
                    // SetBuffer, ItemsInBuffer is set and FillBuffer is not called.
                    if (BlockCount > 1 || ItemsInBuffer < 0)
                    {
                        UpdateBuffer(currentBlock);
                    }
                }
            }
        }        

        public T this[int index]
        {
            get
            {
                // An empty buffer would make the division below divide by zero, so it throws
                // InvalidOperationException instead.
                if (Buffer.Length == 0)
                {
                    throw new InvalidOperationException();
                }
                // Maps a global index to a block and a slot: with a 4096 buffer, index 5000 means
                // block 1, slot 904.
                int newBlock = index / Buffer.Length;
                CurrentBlock = newBlock;

                // The slot is not checked against ItemsInBuffer, so an index past ItemCount in the
                // last block reads leftover buffer content.
                return Buffer[index % Buffer.Length];
            }
        }

        public int ItemCount { get; private set; }

        protected int Checksum
        {
            get
            {
                return checksum;
            }
            set
            {
                checksum = value;
            }
        }
        #endregion

        #region [ --- Helpers --- ]

        void UpdateBuffer(int blockIndex)
        {
            // The start offset assumes full-length blocks; when data spans more than one block,
            // Buffer.Length equals MaxBufferLength.
            ItemsInBuffer = FillBuffer(blockIndex * Buffer.Length);
        }

        protected void CreateBuffer(int dataLength)
        {
            this.ItemCount = dataLength;
            // Data shorter than one block gets an exact-size buffer; a length of 0 gives an empty
            // buffer and a BlockCount of 0.
            this.Buffer = new T[Math.Min(BigDataProvider<T>.MaxBufferLength, dataLength)];
            // Rounds up: 5000 items give 1 + 1 = 2 blocks, and exactly 4096 items give 1.
            this.BlockCount = dataLength / MaxBufferLength + ((dataLength % MaxBufferLength) > 0 ? 1: 0);        
        }

        /// <summary>
        /// Takes data already in memory as the only block and marks block 0 as loaded, so
        /// CurrentBlock = 0 afterwards does not call FillBuffer.
        /// </summary>
        protected void SetBuffer(int dataLength, T[] buffer)
        {
            this.ItemCount = this.ItemsInBuffer = dataLength;
            this.Buffer = buffer;
            this.BlockCount = 1;
            currentBlock = 0;
        }

        #endregion
    }
}
