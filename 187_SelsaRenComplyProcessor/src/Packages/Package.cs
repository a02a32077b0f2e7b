using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Processor.Packages
{
    /// <summary>
    /// Encapsulates a version 1.0 Comply package content I/O.
    /// </summary>
    sealed class Package : ComplyProcessorObject, IDisposable
    {
        /// <summary>
        /// Package file extension.
        /// </summary>
        internal const string FILE_EXTENSION = ".SelsaRenComplyPackage";
        /// <summary>
        /// File name pattern of the package.
        /// </summary>
        internal const string FILENAME_PATTERN = "*.SelsaRenComplyPackage";

        /// <summary>
        /// Full file name.
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// Holds a local file system path where to look for existing package files or create new ones.
        /// </summary>
        private readonly string m_packagesPath;
        /// <summary>
        /// Package file stream.
        /// </summary>
        private FileStream m_fileStream;
        /// <summary>
        /// Package file writer.
        /// </summary>
        private BinaryWriter m_streamWriter;
        /// <summary>
        /// Package identifier.
        /// </summary>
        private readonly Guid m_id;
        /// <summary>
        /// Next audit event ordinal.
        /// </summary>
        private long m_nextEventOrdinal = 0;

        /// <summary>
        /// Indicates whether the class is disposed.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Hasher service.
        /// </summary>
        private ComplyHash m_hasher;
        /// <summary>
        /// Last written hash value.
        /// </summary>
        private byte[] m_lastHash;

        /// <summary>
        /// Initializes a new instance of the package class on local file system path.
        /// </summary>
        /// <param name="processor">Comply processor.</param>
        /// <param name="packagesPath">Local file system path where to look for existing package files
        /// or create new ones.</param>
        internal Package(ComplyProcessor processor, string packagesPath)
            : base(processor)
        {
            // A null path is rejected. The directory is not checked here; CreateStream fails if it
            // does not exist.
            CodeContract.ArgumentNotNull(packagesPath, "packagesPath");

            // The new GUID names the file, goes into the header and is packed into every event, so
            // each package has a distinct file name.
            this.m_id = Guid.NewGuid();
            this.m_packagesPath = packagesPath;

            try
            {
                // The hasher is created before the file, so a failure to build it throws before
                // any file exists.
                this.m_hasher = new ComplyHash(ComplyKey.CachedDecodedKey);

                // Order matters: the stream must exist before the header, and the header must
                // precede the first event.
                this.CreateStream();
                this.WriteHeader();

                this.WritePackageCreatedEvent();
            }
            catch (Exception exc)
            {
                // The error is logged with the package id and then rethrown to the caller.
                Helpers.EventLogHelper.WriteEntry(EventLogEntryType.Error, Resources.PACKAGE_OPEN_ERROR, this.m_id, exc);
                throw;
            }
        }

        /// <summary>
        /// Gets a Boolean value indicating whether the file is open.
        /// </summary>
        internal bool IsOpen
        {
            get
            {
                return this.m_fileStream != null;
            }
        }

        /// <summary>
        /// Gets the package size in bytes.
        /// </summary>
        internal long Size
        {
            get
            {
                if (!this.IsOpen)
                {
                    return 0;
                }

                // The file is created new and only appended to, so the write position equals the
                // bytes written so far, buffered ones included.
                return this.m_fileStream.Position;
            }
        }

        /// <summary>
        /// Gets the full file name.
        /// </summary>
        internal string FileName
        {
            get
            {
                return this.m_fileName;
            }
        }

        /// <summary>
        /// Clean up.
        /// </summary>
        public void Dispose()
        {
            if (this.m_disposed)
            {
                return;
            }

            // Disposing closes the stream, which appends the PackageClosed event and the footer.
            this.Dispose(true);

            m_disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~Package()
        {
            // With disposing false the stream is not closed, so the footer is written only through
            // Close or Dispose.
            this.Dispose(false);
        }

        /// <summary>
        /// Writes an audit event.
        /// </summary>
        /// <param name="auditEvent">Audit event to write</param>
        internal void WriteEvent(AuditEvent auditEvent)
        {
            // Checked before the argument, so a closed package reports the closed error even for a
            // null event.
            this.ValidateOpen();

            CodeContract.ArgumentNotNull(auditEvent, "auditEvent");

            try
            {
                this.WriteEventRaw(auditEvent);
            }
            finally
            {
                // Flushing in finally pushes whatever was written to disk even when packing or
                // hashing throws.
                this.Flush();
            }
        }

        /// <summary>
        /// Writes a collection of audit events.
        /// </summary>
        /// <param name="events">Collection of audit events to write</param>
        internal void WriteEvents(IEnumerable<AuditEvent> events)
        {
            this.ValidateOpen();

            CodeContract.ArgumentNotNull(events, "events");

            try
            {
                foreach (var auditEvent in events)
                {
                    this.WriteEventRaw(auditEvent);
                }
            }
            finally
            {
                this.Flush();
            }
        }

        /// <summary>
        /// Close the package file.
        /// </summary>
        internal void Close()
        {
            this.CloseStream();
        }

        /// <summary>
        /// Writes an audit event.
        /// </summary>
        /// <param name="auditEvent">Audit event to write</param>
        private void WriteEventRaw(AuditEvent auditEvent)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        // The current ordinal is packed into the event. It is incremented only
                        // after both the hash and the event bytes are written.
                        auditEvent.Pack(bw, this.m_id, m_nextEventOrdinal);

                        bw.Flush();

                        // Rewound so the hash covers the packed bytes from the start.
                        ms.Position = 0;

                        this.m_lastHash = this.m_hasher.CalculateHash(ms.ToArray());

                        // Each record is the hash of the event followed by the event bytes.
                        this.m_streamWriter.WriteVariableBytes(this.m_lastHash);
                        // GetBuffer can be longer than the data written, so ms.Length limits the
                        // write to the packed bytes.
                        this.m_streamWriter.WriteVariableBytes(ms.GetBuffer(), ms.Length);
                    }
                }
                this.m_nextEventOrdinal++;
            }
            catch (Exception exc)
            {
                Helpers.EventLogHelper.WriteEntry(EventLogEntryType.Error, Resources.PACKAGE_WRITE_ERROR, this.m_id, exc);
                throw;
            }
        }

        /// <summary>
        /// Create a file stream
        /// </summary>
        private void CreateStream()
        {
            // The file name is the package GUID plus FILE_EXTENSION, inside the packages path.
            this.m_fileName = Path.Combine(this.m_packagesPath, this.m_id.ToString()) + FILE_EXTENSION;
            // CreateNew throws IOException if the file already exists, and FileShare.None blocks
            // other openers. The buffer is 1048576 bytes (1 MiB), and WriteThrough asks the OS not
            // to cache the writes.
            this.m_fileStream = new FileStream(this.m_fileName,
                                            FileMode.CreateNew, FileAccess.Write, FileShare.None,
                                            1048576, FileOptions.WriteThrough | FileOptions.Asynchronous);
            this.m_streamWriter = new BinaryWriter(this.m_fileStream);
        }

        /// <summary>
        /// Writes specification header
        /// </summary>
        private void WriteHeader()
        {
            // The header is the class name, then a fixed long, then the package id. Renaming the
            // class changes what is written here.
            this.m_streamWriter.Write(typeof(Package).Name);
            this.m_streamWriter.Write((long)20121123);
            this.m_streamWriter.Write(this.m_id);
        }

        /// <summary>
        /// Writes specification footer
        /// </summary>
        private void WriteFooter()
        {
            // The footer is the number of events written and the last event's hash. For example, a
            // created event, three audit events and the closed event give 5.
            this.m_streamWriter.Write(this.m_nextEventOrdinal);
            this.m_streamWriter.WriteVariableBytes(this.m_lastHash);
        }

        /// <summary>
        /// Writes a package created event.
        /// </summary>
        private void WritePackageCreatedEvent()
        {
            // Going through WriteEvent gives this event ordinal 0 and flushes it at once.
            this.WriteEvent(AuditEventFactory.Create(AuditEventType.PackageCreated, this.Parent.FullInstanceName.FullName,
                null, null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null,
                new object[] { "FileName", this.m_fileName, "Id", this.m_id }));
        }

        /// <summary>
        /// Validates if the file is open. If not, throws an exception.
        /// </summary>
        private void ValidateOpen()
        {
            if (!this.IsOpen)
            {
                throw new ComplyProcessorException(Resources.PACKAGE_CLOSE_ERROR);
            }
        }

        /// <summary>
        /// Clean up.
        /// </summary>
        /// <param name="disposing">Indicates whether the cleanup is caused by Dispose() method.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CloseStream();
            }
        }

        /// <summary>
        /// Closes the file stream.
        /// </summary>
        private void CloseStream()
        {
            if (this.m_fileStream != null)
            {
                // Written while the stream is still open, so this event takes the last ordinal and
                // its hash becomes the footer hash.
                this.WriteEvent(AuditEventFactory.Create(AuditEventType.PackageClosed, this.Parent.FullInstanceName.FullName,
                    null, null, null, null, null, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null, null, null, null, null,
                    new object[] { "Id", this.m_id }));

                this.WriteFooter();

                // The stream is closed before the writer, so the writer's later flush or close can
                // throw. That is why those calls are wrapped in an empty catch.
                this.m_fileStream.Flush();
                this.m_fileStream.Close();
                this.m_fileStream.Dispose();

                try
                {
                    this.m_streamWriter.Flush();
                    this.m_streamWriter.Close();
                }
                catch {}

                // Nulling the stream makes IsOpen false, so a later Close or Dispose writes
                // nothing more.
                this.m_streamWriter = null;
                this.m_fileStream = null;
            }
        }

        /// <summary>
        /// Flushes writers.
        /// </summary>
        private void Flush()
        {
            // The writer is flushed before the file stream so its bytes reach the file before the
            // file is flushed to disk.
            this.m_streamWriter.Flush();
            this.m_fileStream.Flush();
        }
    }
}
