/*
 * Creates and caches Scripting objects per connection string and uses them to write a single
 * database object to a script file. Get wraps GetDbScripter, which either returns the cached
 * scripter or drops it and builds a new one through CreateScripter. CreateScripter opens a
 * connection, initialises and reloads the scripter, and stores it under the original connection
 * string. All failures are logged, and null is returned. ScriptDbObject prefers an existing static
 * data file and otherwise scripts the object into a fixed temp file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using System.Data.SqlClient;

namespace SelsaRen.SourceControl.Domain.Core
{
    public class Scripter
    {
        #region Singleton

        private static readonly Lazy<Scripter> s_scripter = new Lazy<Scripter>(()=> new Scripter());

        public static Scripter Instance => s_scripter.Value;

        #endregion

        /// <summary>
        /// Public, so instances built here have their own cache apart from Instance.
        /// </summary>
        public Scripter()
        {
            // Keyed by the caller's connection string, not the converted scripter string, so the
            // same string must be used to hit the cache.
            Cache = new Dictionary<string, Scripting>();
        }

        #region Private properties

        private Dictionary<string, Scripting> Cache { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// reload defaults to true, so by default each call rebuilds the scripter over a new
        /// connection instead of reusing the cached one.
        /// </summary>
        public Scripting Get(string connectionString, bool reload = true)
        {
            try
            {
                return GetDbScripter(connectionString, reload);
            }
            catch(Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }

            return null;
        }
        #endregion

        #region Private methods

        private Scripting GetDbScripter(string connectionString, bool reload)
        {
            if (!Cache.TryGetValue(connectionString, out var scripter))
            {
                return CreateScripter(connectionString);
            }

            if (!reload)
            {
                return scripter;
            }

            // Removed first because AddToCache ignores keys that are already present and would
            // otherwise keep the old scripter.
            Cache.Remove(connectionString);
            return CreateScripter(connectionString);
        }


        private void AddToCache(string key, Scripting scripter)
        {
            // The first scripter stored for a key wins; later adds for that key are ignored.
            if (Cache.ContainsKey(key))
            {
                return;
            }
            Cache.Add(key, scripter);
        }

        private Scripting CreateScripter(string connectionString)
        {
            // The connection is disposed when this block ends, after Init and Reload have used it.
            using (var connection = new SqlConnection(ScripterUtility.ToScripterConnectionString(connectionString)))
            {
                try
                {
                    connection.Open();

                    var scripter = new Scripting();
                    scripter.Init(connection);
                    scripter.Reload();

                    AddToCache(connectionString, scripter);

                    return scripter;
                }
                catch(Exception ex)
                {
                    AddinLogger.Instance.Exception(ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a path to a script file for the object at path: the newest static data file if
        /// one exists, otherwise a freshly scripted temp file (null when the database cannot be scripted).
        /// </summary>
        public static string ScriptDbObject(string path, LinkDatabaseInfo databaseInfo, string connectionString)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // Called with the default reload, so the database is contacted on every call, even
            // when a static data file is returned below.
            var scripter = Instance.Get(connectionString);

            IO.GetObjectFromPath(NormalizePath(path), out var objType, out var schema, out var name);

            if (path.IsStaticDataFile())
            {
                var fileName = Path.GetFileName(path);
                var filePath = ActionCenter.StaticDataHandler.GetStaticDataFile(databaseInfo.DatabaseInfo.LocalStaticDataPath, fileName);

                // Only the first entry returned is used; an empty result falls through to
                // scripting the object.
                var lastStaticFile = filePath.FirstOrDefault();

                if (!string.IsNullOrEmpty(lastStaticFile))
                {
                    return lastStaticFile;
                }
            }

            if (scripter == null)
            {
                return null;
            }

            // The file name is fixed, so each call overwrites the file written by the previous
            // call.
            var targetScriptPath = CreateScriptTempFilePath();

            scripter.Script(objType, schema, name, targetScriptPath);
            return targetScriptPath;
        }
        #endregion

        private static string CreateScriptTempFilePath()
        {
            return Path.Combine(IO.GetTempFolderSafe(), "script.sql");
        }

        /// <summary>
        /// Replaces only the first "/" with "\". For example, "a/b/c" becomes "a\b/c", and a path
        /// with no "/" is returned unchanged.
        /// </summary>
        private static string NormalizePath(string path)
        {
            var index = path.IndexOf("/", StringComparison.Ordinal);

            if (index <= -1)
            {
                return path;
            }

            return path.Remove(index, 1).Insert(index, "\\");
        }
    }
}
