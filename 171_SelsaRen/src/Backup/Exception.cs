using System;

namespace SelsaRen.Backup
{
    /// <summary>
    /// Exception used when the unknown file format exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class UnknownFileFormatException : BackupException
    {
        /// <summary>
        /// Initializes UnknownFileFormatException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected UnknownFileFormatException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Initializes UnknownFileFormatException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        internal UnknownFileFormatException(string message)
            : base(message)
            {
            }
    }

    /// <summary>
    /// Exception used when the insufficient file access permissions exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class InsufficientFileAccessPermissionsException : BackupException
    {
        /// <summary>
        /// Initializes InsufficientFileAccessPermissionsException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected InsufficientFileAccessPermissionsException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Initializes InsufficientFileAccessPermissionsException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        internal InsufficientFileAccessPermissionsException(string message)
            : base(message)
            {
            }
    }

    /// <summary>
    /// Exception used when the insufficient creadentials exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class InsufficientCredentialsException : BackupException
    {
        /// <summary>
        /// Initializes InsufficientCredentialsException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected InsufficientCredentialsException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Initializes InsufficientCredentialsException object with a specified inner exception
        /// </summary>
        /// <param name="innerException">Specifies an inner exception</param>
        internal InsufficientCredentialsException(Exception innerException)
            : base(innerException.Message, innerException)
            {
            }


        /// <summary>
        /// Initializes InsufficientCredentialsException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        internal InsufficientCredentialsException(string message)
            : base(message)
            {
            }
    }

    /// <summary>
    /// Exception used when the cannotaccess servershares exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class CannotAccessServerSharesException : BackupException
    {
        /// <summary>
        /// Initializes CannotAccessServerSharesException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected CannotAccessServerSharesException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Initializes CannotAccessServerSharesException object with a specified inner exception
        /// </summary>
        /// <param name="innerException">Specifies an inner exception</param>
        internal CannotAccessServerSharesException(Exception innerException)
            : base(innerException.Message, innerException)
            {
            }
        

        /// <summary>
        /// Initializes CannotAccessServerSharesException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        internal CannotAccessServerSharesException(string message)
            : base(message)
            {
            }
    }

    /// <summary>
    /// Exception used when the shared memory init failed exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class SharedMemoryInitFailedException : BackupException
    {
        /// <summary>
        /// Initializes SharedMemoryInitFailedException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected SharedMemoryInitFailedException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Initializes SharedMemoryInitFailedException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        internal SharedMemoryInitFailedException(string message)
            : base(message)
            {
            }
    }

    /// <summary>
    /// Exception used when the ssa failed exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class SsaFailedException : BackupException
    {
        /// <summary>
        /// Initializes SsaFailedException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected SsaFailedException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Keeps the caught exception as InnerException while letting the caller give its own
        /// message, so the original cause and stack stay visible. Like the message-only
        /// constructor, it is internal, so only this assembly can raise the exception. The class
        /// adds no fields, so the base serialization constructor restores everything. Any field
        /// added later would also need a GetObjectData override for it to survive serialization.
        /// </summary>
        internal SsaFailedException(string message, Exception innerException)
            : base(message, innerException)
            {
            }
    

        /// <summary>
        /// Initializes SsaFailedException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        internal SsaFailedException(string message)
            : base(message)
            {
            }
    }

    /// <summary>
    /// Exception used when the job canceled exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class JobCanceledException : BackupException
    {
        /// <summary>
        /// Initializes JobCanceledException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected JobCanceledException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Only this assembly can wrap an inner exception in this one. The message-only constructor
        /// below is public, so callers outside the assembly can also raise a cancellation, but only
        /// without an inner exception. A handler cannot assume InnerException is set; it is null
        /// when the public constructor is used.
        /// </summary>
        internal JobCanceledException(string message, Exception innerException)
            : base(message, innerException)
            {
            }
    

        /// <summary>
        /// Initializes JobCanceledException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        public JobCanceledException(string message)
            : base(message)
            {
            }
    }


    /// <summary>
    /// Exception used when the operation does not exist exceptyion is raised
    /// </summary>
    [Serializable]
    public sealed class OperationDoesNotExistException : BackupException
    {
        /// <summary>
        /// Initializes OperationDoesNotExistException object
        /// </summary>
        /// <param name="info">Specifies a serialization information object</param>
        /// <param name="context">Specifies a serialization context</param>
        protected OperationDoesNotExistException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
            { }


        /// <summary>
        /// Internal, so only this assembly can attach an inner exception, while the public
        /// message-only constructor lets outside code raise the exception too. InnerException is
        /// therefore null whenever the exception comes from outside this assembly. The
        /// serialization constructor above is what lets the exception keep its message and inner
        /// exception when it is serialized.
        /// </summary>
        internal OperationDoesNotExistException(string message, Exception innerException)
            : base(message, innerException)
            {
            }
    

        /// <summary>
        /// Initializes OperationDoesNotExistException object with a specified message
        /// </summary>
        /// <param name="message">Specifies a message</param>
        public OperationDoesNotExistException(string message)
            : base(message)
            {
            }
    }
}
