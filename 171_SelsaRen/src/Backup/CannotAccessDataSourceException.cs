/*
 * Backup exception for a data source that could not be accessed, carrying that source's name and
 * DataSourceType when they are known.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using SelsaRen.Engine;

namespace SelsaRen.Backup
{
	[global::System.Serializable]
	public sealed class CannotAccessDataSourceException : BackupException
	{
		/// <summary>
		/// Only the constructor taking a type and a name fills these fields. The other constructors
		/// leave the name null and the type at its default value.
		/// </summary>
		private string m_sourceName;

		private DataSourceType m_sourceType;

		public string SourceName
		{
			get
			{
				return m_sourceName;
			}
		}

		public DataSourceType SourceType
		{
			get
			{
				return m_sourceType;
			}
		}

		protected CannotAccessDataSourceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal CannotAccessDataSourceException(string message, DataSourceType sourceType, string sourceName)
			: base(message)
		{
			m_sourceName = sourceName;
			m_sourceType = sourceType;
		}

		internal unsafe CannotAccessDataSourceException(AbString* message)
			: base(message)
		{
		}
	}
}
