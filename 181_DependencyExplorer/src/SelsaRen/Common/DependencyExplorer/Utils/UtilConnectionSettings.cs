/*
 * Connect puts the data source on DeContext: a live database when no snapshot file is given, and
 * an offline one otherwise. SaveSettings copies the connection info into the project session and
 * into the last-session setting, skipping whichever of them is null.
 */
using Forms = System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.DataSources;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.DependencyExplorer.Utils
{
    public static class UtilConnectionSettings
    {
        public static void Connect(string connectionString, string snapshotFileName)
        {
            if (string.IsNullOrEmpty(snapshotFileName))
                DeContext.Instance.DataSource = new LiveDatabase(connectionString);
            else
                DeContext.Instance.DataSource = new OfflineDatabase(snapshotFileName);
        }
        
        public static void SaveSettings(MsSQLConnectionInfo info)
        {
            DeContext.Instance.CurrentProject?.CurrentSession?.CopyFrom(info);
            AppSettings.Instance.LastSession?.CopyFrom(info);
        }
    }
}
