/*
 * Serves chars read from a BinaryReader's stream as blocks. Block starts are not computed from
 * char offsets; instead currentPosition keeps the stream position where the last block read ended,
 * and offset 0 resets it to the recorded start, so blocks must be filled in order from block 0.
 * Every enumerator works on a fresh copy that shares the reader but has its own buffer and
 * position, which leaves this provider's current block alone.
 */
using System;
using System.IO;

namespace SelsaRen.DataDiff.Engine.Data
{
    [Serializable]
    class BinaryReaderStringProvider : BigDataProvider<char>
    {
        private readonly BinaryReader reader;
        private readonly long position;
        private long currentPosition;

        public BinaryReaderStringProvider()
        {
            
        }

        public BinaryReaderStringProvider(
            long maxLen,
            BinaryReader binReader, 
            long startPosition,
            bool readData)
        {
            this.CreateBuffer((int) maxLen);
            // -1 means the data starts at the reader's current position.
            if (startPosition == -1)
            {
                // start from current position
                this.position = binReader.BaseStream.Position;
            }
            else
            {
                this.position = startPosition;
            }
            this.currentPosition = position;
            this.reader = binReader;

            if (readData)
            {
                // Consumes maxLen chars in chunks of at most one buffer length to move the reader
                // past the value; it stops early if the stream ends.
                long dataLen = maxLen;
                while (dataLen > 0)
                {
                    char[] readBuffer = binReader.ReadChars(Math.Min(this.Buffer.Length, (int)dataLen));
                    if (readBuffer.Length == 0) break;
                    dataLen -= readBuffer.Length;
                }
            }
        }

        /// <summary>
        /// A copy over in-memory data shares the same char array; a copy over a stream gets its own
        /// buffer and starts reading at the recorded start.
        /// </summary>
        BinaryReaderStringProvider(BinaryReaderStringProvider provider)
        {
            if (provider.reader == null)
            {
                this.SetBuffer(provider.ItemCount, provider.Buffer);
            }
            else
            {
                this.CreateBuffer(provider.ItemCount);
            }
            this.position = provider.position;
            this.currentPosition = position;
            this.reader = provider.reader;
        }

        public BinaryReaderStringProvider(
            long bufferLen,
            char[] buffer)
        {
            this.SetBuffer((int)bufferLen, buffer);
            this.position = 0;
            reader = null;
        }

        protected override BigDataProvider<char> ProviderForEnumerator
        {
            get
            {
                // A new copy for each enumerator, so its sequential reads restart from block 0
                // independently.
                return new BinaryReaderStringProvider(this);
            }
        }

        protected override int FillBuffer(int startOffset)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("FillBuffer cannot be used for buffered provider");
            }

            long charsLeft = ItemCount - startOffset;
            if (charsLeft < 0) throw new ArgumentOutOfRangeException("charsLeft");
            if (charsLeft == 0) return 0;

            // Any nonzero offset only limits how many chars are read; reading continues from
            // currentPosition. Filling block 0 and then block 2 would therefore return the chars
            // of block 1.
            if (startOffset == 0)
            {
                currentPosition = this.position;
            }

            long savedPosition = reader.BaseStream.Position;
            try
            {
                int length = (int)((charsLeft < BigDataProvider<char>.MaxBufferLength) ? charsLeft : BigDataProvider<char>.MaxBufferLength);
                
                reader.BaseStream.Position = currentPosition;
                int count = reader.Read(Buffer, 0, length);
                // Stores where this block ended so that the next block continues from there.
                currentPosition = reader.BaseStream.Position;
                return count;
            }
            finally
            {
                // Restores the position so that other reads through the same reader are not
                // disturbed.
                reader.BaseStream.Position = savedPosition;
            }
        }
    }
}
