/*
 * Builds SQL text for reading SQL Server metadata: database users that are neither SQL roles nor
 * application roles, physical paths of files with type 0 in sys.database_files, and schema ids
 * with names. Each method only returns a query string, leaving its execution to callers; the user
 * and schema queries are sorted by name.
 */
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Common.Collections;
using SelsaRen.Diff.MsSQL.Server;
using System.Security.Cryptography;
using Microsoft.Data.SqlClient;
using System.Linq;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Compress.Zip;
using SelsaRen.Common.Compress.Zip.Compression;
using SelsaRen.Common.Compress.Zip.Compression.Streams;
using SelsaRen.Common.Compress.GZip;
using SelsaRen.Common.Sql;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Server;


namespace SelsaRen.Diff.Engine.Db
{
	#region class MetaDataQueries
	public abstract class MetaDataQueries : DiffBaseClass
	{
		internal static string sql_dbusers()
		{
			// uid is cast to int so every row yields an int.
			return "SELECT /*xp_qv*/ CAST(uid as int) uid,\r\n"+
				   "       name,\r\n"+
				   "       issqluser\r\n"+
				   "FROM dbo.sysusers\r\n"+
				   "WHERE (issqlrole=0) AND (isapprole=0)\r\n"+
				   "ORDER BY name\r\n";
		}
		
		public static string sql_filepath()
		{

			return "select physical_name from sys.database_files where type = 0";
			
		}
		

		internal static string sql_schemas()
		{
			return "SELECT schema_id uid,\r\n"+
				   "       name\r\n"+
				   "FROM sys.schemas\r\n"+
				   "ORDER BY name\r\n";
		}


	}
	#endregion
}
