// An old link's database as the new options' DatabaseInfo.
using System.IO;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions
{
    public static class DatabaseInfoConvert
    {
        /// <summary>
        /// The link's data folders go under the working repository copy, Data\server\database, as
        /// new links' do; MoveDataFolders fills them.
        /// </summary>
        public static DatabaseInfo Convert(ScInfoWrapper scInfoWrapper)
        {
            string dataDirectory = Path.Combine(NewApplicationOptions.Instance.General.WorkingRepositoryCopy ?? string.Empty, "Data",
                Common.IO.GetNormalizedName(scInfoWrapper.Server), Common.IO.GetNormalizedName(scInfoWrapper.Database));

            return new DatabaseInfo
            {
                DatabaseModel = (SelsaRen.Common.SC.Enums.DatabaseModel)(int)scInfoWrapper.SCInfo.ScConnectionInfo.DatabaseModel,
                FrameworkDatabaseName = (scInfoWrapper.SCInfo.ScConnectionInfo.DatabaseForSysObjects ?? string.Empty).Trim('[', ']'),
                ServerAndDb = new ServerAndDb(scInfoWrapper.Server, scInfoWrapper.Database),
                LocalPath = Path.Combine(dataDirectory, "DatabaseScripts"),
                LocalStaticDataPath = Path.Combine(dataDirectory, "StaticDataScriptLocation"),
                LocalMigrationScriptsPath = Path.Combine(dataDirectory, "MigrationScripts")
            };
        }
    }
}
