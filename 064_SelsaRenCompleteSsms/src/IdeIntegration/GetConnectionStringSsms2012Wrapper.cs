using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.Complete.Ssms.IdeIntegration
{
    /// <summary>
    /// Reads the connection of the active SSMS query window as connection strings
    /// </summary>
    internal class GetConnectionStringSsms2012Wrapper
    {
        private const string KEY_DATABASE = "DATABASE";

        /// <summary>
        /// Returns the connection string of the active query window's connection, or null when the window has none
        /// </summary>
        internal List<string> GetConnectionsStringList()
        {
            if (ServiceCache.ScriptFactory == null || ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo == null)
                return null;

            UIConnectionInfo connectionInfo = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo;
            if (connectionInfo == null)
                return null;

            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = connectionInfo.ServerName;
            if (Array.IndexOf(connectionInfo.AdvancedOptions.AllKeys, KEY_DATABASE) > -1)
                builder.InitialCatalog = connectionInfo.AdvancedOptions[KEY_DATABASE];
            // Authentication type 0 is Windows authentication
            if (connectionInfo.AuthenticationType == 0)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = connectionInfo.UserName;
                builder.Password = connectionInfo.Password;
            }

            return new List<string> { builder.ConnectionString };
        }
    }
}
