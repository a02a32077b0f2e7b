/*
 * Builds the paths of the audit data folders and files from the name constants below. Each folder
 * property creates its folder if it is missing before returning it, so every read touches the file
 * system. DefaultFolder is the machine-wide root that CollectedLogsFolder is built on, while
 * MyDocumentsPath is a per-user root. ComplyConfiguration caches the configuration file path for
 * one instance in a static tuple and rebuilds it whenever a different instance is passed.
 */
using System.IO;

namespace SelsaRen.Audit
{
    public static class AuditFileSystem
    {
        #region Constants

        // data directory
        public const string DATA_SUBFOLDER = "SelsaRen\\SelsaRenAudit";

        // internal instances
        public const string COLLECTED_LOGS_SUBFOLDER = "CollectedLogs";
        public const string WEB_CONSOLE_SUBFOLDER = "WebConsole";

        // 2016 constants - don't touch
        public const string COMPLY_CENTRAL_INSTANCE_SUBFOLDER = "Central";
        public const string COMPLY_AUDITING_INSTANCE_SUBFOLDER = "Auditing";
        public const string COMPLY_AUDIT_CONFIGURATION = "SelsaRen.Audit.Configuration.dat";

        public const string COMPLY_GUI_EXE = "SelsaRen.Audit.Gui.exe";
        public const string CENTRAL_INSTANCE_CONSOLE_EXE = "SelsaRen.Audit.Processor.Central.exe";
        public const string DISTRIBUTED_INSTANCE_CONSOLE_EXE = "SelsaRen.Audit.Processor.Distributed.exe";
        public const string CENTRAL_PROCESSOR_EXE = "SelsaRen.Audit.Processor.Central.exe";
        public const string DISTRIBUTED_PROCESSOR_EXE = "SelsaRen.Audit.Processor.Distributed.exe";

        public const string COMPLY_GUI_EXE_EX = "SelsaRen.Audit.Gui.exe";
        public const string CENTRAL_INSTANCE_CONSOLE_EXE_2016 = "SelsaRen.Audit.Processor.Central.Console.exe";
        public const string DISTRIBUTED_INSTANCE_CONSOLE_EXE_2016 = "SelsaRen.Audit.Processor.Distributed.Console.exe";

        public const string CENTRAL_INSTANCE_CONSOLE_EXE_EX = "SelsaRen.Audit.Processor.Central.Console.exe";
        public const string DISTRIBUTED_INSTANCE_CONSOLE_EXE_EX = "SelsaRen.Audit.Processor.Distributed.Console.exe";

        public const string CONFIG_FOLDER = "Config";
        public const string CHACHED_CONFIGURATION = "CachedConfiguration.xml";

        public const string EXTERNAL_INFO_FOLDER = "ExternalInfo";
        public const string EXTERNAL_INFO_FILE = "ExternalInfo.dat";

        public const string WEB_CONSOLE_LOG_FILE = "SelsaRen.Audit.Web.log"; 


        #endregion Constants

        #region Properties

        /// <summary>
        /// Reading DefaultFolder first creates the root if needed. This property then creates
        /// CollectedLogs beneath it, so one read can create two directories.
        /// </summary>
        public static string CollectedLogsFolder
        {
            get
            {
                var folder = Path.Combine(DefaultFolder, COLLECTED_LOGS_SUBFOLDER);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        /// <summary>
        /// Same pattern as DefaultFolder, but rooted in the current user's Personal folder, so each
        /// user gets a different path.
        /// </summary>
        public static string MyDocumentsPath
        {
            get
            {
                var folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), DATA_SUBFOLDER);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        /// <summary>
        /// Rooted in CommonApplicationData, so the result is the same for every user on the
        /// machine.
        /// </summary>
        public static string DefaultFolder
        {
            get
            {
                var folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), DATA_SUBFOLDER);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        /// <summary>
        /// Computed for the instance passed and cached until another instance is given.
        /// </summary>
        static System.Tuple<InstanceId, string> s_complyConfiguration = null;
        /// <summary>
        /// Only one instance is cached at a time. Calls with A, A, B, A rebuild the path three
        /// times, because B replaces the cached pair. Equals(object, object) accepts a null cached
        /// key or a null instance without throwing.
        /// </summary>
        public static string ComplyConfiguration(InstanceId instance)
        {
            // Copying the field into a local means the comparison and the returned Item2 come from
            // the same pair, even if another call replaces the field in between.
            var configuration = s_complyConfiguration;
            if (configuration == null || !Equals(configuration.Item1, instance))
            {
                string folder = instance.GetInternalFolder(CONFIG_FOLDER);
                // The Config folder is created, through FileSystemTester, before the path is
                // cached. Later calls with the same instance skip this step.
                FileSystemTester.TryCreateDirectory(folder);
                configuration = System.Tuple.Create(instance, Path.Combine(folder, COMPLY_AUDIT_CONFIGURATION));
                s_complyConfiguration = configuration;
            }
            return configuration.Item2;
        } 
        #endregion Properties

        /// <summary>
        /// Builds a relative path, not an absolute one. For a central instance the result is
        /// "Central" joined with the name that GetSqlInstanceNameForCommunicationId returns; for
        /// any other instance it is "Auditing" joined with that name.
        /// </summary>
        internal static string GetInstanceSubFolderPart(InstanceId instance)
        {
            return Path.Combine(instance.IsCentral
                ? COMPLY_CENTRAL_INSTANCE_SUBFOLDER
                : COMPLY_AUDITING_INSTANCE_SUBFOLDER, instance.Name.GetSqlInstanceNameForCommunicationId());
        }
    }
}
