/*
 * Wraps a SHA-256 HashAlgorithm together with a fixed salt. Every hash covers the data followed by
 * the salt. Both overloads lock the shared algorithm instance, because one HashAlgorithm object
 * holds state while it computes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

namespace SelsaRen.Comply.Shared
{
    public sealed class ComplyHash
    {
        #region Constants

        /// <summary>
        /// This is the length of a SHA-256 digest in bytes.
        /// </summary>
        public const int SIZE_OF_HASH = 32;
        private const int STEP = 739;

        #endregion

        #region Fields

        private byte[] m_salt;
        private HashAlgorithm m_hashAlgorithm;

        #endregion

        #region Methods

        public ComplyHash(byte[] salt)
        {
            // A null or empty salt is rejected with an ArgumentException.
            if (salt == null || salt.Length == 0)
            {
                throw new ArgumentException("salt is either null or empty");
            }

            m_salt = salt;
            m_hashAlgorithm = GetHashAlgorithm();
        }

        public static HashAlgorithm GetHashAlgorithm()
        {
            try
            {
                // If the CryptoServiceProvider class cannot be constructed, the managed
                // implementation is used instead.
                return new SHA256CryptoServiceProvider();
            }
            catch
            {
                return new SHA256Managed();
            }
        }

        public byte[] CalculateHash(byte[] data)
        {
            // Hash saltedData = data|salt
            //
            // | stands for 'concatenate previous directly with next, not a pipe'

            var res = new byte[data.Length + m_salt.Length];
            // The data comes first and the salt is placed right after it. With 3 bytes of data and
            // a 32-byte salt, the buffer is 35 bytes and the salt starts at offset 3.
            Buffer.BlockCopy(data, 0, res, 0, data.Length);
            Buffer.BlockCopy(m_salt, 0, res, data.Length, m_salt.Length);

            bool locked = false;
            byte[] result;

            try
            {
                // Monitor.Enter with ref locked guarantees Exit runs only if the lock was actually
                // taken.
                Monitor.Enter(m_hashAlgorithm, ref locked);
                result = m_hashAlgorithm.ComputeHash(res);
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(m_hashAlgorithm);
                }
            }

            return result;
        }

        internal byte[] CalculateHash(MemoryStream stream, StreamWriter writer)
        {
            writer.Write(m_salt);
            // Without Flush, text still buffered in the writer would be left out of the hash.
            // Without the reset to position 0, ComputeHash would start reading at the end of the
            // stream.
            writer.Flush();
            stream.Position = 0;

            bool locked = false;
            byte[] result;

            try
            {
                Monitor.Enter(m_hashAlgorithm, ref locked);
                result = m_hashAlgorithm.ComputeHash(stream);
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(m_hashAlgorithm);
                }
            }

            return result;
        }

        #endregion
    }
}
