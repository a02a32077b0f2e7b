/*
 * Reads a SQL Server instance's default data, log and backup folders with a registry-reading query
 * run against master, and maps the single result row onto the three path properties.
 */
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.Comply.Shared.Helpers.Sql
{
    public class DefaultSqlServerPaths
    {
        /// <summary>
        /// When the DefaultData, DefaultLog or BackupDirectory values are absent, the query falls
        /// back to the folders of the master database files, taken from the SqlArg0 and SqlArg2
        /// startup parameters by dropping their first two characters and everything after the last
        /// backslash; the backup fallback reuses the master log folder.
        /// </summary>
        public const string DEFAULT_PATHS_QUERY =
@"
declare @DefaultData nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultData', @DefaultData output

declare @DefaultLog nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultLog', @DefaultLog output

declare @DefaultBackup nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'BackupDirectory', @DefaultBackup output

declare @MasterData nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\Parameters', N'SqlArg0', @MasterData output
select @MasterData=substring(@MasterData, 3, 255)
select @MasterData=substring(@MasterData, 1, len(@MasterData) - charindex('\', reverse(@MasterData)))

declare @MasterLog nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\Parameters', N'SqlArg2', @MasterLog output
select @MasterLog=substring(@MasterLog, 3, 255)
select @MasterLog=substring(@MasterLog, 1, len(@MasterLog) - charindex('\', reverse(@MasterLog)))

select 
    isnull(@DefaultData, @MasterData) DefaultData, 
    isnull(@DefaultLog, @MasterLog) DefaultLog,
    isnull(@DefaultBackup, @MasterLog) DefaultBackup";

        public string DefaultData { get; set; }

        public string DefaultLog { get; set; }
        
        public string DefaultBackup { get; set; }

        public static DefaultSqlServerPaths GetDefaultSqlServerPaths(string connectionString)
        {
            // The query runs in master whatever catalog the caller's connection string named.
            connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);
            var sqlData = SqlHelper.GetData(connectionString, DEFAULT_PATHS_QUERY, r=> new DefaultSqlServerPaths()
            {
                DefaultData = r.GetString(0),
                DefaultLog = r.GetString(1),
                DefaultBackup = r.GetString(2),
            });

            // Returns null when the query yields no row.
            return sqlData.FirstOrDefault();
        }
    }
}
