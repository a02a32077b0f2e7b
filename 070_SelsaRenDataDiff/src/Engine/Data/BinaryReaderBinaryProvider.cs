/*
 * Serves a byte range of a BinaryReader's stream as blocks: the constructor records where the data
 * starts and can skip the reader past it, and FillBuffer later seeks to that start plus the block
 * offset, reads, and puts the stream position back. The second constructor holds bytes that are
 * already in memory as the provider's single block.
 */
using System;
using System.IO;

namespace SelsaRen.DataDiff.Engine.Data
{
    [Serializable]
    class BinaryReaderBinaryProvider : BigDataProvider<byte>
    {
        readonly BinaryReader reader;
        readonly long position;

        public BinaryReaderBinaryProvider(
            long maxLen,
            BinaryReader binReader, 
            bool readData,
            int checksum)
        {
            // maxLen is cast to int, so the value must fit in an int.
            this.CreateBuffer((int) maxLen);
            this.position = binReader.BaseStream.Position;
            this.reader = binReader;
            this.Checksum = checksum;

            if (readData)
            {
                // The start is already recorded, so the reader can be moved past the value and go
                // on to whatever follows it.
                reader.BaseStream.Seek(maxLen, SeekOrigin.Current);
            }
        }

        public BinaryReaderBinaryProvider(
            long bufferLen,
            byte[] buffer)
        {
            this.SetBuffer((int)bufferLen, buffer);
            this.position = 0;
            this.reader = null;
        }

        protected override int FillBuffer(int startOffset)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("FillBuffer cannot be used for buffered provider");
            }

            long bytesLeft = ItemCount - startOffset;
            if (bytesLeft < 0) throw new ArgumentOutOfRangeException("bytesLeft");
            if (bytesLeft == 0) return 0;

            long savedPosition = reader.BaseStream.Position;
            try
            {
                // Reads one full block, or just the remaining bytes for the last block.
                int length = (int)((bytesLeft < BigDataProvider<byte>.MaxBufferLength) ? bytesLeft : BigDataProvider<byte>.MaxBufferLength);
                reader.BaseStream.Position = position + startOffset;
                // Read can return fewer bytes than requested; that count becomes ItemsInBuffer.
                return reader.Read(Buffer, 0, length);
            }
            finally
            {
                // Restores the position so that reading elsewhere through the same reader is not
                // disturbed.
                reader.BaseStream.Position = savedPosition;
            }
        }
    }
}
