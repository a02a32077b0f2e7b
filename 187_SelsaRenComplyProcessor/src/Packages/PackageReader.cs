/*
 * Opens a package file, checks its type name and version in the constructor, then unpacks
 * AuditEvents lazily as the caller enumerates. Each record's data block must match its stored
 * keyed hash before it is unpacked with the header's version. After the PackageClosed event, the
 * footer is compared against the number of records unpacked and the last block's hash. Header
 * errors are logged through Parent and close the stream, so enumeration yields nothing. Record and
 * footer errors are logged and then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Processor.Helpers;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Processor.Packages
{
    /// <summary>
    /// Reads one package file: a header, then hash-checked event records, then a count-and-hash
    /// footer after the PackageClosed event. The file stays open exclusively from construction
    /// until Dispose.
    /// </summary>
    internal sealed class PackageReader : ActorObject, IEnumerable<AuditEvent>, IDisposable
    {
        #region Fields

        private readonly string m_fileName;
        private FileStream m_fileStream;
        private BinaryReader m_streamReader;
        private ComplyVersion m_version;
        private Guid m_id;
        /// <summary>
        /// One keyed hasher, built at construction, checks every record's data block.
        /// </summary>
        private ComplyHash m_hasher;
        /// <summary>
        /// Lets Dispose run its cleanup only once.
        /// </summary>
        private bool m_disposed;

        #endregion

        #region Constructors

        internal PackageReader(Actor parent, string fileName)
            : base(parent)
        {
            CodeContract.ArgumentNotNull(fileName, "fileName");
            m_fileName = fileName;
            m_hasher = new ComplyHash(new ComplyKey().DecodeKey(ComplyComputedKeys.GetComputedKey()));

            // NOTE: cannot use using statement as this object lives outside of this particular scope/method
            // file will be closed in Dispose
            CreateStream();

            // ReadHeader does not throw, so a bad header shows only as IsValid being false. Errors
            // from CreateStream, such as a missing or locked file, do leave the constructor.
            ReadHeader();
        }
        #endregion

        #region Properties

        internal string FileName
        {
            get { return m_fileName; }
        }

        internal bool IsValid
        {
            // True only while the stream is open and unread bytes remain; for example, a 100-byte
            // file at Position 100 is not valid. This property drives the enumeration loop.
            get { return m_fileStream != null && m_streamReader != null && m_fileStream.Position < m_fileStream.Length; }
        }

        internal ComplyVersion Version
        {
            get { return m_version; }
        }

        #endregion

        #region Instance members

        ~PackageReader()
        {
            // Passes false, which skips CloseStream, so the file is closed only through Dispose.
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseStream();
            }
        }

        ///<summary>
        /// Open stream to manage Package
        /// </summary>
        private void CreateStream()
        {
            // FileShare.None blocks any other opening of the file while it is held. The buffer is
            // 64 * 4096 = 262144 bytes, and SequentialScan suits this front-to-back read.
            m_fileStream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read, FileShare.None, 64 * 4096, FileOptions.SequentialScan);
            m_streamReader = new BinaryReader(m_fileStream);
        }

        ///<summary>
        /// close Package file
        /// </summary>
        private void CloseStream()
        {
            if (m_fileStream != null)
            {
                // BinaryReader.Close also closes the FileStream beneath it, so that field only
                // needs to be cleared.
                m_streamReader.Close();
                m_streamReader = null;
                m_fileStream = null;
            }
        }

        ///<summary>
        /// Read package header
        /// </summary>
        private void ReadHeader()
        {
            try
            {
                // type is first				
                string typeName = m_streamReader.ReadString();
                // The first string must equal the Package type name; otherwise the exception is
                // caught below like any other header error.
                if (typeName != typeof(Package).Name)
                {
                    throw new ComplyProcessorException(Resources.PACKAGE_BAD_FORMAT_ERROR, m_fileName);
                }

                // version is second
                long versionAsLong = m_streamReader.ReadInt64();
                // Accepts the value only if it equals a defined ComplyVersion. m_version is later
                // passed to AuditEvent.Unpack for every record.
                bool versionIsSupported = Enum.GetValues(typeof(ComplyVersion)).Cast<ComplyVersion>().Where(version => (long)version == versionAsLong).Any();
                if (!versionIsSupported)
                {
                    throw new ComplyProcessorException(Resources.PACKAGE_HEADER_VERSION_NOT_SUPPORTED_ERROR, versionAsLong, m_fileName);
                }
                m_version = (ComplyVersion)versionAsLong;

                // Id. is third
                m_id = m_streamReader.ReadGuid();

            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown. Closing the stream makes IsValid false, so
                // GetEnumerator's loop never runs.
                Parent.WriteErrorEvent(Resources.PACKAGE_HEADER_READING_ERROR, m_fileName, ex);
                CloseStream();
            }
        }
        #endregion

        #region IEnumerable<AuditEvent> Members

        public IEnumerator<AuditEvent> GetEnumerator()
        {           
            // Counts records unpacked so far; it is used in error messages and as the count that
            // the footer must match.
            long counterPosition = 0;
            // Holds the hash of the most recent data block; after the closing event it is the hash
            // the footer must carry.
            byte[] sectionIdBytes = null;

            while (IsValid)
            {
                AuditEvent current = null;
                try
                {
                    // A missing stored hash, or one that is not exactly 32 bytes, ends the read
                    // before any data is taken.
                    var hashBytes = m_streamReader.ReadVariableBytes();
                    if (hashBytes == null || hashBytes.Length != 32)
                    {
                        throw new ComplyProcessorException(Resources.PACKAGE_UNPACKING_ERROR_3, m_fileName, counterPosition);
                    }
                    var data = m_streamReader.ReadVariableBytes();

                    // The hash is recomputed over the raw bytes, so a damaged block is rejected
                    // before it is parsed.
                    sectionIdBytes = m_hasher.CalculateHash(data);
                    if (!Utility.ArraysEqual(hashBytes, sectionIdBytes))
                    {
                        throw new ComplyProcessorException(Resources.PACKAGE_UNPACKING_ERROR_4, m_fileName, counterPosition);
                    }

                    using (var ms = new MemoryStream(data))
                    {
                        using (var msReader = new BinaryReader(ms))
                        {
                            current = AuditEvent.Unpack(msReader, m_version);
                        }
                    }
                    // Raised only after Unpack succeeds, even if Unpack returned null.
                    counterPosition++;
                }
                catch (Exception ex)
                {
                    // Because this is an iterator, the rethrown exception reaches the caller from
                    // MoveNext and ends the enumeration.
                    Parent.WriteErrorEvent(Resources.PACKAGE_UNPACKING_ERROR_1, m_fileName, ex);
                    throw;
                }

                // A null result is skipped without yielding, and the loop goes on to the next
                // record while still counting it.
                if (current != null)
                {
                    // return next valid event
                    yield return current;

                    // just check if everything is ok
                    if (current.Type == Shared.Event.AuditEventType.PackageClosed)
                    {
                        // The footer follows right after PackageClosed and is checked only
                        // when the caller asks for the next item. For example, if the third record
                        // is the closing event, the footer count must be 3.
                        try
                        {
                            ReadFooter(counterPosition, sectionIdBytes);
                        }
                        catch (Exception ex)
                        {
                            Parent.WriteErrorEvent(Resources.PACKAGE_UNPACKING_ERROR_2, m_fileName, ex);
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a count and then a variable-length hash. After it returns, IsValid decides whether
        /// to continue, so any bytes after the footer would be read as further records.
        /// </summary>
        private void ReadFooter(long numberOfUnpackedEvents, byte[] unpackedHash)
        {
            long expectedNumberOfEvents = m_streamReader.ReadInt64();
            byte[] expectedHash = m_streamReader.ReadVariableBytes();

            if (numberOfUnpackedEvents != expectedNumberOfEvents)
            {
                throw new ComplyProcessorException(Resources.PACKAGE_UNPACKING_CHECK_ERROR, m_fileName, expectedNumberOfEvents, numberOfUnpackedEvents);
            }

            if (!Utility.ArraysEqual(unpackedHash, expectedHash))
            {
                // The message shows both hashes in hex, with "NULL" when no block hash was
                // computed.
                throw new ComplyProcessorException(Resources.PACKAGE_UNPACKING_CHECK_ERROR, m_fileName, SelsaRen.Shared.Engine.Utility.ConvertBytesToHexString(expectedHash), (unpackedHash != null) ? SelsaRen.Shared.Engine.Utility.ConvertBytesToHexString(unpackedHash) : "NULL");
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Repeated calls return early; SuppressFinalize is called because the stream has already
        /// been closed.
        /// </summary>
        public void Dispose()
        {
            if (m_disposed)
            {
                return;
            }
            Dispose(true);
            m_disposed = true;
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
