/*
 * Holds the details of one backup as a serializable, read-only record: where it came from, its
 * names and type, its unsigned position and length, the server, database and user it belongs to,
 * its start and end times, three Lsn values and a set GUID. Each property only returns its private
 * field, so nothing in the class changes that state once the fields are set.
 */
using System;
using System.Security.Permissions;
using SelsaRen.Engine;
using SelsaRen.Log;

namespace SelsaRen.Backup
{
	/// <summary>
	/// Because the class is serializable, a formatter writes every field, including m_source, so
	/// the source object must also be serializable for that to succeed.
	/// </summary>
	[global::System.Serializable]
	internal sealed class Backup : IBackup
	{
		private IBackupSource m_source;

		private BackupId m_id;

		private string m_backupName;

		private string m_mediaName;

		private BackupType m_type;

		private ulong m_position;

		private ulong m_length;

		private string m_dbName;

		private string m_serverName;

		private string m_userName;

		private DateTime m_startDate;

		private DateTime m_endDate;

		private Lsn m_firstLsn;

		private Lsn m_lastLsn;

		private Lsn m_checkPointLsn;

		private Guid m_backupSetGuid;

		public IBackupSource Source
		{
			get
			{
				return m_source;
			}
		}

		public BackupId Id
		{
			get
			{
				return m_id;
			}
		}

		public string BackupName
		{
			get
			{
				return m_backupName;
			}
		}

		public string MediaName
		{
			get
			{
				return m_mediaName;
			}
		}

		public ulong Position
		{
			get
			{
				return m_position;
			}
		}

		public ulong Length
		{
			get
			{
				return m_length;
			}
		}

		public BackupType Type
		{
			get
			{
				return m_type;
			}
		}

		public string ServerName
		{
			get
			{
				return m_serverName;
			}
		}

		public string DatabaseName
		{
			get
			{
				return m_dbName;
			}
		}

		public string UserName
		{
			get
			{
				return m_userName;
			}
		}

		public DateTime StartDate
		{
			get
			{
				return m_startDate;
			}
		}

		public DateTime EndDate
		{
			get
			{
				return m_endDate;
			}
		}

		public Lsn FirstLsn
		{
			get
			{
				return m_firstLsn;
			}
		}

		public Lsn LastLsn
		{
			get
			{
				return m_lastLsn;
			}
		}

		public Lsn CheckPointLsn
		{
			get
			{
				return m_checkPointLsn;
			}
		}

		public Guid BackupSetGuid
		{
			get
			{
				return m_backupSetGuid;
			}
		}
	}
}
