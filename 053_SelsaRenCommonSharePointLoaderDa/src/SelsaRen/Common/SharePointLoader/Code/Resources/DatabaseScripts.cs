/*
 * Holds T-SQL text for SQL Server; TSQLAuthenticationMode maps the integrated-security property to
 * Windows or Mixed, and both detail queries need an @dbName parameter.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
	public static class DatabaseScripts
	{
        public const string TSQLAuthenticationMode = ""
			+ "SELECT CASE SERVERPROPERTY('IsIntegratedSecurityOnly') "
			+ "WHEN 1 THEN 'Windows' "
			+ "WHEN 0 THEN 'Mixed' END as [Authentication Mode]";

		public const string TSQLGetDetails = ""
			+ "SELECT "
		   + "[RecoveryModel] = ISNULL((SELECT recovery_model_desc FROM sys.databases WHERE name = @dbName), 'UNKNOWN'), "
		   + "[Size] = ISNULL((SELECT SUM(size) FROM sys.master_files WHERE DB_NAME(database_id) = @dbName), 0)";

		public const string TSQLGetFilesDetails = ""
		   + "SELECT \r\n"
		+ "\tname,\r\n"
		+ "\tphysical_name,\r\n"
		+ "    is_percent_growth,\r\n"
		+ "\tgrowth,\r\n"
		+ "\tsize,\r\n"
		+ "\tmax_size,\r\n"
		+ "\tstate,\r\n"
		+ "\tstate_desc,\r\n"
		+ "\ttype,\r\n"
		+ "\ttype_desc\r\n"
		+ "FROM sys.master_files\r\n"
		+ "WHERE DB_NAME(database_id) = @dbName";
	}
}
