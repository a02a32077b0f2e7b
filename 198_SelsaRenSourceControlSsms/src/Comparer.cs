/*
 * Decides whether two files, or a string and a file, hold the same bytes. It compares lengths
 * first, then compares eight-byte chunks read as Int64 values. Each method catches any exception,
 * logs it through LogHelper and returns false, so a file that can't be opened or read counts as
 * different.
 */
using System;
using System.IO;
using System.Text;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms
{
    class Comparer
    {
        /// <summary>
        /// Chunk size in bytes, 8, so each chunk fills exactly one Int64 for BitConverter.ToInt64.
        /// </summary>
        static int s_bytesToRead = sizeof(Int64);

        /// <summary>
        /// Compares only the Length of both files; if reading a length throws, the exception is
        /// logged and false is returned.
        /// </summary>
        public static bool CompareFileSizes(FileInfo first, FileInfo second)
        {
            try
            {
                return first.Length == second.Length;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex);
            }
            return false;
        }
        public static bool CheckEqualFileArrayByte(FileInfo first, FileInfo second)
        {
            try
            {
                if (first.Length != second.Length)
                {
                    return false;
                }

                // Number of chunks, rounded up: a 20-byte file gives ceil(20/8) = 3. An empty file
                // gives 0, so two empty files compare equal without any read.
                int iterations = (int)Math.Ceiling((double)first.Length / s_bytesToRead);

                using (FileStream fs1 = first.OpenRead())
                using (FileStream fs2 = second.OpenRead())
                {
                    byte[] one = new byte[s_bytesToRead];
                    byte[] two = new byte[s_bytesToRead];

                    for (int i = 0; i < iterations; i++)
                    {
                        fs1.Read(one, 0, s_bytesToRead);
                        fs2.Read(two, 0, s_bytesToRead);

                        if (BitConverter.ToInt64(one, 0) != BitConverter.ToInt64(two, 0))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex);
            }
            return false;
        }

        public static bool CheckEqualStringToFile(string first, FileInfo second)
        {

            try
            {
                int length = s_bytesToRead;
                // The string is compared as its UTF-8 bytes, which GetBytes produces without a
                // byte-order mark.
                byte[] one = Encoding.UTF8.GetBytes(first);
                int iterations = (int)Math.Ceiling((double)one.Length / length);

                using (FileStream fs2 = second.OpenRead())
                {
                    // Byte counts must match before any chunk is read; an empty string against an
                    // empty file runs zero chunks and returns true.
                    if (one.Length != fs2.Length)
                    {
                        return false;
                    }
                    byte[] onePiece = new byte[length];
                    byte[] two = new byte[length];
                    int offset = 0;

                    for (int i = 0; i < iterations; i++)
                    {
                        Buffer.BlockCopy(one, offset, onePiece, 0, length);

                        fs2.Read(two, 0, length);

                        if (BitConverter.ToInt64(onePiece, 0) != BitConverter.ToInt64(two, 0))
                        {
                            return false;
                        }
                        // remainder counts the bytes from the current chunk's start to the end,
                        // and length shrinks for the final short chunk. For 20 bytes: at offset 0,
                        // remainder 20 moves offset to 8. At offset 8, remainder 12 moves offset
                        // to 16 and sets length to 4. The third chunk then copies and reads 4
                        // bytes, while the upper 4 bytes of both buffers still hold the second
                        // chunk, which already matched.
                        int remainder = one.Length - offset;
                        if (remainder >= length)
                        {
                            offset += length;
                            if (remainder < length * 2)
                            {
                                length = remainder - length;
                            }
                        }
                        else
                        {
                            length = remainder;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex);
            }
            return false;
        }
    }
}
