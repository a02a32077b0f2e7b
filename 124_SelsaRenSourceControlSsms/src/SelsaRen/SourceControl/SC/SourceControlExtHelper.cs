// The add-in's shared source-control state and error checks, used by the database and object mappings, the command target and the executors.
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlTool.Options;

namespace SelsaRen.SourceControl.SC
{
    public static class SourceControlExtHelper
    {
        static readonly string[] s_badPasswordWords = { "password", "authenticat", "unauthorized", "not authorized", "401", "credential", "logon failure", "login failed" };
        static readonly string[] s_unavailableWords = { "unable to connect", "could not connect", "cannot connect", "no such host", "host is unknown", "timed out", "timeout", "connection refused", "unable to access", "repository not found", "not available", "unavailable", "network" };

        /// <summary>
        /// The source-control connections of the linked databases, as the options file keeps them.
        /// </summary>
        public static List<ScInfoWrapper> ScConnections { get; set; } = new List<ScInfoWrapper>();

        /// <summary>
        /// The connection of every linked database in use.
        /// </summary>
        public static UsedConnectionsInfo MappingAllUsedConnectionsInfo { get; } = new UsedConnectionsInfo();

        /// <summary>
        /// Native repository paths fetched while checked objects are compared with source.
        /// </summary>
        public static Hashtable HashForSCRefresh { get; } = new Hashtable();

        /// <summary>
        /// Set while a failed logon is being answered.
        /// </summary>
        public static bool Faultlogon { get; set; }

        /// <summary>
        /// Cleared once the user was told that the repository's server is unavailable.
        /// </summary>
        public static bool ShowWarningAboutSCUnavailableServer { get; set; } = true;

        /// <summary>
        /// Last-changes folders whose offline backup is in use, by path.
        /// </summary>
        public static Dictionary<string, bool> LastChangesOfflineBackup { get; } = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public static void SetLastChangesOfflineBackup(bool offline, string lastChangesPath)
        {
            if (string.IsNullOrEmpty(lastChangesPath))
                return;
            lock (LastChangesOfflineBackup)
                LastChangesOfflineBackup[lastChangesPath] = offline;
        }

        /// <summary>
        /// The stored password of a connection: its own, else that of the options' connection to the same repository and user.
        /// </summary>
        public static string GetPasswordForSccInfo(ISCConnectionInfo info)
        {
            if (info == null)
                return null;
            if (!string.IsNullOrEmpty(info.Password))
                return info.Password;
            foreach (var wrapper in ScConnections)
            {
                var other = wrapper?.SCInfo?.ScConnectionInfo;
                if (other == null || string.IsNullOrEmpty(other.Password))
                    continue;
                if (string.Equals(other.SourceControlType, info.SourceControlType, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(other.Server, info.Server, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(other.Repository, info.Repository, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(other.UserName, info.UserName, StringComparison.OrdinalIgnoreCase))
                    return other.Password;
            }
            return null;
        }

        /// <summary>
        /// True when the error (or one it wraps) is the driver's refusal of the user's credentials.
        /// </summary>
        public static bool SCErrorIsCausedByInvalidCredentials(Exception ex)
        {
            for (var e = ex; e != null; e = e.InnerException)
            {
                if (e is SelsaRen.Common.SourceControl.Exceptions.AuthenticationException || e is UnauthorizedAccessException)
                    return true;
                if (SCErrorIsCausedByBadPassword(e.Message))
                    return true;
            }
            return false;
        }

        public static bool SCErrorIsCausedByBadPassword(string message)
        {
            return ContainsAny(message, s_badPasswordWords);
        }

        /// <summary>
        /// True when the message tells that the repository or its server cannot be reached.
        /// </summary>
        public static bool SCErrorIsCausedBySC(string message)
        {
            return ContainsAny(message, s_unavailableWords);
        }

        /// <summary>
        /// False when the system's user or password differs from the one stored for its connection.
        /// </summary>
        public static bool SCSystemIsPasswordValid(ISourceControlSystem system)
        {
            if (system == null)
                return true;
            foreach (var wrapper in ScConnections)
            {
                var info = wrapper?.SCInfo?.ScConnectionInfo;
                if (info == null || !string.Equals(info.UserName ?? string.Empty, system.UserName ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                    continue;
                return string.IsNullOrEmpty(info.Password) || info.Password == system.Password;
            }
            return true;
        }

        public static bool SCSystemIsPasswordValid(ISCItem item)
        {
            return item == null || SCSystemIsPasswordValid(item.SourceControl);
        }

        /// <summary>
        /// True while the system is still open on the repository the folder belongs to, or when that
        /// can't be told: every caller drops its cached system when this is false.
        /// </summary>
        public static bool SCSystemIsRepositoryChanged(ISourceControlSystem system, string sourceControlFolder)
        {
            var native = system as NativeSCControl;
            if (native == null || string.IsNullOrEmpty(sourceControlFolder))
                return true;
            string root;
            try
            {
                root = native.GetRootRepoPath;
            }
            catch (Exception)
            {
                return true;
            }
            if (string.IsNullOrEmpty(root))
                return true;
            return sourceControlFolder.TrimEnd('/', '\\').StartsWith(root.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase);
        }

        static bool ContainsAny(string message, string[] words)
        {
            if (string.IsNullOrEmpty(message))
                return false;
            foreach (var word in words)
                if (message.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            return false;
        }
    }
}
