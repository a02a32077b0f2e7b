/*
 * Static entry point that builds the engine's main objects: recovery wizards, backup sources,
 * offline databases and log sources. Single-item overloads wrap their argument in a one-element
 * read-only list and reuse the collection path. The class also holds a process-wide user interface
 * object and exposes a call that shuts down the log engine.
 */
using std;
using System;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.Aux;
using System.Collections.Generic;

using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Engine
{
    public sealed class CoreEngineer
    {
        private unsafe delegate void LogMessageDelegate(int level, cv* message);

        static object m_monitor;
        static UserInterface s_userInterfaceObject;
        static LogMessageDelegate s_logMessageDelegate;

        public static CoreRecoveryWizard CreateRecoveryWizard(Database database)
        {
            return new CoreRecoveryWizard(database);
        }

        public static IBackupSource CreateBackupSource(IEnumerable<string> backupFiles)
        {
            return new BackupSource(backupFiles);
        }

        /// <summary>
        /// Wraps the one path in a read-only list so BackupSource sees the same shape as the
        /// enumerable overload.
        /// </summary>
        public static IBackupSource CreateBackupSource(string backupFile)
        {
            List<string> list = new List<string>();
            list.Add(backupFile);
            return new BackupSource(list.AsReadOnly());
        }
        
        public static OfflineDatabase CreateOfflineDatabase(Database db, IEnumerable<IBackup> backups)
        {
            return OfflineDatabase.CreateOfflineDatabase(db, backups);
        }

        public static OfflineDatabase CreateOfflineDatabase(Database db, IEnumerable<SourceProperties> sources)
        {
            return OfflineDatabase.CreateOfflineDatabase(db, sources);
        }

        public static OfflineDatabase CreateOfflineDatabase(IEnumerable<SourceProperties> sources)
        {
            return OfflineDatabase.CreateOfflineDatabase(sources);
        }

        public static OfflineDatabase CreateOfflineDatabase(IEnumerable<IBackup> backups)
        {
            return OfflineDatabase.CreateOfflineDatabase(backups);
        }

        /// <summary>
        /// A single backup becomes a one-element read-only list, for example [b], so
        /// OfflineDatabase handles it like a set of backups.
        /// </summary>
        public static OfflineDatabase CreateOfflineDatabase(IBackup backups)
        {
            List<IBackup> list = new List<IBackup>();
            list.Add(backups);
            return OfflineDatabase.CreateOfflineDatabase(list.AsReadOnly());
        }

        public static LogSource CreateLogSource(Database db, IEnumerable<SourceProperties> sources, IEnumerable<IBackup> backups, LogReconstructionLevel reconstructionLevel)
        {
            // When sources is null, the sources come from db.OnlineTransactionLogs, which builds
            // one OnlineLog entry per transaction log path. In that case db must be non-null or
            // the property access throws.
            IEnumerable<SourceProperties> srcProps =  (sources != null ? sources : db.OnlineTransactionLogs);
            return new LogSource(db, srcProps, backups, reconstructionLevel);
        }

        public static string Version
        {
            get
            {
                // Hard-coded string, so it changes only when this literal is edited.
                return "5.2.1730";
            }
        }
        /// <summary>
        /// A single static slot shared by every caller in the process; the getter and setter take
        /// no lock.
        /// </summary>
        public static UserInterface UserInterfaceObject
        {
            get
            {
                return s_userInterfaceObject;
            }
            set
            {
                s_userInterfaceObject = value;
            }
        }

        public static void Initialize()
        {
        }

              
        public static void UninitializeLogEngine()
        {
            Module1.yoc();
        }

        /// <summary>
        /// The private constructor stops instantiation, so all access goes through the static
        /// members.
        /// </summary>
        private CoreEngineer()
        {
        }
    }
}
