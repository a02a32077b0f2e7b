/*
 * Converts a ServerInstance into LoginInfo, SqlInstanceAddressInfo, SqlConnectionParams and
 * SqlConnectionInfo, and also into a SqlClient connection string. instanceToInfo combines
 * instanceToAddressInfo and instanceToParams, and instanceToParams builds its credentials with
 * instanceToLoginInfo. GetSqlConnectionString uses SqlConnectionStringBuilder directly. It first
 * resolves the server name through DNS to decide whether to address the server by name or by IP.
 */
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Enums;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Net;

namespace SelsaRen.Manage.UI.Classes.Helpers
{
    /// <summary>
    /// Class helper for converting common objects to other objects (such as converting ServerInstance to LoginInfo)
    /// </summary>
    public static class ObjectConverterHelper
    {
        public static LoginInfo instanceToLoginInfo(ServerInstance instance)
        {
            LoginInfo login = new LoginInfo(instance.Login,instance.Password);
            return login;
        }

        public static SqlConnectionInfo instanceToInfo(ServerInstance instance)
        {
            SqlConnectionInfo info = new SqlConnectionInfo(
                instanceToAddressInfo(instance),
                "",
                instanceToParams(instance)
            );

            return info;
        }

        public static List<SqlConnectionInfo> instanceListToInfo(List<ServerInstance> instance)
        {
            List<SqlConnectionInfo> list = new List<SqlConnectionInfo>();

            return list;
        }

        public static ServerInstance infoToInstance(SqlConnectionInfo info) 
        {
            ServerInstance connection = new ServerInstance();
            return connection;
        }

        public static SqlInstanceAddressInfo instanceToAddressInfo(ServerInstance instance)
        {
            SqlInstanceAddressInfo info = new SqlInstanceAddressInfo(instance.Server, instance.Instance, instance.Port);
            return info;
        }

        public static ServerInstance addressInfoToInstance(SqlInstanceAddressInfo info)
        {
            ServerInstance instance = new ServerInstance();
            return instance;
        }

        public static SqlConnectionParams instanceToParams(ServerInstance instance)
        {
            // Windows is the starting value, so every AuthenticationType except CustomCredential
            // ends up as Windows authentication, and CustomCredential maps to SQL Server
            // authentication.
            SqlServerAuthenticationEnum auth = SqlServerAuthenticationEnum.Windows;

            switch (instance.Authentication)
            {
                case Common.Discovery.Enums.AuthenticationType.Windows:
                    auth = SqlServerAuthenticationEnum.Windows;
                    break;
                case Common.Discovery.Enums.AuthenticationType.CustomCredential:
                    auth = SqlServerAuthenticationEnum.SqlServer;
                    break;
            }

            SqlConnectionParams info = new SqlConnectionParams(auth, instanceToLoginInfo(instance));

            return info;
        }

        public static ServerInstance connectionParamsToInstance(SqlConnectionParams info)
        {
            ServerInstance instance = new ServerInstance();
            return instance;
        }

        public static string GetSqlConnectionString(ServerInstance server)
        {
            SqlConnectionStringBuilder connString = new SqlConnectionStringBuilder();
            connString.ApplicationName = Program.AppName;

            connString.ConnectTimeout = server.ConnectionTimeout;

            connString.Pooling = server.Pooling;

            connString.Encrypt = server.EncryptConnection;

            // Every connection string built here starts in the master database.
            connString.InitialCatalog = "master";




            // This changes the caller's object: a null or empty Server is replaced by its IP, and
            // the change persists after the call.
            server.Server = string.IsNullOrEmpty(server.Server) ? server.IP : server.Server;



            // A non-zero port is appended after a comma. For example, Server "db1", Instance
            // "SQL1" and Port 1433 give "db1\SQL1,1433" when the name resolves, and the IP takes
            // the name's place when it does not.
            if (server.Port != 0)
            {
                if (DoGetHostEntry(server.Server))
                    connString.DataSource = string.IsNullOrEmpty(server.Instance) ? $"{server.Server},{server.Port}":$"{server.Server}\\{ server.Instance},{server.Port}";
                else
                    connString.DataSource = string.IsNullOrEmpty(server.Instance) ? $"{server.IP},{server.Port}" : $"{server.IP}\\{server.Instance},{server.Port}";
            }
            else
            {
                // With port 0 only the name or IP and an optional instance are used, e.g. "db1" or
                // "db1\SQL1".
                if (DoGetHostEntry(server.Server))
                    connString.DataSource = string.IsNullOrEmpty(server.Instance) ? server.Server : $"{server.Server}\\{server.Instance}";
                else
                    connString.DataSource = string.IsNullOrEmpty(server.Instance) ? server.IP : $"{server.IP}\\{server.Instance}";
            }

            // Only Windows authentication turns on integrated security; every other mode sends the
            // stored Login and Password.
            connString.IntegratedSecurity = server.Authentication == Common.Discovery.Enums.AuthenticationType.Windows ? true : false;
            if (!connString.IntegratedSecurity)
            {
                connString.UserID = server.Login;
                connString.Password = server.Password;
            }

            return connString.ToString();
        }

        /// <summary>
        /// Returns true when Dns.GetHostEntry completes without throwing, and false on any
        /// exception, including a null host. The lookup is synchronous, so the caller waits for
        /// DNS.
        /// </summary>
        public static bool DoGetHostEntry(string hostname)
        {
            try
            {
                IPHostEntry ipData = Dns.GetHostEntry(hostname);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
