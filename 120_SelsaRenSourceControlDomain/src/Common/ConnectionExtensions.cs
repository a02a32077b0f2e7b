using System;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Properties;

namespace SelsaRen.SourceControl.Domain.Common
{
    /// <summary>
    /// What the domain asks a session's server: its version family and the database's id.
    /// </summary>
    public static class ConnectionExtensions
    {
        public static SQLServerVersion GetSQLServerVersion(this MsSQLConnectionInfo session)
        {
            var row = Convert.ToString("SELECT CONVERT(nvarchar(16), SERVERPROPERTY('EngineEdition')) + '|' + CONVERT(nvarchar(32), SERVERPROPERTY('ProductVersion')) + '|' + CASE WHEN DB_ID('rdsadmin') IS NULL THEN '0' ELSE '1' END"
                .ExecuteScalar(session)).Split('|');

            if (row[0] == "5")
                return SQLServerVersion.SQLAzure;
            if (row[2] == "1")
                return SQLServerVersion.SQLAmazon;

            var version = row[1].Split('.');
            switch (version[0])
            {
                case "9":
                    return SQLServerVersion.SQL2005;
                case "10":
                    return version[1] == "50" ? SQLServerVersion.SQL2008R2 : SQLServerVersion.SQL2008;
                case "11":
                    return SQLServerVersion.SQL2012;
                case "12":
                    return SQLServerVersion.SQL2014;
                case "13":
                    return SQLServerVersion.SQL2016;
                case "14":
                    return SQLServerVersion.SQL2017;
                case "15":
                    return SQLServerVersion.SQL2019;
                default:
                    return SQLServerVersion.Unsupported;
            }
        }

        public static int GetDatabaseID(this MsSQLConnectionInfo session)
        {
            return Convert.ToInt32(SQLScripts.GetDatabaseID.ExecuteScalar(session));
        }

        public static bool DatabaseAndUserEquals(this MsSQLConnectionInfo session, MsSQLConnectionInfo other)
        {
            return other != null && session.ServerName == other.ServerName && session.DatabaseName == other.DatabaseName
                   && session.DisplayName == other.DisplayName;
        }

        public static bool IsCloudServer(this MsSQLConnectionInfo session)
        {
            var version = session.GetSQLServerVersion();
            return version == SQLServerVersion.SQLAzure || version == SQLServerVersion.SQLAmazon;
        }

        public static bool EqualsWith(this MsSQLConnectionInfo session, MsSQLConnectionInfo other)
        {
            return other != null && session.ServerName == other.ServerName && session.DatabaseName == other.DatabaseName
                   && session.Login == other.Login && session.TrustedConnection == other.TrustedConnection;
        }
    }
}
