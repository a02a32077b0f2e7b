using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using System.Threading.Tasks;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// A database of a live server: its objects are read over the connection through the
    /// Scripting model, as a snapshot database reads them from its file.
    /// </summary>
    public class LiveDatabase : BaseDocDatabase
    {
        public LiveDatabase(MsSQLConnectionInfo dbInfo, Instance server, DocOptions commonOptions)
            : base(commonOptions)
        {
            Server = server;
            m_dbInfo = new MsSQLConnection(dbInfo);
        }

        /// <summary>
        /// The server the database belongs to.
        /// </summary>
        public Instance Server { get; }

        public override SqlVersion DocumentingCompatibilityLevel => Server.CompatibilityLevel;

        public override SqlVersion ServerCompatibilityLevel => Server.CompatibilityLevel;

        public override bool UseSchema => (int)ServerCompatibilityLevel > 80 || ServerCompatibilityLevel == SqlVersion.SqlAzure;

        internal override void Reload(StatusReporting statusReporting)
        {
            m_statusReporting = statusReporting;
            statusReporting.NextOverall(Properties.strings.ReloadingObjectMetadata);
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }
            if (!LoadScripting())
            {
                return;
            }
            DbScripting.ReloadObjectsMetadata();
            Parallel.ForEach(ObjectCollections.Keys, ProcessReloadItems);
        }

        internal override void ReloadDatabaseObjectsList(ObjectType ot)
        {
            if (LoadScripting())
            {
                ObjectCollections[ot].ReloadList(m_dbInfo, m_dbObjectSelection.ObjectsByType[ot]);
            }
        }

        /// <summary>
        /// Reads the list of every selected type's objects.
        /// </summary>
        internal void ReloadDatabaseObjectsList(StatusReporting status)
        {
            m_statusReporting = status;
            foreach (ObjectType ot in ObjectCollections.Keys)
            {
                ReloadDatabaseObjectsList(ot);
            }
        }

        private bool LoadScripting()
        {
            DbScripting.OnInitProgress += ScriptingOnInitProgress;
            DbScripting.OnIncrementProgress += ScriptingOnIncrementProgress;
            DbScripting.Free();
            DbScripting.FormatProvider.Options.LoadSystemObjects = CommonOptions.DbOptions.PerformanceIntensive.IncludeSystemObjects;
            DbScripting.FormatProvider.Options.IgnoreCollations = !CommonOptions.DbOptions.TableOptions.Collations;
            DbScripting.FormatProvider.Options.LoadCLRObjects = true;
            DbScripting.FormatProvider.Options.AlwaysLoadUsersAndSchemas = true;
            DbScripting.FormatProvider.Options.ScriptAssemblyFiles = true;
            DbScripting.FormatProvider.Options.IgnoreANSIOptions = false;
            foreach (ObjectType type in ObjectCollections.Keys)
            {
                DbScripting.FormatProvider.Options.Load[SqlObjectUtil.GetScriptingClassByObjectType(type)] = Objects.IsAnalyzableType[type];
            }
            if (!DbScripting.Init(new SqlMetadataSource(m_dbInfo.DatabaseInfo.BuildConnectionString())))
            {
                return false;
            }
            return DbScripting.ReloadObjectsList();
        }
    }
}
