/*
 * Fetches settings of a remote database and exposes them as InfoRemote.
 */
using SelsaRen.Common.Db;

namespace SelsaRen.SourceControlTool
{
    public interface ILoadDatabaseSettingsInfo
    {
        void GetRemoteDatabaseSettingInfo();

        IDatabaseSettingsInfo InfoRemote { get; }
    }
}
