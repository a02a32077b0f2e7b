/*
 * Extension methods on MsSQLConnectionInfo that build synchronization results between a linked
 * database and a script repository, run scripts on the connection, and classify it. Both
 * CreateSyncResult methods get a scripter for the connection string and the link's comparison
 * options from the shared NewApplicationOptions, then pass the scripts to DatabaseHandler.Apply.
 * The folder variant first extends the script list through AddDatabaseOnlyObjectScripts.
 * ServerAndDb is a small immutable server and database pair compared by value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Core;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer
{
    /// <summary>
    /// From <see cref="MsSQLConnectionInfo"/> can be accessed:
    /// <br/>a) properties from LinkDatabaseInfo - connection info
    /// <br/>b) methods from Scripting - repository
    /// <br/>c) methods from Scripting - dbScripting
    /// <br/>d) method for current.
    /// <br/>e) method for merging
    /// </summary>
    public static class CurrentSessionExtensions
    {
        /// <summary>
        /// Returns the handle of the window now in the foreground; ExecuteScript uses it to pick a
        /// parent control for its error message.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Returns null when the connection has no link entry in the options; otherwise returns the
        /// result of DatabaseHandler.Apply for exactly the given scripts.
        /// </summary>
        public static SyncResult CreateSyncResult(
            this MsSQLConnectionInfo session,
            IEnumerable<string> scripts,
            IScripting repository)
        {
            var dbScripter = Scripter.Instance.Get(session.ConnectionString, true);
            var dbInfo = NewApplicationOptions.Instance.LinksCollection.GetLink(session);

            if (dbInfo == null)
                return null;

            var syncRes = DatabaseHandler.Apply(scripts, dbScripter, repository, dbInfo.ComparisonOptions);

            // Every occurrence of USE [] with an empty name is rewritten with the session's
            // database, so for database Sales it becomes USE [Sales].
            syncRes.SynchronizationScript = syncRes.SynchronizationScript
                .Replace("USE []", "USE [" + session.DatabaseName + "]");

            return syncRes;
        }

        /// <summary>
        /// Differs from CreateSyncResult only in that the script list first gains paths for objects
        /// that exist in the database but not in the repository.
        /// </summary>
        public static SyncResult CreateSyncResultFromFolder(
            this MsSQLConnectionInfo session,
            IEnumerable<string> scripts,
            IScripting repository)
        {
            var dbScripter = Scripter.Instance.Get(session.ConnectionString, true);
            var dbInfo = NewApplicationOptions.Instance.LinksCollection.GetLink(session);

            if (dbInfo == null)
                return null;

            var objScripts = AddDatabaseOnlyObjectScripts(scripts.ToList(), repository, dbScripter);

            var syncRes = DatabaseHandler.Apply(objScripts, dbScripter, repository, dbInfo.ComparisonOptions);

            syncRes.SynchronizationScript = syncRes.SynchronizationScript
                .Replace("USE []", "USE [" + session.DatabaseName + "]");

            return syncRes;
        }

        /// <summary>
        /// Returns a new list with every input script followed by one path per database-only
        /// object; only paths are built here, and no file is created or written.
        /// </summary>
        public static List<string> AddDatabaseOnlyObjectScripts(
            IEnumerable<string> scripts,
            IScripting repository,
            Scripting dbScripter)
        {
            var dbObjects = dbScripter.ExcludeSystemAndFrameworkObjects();
            var repo = repository.Objects.AsIDictionary.Values.Cast<ISqlObject>().ToList();

            // An object counts as database-only when no repository object has the same name,
            // schema and object class, all compared with Equals; an object matching by name but
            // differing in schema or class is still added.
            var databaseOnlyObjects = dbObjects.Where(
                s => !repo.Any(i => i.Name.Equals(s.Name) && i.GetSchemaName().Equals(s.GetSchemaName()) &&
                    i.ObjectClass.Equals(s.ObjectClass)));

            var newSyncScripts = new List<string>(scripts.ToList());
            var tempFolder = FileUtility.GetTempPath("syncfiles");

            var objScripts = databaseOnlyObjects.Where(o => !(o is Sql2016ExternalResourcePool));

            foreach (var obj in objScripts)
            {
                // Example: owner dbo and name Orders give dbo.Orders.sql, and an empty or null
                // owner gives Orders.sql; the subfolder is the plural of the object class.
                var ownerName = string.IsNullOrEmpty(obj.Owner) ? string.Empty : obj.Owner + ".";
                var scriptPath = Path.Combine(tempFolder, obj.ObjectClass.ToPlural(),
                    ownerName + obj.Name + ".sql");
                newSyncScripts.Add(scriptPath);
            }

            return newSyncScripts;
        }

        /// <summary>
        /// Returns true on success; any exception is caught, logged and turned into false, so
        /// callers never see it. additionalSplit is passed through unchanged.
        /// </summary>
        public static bool ExecuteScript(this MsSQLConnectionInfo session, string script, bool silent = true, bool additionalSplit = false)
        {
            try
            {
                SqlExtensions.ExecuteTransaction(script, session, null, null, additionalSplit);
            }
            catch (Exception ex)
            {
                // The message is shown only when silent is false; on Windows NT platforms its
                // parent is the control for the foreground window, otherwise the active form.
                if(!silent)
                    SelsaRen.Common.UI.Forms.MetroMessage.Info(Environment.OSVersion.Platform == PlatformID.Win32NT ? Control.FromHandle(GetForegroundWindow()) : Form.ActiveForm, ex.Message);

                AddinLogger.Instance.Error(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null or empty database name marks a server-level connection.
        /// </summary>
        public static bool IsServerConnection(this MsSQLConnectionInfo conn)
        {
            return string.IsNullOrEmpty(conn.DatabaseName);
        }

        public static bool HasFrameworkDatabase(this MsSQLConnectionInfo session)
        {
            return !string.IsNullOrEmpty(FrameworkShared.GetFrameworkDatabaseName(session));
        }
    }

    /// <summary>
    /// Server name and database pair
    /// </summary>
    public readonly struct ServerAndDb
    {
        public string Server { get; }
        public string Database { get; }

        public ServerAndDb(string server, string database)
        {
            Server = server;
            Database = database;
        }

        /// <summary>
        /// Compares both parts with ordinal, case-sensitive string equality; two null parts count
        /// as equal.
        /// </summary>
        public bool Same(ServerAndDb other)
        {
            return Server == other.Server && Database == other.Database;
        }
    }
}
