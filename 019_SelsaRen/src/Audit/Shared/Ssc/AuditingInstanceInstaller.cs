/*
 * Describes how the auditing agent and the central processor are laid out for copying to a
 * machine: which files each needs, which relative folder they go in, which executable the
 * configuration names, and how a service id is derived from folder and executable. The agent file
 * list is built once in the static constructor. The central list starts as a copy of it plus
 * central and report files, so every agent file also ships with the central processor. Agent
 * folders are keyed by SQL Server instance name, while the central folder is fixed. Helpers also
 * pull the server, temp folder and port out of a space-separated argument string.
 */
namespace SelsaRen.Audit.Shared.Ssc
{
    using System;
    using System.Collections.Generic;

    using SelsaRen.Common.Logging;
    using SelsaRen.Ssc.Communication;
    using SelsaRen.Ssc.Installer;

    public static class AuditingInstanceInstaller
    {
        #region Fields

        /// <summary>
        /// Relative base for agent folders; each instance gets its own instance-name\Bin folder
        /// beneath it.
        /// </summary>
        public const string AGENT_FOLDER_BASE = @"SelsaRenAudit\Auditing";

        public const string CENTRAL = "SelsaRen.Audit.Processor.Central";

        public const string CENTRAL_EXE = "SelsaRen.Audit.Processor.Central.exe";

        public const string REPORTS_GUI_INSTALLER = "SelsaRenAuditReports.exe";

        private const string ACTIVATION_DLL = "SelsaRen.Activation.dll";

        private const string AGENT_APPLOGIC_DLL = "SelsaRen.Audit.BeforeAfter.AppLogic.dll";

        private const string AGENT_CLRTRIGGER_DLL = "SelsaRen.Audit.BeforeAfter.CLRTrigger.dll";

        private const string AGENT_EXE = "SelsaRen.Audit.Processor.Distributed.exe";

        private const string AGENT_PARSER_DLL = "gudusoft.gsqlparser.dll";

        private const string CENTRAL_FOLDER_BASE = @"SelsaRenAudit\Central";

        private const string COMMONLIB_DLL = "SelsaRen.Common.CommonLib.dll";

        private const string COMMON_UI_DLL = "SelsaRen.Common.UI.dll";

        private const string CRD_API_DLL = "SelsaRen.Audit.Crd.Api.dll";

        private const string ENTITY_FRAMEWORK_DLL = "EntityFramework.dll";

        private const string ENTITY_FRAMEWORK_SQL_SERVER_DLL = "EntityFramework.SqlServer.dll";

        private const string LOGGING_DLL = "SelsaRen.Common.Logging.dll";

        private const string PROCESSOR_CORE_DLL = "SelsaRen.Audit.Processor.Core.dll";

        private const string REPORTS_SHARED_DLL = "SelsaRen.Audit.Reports.Shared.dll";

        private const string SHARED_DLL = "SelsaRen.Audit.Shared.dll";

        private const string SSC_COMMUNICATION = "SelsaRen.Ssc.Communication.dll";

        private const string SSC_INSTALLER = "SelsaRen.Ssc.Installer.dll";

        private const string REPORTSVIEWER_COMMON = "Microsoft.ReportViewer.Common.dll";

        private const string REPORTSVIEWER_PROCESSING_OBJECT_MODEL = "Microsoft.ReportViewer.ProcessingObjectModel.dll";

        private const string REPORTSVIEWER_WINFORMS = "Microsoft.ReportViewer.WinForms.dll";

        /// <summary>
        /// Assigned only in the static constructor, after the agent list is complete.
        /// </summary>
        private static List<RemoteFile> s_centralFiles;

        /// <summary>
        /// Filled only in the static constructor; the public methods hand out copies of it, never
        /// the list itself.
        /// </summary>
        private static List<RemoteFile> s_remoteAgentFiles = new List<RemoteFile>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The field initializer for the agent list runs before this body, so the list already
        /// exists when the first Add runs.
        /// </summary>
        static AuditingInstanceInstaller()
        {
            s_remoteAgentFiles.Add(new RemoteFile(ACTIVATION_DLL));
            s_remoteAgentFiles.Add(new RemoteFile(AGENT_APPLOGIC_DLL));
            // Only this entry passes Constants.VersionString as a second argument to RemoteFile.
            s_remoteAgentFiles.Add(new RemoteFile(AGENT_CLRTRIGGER_DLL, Constants.VersionString));
            s_remoteAgentFiles.Add(new RemoteFile(AGENT_EXE));
            s_remoteAgentFiles.Add(new RemoteFile(AGENT_PARSER_DLL));
            s_remoteAgentFiles.Add(new RemoteFile(COMMONLIB_DLL));
            s_remoteAgentFiles.Add(new RemoteFile(LOGGING_DLL));
            s_remoteAgentFiles.Add(new RemoteFile(PROCESSOR_CORE_DLL));
            s_remoteAgentFiles.Add(new RemoteFile(SHARED_DLL));
            s_remoteAgentFiles.Add(new RemoteFile(ENTITY_FRAMEWORK_DLL));
            s_remoteAgentFiles.Add(new RemoteFile(ENTITY_FRAMEWORK_SQL_SERVER_DLL));
            s_remoteAgentFiles.Add(new RemoteFile("VclStylesinno.dll"));
            s_remoteAgentFiles.Add(new RemoteFile("Metro.vsf"));

            s_centralFiles = new List<RemoteFile>();
            // This must follow the agent entries. AddRange copies only the entries present at this
            // moment, so an agent file added after this line would not reach the central list.
            s_centralFiles.AddRange(s_remoteAgentFiles);
            s_centralFiles.Add(new RemoteFile(CENTRAL_EXE));
            s_centralFiles.Add(new RemoteFile(CRD_API_DLL));
            s_centralFiles.Add(new RemoteFile(REPORTS_SHARED_DLL));
            s_centralFiles.Add(new RemoteFile(SSC_COMMUNICATION));
            s_centralFiles.Add(new RemoteFile(SSC_INSTALLER));
            s_centralFiles.Add(new RemoteFile(COMMON_UI_DLL));
            s_centralFiles.Add(new RemoteFile(REPORTS_GUI_INSTALLER));
            s_centralFiles.Add(new RemoteFile(REPORTSVIEWER_COMMON));
            s_centralFiles.Add(new RemoteFile(REPORTSVIEWER_PROCESSING_OBJECT_MODEL));
            s_centralFiles.Add(new RemoteFile(REPORTSVIEWER_WINFORMS));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Tokens are split on single spaces with empty ones dropped, then quotes are stripped, and
        /// token 1 is the temp folder. For example, SRV\INST "C:\Temp" x 5000 gives C:\Temp, while
        /// a one-token string gives AuditFileSystem.DefaultFolder.
        /// </summary>
        public static string ExtractTempFolderFromArgs(string args)
        {
            var items = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length < 2)
            {
                return AuditFileSystem.DefaultFolder;
            }
            return items[1].Replace("\"", "");
        }

        /// <summary>
        /// Token 0 is the server; an empty or all-space string yields an empty string rather than
        /// throwing.
        /// </summary>
        public static string ExtractSqlServerFromArgs(string args)
        {
            var items = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length < 1)
            {
                return "";
            }
            return items[0].Replace("\"", "");
        }

        /// <summary>
        /// Token 3 is the port, and token 2 is not read by any of these helpers; with fewer than
        /// four tokens the result is 0.
        /// </summary>
        public static int ExtractPortFromArgs(string args)
        {
            var items = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length < 4)
            {
                return 0;
            }

            var result = 64561;
            int.TryParse(items[3].Replace("\"", ""), out result);
            return result;
        }

        /// <summary>
        /// Copies the static list, so adding or removing entries on the returned agent's list
        /// leaves the shared list unchanged; the RemoteFile objects themselves are the same
        /// instances.
        /// </summary>
        public static RemoteAgent GetCentralAgentForCopyOnly()
        {
            var centralFiles = new List<RemoteFile>(s_centralFiles);
            var foldePath = GetCentralFolderPath();
            var appConfig = new ApplicationConfiguration(2, foldePath, CENTRAL_EXE, "", "", "", "", false);
            return new RemoteAgent(appConfig, centralFiles);
        }

        /// <summary>
        /// Builds the same configuration that GetRemoteAgentForCopyOnly uses for that server,
        /// without the file list.
        /// </summary>
        public static ApplicationConfiguration GetConfigurationForId(string fullSqlServerName)
        {
            return new ApplicationConfiguration(2, GetAgentFolderPath(fullSqlServerName), AGENT_EXE, "", "", "", "",
                                                false);
        }

        public static RemoteAgent GetRemoteAgentForCopyOnly(string fullSqlServerName)
        {
            var remotAgentFiles = new List<RemoteFile>(s_remoteAgentFiles);
            var foldePath = GetAgentFolderPath(fullSqlServerName);
            var appConfig = new ApplicationConfiguration(2, foldePath, AGENT_EXE, "", "", "", "", false);
            return new RemoteAgent(appConfig, remotAgentFiles);
        }

        /// <summary>
        /// The folder depends only on the instance name, so HOST1\SQL1 and HOST2\SQL1 map to the
        /// same folder and pass the same arguments to GetServiceId.
        /// </summary>
        public static string GetSscInstanceId(string fullSqlServerName)
        {
            return ApplicationConfiguration.GetServiceId(GetAgentFolderPath(fullSqlServerName), AGENT_EXE);
        }

        public static string GetSscCentralInstanceId()
        {
            return ApplicationConfiguration.GetServiceId(GetCentralFolderPath(), CENTRAL_EXE);
        }

        private static string GetAgentFolderPath(string fullSqlServerName)
        {
            return GetFolderPath(fullSqlServerName, AGENT_FOLDER_BASE);
        }

        /// <summary>
        /// Returns the relative path SelsaRenAudit\Central\Bin; any exception is logged and
        /// rethrown unchanged.
        /// </summary>
        private static string GetCentralFolderPath()
        {
            try
            {
                return System.IO.Path.Combine(CENTRAL_FOLDER_BASE, "Bin");
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
        }

        private static string GetFolderPath(string fullSqlServerName, string folder)
        {
            try
            {
                // Constructing SqlServerName performs DNS lookups even though only the instance
                // name is used here. An empty or all-backslash name leaves no parts and throws,
                // which is logged and rethrown.
                var sqlName = new SqlServerName(fullSqlServerName);
                // InstanceName is never null after SqlServerName is constructed (the default
                // instance is "MSSQLSERVER"), so the fallback is not reached; e.g. "HOST" maps to
                // SelsaRenAudit\Auditing\MSSQLSERVER\Bin.
                var sqlInstanceName = sqlName.InstanceName ?? sqlName.FullName;
                // For example, HOST\SQL1 gives SelsaRenAudit\Auditing\SQL1\Bin; the machine part
                // never appears in the path.
                return System.IO.Path.Combine(folder, sqlInstanceName, "Bin");
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
        }

        #endregion Methods
    }
}
