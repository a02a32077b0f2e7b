using System;
using System.Security;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Reflection;

using SystemIO = System.IO;

using SelsaRen.Engine;

namespace SelsaRen.Backup
{
	/// <summary>
    /// A base exceptions type.
    /// </summary>
	[Serializable]
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class BackupException : EngineException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BackupException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected BackupException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BackupException"/> class with a specified inner exception.
		/// </summary>
		/// <param name="message">Detailed description of the exception.</param>
		/// <param name="innerException">Previously thrown exception causing current object.</param>
		/// <seealso cref="Exception"/>	
		public BackupException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BackupException"/> class.
		/// </summary>
		/// <param name="message">Detailed description of the exception.</param>
		/// <seealso cref="Exception"/>
		public BackupException(string message) : base(message) 
		{
		}

		internal unsafe BackupException(std.basic_string* message) : base(NativeString.ToManaged(message))
		{
		}
	}

	/// <summary>
	/// This exception is thrown when an unknown or invalid operation file format is detected.
	/// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class UnknownFileFormatException : BackupException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="UnknownFileFormatException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected UnknownFileFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="UnknownFileFormatException"/> class.
		/// </summary>
        /// <param name="message">Detailed description of the exception.</param>
		/// <seealso cref="Exception"/>
        internal UnknownFileFormatException(string message) : base(message)
        {
        }
    }

	/// <summary>
	/// This exception is thrown when a process has insufficient rights to access a file.
	/// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class InsufficientFileAccessPermissionsException : BackupException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="InsufficientFileAccessPermissionsException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected InsufficientFileAccessPermissionsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="InsufficientFileAccessPermissionsException"/> class.
		/// </summary>
        /// <param name="message">Detailed description of the exception.</param>
		/// <seealso cref="Exception"/>
        internal InsufficientFileAccessPermissionsException(string message) : base(message)
        {
        }
    }

	/// <summary>
	/// This exception is thrown when a shared memory object cannot be initialized.
	/// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class SharedMemoryInitFailedException : BackupException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="SharedMemoryInitFailedException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected SharedMemoryInitFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SharedMemoryInitFailedException"/> class.
		/// </summary>
        /// <param name="message">Detailed description of the exception.</param>
		/// <seealso cref="Exception"/>
        internal SharedMemoryInitFailedException(string message) : base(message)
        {
        }
    }

	/// <summary>
	/// This exception is thrown when the user cancels operation processing.
	/// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class JobCanceledException : BackupException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="JobCanceledException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected JobCanceledException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="JobCanceledException"/> class with specified inner exception.
		/// </summary>
		/// <param name="message">Detailed description of the exception.</param>
		/// <param name="innerException">Previously thrown exception causing current object.</param>
		/// <seealso cref="Exception"/>
        internal JobCanceledException(string message, Exception innerException) : base(message, innerException)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="JobCanceledException"/> class.
		/// </summary>
        /// <param name="message">Detailed description of the exception.</param>
		/// <seealso cref="Exception"/>
        public JobCanceledException(string message) : base(message)
        {
        }
    }

	/// <summary>
	/// This exception is thrown when a caller attempts to deal with non-existing operation.
	/// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class OperationDoesNotExistException : BackupException
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="OperationDoesNotExistException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected OperationDoesNotExistException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationDoesNotExistException"/> class with specified inner exception. 
		/// </summary>
		/// <param name="message">Detailed description of the exception.</param>
		/// <param name="innerException">Previously thrown exception causing current object.</param>
		/// <seealso cref="Exception"/>
        internal OperationDoesNotExistException(string message, Exception innerException) : base(message, innerException)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationDoesNotExistException"/> class.
		/// </summary>
        /// <param name="message">Detailed description of the exception.</param>
		/// <seealso cref="Exception"/>
        public OperationDoesNotExistException(string message) : base(message)
        {
        }
    }
}
