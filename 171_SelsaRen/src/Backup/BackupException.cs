/*
 * Exception for backup failures that derives from EngineException and offers the usual message,
 * inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using SelsaRen.Engine;

namespace SelsaRen.Backup
{
	[global::System.Serializable]
	public class BackupException : EngineException
	{
		protected BackupException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Copies the AbString's characters into a new managed string, which becomes the message.
		/// </summary>
		internal unsafe BackupException(AbString* message)
			: base(new string(Module1.GetChars(message)))
		{
		}

		public BackupException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public BackupException(string message)
			: base(message)
		{
		}
	}
}
