using System.IO;

namespace SelsaRen.Comply
{
    public static partial class ComplyFileSystem
    {
        /// <summary>
        /// The folder inside the default folder where extra information files are kept
        /// </summary>
        public const string EXTERNAL_INFO_FOLDER = "ExternalInfo";

        /// <summary>
        /// The name + extension of the extra information file
        /// </summary>
        public const string EXTERNAL_INFO_FILE = "ExternalInfo.dat";

        /// <summary>
        /// Subfolder of the instance's internal folder that holds COMPLY_AUDIT_CONFIGURATION.
        /// </summary>
        public const string CONFIG_FOLDER = "Config";


        /// <summary>
        /// Name of the cached configuration file placed in the local application data folder
        /// </summary>
        public const string CHACHED_CONFIGURATION = "CachedConfiguration.xml";

        /// <summary>
        /// Name of the client application log file
        /// </summary>
        public const string CLIENT_LOG_FILE = "SelsaRen.Audit.Client.log";

        /// <summary>
        /// Name of the Web console application log file
        /// </summary>
        public const string WEB_CONSOLE_LOG_FILE = "SelsaRen.Audit.Web.log";

        /// <summary>
        /// File name of the Web console's user options, paired with WEB_CONSOLE_LOG_FILE.
        /// </summary>
        public const string WEB_CONSOLE_USER_OPTIONS_FILE = "SelsaRen.Audit.Web.UserOptions.dat";

        /// <summary>
        /// Name of the folder holding the WebConsole
        /// </summary>
        public const string WEB_CONSOLE_SUBFOLDER = "WebConsole";

        /// <summary>
        /// Legacy name of the folder holding the WebConsole
        /// </summary>
        public const string LEGACY_WEB_CONSOLE_SUBFOLDER = "WebConsole201401";

        /// <summary>
        /// Name of the file holding the Comply configuration
        /// </summary>
        public const string COMPLY_AUDIT_CONFIGURATION = "SelsaRen.Audit.Configuration.dat";

        /// <summary>
        /// Name of the Comply configuration file storing the central instance name
        /// </summary>
        public const string COMPLY_CENTRAL_LOCATION = "SelsaRen.Audit.CentralComplyLocation.dat";

        /// <summary>
        /// Name of the folder holding the central instance info
        /// </summary>
        public const string COMPLY_CENTRAL_INSTANCE_SUBFOLDER = "Central";

        /// <summary>
        /// Name of the folder holding the auditing instance info
        /// </summary>
        public const string COMPLY_AUDITING_INSTANCE_SUBFOLDER = "Auditing";

        /// <summary>
        /// Name of the folder collecting logs for all instances
        /// </summary>
        public const string COLLECTED_LOGS_SUBFOLDER = "CollectedLogs";

        /// <summary>
        /// GUI application file name
        /// </summary>
        public const string COMPLY_GUI_EXE = "SelsaRen.Audit.Gui.exe";
        /// <summary>
        /// Second GUI executable name, kept alongside COMPLY_GUI_EXE. Code that looks for the GUI
        /// by name has both available.
        /// </summary>
        public const string COMPLY_GUI_EXE_EX = "SelsaRen.Comply.Gui.exe";

        /// <summary>
        /// Processor central instance console application file name
        /// </summary>
        public const string CENTRAL_INSTANCE_CONSOLE_EXE = "SelsaRen.Audit.Processor.Central.Console.exe";

        /// <summary>
        /// Processor distributed/auditing instance console application file name
        /// </summary>
        public const string DISTRIBUTED_INSTANCE_CONSOLE_EXE = "SelsaRen.Audit.Processor.Distributed.Console.exe";
        /// <summary>
        /// Second central console executable name, alongside CENTRAL_INSTANCE_CONSOLE_EXE.
        /// </summary>
        public const string CENTRAL_INSTANCE_CONSOLE_EXE_EX = "SelsaRen.Comply.Processor.Central.Console.exe";
        /// <summary>
        /// Second distributed console executable name, alongside DISTRIBUTED_INSTANCE_CONSOLE_EXE.
        /// </summary>
        public const string DISTRIBUTED_INSTANCE_CONSOLE_EXE_EX = "SelsaRen.Comply.Processor.Distributed.Console.exe";

        public static string s_defaultComplyFolder;

        #region Properties

        /// <summary>
        /// Name of the stop file that GetWatchedStopFile places in an instance's internal folder.
        /// </summary>
        public static string ProcessorStopFileName
        {
            get { return "KillProcess.zzz"; }
        }

        public static string ProcessorStopFileNameBeforeAfter
        {
            get { return "KillProcessBeforeAfter.zzz"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The path lies under the given instance's internal folder, so each instance has its own
        /// stop file.
        /// </summary>
        public static string GetWatchedStopFile(InstanceId instance)
        {
            return Path.Combine(instance.GetInternalFolder(), ComplyFileSystem.ProcessorStopFileName);
        }

        /// <summary>
        /// The same as GetWatchedStopFile, but uses the separate BeforeAfter file name, so the two
        /// signals never share a path.
        /// </summary>
        public static string GetWatchedStopFileBeforeAfter(InstanceId instance)
        {
            return Path.Combine(instance.GetInternalFolder(), ComplyFileSystem.ProcessorStopFileNameBeforeAfter);
        }

        #endregion
    }
}
