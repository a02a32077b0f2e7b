/*
 * Treats the SSIS package store on one server as a data source. LoadFromXml reads the server, the
 * UseChecked flag, the SSIS version and the package entries from the node's children.
 * InitializeConnection then connects packageCompare to that server with that version. The version
 * is taken from ForceSqlServer2008 when it is true, otherwise from the SSISVersion attribute,
 * otherwise by probing the server. Key, Name and the connection all depend on the server read from
 * XML, so LoadFromXml must run before them.
 */
using SelsaRen.Common.SsisLoader;
using System;
using System.Globalization;
using System.Xml;
using static SelsaRen.Common.Documenter.Internal.DataSources.SsisDataSource;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
   internal class SsisDataSourceSsisPackageStore : SsisDataSource
   {
      private string key;
      private string server;
      private SsisVersion version;
      public override string Key
      {
         get
         {
            // The key is built once and cached; for server "srv1" it is "SsisServer.srv1". If it
            // is read while server is still null, "SsisServer." is cached and never rebuilt.
            if (string.IsNullOrEmpty(key))
            {
               key = string.Format(CultureInfo.InvariantCulture, "SsisServer.{0}", server);
            }
            return key;
         }
      }

      public override string Name
      {
         get
         {
            return server;
         }
      }

      internal override void InitializeConnection()
      {
         Logging.Logger.Trace("+ InitializeConnection.packageCompare.ConnectToSsisServer");
         SsisServerConnection connection = new SsisServerConnection(server, version);
         packageCompare.ConnectToSsisServer(connection);
         Logging.Logger.Trace("- InitializeConnection.packageCompare.ConnectToSsisServer");
      }

      internal override void LoadFromXml(XmlNode node)
      {
         foreach (XmlNode child in node.ChildNodes)
         {
            switch (child.Name)
            {
               case "Properties":
                  useChecked = bool.Parse(child.Attributes["UseChecked"].Value);
                  server = child.Attributes["Server"].Value;
                  // TryParse leaves forceSqlServer2008 false for an unparsable value, so only an
                  // explicit true forces 2008, and continue then skips the SSISVersion lookup.
                  bool.TryParse(child.Attributes["ForceSqlServer2008"].Value, out bool forceSqlServer2008);
                  if (forceSqlServer2008)
                  {
                     version = SsisVersion.MsSql2008;
                     continue;
                  }
                  try
                  {
                     version = (SsisVersion)Enum.Parse(typeof(SsisVersion), child.Attributes["SSISVersion"].Value, true);
                  }
                  catch (Exception)
                  {
                     version = GetSsisServerVersion(server);
                  }
                  continue;


               case "Package":
                  PackageFile file = new PackageFile();
                  file.FileName = child.Attributes["Path"].Value;
                  file.Password = child.Attributes["Password"].Value;
                  file.IsChecked = child.Attributes["Checked"].Value == bool.TrueString;
                  // The plain password read from XML is overwritten by the value EcryptPassword
                  // returns, which is given a message naming the package file and the
                  // connection-options callback.
                  file.Password = SelsaRen.Common.Documenter.Helpers.GeneralHelper.EcryptPassword(file.Password, string.Format(CultureInfo.InvariantCulture, Resources.MESSAGE_ENCRYPTED_PASSWORD_SSIS_PACKAGE,
                     file.FileName), GetConnectionOptionsEvent);
                  files.Add(file);
                  break;
            }
         }
      }

      /// <summary>
      /// Probes newest first, so a server with both 2012 and 2008 installed reports 2012; Incorrect
      /// is returned when no version is found.
      /// </summary>
      private static SsisVersion GetSsisServerVersion(string server)
      {
         if (SsisServerConnection.IsServerInstalled(server, SsisVersion.MsSql2012, out string name))
            return SsisVersion.MsSql2012;

         if (SsisServerConnection.IsServerInstalled(server, SsisVersion.MsSql2008, out name))
            return SsisVersion.MsSql2008;

         if (SsisServerConnection.IsServerInstalled(server, SsisVersion.MsSql2005, out name))
            return SsisVersion.MsSql2005;

         return SsisVersion.Incorrect;
      }
   }
}
