using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Properties;
using Microsoft.ReportingServices.WebServer;
using SSASLoader.Common;
using SSASLoader.Worker;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.ReportingServices.WebServer.Enums;

namespace SelsaRen.Manage.Shared.Classes.Helpers
{
  /// <summary>
  /// ConnectionHelper
  /// </summary>
  public class ConnectionHelper
  {
    /// <summary>
    /// Connect
    /// </summary>
    /// <param name="server"></param>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ServerInstanceException"></exception>
    public static void Connect(ServerInstance server)
    {
      //database
      if (server.Type == Common.Discovery.Enums.InstanceType.SqlServer)
      {
        //try to connect
        try
        {
          // The flag is set before opening and cleared only on a SqlException. Any other exception
          // from Open leaves it true.
          server.CanConnect = true;
          using (SqlConnection cn = new SqlConnection(GetSqlConnectionString(server)))
          {
            // Opening and disposing straight away is enough to prove that the login and the
            // network path work.
            cn.Open();
          }
        }
        catch(SqlException ex)
        {
          // 18456 is the login-failed error number. -1 and 1225 are reported as the server being
          // unreachable, and every other number maps to Unknown.
          server.CanConnect = false;
          //Login failed
          if (ex.Number == 18456)
            throw new ServerInstanceException(Resources.LoginIncorrect, LoginExceptionStatusEnum.LoginFailed, ex); 
          //connection timeout
          if (ex.Number == -1 || ex.Number == 1225)
            throw new ServerInstanceException(Resources.ServerOffline, LoginExceptionStatusEnum.Timeout, ex);

          throw new ServerInstanceException(Resources.UnknownError, LoginExceptionStatusEnum.Unknown, ex);
        }
      }
      //ssrs
      else if (server.Type == Common.Discovery.Enums.InstanceType.SSRS)
      {
        try
        {
          SSRSLoader.AgentConfiguration conf = new SSRSLoader.AgentConfiguration
          {
            Uri = string.IsNullOrEmpty(server.Instance) ? string.Format("http://{0}/ReportServer/ReportService2010.asmx", server.Server.ToLower()) : string.Format("http://{0}/ReportServer_{1}/ReportService2010.asmx", server.Server.ToLower(), server.Instance)
          };
          conf.WindowsCredential.AuthMethod = SSRSLoader.Enums.AuthMethod.Windows;
          SSRSLoader.Interfaces.IAgent ssrs = SSRSLoader.Factories.AgentFactory.Construct(conf);
          // Reading the catalog forces a real round trip to the report server, so an
          // authentication or network failure surfaces here.
          var x = ssrs.AllCatalogItems;

          server.CanConnect = true;
        }
        catch (Exception ex)
        {
          // Access-denied detection relies on the message text containing "forbidden".
          if (ex.Message.Contains("forbidden"))
            throw new ServerInstanceException(Resources.AccessForbidden, LoginExceptionStatusEnum.LoginFailed, ex);

          throw new ServerInstanceException(Resources.UnknownError, LoginExceptionStatusEnum.Unknown, ex);
        }
      }
      //ssas
      else if (server.Type == Common.Discovery.Enums.InstanceType.SSAS)
      {
        try
        {
          SSASMetadataLoader ssasLoader = new SSASMetadataLoader(server.ServerName);
          ConnectionStatus connectionResult = ssasLoader.CheckConnection();

          switch (connectionResult)
          {
            case ConnectionStatus.Success:
              break;
            default:
              // Any status other than Success is thrown with the status name as the message and
              // its numeric value as the code.
              throw new ServerInstanceException(connectionResult.ToString(), (int)connectionResult);
          }
        }
        catch (ServerInstanceException ex)
        {
          // Rethrown so the generic catch below does not wrap it as UnknownError, but "throw ex"
          // resets the stack trace.
          throw ex;
        }
        catch (Exception ex)
        {
          throw new ServerInstanceException(Resources.UnknownError, LoginExceptionStatusEnum.Unknown, ex);
        }
      }
      //ssis
      else if (server.Type == Common.Discovery.Enums.InstanceType.SSIS)
      {
        //try to connect
        try
        {
          // When the version is blank or unrecognised, no installation check runs and the instance
          // is treated as reachable.
          SsisVersion version = GetSSISVersionEnum(server);
          //unknown version
          if (version != SsisVersion.Incorrect)
          {
            string errorMsg;
            //if there was an error
            if (!SsisServerConnection.IsServerInstalled(server.ServerName, version, out errorMsg))
            {
              if (errorMsg != null && errorMsg.Contains("By default, only administrators"))
                throw new ServerInstanceException(Resources.LoginIncorrect, LoginExceptionStatusEnum.LoginFailed, new Exception(errorMsg));

              throw new ServerInstanceException(Resources.ServerOffline, LoginExceptionStatusEnum.Timeout, new Exception(errorMsg));
            }
          }
        }
        catch (ServerInstanceException)
        {
          throw;
        }
        catch(Exception ex)
        {
          // Every other failure is rewrapped with the
          // server name as the message and only the original message text kept.
          throw new ServerInstanceException(server.ServerName, LoginExceptionStatusEnum.Unknown, new Exception(ex.Message));
        }
      }
      //unknown not supported wrong type.
      else
      {
        throw new ServerInstanceException("Unknown server type",LoginExceptionStatusEnum.Unknown);
      }
    }

    /// <summary> 
    /// Execute sql query which does not return value 
    /// </summary> 
    /// <param name="server"></param>
    /// <param name="script"></param>
    /// <returns></returns>
    public static bool ExecuteNonQuery(ServerInstance server, string script)
    {
      try
      {

        // Returns false instead of throwing, and the error goes only to the log.
        using (SqlConnection cn = new SqlConnection(GetSqlConnectionString(server)))
        {
          cn.Open();
          SqlCommand cmd = new SqlCommand(script, cn);
          cmd.CommandTimeout = server.ExecutionTimeout;
          cmd.ExecuteNonQuery();
        }
        return true;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        return false;
      }
    }

    /// <summary> 
    /// Enables Ole Automation Procedures on the server
    /// </summary> 
    /// <param name="server"></param>
    /// <returns></returns>
    public static bool EnableAutomationShell(ServerInstance server)
    {
      //enable Ole Automation Procedures
      string script = @"EXEC sp_configure 'show advanced options', 1; RECONFIGURE WITH OVERRIDE;EXEC sp_configure 'Ole Automation Procedures', 1; RECONFIGURE WITH OVERRIDE;";

      try
      {

        using (SqlConnection cn = new SqlConnection(GetSqlConnectionString(server)))
        {
          cn.Open();
          SqlCommand cmd = new SqlCommand(script, cn);
          cmd.CommandTimeout = server.ExecutionTimeout;
          cmd.ExecuteNonQuery();
        }
        return true;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        return false;
      }
    }

    /// <summary> 
    /// Disables Ole Automation Procedures on the server
    /// </summary> 
    /// <param name="server"></param>
    /// <returns></returns>
    public static bool DisableAutomationShell(ServerInstance server)
    {
      //disable Ole Automation Procedures
      string script = @"EXEC sp_configure 'show advanced options', 1; RECONFIGURE WITH OVERRIDE;EXEC sp_configure 'Ole Automation Procedures', 0; RECONFIGURE WITH OVERRIDE;";

      try
      {

        using (SqlConnection cn = new SqlConnection(GetSqlConnectionString(server)))
        {
          cn.Open();
          SqlCommand cmd = new SqlCommand(script, cn);
          cmd.CommandTimeout = server.ExecutionTimeout;
          cmd.ExecuteNonQuery();
        }
        return true;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        return false;
      }
    }

    /// <summary>
    /// Execute SQL query and returns reader
    /// </summary>
    /// <param name="server"></param>
    /// <param name="script"></param>
    /// <returns></returns>
    public static SqlDataReader ExecuteReader(ServerInstance server, string script)
    {
      //begin execution
      try
      {
        // The connection is deliberately not disposed here. CloseConnection ties its lifetime to
        // the reader, so the caller must dispose the reader. On failure null is returned.
        SqlConnection cn = new SqlConnection(GetSqlConnectionString(server));
        cn.Open();
        SqlCommand cmd = new SqlCommand(script, cn);
        cmd.CommandTimeout = server.ExecutionTimeout;
        return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        return null;
      }
    }

    /// <summary>
    /// Make connection string
    /// </summary>
    /// <returns></returns>
    public static string GetSqlConnectionString(ServerInstance server)
    {
      //build
      SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder();

      //set name
      conn.ApplicationName = Utils.AppName;
      //set connection timeout
      conn.ConnectTimeout = server.ConnectionTimeout;
      //pooling
      conn.Pooling = server.Pooling;
      //encrypt connection
      conn.Encrypt = server.EncryptConnection;

      //build by default master so we can connect if database is missing or in emergency mode
      conn.InitialCatalog = @"master";
      // This mutates the caller's instance: an empty Server name is replaced with IP, and the
      // change persists after this call.
      server.Server = string.IsNullOrEmpty(server.Server) ? server.IP : server.Server;
      //if user set port try to create or build data source string with port
      if (server.Port != 0)
      {
        //System.Net.Dns.GetHostEntry doesn't work when changing `Local Area Connection` > `Properties` > `Internet Protocol Version 4 (TCP/IPv4)` > `Advanced` > `DNS` > `Append Primary and connection specific DNS suffixes`
        //so, a check to check if the Host or the IP is reachable it should be as follows
        if (DoGetHostEntry(server.Server))
        {
          // Port form is host,port or host\instance,port, for example "db01\SQL1,1433". If the
          // name does not resolve, the IP is used in its place.
          conn.DataSource = string.IsNullOrEmpty(server.Instance) ? string.Format("{0},{1}", server.Server, server.Port) : string.Format(@"{0}\{1},{2}", server.Server, server.Instance, server.Port);
        }
        else
        {
          conn.DataSource = string.IsNullOrEmpty(server.Instance) ? string.Format("{0},{1}", server.IP, server.Port) : string.Format(@"{0}\{1},{2}", server.IP, server.Instance, server.Port);
        }
      }
      else
      {
        //System.Net.Dns.GetHostEntry doesn't work when changing `Local Area Connection` > `Properties` > `Internet Protocol Version 4 (TCP/IPv4)` > `Advanced` > `DNS` > `Append Primary and connection specific DNS suffixes`
        //so, a check to check if the Host or the IP is reachable it should be as follows
        if (DoGetHostEntry(server.Server))
        {
          conn.DataSource = string.IsNullOrEmpty(server.Instance) ? server.Server : string.Format(@"{0}\{1}", server.Server, server.Instance);
        }
        else
        {
          conn.DataSource = string.IsNullOrEmpty(server.Instance) ? server.IP : string.Format(@"{0}\{1}", server.IP, server.Instance);
        }
      }
      //Authentication type is Int security
      //No auth = 0
      //Sql auth = 1
      conn.IntegratedSecurity = server.Authentication == AuthenticationType.Windows ? true : false;
      if (!conn.IntegratedSecurity)
      {
        conn.UserID = server.Login;
        conn.Password = server.Password;
      }
      return conn.ToString();
    }

    public static bool DoGetHostEntry(string hostname)
    {
      try
      {
        // Only tests whether DNS resolves the name. The entry itself is discarded.
        IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(hostname);
        return true;
      }
      catch(Exception ex)
      {
        return false;
      }
    }
    
    /// <summary>
    /// Tries to connect to server instance
    /// </summary>
    /// <param name="server">Server instance</param>
    /// <returns>Server instance</returns>
    public static ServerInstance TryConnect(ServerInstance server)
    {
      List<Task> tasks = new List<Task>();

      //set initialize status as connecting
      server.Status = ServerStatus.Connecting;
      //optimistic approach
      server.CanConnect = true;

      //connect
      ConnectionHelper.Connect(server);
      //set connected status
      server.Status = ServerStatus.Online;

      //tmp solution to give user feedback.
      System.Threading.Thread.Sleep(500);
      //return
      return server;
    }

    #region private methods
    private static SsisVersion GetSSISVersionEnum(ServerInstance server)
    {
      // Only the major part of the version string matters, for example "13.0.1601" gives
      // SQLServer2016. Unlisted majors give Unknown.
      if (string.IsNullOrEmpty(server.Version))
        return SsisVersion.Incorrect;
      string[] version = server.Version.Split('.');
      if (version[0].Equals("14")) //ssis 2017
        return SsisVersion.MsSql2017;
      if (version[0].Equals("13")) //ssis 2016
        return SsisVersion.MsSql2016;
      if (version[0].Equals("12")) //ssis 2014
        return SsisVersion.MsSql2014;
      if (version[0].Equals("11")) //ssis 2012
        return SsisVersion.MsSql2012;
      if (version[0].Equals("10")) //ssis 2008
        return SsisVersion.MsSql2008;
      if (version[0].Equals("9")) //ssis 2005
        return SsisVersion.MsSql2005;

      return SsisVersion.Incorrect;
    }
    #endregion
  }
}
