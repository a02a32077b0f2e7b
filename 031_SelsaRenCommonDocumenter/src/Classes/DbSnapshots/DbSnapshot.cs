using System;
using System.IO;
using System.Threading.Tasks;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.DbSnapshots
{
    /// <summary>
    /// DB snapshot
    /// </summary>
    public class DbSnapshot : BaseDocDatabase
    {
        /// <summary>
        /// Cached result of Scripting.GetSnapshotInfo. Info fills it on first access, so the
        /// snapshot file is read at most once per instance.
        /// </summary>
        private SnapshotInfo m_snapshotInfo;

        /// <summary>
        /// Constructor of DB snapshot
        /// </summary>
        /// <param name="path">Path to DB snapshot</param>
        /// <param name="commonOptions">The documenter options object</param>
        public DbSnapshot(string path, DocOptions commonOptions)
            : base(commonOptions)
        {
            // Must be set before Info is first read (the lines below read it), because Info loads
            // from SnapshotPath.
            SnapshotPath = path;
            // File name without folder or extension, e.g. "C:\snaps\Sales_01.axsnp" gives
            // "Sales_01".
            SnapshotName = Path.GetFileNameWithoutExtension(SnapshotPath);
            
            //fake DB info
            m_dbInfo = new MsSQLConnection(new MsSQLConnectionInfo());
            // The first read of Info here loads the snapshot info from SnapshotPath, so server and
            // database names come from the file, not from a live server.
            m_dbInfo.DatabaseInfo.ServerName = Info.ServerName;
            m_dbInfo.DatabaseInfo.DatabaseName = Info.DatabaseName;
        }

        /// <summary>
        /// Sql version of DB snapshot for compatibility level
        /// </summary>
        public override SqlVersion DatabaseCompatibilityLevel => (SqlVersion)Info.DatabaseVersion;

        /// <summary>
        /// Type of object
        /// </summary>
        public DatabaseOrigin DbType { get; } = DatabaseOrigin.DbSnapshot;

        /// <summary>
        /// Sql version of DB snapshot for document compatibility
        /// </summary>
        public override SqlVersion DocumentingCompatibilityLevel => (SqlVersion)Info.ServerVersion;

        /// <summary>
        /// Gets info about a DB snapshot 
        /// </summary>
        public SnapshotInfo Info => m_snapshotInfo ??= Scripting.Scripting.GetSnapshotInfo(SnapshotPath);

        /// <summary>
        /// Sql version of DB snapshot
        /// </summary>
        public override SqlVersion ServerCompatibilityLevel => (SqlVersion)Info.ServerVersion;

        /// <summary>
        /// Name of a DB snapshot
        /// </summary>
        public string SnapshotName { get; }

        /// <summary>
        /// Path of a DB snapshot
        /// </summary>
        public string SnapshotPath { get; }

        /// <summary>
        /// Returns if a use schema
        /// </summary>
        public override bool UseSchema => ((int)ServerCompatibilityLevel > 80
                                           || ServerCompatibilityLevel == SqlVersion.SqlAzure);

        /// <summary>
        /// Loads objects of snapshot
        /// </summary>
        internal override void Reload(StatusReporting statusReporting)
        {
            m_statusReporting = statusReporting;

            //reload snapshot database objects
            statusReporting.NextOverall(Properties.strings.ReloadingObjectMetadata);
            // Cancellation is checked only once, before any scripting work starts.
            if (statusReporting.StopProcess)
            {
                throw new Objects.UserBrokenProcessException();
            }

            DbScripting.OnInitProgress += ScriptingOnInitProgress;
            DbScripting.OnIncrementProgress += ScriptingOnIncrementProgress;
            // Free runs before the options are set and before LoadSnapshot3, so the load below
            // starts with these options in force.
            DbScripting.Free();

            //Loads only base DB objects
            DbScripting.FormatProvider.Options.LoadSystemObjects = CommonOptions.DbOptions.PerformanceIntensive.IncludeSystemObjects;
            // Inverse of the Collations table option: collations are kept only when that option is
            // on.
            DbScripting.FormatProvider.Options.IgnoreCollations = !CommonOptions.DbOptions.TableOptions.Collations;
            DbScripting.FormatProvider.Options.LoadCLRObjects = true;
            DbScripting.FormatProvider.Options.AlwaysLoadUsersAndSchemas = true;
            DbScripting.FormatProvider.Options.ScriptAssemblyFiles = true;
            DbScripting.UseDecry = true;
            DbScripting.UseDecry2005 = true;
            DbScripting.FormatProvider.Options.IgnoreANSIOptions = false;

            // The snapshot is loaded before the per-type Load flags are set and before the object
            // collections are processed.
            DbScripting.LoadSnapshot3(SnapshotPath);

            //Set scriptable objets
            foreach (ObjectType type in ObjectCollections.Keys)
            {
                // Each object type is mapped to its scripting class and loaded only if Objects
                // marks that type as analyzable.
                DbScripting.FormatProvider.Options.Load[SqlObjectUtil.GetScriptingClassByObjectType(type)] = Objects.IsAnalyzableType[type];
            }

            // Types are processed in parallel, in no fixed order, so ProcessReloadItems must
            // tolerate concurrent calls for different types.
            Parallel.ForEach(ObjectCollections.Keys, ProcessReloadItems);
        }

        /// <summary>
        /// Reloads objects list
        /// </summary>
        /// <param name="ot">Type of SQL Object</param>
        internal override void ReloadDatabaseObjectsList(ObjectType ot)
        {
            // Nothing has been scripted yet, so the list is left as it is.
            if (DbScripting == null)
            {
                return;
            }

            DbScripting.OnInitProgress += ScriptingOnInitProgress;
            DbScripting.OnIncrementProgress += ScriptingOnIncrementProgress;
            // Same setup as Reload, repeated so one type's list can be refreshed on its own.
            DbScripting.Free();

            //Loads only base DB objects
            DbScripting.FormatProvider.Options.LoadSystemObjects = CommonOptions.DbOptions.PerformanceIntensive.IncludeSystemObjects;
            DbScripting.FormatProvider.Options.IgnoreCollations = !CommonOptions.DbOptions.TableOptions.Collations;
            DbScripting.FormatProvider.Options.LoadCLRObjects = true;
            DbScripting.FormatProvider.Options.AlwaysLoadUsersAndSchemas = true;
            DbScripting.FormatProvider.Options.ScriptAssemblyFiles = true;
            DbScripting.UseDecry = true;
            DbScripting.UseDecry2005 = true;
            DbScripting.FormatProvider.Options.IgnoreANSIOptions = false;
            DbScripting.LoadSnapshot3(SnapshotPath);

            // Only the requested type is reloaded. ot must be a key in both ObjectCollections and
            // ObjectsByType.
            ObjectCollections[ot].ReloadList(m_dbInfo, m_dbObjectSelection.ObjectsByType[ot]);
        }
    }
}
