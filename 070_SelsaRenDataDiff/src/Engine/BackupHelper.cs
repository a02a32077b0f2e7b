using System.IO;
using System.Text;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// Writes the scripts that back up the destination database before the data synchronization
    /// and restore it when the synchronization recorded an error in #error_status (the table the
    /// error handler block of SqlHelper fills).
    /// </summary>
    internal class BackupHelper
    {
        private readonly ICoreProject currentProject;

        internal BackupHelper(ICoreProject currentProject)
        {
            this.currentProject = currentProject;
        }

        internal void BackupScript(out string scriptBackup, out string scriptRestore)
        {
            scriptBackup = string.Empty;
            scriptRestore = string.Empty;
            if (!currentProject.Options.StructureSynchronizationBackup.Backup)
            {
                return;
            }

            string dbName = currentProject.DestinationDatabase.DatabaseInfo.DatabaseName;
            string file = dbName + ".bak";
            if (currentProject.Options.StructureSynchronizationBackup.BackupPath.Length > 0)
            {
                file = Path.Combine(currentProject.Options.StructureSynchronizationBackup.BackupPath, file);
            }

            StringBuilder backup = new StringBuilder();
            backup.Append("IF OBJECT_ID('tempdb..#error_status') IS NOT NULL\r\n\tDROP TABLE #error_status\r\nGO\r\n");
            backup.Append("CREATE TABLE #error_status (has_error int)\r\nGO\r\n");
            backup.AppendFormat("BACKUP DATABASE {0}\r\n\tTO DISK = {1}\r\n", SqlHelper.SquareQuoted(dbName), SqlHelper.SqlQuoted(file));
            if (currentProject.DestinationDatabase.ServerVersion >= 90)
            {
                backup.Append("\tWITH COPY_ONLY\r\n");
            }
            backup.Append("GO\r\nIF @@ERROR <> 0\r\n\tSET NOEXEC ON\r\nGO\r\n");

            StringBuilder restore = new StringBuilder();
            restore.Append("USE master\r\nGO\r\n");
            restore.Append("IF EXISTS(SELECT * FROM #error_status)\r\n");
            restore.AppendFormat("\tRESTORE DATABASE {0}\r\n\t\tFROM DISK = {1}\r\n\t\tWITH REPLACE\r\n", SqlHelper.SquareQuoted(dbName), SqlHelper.SqlQuoted(file));
            restore.Append("GO\r\nDROP TABLE #error_status\r\nGO\r\n");

            scriptBackup = backup.ToString();
            scriptRestore = restore.ToString();
        }
    }
}
