using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Properties;
using Microsoft.SqlServer.Management.Common;
using SSASLoader.Common;
using SSASLoader.Worker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceProcess;


namespace SelsaRen.Manage.Shared.Classes
{
  /// Contains generic utilities that are used in multiple applications

  public static class Utils
  {
    /// Gets full path for SelsaRen common app data folder
    public static string CommonDataFolder
    {
      get
      {
        // Files live under the machine-wide application data folder, so the UI and the agent share
        // one location.
        return $@"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\SelsaRen\{"SelsaRenManage"}";
      }
    }

    public const string CRD_NAME = "SelsaRenManageCentralRepository";

    public static readonly string AppName = "SelsaRen Manage";

    public static string ProgramFilesAgentFolder
    {
      get
      {
        return $@"{Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)}\SelsaRen\SelsaRen Manage Agent";
      }
    }

    public static string ProgramFilesUiFolder
    {
      get
      {
        return $@"{Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)}\SelsaRen\{AppName}";
      }
    }

    public static string MyDocuments
    {
      get
      {
        return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SelsaRen";
      }
    }

    /// Gets full path for SelsaRen common folder
    public static string CommonFolder
    {
      get
      {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"SelsaRen", @"Common");
      }
    }

    public static string DiscoveryXMLFolder
    {
      get
      {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"SelsaRen", $@"{AppName}");
      }
    }

    /// Gets full path for SelsaRen log folder
    public static string LogFolder
    {
      get
      {
        return Path.Combine(CommonDataFolder, @"Log");
      }
    }

    /// Gets full path for SelsaRen agent folder
    public static string AgentFolder
    {
      get
      {
        return Path.Combine(CommonDataFolder, @"Agent");
      }
    }

    /// Gets full path for SelsaRen agent log folder
    public static string AgentLogFolder
    {
      get
      {
        return Path.Combine(CommonDataFolder, @"Agent", @"Log");
      }
    }

    /// Gets full path for crdconection.dat file
    public static string CrdConnectionFile
    {
      get
      {
        return Path.Combine(CommonDataFolder, @"crdconnection.dat");
      }
    }

    /// Gets full path for snapshots folder
    public static string SnapshotsFolder
    {
      get
      {
        // Builds the same base path as CommonDataFolder plus Snapshots. Unlike the other folder
        // getters, this one creates the directory on first read, so callers can write into it
        // straight away.
        string folder = $@"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\SelsaRen\{"SelsaRenManage"}\{@"Snapshots"}";

        if (!Directory.Exists(folder))
          Directory.CreateDirectory(folder);
        return folder;
      }
    }

    /// Returns true if specified url points to local machine, false otherwise.
    public static bool IsLocalhost(string host)
    {
      // Any resolution failure, including an empty or unknown host, counts as not local.
      try
      {
        // get host IP addresses
        IPAddress[] hostIPs = Dns.GetHostAddresses(host);
        // get local IP addresses
        IPAddress[] localIPs = Dns.GetHostAddresses(Dns.GetHostName());

        // test if any host IP equals to any local IP or to localhost
        foreach (IPAddress hostIP in hostIPs)
        {
          // is localhost
          if (IPAddress.IsLoopback(hostIP)) return true;
          // is local address
          foreach (IPAddress localIP in localIPs)
          {
            // A host counts as local if it is a loopback address or any address this machine
            // resolves to for its own name.
            if (hostIP.Equals(localIP)) return true;
          }
        }
      }

      catch { }
      return false;
    }

    /// Builds telemetry key-value pairs dictionary
    public static Dictionary<string, string> TelemetryAdditionalData(string key, string value)
    {
      var data = new Dictionary<string, string>();
      // Add throws on a duplicate key, but a new dictionary always holds exactly this one pair.
      data.Add(key, value);
      return data;
    }
  }
}
