/*
 * Builds the HTML help pages for one SQL Server engine instance and keeps the per-type collections
 * that load and document its server objects. The constructor registers one collection per object
 * type in ServerObjectCollections. The Reload methods fill those collections through
 * CommonDatabase or an MsSQLConnection. DocumentSQLServer then writes the server pages, adds their
 * table-of-contents and index entries, and hands the shared content builder, header and
 * server-objects node to each selected collection. Page content comes from named templates whose
 * placeholder comments are replaced with rows built from Loader data, so Loader must be set before
 * any Dump or Document call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects;
using SelsaRen.Common.Documenter.Controls.Tree;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared.Enums;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer
{
  using BackupDeviceCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.BackupDeviceCollection;
  using CredentialCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.CredentialCollection;
  using LinkedServerCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.LinkedServerCollection;
  using ServerRoleCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.ServerRoleCollection;
  using JobCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.JobCollection;
  using OperatorCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.OperatorCollection;
  using UserDefinedMessageCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.UserDefinedMessageCollection;
  using SystemDataTypeCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.SystemDataTypeCollection;
  using Database = SelsaRen.Common.ServerLoader.Database;
  using CollationCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.CollationCollection;
  using SystemMessageCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.SystemMessageCollection;
  using AuditCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.AuditCollection;
  using AvailabilityGroupCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.AvailabilityGroupCollection;
  using CryptographicProviderCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.CryptographicProviderCollection;
  using DatabaseCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.DatabaseCollection;
  using LanguageCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.LanguageCollection;
  using LoginCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.LoginCollection;
  using ServerAuditSpecificationCollection = SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.ServerAuditSpecificationCollection;

  /// <summary>
  ///  Contains base information about SQL Server engine instance.
  /// </summary>
  public class SqlServerInstance : BaseInstance
  {
    #region Constants

    /// <summary>
    /// Page file names under the server's folder. GetRefer prefixes each with the encoded engine
    /// folder and the encoded server name. Some end in .htm and some in .chm, exactly as written.
    /// Both the table-of-contents link and the written file take the same name from these
    /// constants, so changing one here changes both together.
    /// </summary>
    private const string s_auditsPageName = "Audits.htm";
    private const string s_auditSpecificationPageName = "Server audit specifications.chm";
    private const string s_backupDevicePageName = "Backup devices.chm";
    private const string s_configurationPageName = "Configuration.htm";
    private const string s_credentialPageName = "Credentials.chm";
    private const string s_databasePageName = "Databases.chm";
    private const string s_endPointPageName = "End points.chm";
    private const string s_groupsPageName = "Availability groups.htm";
    private const string s_informationPageName = "Information.htm";
    private const string s_languagePageName = "Languages.chm";
    private const string s_linkedServerPageName = "Linked servers.chm";
    private const string s_loginsPageName = "Logins.chm";
    private const string s_OleDbSettingsPageName = "OleDbProvider settings.htm";
    private const string s_providerPageName = "Cryptographic providers.chm";
    private const string s_rolesPageName = "Roles.chm";
    private const string s_serverInfoPageName = "Server information.htm";
    private const string s_serverObjectsPageName = "Server objects.htm";
    private const string s_settingsPageName = "Settings.htm";
    private const string s_systemDatatypePageName = "System data types.chm";
    private const string s_triggeresPageName = "Triggers.chm";
    private const string s_userDefinedMessagesPageName = "User defined messages.chm";
    private const string s_userOptionsPageName = "User options.htm";

    #endregion Constants

    #region Constructor

    /// <summary>
    /// The loader is optional. When none is given, RefreshConnection has to run before any method
    /// that reads Loader, because those methods use Loader directly.
    /// </summary>
    public SqlServerInstance(Options.DocOptions options, Loader loader = null)
      : base(options)
    {
      // Stores the loader, then builds Objects from the server object types listed for
      // SqlVersion.Sql2005, filtered by the user's SrvEngineObjectTypeSelection. Its
      // IsAnalyzableType and ObjectsByType lookups drive every reload in this class.
      Loader = loader;
      //load all categories
      Objects =
        new Options.ObjectSelection(
          SqlObjectUtil.GetServerObjectTypes(Controls.Classes.SqlVersion.Sql2005).ToArray(),
          options.SrvEngineObjectTypeSelection);

      #region initialize sql server instance info (Configuration, Information ...)

      // The four optional pages start unchecked, so DocumentSQLServer writes none of them until a
      // caller sets Checked. Their Name strings are the exact keys DocumentSQLServer looks up with
      // FirstOrDefault, and the result of that lookup is dereferenced at once. Removing or
      // renaming an entry here makes that lookup return null and the page step fail.
      InstanceInfos = new List<SqlServerInstanceInfo>
      {
        new SqlServerInstanceInfo {Name = "Configuration", Checked = false},
        new SqlServerInstanceInfo {Name = "Information", Checked = false},
        new SqlServerInstanceInfo {Name = "Settings", Checked = false},
        new SqlServerInstanceInfo {Name = "User options", Checked = false}
      };

      #endregion initialize sql server instance info (Configuration, Information ...)

      #region Add collections

      // Registers one collection per object type, each given this instance as owner. This key set
      // is what ReloadServerObjectsList() walks and what ReloadServerObjects filters. The
      // documenting code casts each entry back to one exact class: a different class is skipped by
      // the 'as' casts in DocumentSQLServer but throws InvalidCastException at the direct casts in
      // DumpServerObjects.
      ServerObjectCollections.Add(ObjectType.SqlServerEngineBackupDevice, new BackupDeviceCollection(this));
      ServerObjectCollections.Add(ObjectType.SqlServerEngineCredential, new CredentialCollection(this));
      ServerObjectCollections.Add(ObjectType.SqlServerEngineLinkedServer, new LinkedServerCollection(this));
      ServerObjectCollections.Add(ObjectType.SqlServerEngineServerRole, new ServerRoleCollection(this));
      ServerObjectCollections.Add(ObjectType.SqlServerEngineLogin, new LoginCollection(this));
      ServerObjectCollections.Add(ObjectType.Database, new DatabaseCollection(this));
      ServerObjectCollections.Add(ObjectType.SqlAgent, new SqlAgentCollection(this));
      ServerObjectCollections.Add(ObjectType.DatabaseMail, new DatabaseMailCollection(this));
      ServerObjectCollections.Add(ObjectType.AvailabilityGroup, new AvailabilityGroupCollection(this));
      ServerObjectCollections.Add(ObjectType.Collation, new CollationCollection(this));
      ServerObjectCollections.Add(ObjectType.CryptographicProvider, new CryptographicProviderCollection(this));
      ServerObjectCollections.Add(ObjectType.Language, new LanguageCollection(this));
      ServerObjectCollections.Add(ObjectType.EndPoint, new EndPointCollection(this));
      ServerObjectCollections.Add(ObjectType.ServerAuditSpecification, new ServerAuditSpecificationCollection(this));
      ServerObjectCollections.Add(ObjectType.Audit, new AuditCollection(this));
      ServerObjectCollections.Add(ObjectType.ServiceMasterKey, new ServiceMasterKeyCollection(this));
      ServerObjectCollections.Add(ObjectType.FullTextService, new FullTextServiceCollection(this));
      ServerObjectCollections.Add(ObjectType.ServerTrigger, new ServerTriggerCollection(this));
      ServerObjectCollections.Add(ObjectType.SystemMessage, new SystemMessageCollection(this));
      ServerObjectCollections.Add(ObjectType.UserDefinedMessage, new UserDefinedMessageCollection(this));
      ServerObjectCollections.Add(ObjectType.SystemDataType, new SystemDataTypeCollection(this));

      #endregion Add collections
    }

    #endregion Constructor

    #region Properties

    public string AuditsPageName
    {
      get { return s_auditsPageName; }
    }

    public string AuditSpecificationPageName
    {
      get { return s_auditSpecificationPageName; }
    }

    public string BackupDevicePageName
    {
      get { return s_backupDevicePageName; }
    }

    /// <summary>
    ///  Gets compatibility level with respect to sql server version
    /// </summary>
    public Controls.Classes.SqlVersion CompatibilityLevel { get; internal set; }

    public string ConfigurationPageName
    {
      get { return s_configurationPageName; }
    }

    public string CredentialPageName
    {
      get { return s_credentialPageName; }
    }

    public string DatabasePageName
    {
      get { return s_databasePageName; }
    }

    public string EndPointPageName
    {
      get { return s_endPointPageName; }
    }

    public string GroupsPageName
    {
      get { return s_groupsPageName; }
    }

    public string InformationPageName
    {
      get { return s_informationPageName; }
    }

    /// <summary>
    /// Fixed list of four page switches created in the constructor. The property has no setter;
    /// callers select pages by changing the Checked flag of each item.
    /// </summary>
    public IList<SqlServerInstanceInfo> InstanceInfos { get; }

    public string LanguagePageName
    {
      get { return s_languagePageName; }
    }

    public string LinkedServerPageName
    {
      get { return s_linkedServerPageName; }
    }

    /// <summary>
    ///  Gets the default loader connection.
    /// </summary>
    public Loader Loader { get; set; }

    public string LoginsPageName
    {
      get { return s_loginsPageName; }
    }

    public string OleDbSettingsPageName
    {
      get { return s_OleDbSettingsPageName; }
    }

    public string ProviderPageName
    {
      get { return s_providerPageName; }
    }

    public string RolesPageName
    {
      get { return s_rolesPageName; }
    }

    public string ServerInfoPageName
    {
      get { return s_serverInfoPageName; }
    }

    public string ServerObjectsPageName
    {
      get { return s_serverObjectsPageName; }
    }

    public string SettingsPageName
    {
      get { return s_settingsPageName; }
    }

    public string SystemDatatypePageName
    {
      get { return s_systemDatatypePageName; }
    }

    public string TriggeresPageName
    {
      get { return s_triggeresPageName; }
    }

    public string UserDefinedMessagesPageName
    {
      get { return s_userDefinedMessagesPageName; }
    }

    public string UserOptionsPageName
    {
      get { return s_userOptionsPageName; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    ///  Documents specified connection.
    /// </summary>
    public void DocumentSQLServer(DocFiles files, Options.DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
    {
      // Works in a fixed order. First the server information page, then up to four optional pages
      // chosen through InstanceInfos, then the server objects summary page, and last the pages of
      // each selected object type. Every page starts as a template copy whose IMAGE_DIR,
      // IMAGE_DIR_32 and NAMEHEADER placeholders are replaced before the page-specific Dump call
      // fills its list placeholder. Loader and ServerInfo must be set beforehand.
      StringBuilder contentServer = new StringBuilder(Templates.Instance["sqlserver_properties.htm"]);

      contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
      contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
      contentServer.Replace("<!--NAMEHEADER-->", ServerInfo.ServerName);

      #region Server information

      // GetRefer(true, ...) gives the link form stored in the table-of-contents node and the
      // index. GetRefer(false, ...) below gives the form passed to WriteResultFile. Both end in
      // the same page name.
      ChmTocNode nodeServer = new ChmTocNode("Server information", String.Empty)
      {
        File = GetRefer(true, ServerInfoPageName)
      };
      index.AddElement("Server information", nodeServer.File);
      parentNode.AddChildNode(nodeServer);

      // The template already carries image and header values at this point, so DumpServerInfo only
      // has to fill SERVER_INFORMATION_LIST. The header object built next carries only the server
      // name, and every page in this method uses that same shape.
      DumpServerInfo(contentServer);
      TopBottomContent top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);
      files.WriteResultFile(GetRefer(false, ServerInfoPageName), contentServer.ToString(), top);

      #endregion Server information

      #region Configuration

      // Optional pages hang under the server information node, not under parentNode, so they
      // appear as its children in the table of contents. Each one takes a fresh StringBuilder from
      // its template because the previous builder has already been written out.
      if (InstanceInfos.FirstOrDefault(x => x.Name.Equals("Configuration")).Checked)
      {
        contentServer = new StringBuilder(Templates.Instance["server_configuration.htm"]);
        contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
        contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
        contentServer.Replace("<!--NAMEHEADER-->", ServerInfo.ServerName);

        ChmTocNode nodeConfig = new ChmTocNode("Configuration", String.Empty) { File = GetRefer(true, ConfigurationPageName) };
        index.AddElement("Configuration", nodeConfig.File);
        nodeServer.AddChildNode(nodeConfig);

        DumpConfiguration(contentServer);
        top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);
        files.WriteResultFile(GetRefer(false, ConfigurationPageName), contentServer.ToString(), top);
      }

      #endregion Configuration

      #region Information

      // Information reads the same Loader.Properties source as the server information page,
      // through DumpInformation, but keeps null-valued properties as empty cells.
      if (InstanceInfos.FirstOrDefault(x => x.Name.Equals("Information")).Checked)
      {
        contentServer = new StringBuilder(Templates.Instance["server_information.htm"]);
        contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
        contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
        contentServer.Replace("<!--NAMEHEADER-->", ServerInfo.ServerName);

        ChmTocNode nodeConfig = new ChmTocNode("Information", String.Empty) { File = GetRefer(true, InformationPageName) };
        index.AddElement("Configuration", nodeConfig.File);
        nodeServer.AddChildNode(nodeConfig);

        DumpInformation(contentServer);
        top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);
        files.WriteResultFile(GetRefer(false, InformationPageName), contentServer.ToString(), top);
      }

      #endregion Information

      #region Settings

      // Settings is the only optional page with child pages. Its node is kept in a local so the
      // OleDb provider branch below can attach under it.
      if (InstanceInfos.FirstOrDefault(x => x.Name.Equals("Settings")).Checked)
      {
        contentServer = new StringBuilder(Templates.Instance["server_settings.htm"]);
        contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
        contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
        contentServer.Replace("<!--NAMEHEADER-->", ServerInfo.ServerName);

        ChmTocNode nodeSettings = new ChmTocNode("Settings", String.Empty) { File = GetRefer(true, SettingsPageName) };
        index.AddElement("Settings", nodeSettings.File);
        nodeServer.AddChildNode(nodeSettings);

        DumpSettings(contentServer);
        top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);
        files.WriteResultFile(GetRefer(false, SettingsPageName), contentServer.ToString(), top);

        // With a null OleDbProviderSettings list the null-conditional Count gives null, and null >
        // 0 is false. So with a null or empty list neither the summary page nor any provider page
        // is written. This block runs only when the Settings page is checked.
        if (Loader.Settings.OleDbProviderSettings?.Count > 0)
        {
          contentServer = new StringBuilder(Templates.Instance["server_oledbprovider_settings.htm"]);
          contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
          contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
          contentServer.Replace("<!--NAMEHEADER-->", "OleDbProvider settings");

          // The summary node sits under the Settings node, and each provider page below sits under
          // this summary node. That gives a three-level branch: Settings, then OleDbProvider
          // settings, then the provider name.
          ChmTocNode nodeOleDbSettings = new ChmTocNode("OleDbProvider settings", String.Empty) { File = GetRefer(true, OleDbSettingsPageName) };
          index.AddElement("Settings", nodeOleDbSettings.File);
          nodeSettings.AddChildNode(nodeOleDbSettings);

          DumpOleDbSettings(contentServer);
          top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);
          files.WriteResultFile(GetRefer(false, OleDbSettingsPageName), contentServer.ToString(), top);

          // Writes one page per provider, named after the provider's Name with .htm appended. Two
          // providers with the same Name map to the same file and index key. DumpOleDbSettings
          // links each row to that same Name plus .htm, so the two name forms must stay identical.
          foreach (OleDbProviderSettings oleDbProviderSettings in Loader.Settings.OleDbProviderSettings)
          {
            contentServer = new StringBuilder(Templates.Instance["server_oledbprovider.htm"]);
            contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            contentServer.Replace("<!--NAMEHEADER-->", oleDbProviderSettings.Name);

            ChmTocNode oleDbProviderNode = new ChmTocNode(oleDbProviderSettings.Name, String.Empty) { File = GetRefer(true, oleDbProviderSettings.Name + ".htm") };
            index.AddElement(oleDbProviderSettings.Name, oleDbProviderNode.File);
            nodeOleDbSettings.AddChildNode(oleDbProviderNode);

            DumpSpecificOleDbSettings(contentServer, oleDbProviderSettings);
            top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(
              GetRefer(false, oleDbProviderSettings.Name + ".htm"),
              contentServer.ToString(), top);
          }
        }
      }

      #endregion Settings

      #region User options

      // The User options page reads Loader.UserOptions and has no child pages.
      if (InstanceInfos.FirstOrDefault(x => x.Name.Equals("User options")).Checked)
      {
        contentServer = new StringBuilder(Templates.Instance["server_user_settings.htm"]);
        contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
        contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
        contentServer.Replace("<!--NAMEHEADER-->", ServerInfo.ServerName);

        ChmTocNode nodeConfig = new ChmTocNode("User options", String.Empty) { File = GetRefer(true, UserOptionsPageName) };
        index.AddElement("User options", nodeConfig.File);
        nodeServer.AddChildNode(nodeConfig);

        DumpUserOptions(contentServer);

        top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);

        files.WriteResultFile(GetRefer(false, UserOptionsPageName), contentServer.ToString(), top);
      }

      #endregion User options

      // The server objects page is built here but written only after DumpServerObjects has filled
      // it. DumpServerObjects may reload object lists while it builds its rows.
      contentServer = new StringBuilder(Templates.Instance["server_objects.htm"]);

      contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
      contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
      contentServer.Replace("<!--NAMEHEADER-->", ServerInfo.ServerName);

      #region Server objects

      // This node is attached directly to parentNode. It becomes the parent node handed to every
      // collection's Document call below.
      ChmTocNode nodeServerObjects = new ChmTocNode("Server objects", String.Empty)
      {
        File = GetRefer(true, ServerObjectsPageName)
      };
      index.AddElement("Server objects", nodeServerObjects.File);
      parentNode.AddChildNode(nodeServerObjects);

      // Enter and Leave on the shared HtmlFilesRelations bracket DumpServerObjects, whose rows
      // take their link targets from HtmlFilesRelations.Instance.GetNestedPath. The two calls must
      // stay paired around it.
      HtmlFilesRelations.Instance.Enter();

      DumpServerObjects(contentServer, docOptions);

      HtmlFilesRelations.Instance.Leave();

      top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);
      // The summary page is written after Leave and before any collection writes its own pages.
      files.WriteResultFile(GetRefer(false, ServerObjectsPageName), contentServer.ToString(), top);

      //Document server audits
      if (Loader.Audits?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.Audit])
      {
        // A type is documented only when the loader reports at least one object of it and the type
        // is selected for analysis. The collection's list is reloaded first, so Document works
        // from freshly loaded entries. The 'as' cast with ?. turns a collection of another class
        // into a skipped call rather than an exception. contentServer and top still hold the
        // server objects page and are passed on unchanged.
        ReloadObjectsList(ObjectType.Audit);
        (ServerObjectCollections[ObjectType.Audit] as AuditCollection)?.Document(files, docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      //Document server availability groups
      if (Loader.AvailabilityGroups?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.AvailabilityGroup])
      {
        ReloadObjectsList(ObjectType.AvailabilityGroup);
        (ServerObjectCollections[ObjectType.AvailabilityGroup] as AvailabilityGroupCollection)?.Document(files,
          docOptions, nodeServerObjects, index, contentServer, top);
      }

      //Document server backup devices
      if (Loader.BackupDevices?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineBackupDevice])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineBackupDevice);
        (ServerObjectCollections[ObjectType.SqlServerEngineBackupDevice] as BackupDeviceCollection)?.Document(files,
          docOptions, nodeServerObjects, index, contentServer, top);
      }

      //Document server credentials
      if (Loader.Credentials?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineCredential])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineCredential);
        (ServerObjectCollections[ObjectType.SqlServerEngineCredential] as CredentialCollection)?.Document(files, docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      //Document server databases
      if (Loader.Databases?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.Database])
      {
        ReloadObjectsList(ObjectType.Database);
        (ServerObjectCollections[ObjectType.Database] as DatabaseCollection)?.Document(files, docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      //Document server database mails
      if (docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.DatabaseMail])
      {
        // Database mail, service master key and SQL agent have no loader list to test. So these
        // blocks reload the collection first and then decide from the collection's own Count
        // whether to document it.
        ReloadObjectsList(ObjectType.DatabaseMail);
        if (ServerObjectCollections[ObjectType.DatabaseMail] is DatabaseMailCollection
            && (ServerObjectCollections[ObjectType.DatabaseMail] as DatabaseMailCollection).Count > 0)
        {
          (ServerObjectCollections[ObjectType.DatabaseMail] as DatabaseMailCollection).Document(files,
            docOptions, nodeServerObjects, index, contentServer, top);
        }
      }

      //Document server endpoints
      if (Loader.Endpoints?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.EndPoint])
      {
        ReloadObjectsList(ObjectType.EndPoint);
        (ServerObjectCollections[ObjectType.EndPoint] as EndPointCollection)?.Document(files, docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      //Document server languages
      if (Loader.Languages?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.Language])
      {
        ReloadObjectsList(ObjectType.Language);
        (ServerObjectCollections[ObjectType.Language] as LanguageCollection)?.Document(files, docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      //Document server linked servers
      if (Loader.LinkedServers?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineLinkedServer])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineLinkedServer);
        (ServerObjectCollections[ObjectType.SqlServerEngineLinkedServer] as LinkedServerCollection)?.Document(files,
          docOptions, nodeServerObjects, index, contentServer, top);
      }

      //Document server logins
      if (Loader.Logins?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineLogin])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineLogin);
        (ServerObjectCollections[ObjectType.SqlServerEngineLogin] as LoginCollection)?.Document(files, docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      //Document server roles
      if (Loader.Roles?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineServerRole])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineServerRole);
        (ServerObjectCollections[ObjectType.SqlServerEngineServerRole] as ServerRoleCollection)?.Document(files,
          docOptions, nodeServerObjects, index, contentServer, top);
      }

      //Document server audit specifications
      if (Loader.ServerAuditSpecifications?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.ServerAuditSpecification])
      {
        ReloadObjectsList(ObjectType.ServerAuditSpecification);
        (ServerObjectCollections[ObjectType.ServerAuditSpecification] as ServerAuditSpecificationCollection)?.Document(files,
          docOptions, nodeServerObjects, index, contentServer, top);
      }

      //Document server system data types
      if (Loader.SystemDataTypes?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SystemDataType])
      {
        ReloadObjectsList(ObjectType.SystemDataType);
        (ServerObjectCollections[ObjectType.SystemDataType] as SystemDataTypeCollection)?.Document(files,
          docOptions, nodeServerObjects, index, contentServer, top);
      }

      //Document server server triggers
      if (Loader.Triggers?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.ServerTrigger])
      {
        ReloadObjectsList(ObjectType.ServerTrigger);
        (ServerObjectCollections[ObjectType.ServerTrigger] as ServerTriggerCollection)?.Document(files,
          docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      //Document server service master keys
      if (docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.ServiceMasterKey])
      {
        // Same pattern as database mail: selection alone starts the reload, and the collection
        // Count after the reload decides whether Document runs.
        ReloadObjectsList(ObjectType.ServiceMasterKey);
        if (ServerObjectCollections[ObjectType.ServiceMasterKey] is ServiceMasterKeyCollection
            && (ServerObjectCollections[ObjectType.ServiceMasterKey] as ServiceMasterKeyCollection).Count > 0)
        {
          (ServerObjectCollections[ObjectType.ServiceMasterKey] as ServiceMasterKeyCollection).Document(files, docOptions,
            nodeServerObjects, index, contentServer, top);
        }
      }

      //Document server sql agent
      if (docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlAgent])
      {
        // SQL agent follows the same reload-then-count rule. TotalObjectsCount reports 1 for this
        // type whatever this Count is.
        ReloadObjectsList(ObjectType.SqlAgent);
        if (ServerObjectCollections[ObjectType.SqlAgent] is SqlAgentCollection &&
            (ServerObjectCollections[ObjectType.SqlAgent] as SqlAgentCollection).Count > 0)
        {
          (ServerObjectCollections[ObjectType.SqlAgent] as SqlAgentCollection).Document(files, docOptions,
            nodeServerObjects, index, contentServer, top);
        }
      }

      //Document server user defined messages
      if (Loader.UserDefinedMessages?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.UserDefinedMessage])
      {
        ReloadObjectsList(ObjectType.UserDefinedMessage);
        (ServerObjectCollections[ObjectType.UserDefinedMessage] as UserDefinedMessageCollection)?.Document(files, docOptions,
          nodeServerObjects, index, contentServer, top);
      }

      #endregion Server objects
    }

    /// <summary>
    ///  Converts a string into the one with a capitalized first character which is not.
    /// </summary>
    public static string FirstCharToUpper(string input)
    {
      // Throws ArgumentException for null or empty input. Every caller in this class therefore
      // needs non-empty property or provider names.
      if (String.IsNullOrEmpty(input))
      {
        throw new ArgumentException("ARGH!");
      }

      // Upper-cases only the first character, using the current culture, and keeps the rest as is.
      // For example, "max memory" becomes "Max memory" and "XP" stays "XP".
      return input.First().ToString().ToUpper() + String.Join("", input.Skip(1));
    }

    /// <summary>
    ///  Gets the page name stored for the specified key.
    /// </summary>
    /// <param name="key">Key for get the appropriate value from the dictionary</param>
    /// <param name="name">Object name used when a new page name is created.</param>
    /// <returns>
    ///  If the dictionary contains the specified key, returns its value.<br />
    ///  Else creates a new page name from the next page id and the name, stores it under the key and returns it.
    /// </returns>
    public string GetObjectPageName(string key, string name)
    {
      // A page name is created once per key and then reused, so repeated requests for the same key
      // return one file name. Worked case on a fresh instance: GetObjectPageName("k1", "Orders")
      // returns "0.Orders.htm". GetObjectPageName("k2", "Orders") returns "1.Orders.htm". A second
      // "k1" call returns "0.Orders.htm" again without moving the counter.
      if (!m_pageNameDictionary.ContainsKey(key))
      {
        // The numeric prefix from GetObjectPageId keeps two keys with the same name from sharing a
        // file. The name itself is used as given.
        string value =
          GetObjectPageId() + "." + name + ".htm";
        m_pageNameDictionary[key] = value;
        Logging.Logger.Info("Key not found {0}. New key created", new object[] { key });
      }
      else
      {
        Logging.Logger.Info("Key match {0}. Returning page name", new object[] { key });
      }

      // Both branches end here, so the stored value is returned whether it was just created or
      // found. Nothing in this class removes entries, so a key keeps its name for the life of the
      // instance.
      return m_pageNameDictionary[key];
    }

    public string GetObjectTypeString(ObjectType ot)
    {
      // Maps an object type to its display label. Types without a case fall through and return an
      // empty string.
      string type = "";
      switch (ot)
      {
        case ObjectType.Audit:
          type = "Audit";
          break;

        case ObjectType.AvailabilityGroup:
          type = "Availability group";
          break;

        case ObjectType.SqlServerEngineCredential:
          type = "Credential";
          break;

        case ObjectType.Collation:
          type = "Collation";
          break;

        case ObjectType.CryptographicProvider:
          type = "Cryptographic provider";
          break;

        case ObjectType.Database:
          type = "Database";
          break;

        case ObjectType.FullTextService:
          type = "Fulltext service";
          break;

        case ObjectType.ServiceMasterKey:
          type = "Service master key";
          break;

        case ObjectType.SqlAgent:
          type = "Sql agent";
          break;

        case ObjectType.DatabaseMail:
          type = "database mail";
          break;

        case ObjectType.SystemDataType:
          type = "System database type";
          break;

        case ObjectType.SystemMessage:
          type = "System message";
          break;

        case ObjectType.EndPoint:
          type = "End point";
          break;

        case ObjectType.ServerAuditSpecification:
          type = "Audit specification";
          break;

        case ObjectType.ServerTrigger:
          type = "Server trigger";
          break;

        case ObjectType.UserDefinedMessage:
          type = "User defined message";
          break;

        case ObjectType.SqlServerEngineServerRole:
          type = "Server role";
          break;

        case ObjectType.SqlServerEngineLinkedServer:
          type = "Linked server";
          break;

        case ObjectType.SqlServerEngineBackupDevice:
          type = "Backup device";
          break;

        case ObjectType.SqlServerEngineLogin:
          type = "Login";
          break;

        case ObjectType.Language:
          type = "Language";
          break;
      }

      return type;
    }

    public string GetRefer(bool isUrl, string suffix)
    {
      // Builds a relative path of up to three segments: the encoded engine folder, the encoded
      // server name, then suffix. Each folder segment is followed by the delimiter that
      // SqlObject.GetDelimiter returns for the link or file form. For server SRV1 and suffix
      // Logins.chm, the result is encoded SQLServer, delimiter, encoded SRV1, delimiter,
      // Logins.chm.
      char c = SqlObject.GetDelimiter(isUrl);
      StringBuilder relativePath = new StringBuilder(String.Empty);

      string serverEngine = "SQLServer";
      // A segment whose encoded form is null or empty is left out together with its delimiter. So
      // the path never starts with a delimiter or doubles one. With an empty server name, the path
      // is the engine segment followed directly by suffix.
      if (!String.IsNullOrEmpty(DocFiles.EncodeFileName(serverEngine)))
      {
        relativePath.Append(DocFiles.EncodeFileName(serverEngine));
        relativePath.Append(c);
      }

      if (!String.IsNullOrEmpty(DocFiles.EncodeFileName(ServerInfo.ServerName)))
      {
        relativePath.Append(DocFiles.EncodeFileName(ServerInfo.ServerName));
        relativePath.Append(c);
      }

      // The suffix is appended as given, without encoding.
      relativePath.Append(suffix);
      return relativePath.ToString();
    }

    /// <summary>
    ///  Notifies parent classes that one step in initialization process is finished.
    /// </summary>
    public event EventHandler IncrementProgress;

    /// <summary>
    /// Raised only through DatabaseInitProgress, which passes on the text, current step, maximum
    /// and loop flag unchanged.
    /// </summary>
    public event InitProgressEventHandler InitProgress;

    /// <summary>
    ///  Refreshes connection to current server.
    /// </summary>
    /// <param name="forceRefresh">Specifies refresh connection to server.</param>
    public void RefreshConnection(bool forceRefresh = false)
    {
      // Without forceRefresh an existing loader is kept and nothing happens. Otherwise a new
      // Loader is built from ServerInfo's connection string with IgnoreExceptionInInitialization,
      // and it replaces the current one.
      if (forceRefresh || Loader == null)
      {
        Loader = new Loader(ServerInfo.ConnectionString, DefaultInitFieldsBehaviour.IgnoreExceptionInInitialization);
      }
    }

    /// <summary>
    ///  Returns number of objects on current server by type.
    /// </summary>
    public int TotalObjectsCount(ObjectType type)
    {
      // Returns the count of the loader's list for the type. It returns 0 when that list is null,
      // or when the type has no case here. Loader itself must be non-null. Every type registered
      // in the constructor has a case.
      int totalObjects = 0;

      switch (type)
      {
        #region SqlServerEngine objects

        case ObjectType.Audit:
          if (Loader.Audits != null)
          {
            totalObjects = Loader.Audits.Count;
          }

          break;

        case ObjectType.AvailabilityGroup:
          if (Loader.AvailabilityGroups != null)
          {
            totalObjects = Loader.AvailabilityGroups.Count;
          }

          break;

        case ObjectType.SqlServerEngineCredential:
          if (Loader.Credentials != null)
          {
            totalObjects = Loader.Credentials.Count;
          }

          break;

        case ObjectType.Collation:
          if (Loader.Collations != null)
          {
            totalObjects = Loader.Collations.Count;
          }

          break;

        case ObjectType.CryptographicProvider:
          if (Loader.CryptographicProviders != null)
          {
            totalObjects = Loader.CryptographicProviders.Count;
          }

          break;

        case ObjectType.Database:
          if (Loader.Databases != null)
          {
            totalObjects = Loader.Databases.Count;
          }

          break;


        // These four have no per-object list on the loader and are counted as one item each,
        // whatever the server holds.
        case ObjectType.SqlAgent:
        case ObjectType.DatabaseMail:
        case ObjectType.ServiceMasterKey:
        case ObjectType.FullTextService:
          totalObjects = 1;
          break;

        case ObjectType.SystemDataType:
          if (Loader.SystemDataTypes != null)
          {
            totalObjects = Loader.SystemDataTypes.Count;
          }

          break;

        case ObjectType.SystemMessage:
          if (Loader.SystemMessages != null)
          {
            totalObjects = Loader.SystemMessages.Count;
          }

          break;

        case ObjectType.EndPoint:
          if (Loader.Endpoints != null)
          {
            totalObjects = Loader.Endpoints.Count;
          }

          break;

        case ObjectType.ServerAuditSpecification:
          if (Loader.ServerAuditSpecifications != null)
          {
            totalObjects = Loader.ServerAuditSpecifications.Count;
          }

          break;
        case ObjectType.ServerTrigger:
          if (Loader.Triggers != null)
          {
            totalObjects = Loader.Triggers.Count;
          }

          break;

        case ObjectType.UserDefinedMessage:
          if (Loader.UserDefinedMessages != null)
          {
            totalObjects = Loader.UserDefinedMessages.Count;
          }

          break;

        case ObjectType.SqlServerEngineServerRole:
          if (Loader.Roles != null)
          {
            totalObjects = Loader.Roles.Count;
          }

          break;

        case ObjectType.SqlServerEngineLinkedServer:
          if (Loader.LinkedServers != null)
          {
            totalObjects = Loader.LinkedServers.Count;
          }

          break;

        case ObjectType.SqlServerEngineBackupDevice:
          if (Loader.BackupDevices != null)
          {
            totalObjects = Loader.BackupDevices.Count;
          }

          break;

        case ObjectType.SqlServerEngineLogin:
          if (Loader.Logins != null)
          {
            totalObjects = Loader.Logins.Count;
          }

          break;

        case ObjectType.Language:
          if (Loader.Languages != null)
          {
            totalObjects = Loader.Languages.Count;
          }

          break;

          #endregion
      }

      // An unmatched type leaves the initial 0, so callers get 0 rather than an exception.
      return totalObjects;
    }

    internal void AddSqlServer(StringBuilder m_content, DocFiles m_files)
    {
      // Appends one overview row: a link labelled with the server name to the server overview
      // page, then product plus version when a product name exists, otherwise the version alone.
      // DumpOverview makes the same choice for its INFORMATION row.
      if (!String.IsNullOrEmpty(Loader.Information.Product))
      {
        m_content.Append(HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(m_files.GetServerUrl("sqlserveroverview.htm"), ServerInfo.ServerName),
          Loader.Information.Product + " " + Loader.Information.VersionString));
      }
      else
      {
        m_content.Append(HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(m_files.GetServerUrl("sqlserveroverview.htm"), ServerInfo.ServerName),
          Loader.Information.VersionString));
      }
    }

    internal ChmTocNode PrepareSQLServer(DocFiles files, Options.DocOptions docOptions, ChmTocNode sqlServerRootNode,
      ChmIndex index)
    {
      // Writes only the overview page and returns its table-of-contents node, which is already
      // attached under sqlServerRootNode. The link uses GetRefer(true, ...) and the file uses
      // GetRefer(false, ...). Both use the page name that AddSqlServer links to through
      // GetServerUrl.
      StringBuilder contentServer = new StringBuilder(Templates.Instance["sqlserveroverview.htm"]);

      contentServer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
      contentServer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
      contentServer.Replace("<!--NAMEHEADER-->", ServerInfo.ServerName);

      ChmTocNode sqlServerNode = new ChmTocNode(ServerInfo.ServerName, String.Empty) { File = GetRefer(true, "sqlserveroverview.htm") };
      sqlServerRootNode.AddChildNode(sqlServerNode);

      #region DB Overview

      // DumpOverview fills the INFORMATION and DATABASES placeholders. The page header carries
      // only the server name.
      DumpOverview(contentServer);
      TopBottomContent top = new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty);

      files.WriteResultFile(GetRefer(false, "sqlserveroverview.htm"), contentServer.ToString(), top);

      #endregion

      return sqlServerNode;
    }

    /// <summary>
    ///  Loads information about specified engine type server objects.
    /// </summary>
    internal void ReloadObjectsList(ObjectType ot)
    {
      // Only server engine object types, as decided by SqlObjectUtil, reach
      // ReloadServerObjectsList. For any other type this call does nothing.
      if (SqlObjectUtil.IsServerEngineObjectType(ot))
      {
        ReloadServerObjectsList(ot);
      }
    }

    internal void ReloadServerObjects(MsSQLConnection db, StatusReporting status)
    {
      try
      {
        // Picks the collections whose type is selected in Objects and whose StartCompatibility is
        // not above the server's CompatibilityLevel, compared with >= on the version values. A
        // collection that starts at a higher version than the server's level is left out. The
        // query is deferred, so it is evaluated as the loop below runs.
        var collsToReload = from ot in ServerObjectCollections.Keys
                            select new { ot, oCollection = ServerObjectCollections[ot] } into a
                            where Objects.IsAnalyzableType[a.ot]
                                  && CompatibilityLevel >= a.oCollection.StartCompatibility
                            select a.oCollection;

        foreach (IBaseCollection coll in collsToReload)
        {
          // Each collection advances the overall status with its own reloading text before it
          // loads, so the progress display names the current step.
          status.NextOverall(coll.ReloadingString);
          try
          {
            // A ReloadingErrorException from one collection is logged and the loop moves on to the
            // next collection. Other exceptions leave the loop.
            coll.ReloadMetadata(db, Objects, status);
          }
          catch (Scripting.ReloadingErrorException e)
          {
            Logging.Logger.Exception(e);
          }

          // Cancellation is checked only between collections. A stop request therefore takes
          // effect after the current collection finishes, by throwing UserBrokenProcessException.
          if (status.StopProcess)
          {
            throw new UserBrokenProcessException();
          }
        }
      }
      catch (Scripting.IncreaseCompatibilityLevelException e)
      {
        // Compatibility, rights, connection and reloading exceptions that escape the loop are each
        // rethrown as a ReloadException with the LoadingError text, with the caught exception
        // passed along.
        throw new ReloadException(Properties.strings.LoadingError, e);
      }
      catch (Scripting.NotEnoughRightsException e)
      {
        throw new ReloadException(Properties.strings.LoadingError, e);
      }
      catch (Scripting.OpenConnectionException e)
      {
        throw new ReloadException(Properties.strings.LoadingError, e);
      }
      catch (Scripting.ReloadingErrorException e)
      {
        throw new ReloadException(Properties.strings.LoadingError, e);
      }
    }

    /// <summary>
    ///  Loads information about all engine type server objects.
    /// </summary>
    internal void ReloadServerObjectsList()
    {
      try
      {
        // The configured connection timeout is applied to CommonDatabase before any list is
        // loaded.
        CommonDatabase.DatabaseInfo.Timeout = DocAppOptions.Instance.ConnectionTimeout;
        // Unlike ReloadServerObjects, this walks every registered type, selected or not. It passes
        // each collection its ObjectsByType entry from Objects.
        foreach (ObjectType ot in ServerObjectCollections.Keys)
        {
          IBaseCollection coll = ServerObjectCollections[ot];
          try
          {
            // ReloadingErrorException is logged per collection so the remaining collections still
            // load. Any other exception ends the loop.
            coll.ReloadList(CommonDatabase, Objects.ObjectsByType[ot]);
          }
          catch (Scripting.ReloadingErrorException e)
          {
            Logging.Logger.Exception(e);
          }
        }
      }
      finally
      {
        // The connection is closed in finally, so it is released both on success and when an
        // exception leaves the loop.
        CommonDatabase.CloseConnection();
      }
    }

    /// <summary>
    ///  Loads information about specified engine type server objects.
    /// </summary>
    internal void ReloadServerObjectsList(ObjectType ot)
    {
      try
      {
        CommonDatabase.DatabaseInfo.Timeout = DocAppOptions.Instance.ConnectionTimeout;
        // Only collections implementing IServers are reloaded here. For any other collection the
        // method returns at once, and the finally block still closes the connection.
        IServers schemasColl = ServerObjectCollections[ot] as IServers;
        if (schemasColl == null)
        {
          return;
        }

        // The collection's progress events are forwarded as this instance's IncrementProgress
        // while its list reloads. The handler is removed after ReloadList returns.
        schemasColl.IncrementProgress += serverColl_IncrementProgress;

        ServerObjectCollections[ot].ReloadList(CommonDatabase, Objects.ObjectsByType[ot]);

        schemasColl.IncrementProgress -= serverColl_IncrementProgress;
      }
      finally
      {
        CommonDatabase.CloseConnection();
      }
    }

    /// <summary>
    ///  Invokes InitProgress event.
    /// </summary>
    private void DatabaseInitProgress(string text, int step, int max, bool useLoop)
    {
      // The null test lets the event be raised safely when nobody has subscribed.
      if (InitProgress != null)
      {
        InitProgress(text, step, max, useLoop);
      }
    }

    #region Dump

    /// <summary>
    ///  Dumps configuration of sql server.
    /// </summary>
    private void DumpConfiguration(StringBuilder content)
    {
      // Lists configuration properties in name order. Names are capitalised through
      // FirstCharToUpper and a null value becomes an empty cell. All rows replace the single
      // PROPERTY_LIST placeholder. DumpSettings, DumpUserOptions and DumpSpecificOleDbSettings
      // follow the same steps on their own property sources.
      List<SqlProperty> sortedProperties =
        Loader.Configuration.Properties.OrderBy(sp => sp.Name).ToList();
      StringBuilder rows = new StringBuilder();
      foreach (SqlProperty sp in sortedProperties)
      {
        string propertyName = FirstCharToUpper(sp.Name);
        String propertyValue = "";
        if (sp.Value != null)
        {
          propertyValue = sp.Value.ToString();
        }

        string row = HtmlHelper.MakeRow(propertyName, propertyValue, true);
        rows.Append(row);
      }

      content.Replace("<!--PROPERTY_LIST-->", rows.ToString());
    }

    /// <summary>
    ///  Dump server Information.
    /// </summary>
    private void DumpInformation(StringBuilder content)
    {
      List<SqlProperty> sortedProperties = new List<SqlProperty>();
      // Properties are copied one by one. If enumerating Loader.Properties throws, the exception
      // is logged and the rows gathered so far are still shown. The page is then written with a
      // partial or empty list instead of failing.
      try
      {
        foreach (SqlProperty property in Loader.Properties)
        {
          sortedProperties.Add(property);
        }
      }
      catch (Exception e)
      {
        Logging.Logger.Exception(e);
      }

      // Unlike DumpServerInfo, a property with a null value still gets a row here, with an empty
      // value cell.
      sortedProperties = sortedProperties.OrderBy(sp => sp.Name).ToList();
      StringBuilder rows = new StringBuilder();
      foreach (SqlProperty sp in sortedProperties)
      {
        string propertyName = FirstCharToUpper(sp.Name);
        string propertyValue = "";
        if (sp.Value != null)
        {
          propertyValue = sp.Value.ToString();
        }

        string row = HtmlHelper.MakeRow(propertyName, propertyValue, true);
        rows.Append(row);
      }

      content.Replace("<!--PROPERTY_LIST-->", rows.ToString());
    }

    /// <summary>
    ///  Dumps OleDb settings of sql server.
    /// </summary>
    private void DumpOleDbSettings(StringBuilder content)
    {
      // Requires a non-null provider list. DocumentSQLServer calls this only when the list has at
      // least one item.
      List<OleDbProviderSettings> sortedProperties =
       Loader.Settings.OleDbProviderSettings.OrderBy(sp => sp.Name).ToList();
      StringBuilder rows = new StringBuilder();

      // The template carries a fixed 'no settings' text, which is removed only when there are
      // providers. With an empty list the text stays, the list is empty and the total is 0.
      if (sortedProperties.Count > 0)
      {
        content.Replace("No oleDbProvider settings exist", string.Empty);
      }

      foreach (OleDbProviderSettings sp in sortedProperties)
      {
        string propertyName = FirstCharToUpper(sp.Name);
        String propertyDescription = "";
        if (sp.Description != null)
        {
          propertyDescription = sp.Description;
        }

        // Each row links to the provider's Name plus .htm, relative to this page. That is the file
        // name DocumentSQLServer writes for the provider under the same GetRefer prefix. The link
        // label is the capitalised name; the second cell is the description, or empty when it is
        // null.
        string row = HtmlHelper.MakeRow(HtmlHelper.MakeHref(sp.Name + ".htm", propertyName), propertyDescription, true);
        rows.Append(row);
      }

      content.Replace("<!--OLEDBPROVIDER_SETTINGS_LIST-->", rows.ToString());
      // TOTAL_ROWS receives the provider count, which equals the number of rows added above.
      content.Replace("<!--TOTAL_ROWS-->", sortedProperties.Count.ToString());
    }

    /// <summary>
    ///  Dumps content of Server Overview.
    /// </summary>
    private void DumpOverview(StringBuilder content)
    {
      // Shows product plus a space plus version when the loader reports a product name. With a
      // null or empty product, only the version string is shown.
      if (!String.IsNullOrEmpty(Loader.Information.Product))
      {
        content.Replace("<!--INFORMATION-->",
          HtmlHelper.MakeRow(ServerInfo.ServerName,
            Loader.Information.Product + " " + Loader.Information.VersionString, true));
      }
      else
      {
        content.Replace("<!--INFORMATION-->",
          HtmlHelper.MakeRow(ServerInfo.ServerName, Loader.Information.VersionString, true));
      }

      StringBuilder databases = new StringBuilder();
      // With a null database list, the DATABASES placeholder is replaced by an empty string, so
      // the overview shows no rows rather than failing.
      if (Loader.Databases != null)
      {
        foreach (Database db in Loader.Databases)
        {
          // Each database row has three cells: the name, the creation date in the current
          // culture's short date format, and the size in its default string form.
          string[] row = new[] { db.Name, db.CreateDate.ToShortDateString(), db.Size.ToString() };

          databases.Append(HtmlHelper.MakeRow(row));
        }
      }

      content.Replace("<!--DATABASES-->", databases.ToString());
    }

    /// <summary>
    ///  Dumps server information.
    /// </summary>
    private void DumpServerInfo(StringBuilder content)
    {
      List<SqlProperty> sortedProperties = new List<SqlProperty>();
      try
      {
        // Same tolerant copy as DumpInformation: an enumeration error is logged and the rows
        // collected so far are kept.
        foreach (SqlProperty property in Loader.Properties)
        {
          sortedProperties.Add(property);
        }
      }
      catch (Exception e)
      {
        Logging.Logger.Exception(e);
      }
      sortedProperties = sortedProperties.OrderBy(sp => sp.Name).ToList();
      StringBuilder rows = new StringBuilder();
      foreach (SqlProperty sp in sortedProperties)
      {
        string propertyName = FirstCharToUpper(sp.Name);

        // #3902 - To avoid null exception of the PropertyValue
        if (sp.Value != null)
        {
          // Properties with a null value are left out of this page entirely, so ToString is never
          // called on null.
          StringBuilder rowProperty = new StringBuilder();
          rowProperty.Append(HtmlHelper.MakeRow(propertyName, sp.Value.ToString(), true));
          rows.Append(rowProperty);
        }
      }

      content.Replace("<!--SERVER_INFORMATION_LIST-->", rows.ToString());
    }

    /// <summary>
    ///  Dumps list of server objects.
    /// </summary>
    private void DumpServerObjects(StringBuilder content, Options.DocOptions docOptions)
    {
      // Builds the summary table for the server objects page, one row per type in a fixed order.
      // When a type has objects and is selected for analysis, its row is a link with the loader's
      // count; the list is reloaded before the collection's Path is read for GetNestedPath.
      // Otherwise the row is plain text with the count, or left out when the loader list is null.
      // Collations, the full-text service and system messages get no row.
      StringBuilder sb = new StringBuilder();
      string row = "";

      #region sql server objects hide filter

      // Example: with 5 audits and Audit selected, the row links "Audits" to the audit
      // collection's nested path with count 5. With 5 audits and Audit not selected, it is plain
      // "Audits" with 5. With an empty, non-null list it is plain "Audits" with 0.
      if (Loader.Audits?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.Audit])
      {
        ReloadObjectsList(ObjectType.Audit);
        AuditCollection coll = (AuditCollection)ServerObjectCollections[ObjectType.Audit];
        row = HtmlHelper.MakeRow(HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Audits"),
          Loader.Audits.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Audits != null)
      {
        row = HtmlHelper.MakeRow("Audits", Loader.Audits.Count.ToString());
        sb.Append(row);
      }

      if (Loader.AvailabilityGroups?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.AvailabilityGroup])
      {
        ReloadObjectsList(ObjectType.AvailabilityGroup);
        AvailabilityGroupCollection coll =
          (AvailabilityGroupCollection)ServerObjectCollections[ObjectType.AvailabilityGroup];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Availability groups"),
          Loader.AvailabilityGroups.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.AvailabilityGroups != null)
      {
        row = HtmlHelper.MakeRow("Availability groups", Loader.AvailabilityGroups.Count.ToString());
        sb.Append(row);
      }

      if (Loader.BackupDevices?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineBackupDevice])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineBackupDevice);
        BackupDeviceCollection coll = (BackupDeviceCollection)ServerObjectCollections[ObjectType.SqlServerEngineBackupDevice];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Backup devices"),
          Loader.BackupDevices.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.BackupDevices != null)
      {
        row = HtmlHelper.MakeRow("Backup devices", Loader.BackupDevices.Count.ToString());
        sb.Append(row);
      }

      if (Loader.Credentials?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineCredential])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineCredential);
        CredentialCollection coll = (CredentialCollection)ServerObjectCollections[ObjectType.SqlServerEngineCredential];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Credentials"),
          Loader.Credentials.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Credentials != null)
      {
        row = HtmlHelper.MakeRow("Credentials", Loader.Credentials.Count.ToString());
        sb.Append(row);
      }

      if (Loader.CryptographicProviders?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.CryptographicProvider])
      {
        ReloadObjectsList(ObjectType.CryptographicProvider);
        CryptographicProviderCollection coll =
          (CryptographicProviderCollection)ServerObjectCollections[ObjectType.CryptographicProvider];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Cryptographic providers"),
          Loader.CryptographicProviders.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.CryptographicProviders != null)
      {
        row = HtmlHelper.MakeRow("Cryptographic providers", Loader.CryptographicProviders.Count.ToString());
        sb.Append(row);
      }

      if (Loader.Databases?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.Database])
      {
        ReloadObjectsList(ObjectType.Database);
        DatabaseCollection coll = (DatabaseCollection)ServerObjectCollections[ObjectType.Database];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Databases"),
          Loader.Databases.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Databases != null)
      {
        row = HtmlHelper.MakeRow("Databases", Loader.Databases.Count.ToString());
        sb.Append(row);
      }

      // Database mail has no loader list, so its collection is reloaded in both branches and a row
      // appears only when the collection holds at least one item. Selection decides only whether
      // the row is a link.
      if (docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.DatabaseMail])
      {
        ReloadObjectsList(ObjectType.DatabaseMail);
        DatabaseMailCollection coll = (DatabaseMailCollection)ServerObjectCollections[ObjectType.DatabaseMail];
        if (coll.Count > 0)
        {
          row = HtmlHelper.MakeRow(
            HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Database mails"),
            coll.Count.ToString());
          sb.Append(row);
        }
      }
      else
      {
        // Unselected branch: the same reload and count check, but the row is plain text.
        ReloadObjectsList(ObjectType.DatabaseMail);
        DatabaseMailCollection coll = (DatabaseMailCollection)ServerObjectCollections[ObjectType.DatabaseMail];
        if (coll.Count > 0)
        {
          row = HtmlHelper.MakeRow("Database mails", coll.Count.ToString());
          sb.Append(row);
        }
      }

      if (Loader.Endpoints?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.EndPoint])
      {
        ReloadObjectsList(ObjectType.EndPoint);
        EndPointCollection coll = (EndPointCollection)ServerObjectCollections[ObjectType.EndPoint];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "End points"),
          Loader.Endpoints.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Endpoints != null)
      {
        row = HtmlHelper.MakeRow("End points", Loader.Endpoints.Count.ToString());
        sb.Append(row);
      }

      if (Loader.Languages?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.Language])
      {
        ReloadObjectsList(ObjectType.Language);
        LanguageCollection coll = (LanguageCollection)ServerObjectCollections[ObjectType.Language];
        row = HtmlHelper.MakeRow(HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Languages"),
          Loader.Languages.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Languages != null)
      {
        row = HtmlHelper.MakeRow("Languages", Loader.Languages.Count.ToString());
        sb.Append(row);
      }

      if (Loader.LinkedServers?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineLinkedServer])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineLinkedServer);
        LinkedServerCollection coll = (LinkedServerCollection)ServerObjectCollections[ObjectType.SqlServerEngineLinkedServer];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Linked servers"),
          Loader.LinkedServers.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.LinkedServers != null)
      {
        row = HtmlHelper.MakeRow("Linked servers", Loader.LinkedServers.Count.ToString());
        sb.Append(row);
      }

      if (Loader.Logins?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineLogin])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineLogin);
        LoginCollection coll = (LoginCollection)ServerObjectCollections[ObjectType.SqlServerEngineLogin];
        row = HtmlHelper.MakeRow(HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Logins"),
          Loader.Logins.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Logins != null)
      {
        row = HtmlHelper.MakeRow("Logins", Loader.Logins.Count.ToString());
        sb.Append(row);
      }

      if (Loader.Roles?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlServerEngineServerRole])
      {
        ReloadObjectsList(ObjectType.SqlServerEngineServerRole);
        ServerRoleCollection coll = (ServerRoleCollection)ServerObjectCollections[ObjectType.SqlServerEngineServerRole];
        row = HtmlHelper.MakeRow(HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Roles"),
          Loader.Roles.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Roles != null)
      {
        row = HtmlHelper.MakeRow("Roles", Loader.Roles.Count.ToString());
        sb.Append(row);
      }

      if (Loader.ServerAuditSpecifications?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.ServerAuditSpecification])
      {
        ReloadObjectsList(ObjectType.ServerAuditSpecification);
        ServerAuditSpecificationCollection coll = (ServerAuditSpecificationCollection)ServerObjectCollections[ObjectType.ServerAuditSpecification];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Server audit specifications"),
          Loader.ServerAuditSpecifications.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.ServerAuditSpecifications != null)
      {
        row = HtmlHelper.MakeRow("Server audit specifications", Loader.ServerAuditSpecifications.Count.ToString());
        sb.Append(row);
      }

      if (Loader.SystemDataTypes?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SystemDataType])
      {
        ReloadObjectsList(ObjectType.SystemDataType);
        SystemDataTypeCollection coll = (SystemDataTypeCollection)ServerObjectCollections[ObjectType.SystemDataType];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "System data types"),
          Loader.SystemDataTypes.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.SystemDataTypes != null)
      {
        row = HtmlHelper.MakeRow("System data types", Loader.SystemDataTypes.Count.ToString());
        sb.Append(row);
      }

      if (Loader.Triggers?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.ServerTrigger])
      {
        ReloadObjectsList(ObjectType.ServerTrigger);
        ServerTriggerCollection coll = (ServerTriggerCollection)ServerObjectCollections[ObjectType.ServerTrigger];
        row = HtmlHelper.MakeRow(HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path), "Triggers"),
          Loader.Triggers.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.Triggers != null)
      {
        row = HtmlHelper.MakeRow("Triggers", Loader.Triggers.Count.ToString());
        sb.Append(row);
      }

      // Service master keys follow the database mail pattern. The collection is reloaded in both
      // branches, a row appears only when Count is above 0, and it is a link only when selected.
      if (docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.ServiceMasterKey])
      {
        ReloadObjectsList(ObjectType.ServiceMasterKey);
        ServiceMasterKeyCollection coll = (ServiceMasterKeyCollection)ServerObjectCollections[ObjectType.ServiceMasterKey];
        if (coll.Count > 0)
        {
          row = HtmlHelper.MakeRow(
            HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path),
              "Service master keys"),
            coll.Count.ToString());
          sb.Append(row);
        }
      }
      else
      {
        ReloadObjectsList(ObjectType.ServiceMasterKey);
        ServiceMasterKeyCollection coll = (ServiceMasterKeyCollection)ServerObjectCollections[ObjectType.ServiceMasterKey];
        if (coll.Count > 0)
        {
          row = HtmlHelper.MakeRow("Service master keys",
            coll.Count.ToString());
          sb.Append(row);
        }
      }

      // SQL agent follows the same pattern. This row shows the collection's own Count, while
      // TotalObjectsCount reports 1 for the type.
      if (docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.SqlAgent])
      {
        ReloadObjectsList(ObjectType.SqlAgent);
        SqlAgentCollection coll = (SqlAgentCollection)ServerObjectCollections[ObjectType.SqlAgent];
        if (coll.Count > 0)
        {
          row = HtmlHelper.MakeRow(
            HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path),
              "Sql agents"),
            coll.Count.ToString());
          sb.Append(row);
        }
      }
      else
      {
        ReloadObjectsList(ObjectType.SqlAgent);
        SqlAgentCollection coll = (SqlAgentCollection)ServerObjectCollections[ObjectType.SqlAgent];
        if (coll.Count > 0)
        {
          row = HtmlHelper.MakeRow("Sql agents",
            coll.Count.ToString());
          sb.Append(row);
        }
      }

      // Last row in the table. The order of these blocks is the row order on the page.
      if (Loader.UserDefinedMessages?.Count > 0 && docOptions.SrvEngineObjectTypeSelection.IsAnalyzableType[ObjectType.UserDefinedMessage])
      {
        ReloadObjectsList(ObjectType.UserDefinedMessage);
        UserDefinedMessageCollection coll = (UserDefinedMessageCollection)ServerObjectCollections[ObjectType.UserDefinedMessage];
        row = HtmlHelper.MakeRow(
          HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(coll.Path),
            "User defined messages"), Loader.UserDefinedMessages.Count.ToString());
        sb.Append(row);
      }
      else if (Loader.UserDefinedMessages != null)
      {
        row = HtmlHelper.MakeRow("User defined messages", Loader.UserDefinedMessages.Count.ToString());
        sb.Append(row);
      }

      #endregion

      // All rows replace the PROPERTY_LIST placeholder in one step. With no rows, the placeholder
      // becomes empty.
      content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
    }

    /// <summary>
    ///  Dumps settings of sql server.
    /// </summary>
    private void DumpSettings(StringBuilder content)
    {
      // Loader.Settings must be non-null here. DocumentSQLServer reads the same object for its
      // OleDb provider check right after this call.
      List<SqlProperty> sortedProperties =
        Loader.Settings.Properties.OrderBy(sp => sp.Name).ToList();
      StringBuilder rows = new StringBuilder();
      foreach (SqlProperty sp in sortedProperties)
      {
        string propertyName = FirstCharToUpper(sp.Name);
        string propertyValue = "";
        if (sp.Value != null)
        {
          propertyValue = sp.Value.ToString();
        }

        string row = HtmlHelper.MakeRow(propertyName, propertyValue, true);
        rows.Append(row);
      }

      content.Replace("<!--PROPERTY_LIST-->", rows.ToString());
    }

    /// <summary>
    ///  Dumps OleDbProvider settings specified by instance.
    /// </summary>
    private void DumpSpecificOleDbSettings(StringBuilder content, OleDbProviderSettings s)
    {
      // Reads the properties of one provider only, passed in by the loop in DocumentSQLServer, and
      // fills that provider page's PROPERTY_LIST.
      List<SqlProperty> sortedProperties = s.Properties.OrderBy(sp => sp.Name).ToList();
      StringBuilder rows = new StringBuilder();
      foreach (SqlProperty sp in sortedProperties)
      {
        string propertyName = FirstCharToUpper(sp.Name);
        string propertyValue = "";
        if (sp.Value != null)
        {
          propertyValue = sp.Value.ToString();
        }

        string row = HtmlHelper.MakeRow(propertyName, propertyValue, true);
        rows.Append(row);
      }

      content.Replace("<!--PROPERTY_LIST-->", rows.ToString());
    }

    /// <summary>
    ///  Dumps options of sql server user.
    /// </summary>
    private void DumpUserOptions(StringBuilder content)
    {
      // Uses the same ordering, capitalisation and null handling. A property with an empty name
      // makes FirstCharToUpper throw and stops the whole page.
      List<SqlProperty> sortedProperties =
        Loader.UserOptions.Properties.OrderBy(sp => sp.Name).ToList();
      StringBuilder rows = new StringBuilder();
      foreach (SqlProperty sp in sortedProperties)
      {
        string propertyName = FirstCharToUpper(sp.Name);
        string propertyValue = "";
        if (sp.Value != null)
        {
          propertyValue = sp.Value.ToString();
        }

        string row = HtmlHelper.MakeRow(propertyName, propertyValue, true);
        rows.Append(row);
      }

      content.Replace("<!--PROPERTY_LIST-->", rows.ToString());
    }

    /// <summary>
    ///  Generates page id - numeric string.
    /// </summary>
    private string GetObjectPageId()
    {
      // Returns the current counter value and then advances it. On a fresh instance the ids run
      // "0", "1", "2" in call order, as plain decimal strings.
      string result = m_pageIdCounter.ToString();

      m_pageIdCounter++;
      return result;
    }

    /// <summary>
    /// Attached in ReloadServerObjectsList(ObjectType). It drops the original sender and arguments
    /// and raises IncrementProgress with this instance as sender and empty arguments.
    /// </summary>
    private void serverColl_IncrementProgress(object sender, EventArgs e)
    {
      if (IncrementProgress != null)
      {
        IncrementProgress(this, EventArgs.Empty);
      }
    }

    #endregion


    #endregion Methods

    #region Fields

    /// <summary>
    /// Next page id to hand out. It starts at 0 and only increases, through GetObjectPageId.
    /// </summary>
    private int m_pageIdCounter;
    /// <summary>
    /// Maps caller keys to generated page names, so each key keeps one file name for the lifetime
    /// of this instance.
    /// </summary>
    private Dictionary<string, string> m_pageNameDictionary = new Dictionary<string, string>();

    #endregion Fields
  }
}
