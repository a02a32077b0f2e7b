using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Helpers
{
    using SelsaRen.Common.Documenter.Contexts;
    using SelsaRen.Common.Documenter.Internal;
    using SelsaRen.Common.Documenter.Internal.DataSources;
    using SelsaRen.Common.Documenter.Internal.Ssis;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.ServerScripting;

    /// <summary>
    /// Gives each distinct key string a short link ID such as "Link1", "Link2" and so on, in the
    /// order keys are first requested. The same key always returns the same ID for the life of this
    /// instance.
    /// </summary>
    internal class LinkHelper
    {
        /// <summary>
        /// Key text to assigned link ID. Lookups are ordinal and case-sensitive, so keys that
        /// differ only in case get different IDs.
        /// </summary>
        private readonly SortedDictionary<string, string> links = new SortedDictionary<string, string>();
        /// <summary>
        /// Starts at 1, so the first ID handed out is "Link1".
        /// </summary>
        private int count = 1;

        /// <summary>
        ///     Gets the data dictionary link associated with the database.
        /// </summary>
        /// <param name="server">
        ///     The server containing the database that containing the object.
        /// </param>
        /// <param name="obj">
        ///     The database that that contains the object.
        /// </param>
        /// <param name="suffix">The suffix.</param>
        /// <returns>A data dictionary link that is associated with the database.</returns>
        internal string GetDictionaryLink(ServerDataSource server, Scripting obj, string suffix)
        {
            // The "Dictionary." prefix keeps these keys apart from the plain database-object keys
            // built by GetLink with the same values.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "Dictionary.{0}.{1}.{2}", server.Server, obj.Description.Name, suffix));
        }

        /// <summary>
        ///     Gets the data dictionary link associated with the database.
        /// </summary>
        /// <param name="snapshotInfo">The snapshot info.</param>
        /// <param name="obj">
        ///     The database that that contains the object.
        /// </param>
        /// <param name="suffix">The suffix.</param>
        /// <returns>A data dictionary link that is associated with the database.</returns>
        internal string GetDictionaryLink(DbSnapshotInfo snapshotInfo, Scripting obj, string suffix)
        {
            return GetLink(string.Format(CultureInfo.InvariantCulture, "Dictionary.{0}.{1}.{2}", snapshotInfo.FilePath, obj.Description.Name, suffix));
        }

        /// <summary>
        ///     Gets the link associated with the database object.
        /// </summary>
        /// <param name="server">Server</param>
        /// <param name="scripting">
        ///     The database that containing the object.
        /// </param>
        /// <param name="obj">Scripting</param>
        /// <returns>A link that is associated with the database object.</returns>
        internal string GetLink(ServerDataSource server, Scripting scripting, ISqlObject obj)
        {
            // Key is "server.database.objectKey" with no prefix. A name that contains a dot can
            // give the same text as a different combination of parts, and both would then share
            // one link.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", server.Server, scripting.Description.Name, obj.Key));
        }

        /// <summary>
        /// Get links based on snapshot
        /// </summary>
        internal string GetLink(DbSnapshotInfo snapshot, Scripting scripting, ISqlObject obj)
        {
            // Uses the snapshot file path in place of the server name. The key has the same shape
            // as the server version, so a file path equal to a server name would share links.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", snapshot.FilePath, scripting.Description.Name, obj.Key));
        }

        /// <summary>
        ///     Gets the link associated with the sub object.
        /// </summary>
        /// <param name="server">
        ///     The server containing the database that containing the db object.
        /// </param>
        /// <param name="scripting">
        ///     The database that contains the db object.
        /// </param>
        /// <param name="obj">
        ///     The db object that contains the sub object.
        /// </param>
        /// <param name="subObject">The sub object.</param>
        /// <returns>
        ///     A link that is associated with the sub object.
        /// </returns>
        internal string GetLink(ServerDataSource server, Scripting scripting, ISqlObject obj, ISqlSubObject subObject)
        {
            // Adds the sub-object key as a fourth part, so it never matches a three-part object
            // key whose parts have no dots.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", server.Server, scripting.Description.Name, obj.Key, subObject.Key));
        }

        /// <summary>
        /// Get link based on snapshot
        /// </summary>
        internal string GetLink(DbSnapshotInfo snapshot, Scripting scripting, ISqlObject obj, ISqlSubObject subObject)
        {
            return GetLink(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", snapshot.FilePath, scripting.Description.Name, obj.Key, subObject.Key));
        }

        /// <summary>
        ///     Gets the link associated with the DB Snapshot.
        /// </summary>
        /// <param name="spInfo">The sp info.</param>
        /// <returns>
        ///     A link that is associated with the DB Snapshot.
        /// </returns>
        internal string GetLink(DbSnapshotInfo spInfo)
        {
            // Keyed on the file path only, unlike the OfflineDatabaseContext version, which also
            // includes the snapshot name.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "DbSnapshot.{0}", spInfo.FilePath));
        }

        /// <summary>
        ///     Gets the link associated with the DB Snapshot.
        /// </summary>
        /// <param name="context">The context instance.</param>
        /// <returns>
        ///     A link that is associated with the DB Snapshot.
        /// </returns>
        internal string GetLink(OfflineDatabaseContext context)
        {
            // Also has the "DbSnapshot." prefix. A file path that ends in ".name" could give the
            // same key as the path-only version.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "DbSnapshot.{0}.{1}", context.SnapshotInfo.FilePath, context.SnapshotInfo.SnpName));
        }

        /// <summary>
        ///     Gets the link associated with the DB server.
        /// </summary>
        /// <param name="obj">The DB server.</param>
        /// <returns>
        ///     A link that is associated with the DB server.
        /// </returns>
        internal string GetLink(ServerDataSource obj)
        {
            return GetLink(string.Format(CultureInfo.InvariantCulture, "DbServer.{0}", obj.Server));
        }

        /// <summary>
        ///     Gets the link associated with the database.
        /// </summary>
        /// <param name="server">The server containing the database.</param>
        /// <param name="obj">The database.</param>
        /// <returns>A link that is associated with the database.</returns>
        internal string GetLink(ServerDataSource server, Scripting obj)
        {
            // The "Database." prefix keeps the database's own link apart from links to objects
            // inside it.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "Database.{0}.{1}", server.Server, obj.Description.Name));
        }

        /// <summary>
        ///     Gets the link associated with the database and a suffix appended to it.
        /// </summary>
        /// <param name="server">The server containing the database.</param>
        /// <param name="obj">The database.</param>
        /// <param name="suffix">The suffix.</param>
        /// <returns>A link that is associated with the database.</returns>
        internal string GetLink(ServerDataSource server, Scripting obj, string suffix)
        {
            // The "DatabaseSuffix." prefix stops these keys colliding with "Database." keys for
            // the same server and database.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "DatabaseSuffix.{0}.{1}.{2}", server.Server, obj.Description.Name, suffix));
        }

        /// <summary>
        /// Gets the link associated with the database and a suffix appended to it.
        /// </summary>
        /// <param name="obj">The database.</param>
        /// <param name="suffix">The suffix.</param>
        /// <returns>A link that is associated with the database.</returns>
        internal string GetLink(DbSnapshotInfo snapshot, Scripting obj, string suffix)
        {
            return GetLink(string.Format(CultureInfo.InvariantCulture, "DatabaseSuffix.{0}.{1}.{2}", snapshot.FilePath, obj.Description.Name, suffix));
        }

        /// <summary>
        ///     Gets the link associated with the server and a suffix appended to it.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="suffix">The suffix.</param>
        /// <returns>A link that is associated with the server.</returns>
        internal string GetLink(ServerDataSource server, string suffix)
        {
            return GetLink(string.Format(CultureInfo.InvariantCulture, "ServerSuffix.{0}.{1}", server.Server, suffix));
        }

        /// <summary>
        ///     Gets the link associated with the job step.
        /// </summary>
        /// <param name="server">
        ///     The server containing the job step.
        /// </param>
        /// <param name="job">The job containing the job step.</param>
        /// <param name="step">
        ///     The job step.
        /// </param>
        /// <returns>A link that is associated with the db object.</returns>
        internal string GetLink(ServerDataSource server, Job job, JobStep step)
        {
            // The cast picks SqlObject's Key for the job, which may differ from any Key that Job
            // itself declares.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "JobStep.{0}.{1}.{2}", server.Server, ((SqlObject)job).Key, step.Key));
        }

        /// <summary>
        ///     Gets the link associated with the job schedule.
        /// </summary>
        /// <param name="server">
        ///     The server containing the job schedule.
        /// </param>
        /// <param name="job">The job containing the job schedule.</param>
        /// <param name="step">
        ///     The job schedule.
        /// </param>
        /// <returns>A link that is associated with the db object.</returns>
        internal string GetLink(ServerDataSource server, Job job, JobSchedule step)
        {
            // Uses the same "JobStep." prefix as job steps. A schedule and a step with equal Key
            // values on the same job get the same link.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "JobStep.{0}.{1}.{2}", server.Server, ((SqlObject)job).Key, step.Key));
        }

        /// <summary>
        ///     Gets the link associated with the ssis element.
        /// </summary>
        /// <param name="server">
        ///     The server containing the ssis element.
        /// </param>
        /// <param name="obj">The ssis element.</param>
        /// <returns>A link that is associated with the ssis element.</returns>
        internal string GetLink(ServerDataSource server, ServerObject obj)
        {
            // No prefix, so the key shape "server.key" could match other unprefixed keys whose
            // parts contain dots.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", server.Server, obj.Key));
        }

        /// <summary>
        ///     Gets the link associated with the ssis element.
        /// </summary>
        /// <param name="server">
        ///     The server containing the ssis element.
        /// </param>
        /// <returns>A link that is associated with the ssis element.</returns>
        internal string GetLink(SsisDataSource server)
        {
            return GetLink(string.Format(CultureInfo.InvariantCulture, "SSIS.{0}", server.Key));
        }

        /// <summary>
        ///     Gets the link associated with the ssis package element.
        /// </summary>
        /// <param name="server">
        ///     The server containing the ssis element.
        /// </param>
        /// <param name="element">
        ///     The ssis package.
        /// </param>
        /// <returns>A link that is associated with the ssis package element.</returns>
        internal string GetLink(SsisDataSource server, SsisElement element)
        {
            // The fixed ".Element." part keeps package element keys apart from ".Suffix." keys for
            // the same source.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "SSIS.{0}.Element.{1}", server.Key, element.Key));
        }

        /// <summary>
        ///     Gets the link associated with a suffix.
        /// </summary>
        /// <param name="server">The server containing the ssis element.</param>
        /// <param name="suffix">The suffix.</param>
        /// <returns>A link that is associated with a suffix.</returns>
        internal string GetLink(SsisDataSource server, string suffix)
        {
            return GetLink(string.Format(CultureInfo.InvariantCulture, "SSIS.{0}.Suffix.{1}", server.Key, suffix));
        }


        /// <summary>
        /// Gets the database snapshots link.
        /// </summary>
        /// <returns>A link that is associated with the the database snapshots link.</returns>
        internal string GetLinkDatabaseSnapshots()
        {
            // Fixed key, so there is only one link for the snapshots section per LinkHelper.
            return GetLink(string.Format(CultureInfo.InvariantCulture, "DatabaseSnapshots"));
        }

        /// <summary>
        /// Single place where IDs are handed out. Not thread-safe: count and links are updated
        /// without locking.
        /// </summary>
        private string GetLink(string key)
        {
            if (!links.TryGetValue(key, out var link))
            {
                // Post-increment uses the current count and then advances it, so IDs are unique
                // and never reused.
                link = string.Format(CultureInfo.InvariantCulture, "Link{0}", count++);
                links.Add(key, link);
            }

            return link;
        }
    }
}
