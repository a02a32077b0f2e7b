/*
 * A static factory that builds recovery wizards, backup sources, offline databases and log sources
 * by forwarding to their constructors or to OfflineDatabase's factory methods. It also keeps
 * process-wide state: the user interface object and a log message delegate. Single-item overloads
 * put their argument into a one-element read-only list and reuse the sequence path.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Engine.Core;

namespace SelsaRen.Engine
{
	public sealed class CoreEngineer
	{
		private static object m_monitor = new object();
		private static UserInterface s_userInterfaceObject;

		public static CoreRecoveryWizard CreateRecoveryWizard(Database database)
		{
			var result = new CoreRecoveryWizard(database);
			return result;
		}

		public static IBackupSource CreateBackupSource(IEnumerable<string> backupFiles)
		{
			var result = new BackupSource(backupFiles);
			return result;
		}

		public static IBackupSource CreateBackupSource(string backupFile)
		{
			// A null path becomes a list holding one null entry, not an empty list.
			var backupSource = new BackupSource(new List<string>() { backupFile }.AsReadOnly());
			var result = (IBackupSource)backupSource;
			return result;
		}
		public static OfflineDatabase CreateOfflineDatabase(
			Database db, 
			IEnumerable<IBackup> backups)
		{
			var result = OfflineDatabase.CreateOfflineDatabase(db, backups);
			return result;
		}

		public static OfflineDatabase CreateOfflineDatabase(
			Database db,
			IEnumerable<SourceProperties> sources)
		{
			var result = OfflineDatabase.CreateOfflineDatabase(db, sources);
			return result;
		}

		public static OfflineDatabase CreateOfflineDatabase(
			IEnumerable<SourceProperties> sources)
		{
			var result = OfflineDatabase.CreateOfflineDatabase(sources);
			return result;
		}

		public static OfflineDatabase CreateOfflineDatabase(
			IEnumerable<IBackup> backups)
		{
			var result = OfflineDatabase.CreateOfflineDatabase(backups);
			return result;
		}

		public static OfflineDatabase CreateOfflineDatabase(
			IBackup backups)
		{
			// As with the single backup file, a null backup yields a one-element list containing
			// null.
			var result = OfflineDatabase.CreateOfflineDatabase(new List<IBackup>() { backups }.AsReadOnly());
			return result;
		}
		public static LogSource CreateLogSource(
			Database db, 
			IEnumerable<SourceProperties> sources, 
			IEnumerable<IBackup> backups, 
			LogReconstructionLevel reconstructionLevel)
		{
			// When sources is null, the database's online transaction logs are used instead, so db
			// must then be non-null or this throws NullReferenceException. An empty but non-null
			// sources is passed on unchanged.
			var logSource = sources != null ? sources : db.OnlineTransactionLogs;
			var result = new LogSource(db, logSource, backups, reconstructionLevel);

			return result;
		}

		public static string Version
		{
			get 
			{
				// The version is a fixed literal and is not read from assembly metadata.
				var result = "7.0.1991";
				return result;
			}
		}

		unsafe delegate void LogMessageDelegate(int level, global::NativeInterop.NativeLogMessage* message);
		static LogMessageDelegate	s_logMessageDelegate;

		public static UserInterface UserInterfaceObject
		{
			get 
			{
				return s_userInterfaceObject;
			}

			set
			{
				// The value is stored unchecked in a static field, so every caller in the process
				// sees the last value set, null included.
				s_userInterfaceObject = value;
			}
		}

		/// <summary>
		/// Every member is static, so the private constructor keeps instances from being created.
		/// </summary>
		private CoreEngineer()
		{
		}

		public static void Initialize()
		{
		}
		public static void UninitializeLogEngine()
		{
			// Forwards straight to the native module's shutdown call.
			NativeModule.ShutdownLogEngine();
		}
	}
}
