/*
 * Builds a settings object from the mapping's source-control path, then on request fetches the
 * settings file from the repository and loads its latest script text into that same object.
 * InfoRemote exposes it; before GetRemoteDatabaseSettingInfo runs it holds whatever the
 * constructor produced. If the repository item is missing or the content does not load, it keeps
 * its earlier values and only a log entry records this.
 */
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.SqlMetadata;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// This class provides identification, loading and handling database settings information
    /// </summary>
    internal class LoadDatabaseSettingsInfo : ILoadDatabaseSettingsInfo
    {
        /// <summary>
        /// Local variables
        /// </summary>
        private readonly IDatabaseMappingInfo m_info;
        private readonly DatabaseSettingsInfo m_infoRemote;

        /// <summary> Remote info </summary>
        public IDatabaseSettingsInfo InfoRemote => m_infoRemote;

        public LoadDatabaseSettingsInfo(IDatabaseMappingInfo info)
        {
            m_info = info;
            // Created once here and changed in place by later loads, so InfoRemote always returns
            // this same instance.
            m_infoRemote = new DatabaseSettingsInfo(info.SourceControlPath);
        }

        /// <summary>
        /// Load remote info 
        /// </summary>
        public void GetRemoteDatabaseSettingInfo()
        {
            LogHelper.LogInformation(
                $"DBSettings srv Version loaded local: {m_infoRemote.ServerVersion}");

            // The lookup path is the repository path joined with the settings file name using the
            // local delimiter; a null item leaves m_infoRemote untouched.
            ISCItem databaseSettingInfoFromRepo = m_info.SourceControlSystemForDB
                .GetItem(PathHelper.Combine(PathNormalizeType.LocalDelimiter, 
                m_info.RepositoryPath, DatabaseSettingsInfo.DatabaseSettingsFileName));
            if (databaseSettingInfoFromRepo != null)
            {
                GetRemoteDatabaseSettingsInfo(databaseSettingInfoFromRepo); 
            }
        }

        /// <summary>
        /// Get remote database settings info
        /// </summary>
        /// <param name="databaseSettingInfoFromRepo">database setting provider from repository</param>
        private void GetRemoteDatabaseSettingsInfo(ISCItem databaseSettingInfoFromRepo)
        {
            string content = databaseSettingInfoFromRepo.GetLatestScript();
            // A false result only produces the warning below; no exception is raised, and callers
            // keep seeing whatever values the object then holds.
            bool isLoaded = m_infoRemote.LoadFromContent(content);

            LogHelper.LogInformation(
                $"DBSettings srv Version loaded from repo: {m_infoRemote.ServerVersion}");

            if (!isLoaded)
            {
                LogHelper.LogWarning("DatabaseSettings from SC wasn't loaded.");
            }
        }
    }
}
