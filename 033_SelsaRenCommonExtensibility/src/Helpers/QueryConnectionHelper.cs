/*
 * Opens or switches the database connection of the active query editor, and turns an editor
 * connection event into a session. ChangeSession only sends IDE commands chosen by host and
 * version. NewConnectionForScript reads the editor's private status and connection objects by
 * reflection and hands the connection to Utils.Utils.GetConnectionFromUIConnection. Both methods
 * branch on Wrapper.IDE and Wrapper.Version, and VS 11 and later use a different internal object
 * layout.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Backup;
using SelsaRen.Common.Diff;
using SelsaRen.Common.Diff.Export;
using SelsaRen.Common.Diff.SchemaCompare;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Log.CLR;
using SelsaRen.Common.Shared;
using SelsaRen.Common.XmlParsers;
using SelsaRen.ConnectionDialogs.Windows;
using Microsoft.Data.SqlClient;

// ReSharper disable once CheckNamespace

namespace SelsaRen.Common.Extensibility.Helpers
{
  public static class QueryConnectionHelper
    {
    /// <summary>
    /// Change DB connection
    /// </summary>
    /// <param name="wrapper"></param>
    /// <param name="session"></param>
    /// <param name="dte"></param>
    public static void ChangeSession(Wrapper wrapper, EFCurrentSession session, EnvDTE.DTE dte)
        {
        try
          {
          if (wrapper.IDE == IDE.VS)
            {
            // A null session means there is no connection yet, so a plain connect command is sent.
            if (session == null)
              {
              if (wrapper.Version == 10)
                dte.ExecuteCommand("Data.SqlEditorConnect", "");
              else
                dte.ExecuteCommand("SQL.TSqlEditorConnect", "");
              }
            else
              {
              // For version 10 a change is made as a disconnect followed by a fresh connect, in
              // that order.
              if (wrapper.Version == 10)
                {
                dte.ExecuteCommand("Data.SqlEditorDisconnect", "");
                dte.ExecuteCommand("Data.SqlEditorConnect", "");
                }
              else
                dte.ExecuteCommand("SQL.TSqlEditorChangeConnection", "");
              }
            }
          else
            {
            if (session == null)
              dte.ExecuteCommand("Query.Connect", "");
            else
              dte.ExecuteCommand("Query.ChangeConnection", "");
            }
          }
        catch (Exception ex)
          {
          // Any exception from the commands is logged and swallowed, so the caller gets no sign
          // that the switch failed.
          ExtensibilityLogger.Instance.Exception(ex);
          }
        }
    

    public static EFCurrentSession NewConnectionForScript(Object sender, Object args, Wrapper wrapper)
      {
      StatusType status;
      // VS 11 and later carry the change kind in a private Change property of the arguments,
      // parsed by name into StatusType. Older hosts give none and count as a database change. Null
      // is returned unless the status is Connected or DatabaseChanged.
      if (wrapper.IDE == IDE.VS && wrapper.Version >= 11)
        {
        PropertyInfo changeProperty = args.GetType().GetProperty("Change", BindingFlags.Instance | BindingFlags.NonPublic);
        if (changeProperty == null)
          return null;
        object change = changeProperty.GetValue(args, null);
        status = (StatusType)Enum.Parse(typeof(StatusType), change.ToString());
        }
      else
        status = StatusType.DatabaseChanged;

      if (status != StatusType.DatabaseChanged && status != StatusType.Connected)
        return null;

      Type senderType = sender.GetType();
      object scriptSqlConnection;
      // VS 11 and later reach the connection through the private ConnectionStrategy then
      // ConnectionInfo chain, while older hosts expose a public Connection property. Any missing
      // property yields null.
      if (wrapper.IDE == IDE.VS && wrapper.Version >= 11)
        {
        PropertyInfo connectionStrategyProperty = senderType.GetProperty("ConnectionStrategy", BindingFlags.Instance | BindingFlags.NonPublic);
        if (connectionStrategyProperty == null)
          return null;
        object conn = connectionStrategyProperty.GetValue(sender, null);
        PropertyInfo connectionProperty = conn.GetType().GetProperty("ConnectionInfo", BindingFlags.Instance | BindingFlags.NonPublic);
        if (connectionProperty == null)
          return null;
        scriptSqlConnection = connectionProperty.GetValue(conn, null);
        }
      else
        {
        PropertyInfo connectionProperty = senderType.GetProperty("Connection", BindingFlags.Instance | BindingFlags.Public);
        if (connectionProperty == null)
          return null;
        scriptSqlConnection = connectionProperty.GetValue(sender, null);
        }

      // False only for SSMS with Version 2019 or above or VS with Version 16 or above; for example
      // SSMS 2017 or VS 15 gives true.
      bool shouldSaveSelectedDatabase = (wrapper.IDE != IDE.SSMS || wrapper.Version < 2019) && (wrapper.IDE != IDE.VS || wrapper.Version < 16);
      return Utils.Utils.GetConnectionFromUIConnection(scriptSqlConnection, shouldSaveSelectedDatabase);
      }

    }
}
