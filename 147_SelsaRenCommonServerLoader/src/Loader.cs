/*
 * Wraps a SQL Server instance, reached through SMO, as a tree of wrapper objects that can be saved
 * to and reloaded from an XML snapshot. A Loader runs in one of two modes. Built from a Server,
 * connection string or SqlConnection, it reads live: each wrapper is created from the SMO object
 * on first access and cached in a field. Built from a file name, it has no Server, and every
 * getter goes through InternalLoad, which reads all values from the SnapReader once and serves
 * them from then on. ToXml walks the getters to write the snapshot under a SnapRoot element, and
 * LoadFromXml/FromXml read it back as root with parent id -1.
 */
using System;
using System.Xml;
using SelsaRen.Common.Shared;
using Dapper;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Smo.Mail;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The type argument is the SMO Server: it is what the GetProperty lambdas receive as x, and
    /// what OriginalObject is in Init.
    /// </summary>
    public class Loader : SqlObject<Microsoft.SqlServer.Management.Smo.Server>
    {
        #region private members
        /// <summary>
        /// Starts empty and is set only through SetConnectionString, which only the three live
        /// constructors call.
        /// </summary>
        private string m_ConnectionString = "";

        /// <summary>
        /// Each of these fields caches the wrapper built on first live access. In snapshot mode
        /// they stay null, because every getter returns the reader's cached value before reaching
        /// them.
        /// </summary>
        private AuditCollection m_Audits;

        private AvailabilityGroupCollection m_AvailabilityGroups;

        private BackupDeviceCollection m_BackupDevices;

        private CollationCollection m_Collations;

        private Configuration m_Configuration;

        /// <summary>
        /// Created by SetConnectionString and not opened there.
        /// </summary>
        private SqlConnection m_Connection;

        private CredentialCollection m_Credentials;

        private CryptographicProviderCollection m_CryptographicProviders;

        private DatabaseCollection m_Databases;

        private EndpointCollection m_Endpoints;

        private FullTextService m_FullTextService;

        private Information m_Information;

        private JobServer m_JobServer;

        private LanguageCollection m_Languages;

        private LinkedServerCollection m_LinkedServers;

        private LoginCollection m_Logins;

        private SqlMail m_Mail;

        private ServerRoleCollection m_Roles;

        private ServerAuditSpecificationCollection m_ServerAuditSpecifications;

        private ServiceMasterKey m_ServiceMasterKey;

        private Settings m_Settings;

        private SystemDataTypeCollection m_SystemDataTypes;

        private SystemMessageCollection m_SystemMessages;

        private DdlTriggerCollection m_Triggers;

        private UserDefinedMessageCollection m_UserDefinedMessages;

        private UserOptions m_UserOptions;
        #endregion

        #region ctors
        /// <summary>
        /// Adopts an existing SMO Server. Its connection string is copied from ConnectionContext so
        /// that TestConnection can open its own separate connection.
        /// </summary>
        public Loader(Microsoft.SqlServer.Management.Smo.Server server, DefaultInitFieldsBehaviour loadingBehaviour = DefaultInitFieldsBehaviour.Default) : base(server, null)
        {
            SetConnectionString(server.ConnectionContext.ConnectionString);
            Init(loadingBehaviour);
        }

        /// <summary>
        /// Builds the SMO Server over a new SqlConnection. SetConnectionString then creates a
        /// second, separate SqlConnection from the same string.
        /// </summary>
        public Loader(string connectionString, DefaultInitFieldsBehaviour loadingBehaviour = DefaultInitFieldsBehaviour.Default) : base(new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(new SqlConnection(connectionString))), null)
        {
            SetConnectionString(connectionString);
            Init(loadingBehaviour);
        }

        /// <summary>
        /// The given connection is handed to SMO as is; only its ConnectionString is kept, for
        /// TestConnection.
        /// </summary>
        public Loader(SqlConnection con, DefaultInitFieldsBehaviour loadingBehaviour = DefaultInitFieldsBehaviour.Default) : base(new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(con)), null)
        {
            SetConnectionString(con.ConnectionString);
            Init(loadingBehaviour);
        }

        /// <summary>
        /// Snapshot constructor. The base gets no Server, and neither SetConnectionString nor Init
        /// runs, so m_ConnectionString stays empty and every getter is answered from the file.
        /// </summary>
        public Loader(string fileName, SnapOptions options) : base(null, null)
        {
            LoadFromXml(fileName, options);
        }
        #endregion

        #region public properties
        public AuditCollection Audits
        {
            get
            {
                // InternalLoad returns false while no reader has been attached by FromXml, and the
                // live branch below then runs. With a reader, the first call loads the whole
                // snapshot and every call returns true, so the value comes from the cache under
                // the key "Audits". The lazy-load template is used here, not the options given to
                // FromXml, unless ForceLoad already did the load.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<AuditCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Audits");
                }

                // Live mode: the SMO collection is fetched through GetProperty once and wrapped
                // with this Loader as parent. If it comes back null the field stays null, so this
                // access returns null and the next one asks SMO again.
                if (m_Audits == null)
                {
                    Microsoft.SqlServer.Management.Smo.AuditCollection item = GetProperty(x => x.Audits);
                    if (item != null)
                        m_Audits = new AuditCollection(item, this);
                }

                return m_Audits;
            }
        }

        public AvailabilityGroupCollection AvailabilityGroups
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<AvailabilityGroupCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityGroups");
                }

                if (m_AvailabilityGroups == null)
                {
                    Microsoft.SqlServer.Management.Smo.AvailabilityGroupCollection item = GetProperty(x => x.AvailabilityGroups);
                    if (item != null)
                        m_AvailabilityGroups = new AvailabilityGroupCollection(item, this);
                }

                return m_AvailabilityGroups;
            }
        }

        public BackupDeviceCollection BackupDevices
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<BackupDeviceCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BackupDevices");
                }

                if (m_BackupDevices == null)
                {
                    Microsoft.SqlServer.Management.Smo.BackupDeviceCollection item = GetProperty(x => x.BackupDevices);
                    if (item != null)
                        m_BackupDevices = new BackupDeviceCollection(item, this);
                }

                return m_BackupDevices;
            }
        }

        public CollationCollection Collations
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<CollationCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collations");
                }

                if (m_Collations == null)
                {
                    // Unlike the other collections, collations are not taken from an SMO property.
                    // The wrapper is built from this Loader alone, so it is never null after the
                    // first live access.
                    m_Collations = new CollationCollection(this);
                }

                return m_Collations;
            }
        }

        public Configuration Configuration
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<Configuration>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Configuration");
                }

                if (m_Configuration == null)
                {
                    Microsoft.SqlServer.Management.Smo.Configuration item = GetProperty(x => x.Configuration);
                    if (item != null)
                        m_Configuration = new Configuration(item, this);
                }

                return m_Configuration;
            }
        }

        public string ConnectionString
        {
            get
            {
                // In snapshot mode this returns the connection string recorded in the file; the
                // field itself is empty there.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConnectionString");
                }

                return m_ConnectionString;
            }
        }

        /// <summary>
        /// Returns the field without consulting the reader. For a snapshot-loaded Loader it
        /// therefore gives the empty string, even when ConnectionString returns a recorded value.
        /// </summary>
        internal string GetConnectionString()
        {
            return m_ConnectionString;
        }

        public CredentialCollection Credentials
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<CredentialCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Credentials");
                }

                if (m_Credentials == null)
                {
                    Microsoft.SqlServer.Management.Smo.CredentialCollection item = GetProperty(x => x.Credentials);
                    if (item != null)
                        m_Credentials = new CredentialCollection(item, this);
                }

                return m_Credentials;
            }
        }

        public CryptographicProviderCollection CryptographicProviders
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<CryptographicProviderCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CryptographicProviders");
                }

                if (m_CryptographicProviders == null)
                {
                    Microsoft.SqlServer.Management.Smo.CryptographicProviderCollection item = GetProperty(x => x.CryptographicProviders);
                    if (item != null)
                        m_CryptographicProviders = new CryptographicProviderCollection(item, this);
                }

                return m_CryptographicProviders;
            }
        }

        public DatabaseCollection Databases
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<DatabaseCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Databases");
                }

                if (m_Databases == null)
                {
                    // In Default init mode SMO also fetches IsSystemObject when it enumerates
                    // these databases (see Init).
                    Microsoft.SqlServer.Management.Smo.DatabaseCollection item = GetProperty(x => x.Databases);
                    if (item != null)
                        m_Databases = new DatabaseCollection(item, this);
                }

                return m_Databases;
            }
        }

        public EndpointCollection Endpoints
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<EndpointCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Endpoints");
                }

                if (m_Endpoints == null)
                {
                    Microsoft.SqlServer.Management.Smo.EndpointCollection item = GetProperty(x => x.Endpoints);
                    if (item != null)
                        m_Endpoints = new EndpointCollection(item, this);
                }

                return m_Endpoints;
            }
        }

        public FullTextService FullTextService
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<FullTextService>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FullTextService");
                }

                if (m_FullTextService == null)
                {
                    Microsoft.SqlServer.Management.Smo.FullTextService item = GetProperty(x => x.FullTextService);
                    if (item != null)
                        m_FullTextService = new FullTextService(item, this);
                }

                return m_FullTextService;
            }
        }

        public Information Information
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<Information>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Information");
                }

                if (m_Information == null)
                {
                    Microsoft.SqlServer.Management.Smo.Information item = GetProperty(x => x.Information);
                    // No null check here. The wrapper is created even if the SMO value is null, so
                    // after the first live access this getter never returns null, and ToXml always
                    // writes it.
                    m_Information = new Information(item, this);
                }

                return m_Information;
            }
        }

        public JobServer JobServer
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<JobServer>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobServer");
                }

                if (m_JobServer == null)
                {
                    // The SMO value is the SQL Server Agent job server object; it is wrapped and
                    // cached the same way as the collections.
                    Microsoft.SqlServer.Management.Smo.Agent.JobServer item = GetProperty(X => X.JobServer);
                    if (item != null)
                        m_JobServer = new JobServer(item, this);
                }

                return m_JobServer;
            }
        }

        public string Language
        {
            get 
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Language");
                }

                // Not cached: each live read goes back to the SMO Server's Language property.
                return GetProperty(x => x.Language);
            }
        }

        public LanguageCollection Languages
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<LanguageCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Languages");
                }

                if (m_Languages == null)
                {
                    Microsoft.SqlServer.Management.Smo.LanguageCollection item = GetProperty(x => x.Languages);
                    if (item != null)
                        m_Languages = new LanguageCollection(item, this);
                }

                return m_Languages;
            }
        }

        public LinkedServerCollection LinkedServers
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<LinkedServerCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LinkedServers");
                }

                if (m_LinkedServers == null)
                {
                    Microsoft.SqlServer.Management.Smo.LinkedServerCollection item = GetProperty(x => x.LinkedServers);
                    if (item != null)
                        m_LinkedServers = new LinkedServerCollection(item, this);
                }

                return m_LinkedServers;
            }
        }

        public LoginCollection Logins
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<LoginCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Logins");
                }

                if (m_Logins == null)
                {
                    Microsoft.SqlServer.Management.Smo.LoginCollection item = GetProperty(x => x.Logins);
                    if (item != null)
                        m_Logins = new LoginCollection(item, this);
                }

                return m_Logins;
            }
        }

        public SqlMail Mail
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<SqlMail>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Mail");
                }

                if (m_Mail == null)
                {
                    Microsoft.SqlServer.Management.Smo.Mail.SqlMail item = GetProperty(x => x.Mail);
                    if (item != null)
                        m_Mail = new SqlMail(item, this);
                }

                return m_Mail;
            }
        }

        public string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                }

                // Not cached either. ToString relies on this getter, so printing a live Loader
                // queries SMO and printing a snapshot Loader triggers its load.
                return GetProperty(X => X.Name);
            }
        }

        public ServerRoleCollection Roles
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ServerRoleCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Roles");
                }

                if (m_Roles == null)
                {
                    if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    {
                        m_Roles = XmlSerializationHelper.GetPropertyObjectCached<ServerRoleCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Roles");
                    }
                    else
                    {
                        Microsoft.SqlServer.Management.Smo.ServerRoleCollection item = GetProperty(x => x.Roles);
                        if (item != null)
                            m_Roles = new ServerRoleCollection(item, this);
                    }
                }

                return m_Roles;
            }
        }

        public ServerAuditSpecificationCollection ServerAuditSpecifications
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ServerAuditSpecificationCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServerAuditSpecifications");
                }

                if (m_ServerAuditSpecifications == null)
                {
                    Microsoft.SqlServer.Management.Smo.ServerAuditSpecificationCollection item = GetProperty(x => x.ServerAuditSpecifications);
                    if (item != null)
                        m_ServerAuditSpecifications = new ServerAuditSpecificationCollection(item, this);
                }

                return m_ServerAuditSpecifications;
            }
        }

        public ServiceMasterKey ServiceMasterKey
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ServiceMasterKey>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceMasterKey");
                }

                if (m_ServiceMasterKey == null)
                {
                    // The wrapper is constructed around whatever GetProperty returns, and new
                    // never yields null. The field is therefore set on the first live access even
                    // when the SMO value is null.
                    ServiceMasterKey item = new ServiceMasterKey(GetProperty(x => x.ServiceMasterKey), this);
                    if (item != null)
                        m_ServiceMasterKey = item;
                }

                return m_ServiceMasterKey;
            }
        }

        public Settings Settings
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<Settings>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Settings");
                }

                if (m_Settings == null)
                {
                    Microsoft.SqlServer.Management.Smo.Settings item = GetProperty(x => x.Settings);
                    // As with Information, a null SMO value is still wrapped, so ToXml writes
                    // Settings for every live Loader.
                    m_Settings = new Settings(item, this);
                }

                return m_Settings;
            }
        }

        public SystemDataTypeCollection SystemDataTypes
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<SystemDataTypeCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SystemDataTypes");
                }

                if (m_SystemDataTypes == null)
                {
                    Microsoft.SqlServer.Management.Smo.SystemDataTypeCollection item = GetProperty(x => x.SystemDataTypes);
                    if (item != null)
                        m_SystemDataTypes = new SystemDataTypeCollection(item, this);
                }

                return m_SystemDataTypes;
            }
        }

        public SystemMessageCollection SystemMessages
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<SystemMessageCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SystemMessages");
                }

                if (m_SystemMessages == null)
                {
                    // InternalLoad reads this collection, but ToXml writes no SystemMessages
                    // element, so this getter is reached only by callers.
                    Microsoft.SqlServer.Management.Smo.SystemMessageCollection item = GetProperty(x => x.SystemMessages);
                    if (item != null)
                        m_SystemMessages = new SystemMessageCollection(item, this);
                }

                return m_SystemMessages;
            }
        }

        public DdlTriggerCollection Triggers
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<DdlTriggerCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Triggers");
                }

                if (m_Triggers == null)
                {
                    // SMO's server-level ServerDdlTriggerCollection is wrapped into the
                    // DdlTriggerCollection type.
                    Microsoft.SqlServer.Management.Smo.ServerDdlTriggerCollection item = GetProperty(x => x.Triggers);
                    if (item != null)
                        m_Triggers = new DdlTriggerCollection(item, this);
                }

                return m_Triggers;
            }
        }

        public UserDefinedMessageCollection UserDefinedMessages
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedMessageCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserDefinedMessages");
                }

                if (m_UserDefinedMessages == null)
                {
                    Microsoft.SqlServer.Management.Smo.UserDefinedMessageCollection item = GetProperty(x => x.UserDefinedMessages);
                    if (item != null)
                        m_UserDefinedMessages = new UserDefinedMessageCollection(item, this);
                }

                return m_UserDefinedMessages;
            }
        }

        public UserOptions UserOptions
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<UserOptions>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserOptions");
                }
                // Unlike Information and Settings, a null SMO value leaves this field null, and
                // ToXml's ?. then writes nothing for it.
                if (m_UserOptions == null)
                {
                    Microsoft.SqlServer.Management.Smo.UserOptions item = GetProperty(x => x.UserOptions);
                    if (item != null)
                        m_UserOptions = new UserOptions(item, this);
                }

                return m_UserOptions;
            }
        }
        #endregion

        #region public events
        /// <summary>
        /// Signature for OnException. The sender is always this Loader, and the object that failed
        /// travels in the event args.
        /// </summary>
        public delegate void ExceptionEventHandler(SqlObjectBase sender, ExceptionEventArgs e);
        public event ExceptionEventHandler OnException;
        #endregion


        #region public methods
        /// <summary>
        /// Raises OnException with this Loader as sender. With no subscribers the exception is
        /// dropped: nothing is rethrown or logged.
        /// </summary>
        internal void NotifyException(Exception Ex, SqlObjectBase Source)
        {
            if (OnException != null)
            {
                OnException(this, new ExceptionEventArgs(Ex, Source));
            }
        }

        /// <summary>
        /// Writes the whole tree to fileName as indented XML with a declaration. Parent id -1 marks
        /// the root, matching the -1 that LoadFromXml passes back to FromXml. Every getter that
        /// ToXml reaches runs, so in live mode this is where most SMO objects are actually fetched.
        /// </summary>
        public void SaveToXml(string fileName, SnapOptions options)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = false;

            // XmlWriter.Create overwrites an existing file of the same name.
            XmlWriter w = XmlWriter.Create(fileName, settings);
            this.ToXml(w, -1, options);
            w.Flush();
            w.Close();

        }

        /// <summary>
        /// Opens and disposes a fresh connection from m_ConnectionString. Any exception, from
        /// building the connection or from Open, is swallowed and reported as false. A
        /// snapshot-loaded Loader tests its empty field, not the recorded string, so it cannot open
        /// and returns false.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                using (SqlConnection con = new SqlConnection(m_ConnectionString))
                {
                    con.Open();
                    return true;
                }
            }
            catch { }

            return false;
        }
        #endregion

        #region publc overrides
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Only attaches the reader and parent id; reading waits for the first getter. With
        /// ForceLoad, the load happens now with the given options, and because InternalLoad loads
        /// only once, those options stick rather than the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Opens the file with a SnapReader and attaches it as root, parent id -1. It is public as
        /// well as used by the file constructor. On a live Loader it sets the reader, after which
        /// every getter serves snapshot values instead of the cached SMO wrappers.
        /// </summary>
        public void LoadFromXml(string fileName, SnapOptions options)
        {
            SnapReader reader = new SnapReader(fileName);
            this.FromXml(reader, options, -1);
        }

        /// <summary>
        /// Writes a SnapRoot element holding this object's own element, then each child. Each child
        /// receives this object's UniqId as its parent id, and the final WriteEndElement closes
        /// SnapRoot. Because every value is read through its getter, re-saving a snapshot-loaded
        /// Loader writes the recorded values back out.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            w.WriteStartElement("SnapRoot");

            // WriteStartElement and WriteEndElement bracket only this object's attributes; the
            // children below are written after WriteEndElement.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
            // The ConnectionString getter is used here, not the field, so a re-saved snapshot
            // keeps the recorded string instead of an empty one.
            XmlSerializationHelper.WriteAttributeString(w, "ConnectionString", this.GetValueSafe(() => this.ConnectionString));
            XmlSerializationHelper.WriteAttributeString(w, "Language", this.GetValueSafe(() => this.Language));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));

            WriteEndElement(w);

            // Urn, UserOptions, Configuration, Settings and Information are written regardless of
            // IgnoreObjectType. The ?. skips any that are null, as a live getter returns when SMO
            // yields null.
            this.Urn?.ToXml(w, this.UniqId, options);
            this.UserOptions?.ToXml(w, UniqId, options);
            this.Configuration?.ToXml(w, UniqId, options);
            this.Settings?.ToXml(w, UniqId, options);
            this.Information?.ToXml(w, UniqId, options);
            // Each remaining child is skipped when its SnapObjectType is flagged in
            // options.IgnoreObjectType. Skipping also avoids calling the getter, so that part of
            // the server is never fetched from SMO.
            if (!options.IgnoreObjectType[SnapObjectType.BACKUPDEVICE])
                this.BackupDevices?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.LINKEDSERVER])
                this.LinkedServers?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.JOBSERVER])
                this.JobServer?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.AUDIT])
                this.Audits?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SERVERAUDITSPECIFICATION])
                this.ServerAuditSpecifications?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.CREDENTIAL])
                this.Credentials?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.CRYPTOGRAPHICPROVIDER])
                this.CryptographicProviders?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.LANGUAGE])
                this.Languages?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SQLMAIL])
                this.Mail?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.FULLTEXTSERVICE])
                this.FullTextService?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.LOGIN])
                this.Logins?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SERVERROLE])
                this.Roles?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.TRIGGER])
                this.Triggers?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.USERDEFINEDMESSAGE])
                this.UserDefinedMessages?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SYSTEMDATATYPE])
                this.SystemDataTypes?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.DATABASE])
                this.Databases?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.ENDPOINT])
                this.Endpoints?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.AVAILABILITYGROUP])
                this.AvailabilityGroups?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SERVICEMASTERKEY])
                this.ServiceMasterKey?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.COLLATION])
                this.Collations?.ToXml(w, UniqId, options);
            // Properties is a base member and is written last, just before SnapRoot is closed.
            this.Properties?.ToXml(w, this.UniqId, options);
            w.WriteEndElement();
        }

        /// <summary>
        /// Returns false only when no reader is attached, which sends every getter down its live
        /// branch. Otherwise it fills the cache on the first call and returns true on that call and
        /// every later one.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;

            if (m_loaded == false)
            {
                // Set before reading. Getter calls made during the load, and all later calls, then
                // return true without starting the load again, and a load that throws part way is
                // not retried.
                m_loaded = true;

                // UniqId is the one value assigned to the object. The values below are read only
                // for the helper's cache; their results are discarded here, and the getters later
                // ask for the same keys.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ConnectionString");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Language");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");

                // Urn is requested without a factory, unlike the wrappers below.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                // Each factory given to the helper makes a wrapper with a null SMO object and this
                // Loader as parent, since a snapshot has no live server behind it.
                XmlSerializationHelper.GetPropertyObjectCached<UserOptions>(reader, this, options, "UserOptions", () => new UserOptions(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<Settings>(reader, this, options, "Settings", () => new Settings(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<Information>(reader, this, options, "Information", () => new Information(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<BackupDeviceCollection>(reader, this, options, "BackupDevices", () => new BackupDeviceCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<LinkedServerCollection>(reader, this, options, "LinkedServers", () => new LinkedServerCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<JobServer>(reader, this, options, "JobServer", () => new JobServer(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<AuditCollection>(reader, this, options, "Audits", () => new AuditCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServerAuditSpecificationCollection>(reader, this, options, "ServerAuditSpecifications", () => new ServerAuditSpecificationCollection(null, this));
                // The cast on null selects the wrapper constructor that takes the SMO collection.
                XmlSerializationHelper.GetPropertyObjectCached<CredentialCollection>(reader, this, options, "Credentials", () => new CredentialCollection((Microsoft.SqlServer.Management.Smo.CredentialCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<CryptographicProviderCollection>(reader, this, options, "CryptographicProviders", () => new CryptographicProviderCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<LanguageCollection>(reader, this, options, "Languages", () => new LanguageCollection((Microsoft.SqlServer.Management.Smo.LanguageCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlMail>(reader, this, options, "Mail", () => new SqlMail(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<FullTextService>(reader, this, options, "FullTextService", () => new FullTextService(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<LoginCollection>(reader, this, options, "Logins", () => new LoginCollection((Microsoft.SqlServer.Management.Smo.LoginCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServerRoleCollection>(reader, this, options, "Roles", () => new ServerRoleCollection((Microsoft.SqlServer.Management.Smo.ServerRoleCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DdlTriggerCollection>(reader, this, options, "Triggers", () => new DdlTriggerCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SystemMessageCollection>(reader, this, options, "SystemMessages", () => new SystemMessageCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<UserDefinedMessageCollection>(reader, this, options, "UserDefinedMessages", () => new UserDefinedMessageCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SystemDataTypeCollection>(reader, this, options, "SystemDataTypes", () => new SystemDataTypeCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DatabaseCollection>(reader, this, options, "Databases", () => new DatabaseCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<EndpointCollection>(reader, this, options, "Endpoints", () => new EndpointCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<AvailabilityGroupCollection>(reader, this, options, "AvailabilityGroups", () => new AvailabilityGroupCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServiceMasterKey>(reader, this, options, "ServiceMasterKey", () => new ServiceMasterKey(null, this));

                /* Special case - properties */
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Properties, just above, takes this Loader first and the SMO side second, the
                // reverse of the other wrappers. Collations, below, takes only the Loader,
                // matching its live getter.
                XmlSerializationHelper.GetPropertyObjectCached<Configuration>(reader, this, options, "Configuration", () => new Configuration(null, this));

                /* Special case - collations */
                XmlSerializationHelper.GetPropertyObjectCached<CollationCollection>(reader, this, options, "Collations", () => new CollationCollection(this));

            }

            return true;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Sets how SMO prefetches properties. It acts on OriginalObject, so only the live
        /// constructors call it, after base() has stored the Server. Any behaviour value other than
        /// the two handled leaves SMO's defaults untouched.
        /// </summary>
        private void Init(DefaultInitFieldsBehaviour Behaviour)
        {
            // When SMO fills Database, StoredProcedure, ExtendedStoredProcedure,
            // UserDefinedFunction or View collections, it now includes IsSystemObject in the same
            // query. This avoids a separate fetch per object when that property is read.
            if (Behaviour == DefaultInitFieldsBehaviour.Default)
            {
                this.OriginalObject.SetDefaultInitFields(typeof(Microsoft.SqlServer.Management.Smo.Database), "IsSystemObject");
                this.OriginalObject.SetDefaultInitFields(typeof(Microsoft.SqlServer.Management.Smo.StoredProcedure), "IsSystemObject");
                this.OriginalObject.SetDefaultInitFields(typeof(Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure), "IsSystemObject");
                this.OriginalObject.SetDefaultInitFields(typeof(Microsoft.SqlServer.Management.Smo.UserDefinedFunction), "IsSystemObject");
                this.OriginalObject.SetDefaultInitFields(typeof(Microsoft.SqlServer.Management.Smo.View), "IsSystemObject");
            }
            else if (Behaviour == DefaultInitFieldsBehaviour.DisableLazyLoading)
            {
                // SetDefaultInitFields(true) makes SMO load all properties of every type up front:
                // larger queries, but no per-property fetches later.
                this.OriginalObject.SetDefaultInitFields(true);
            }
        }

        /// <summary>
        /// Stores the string and creates a SqlConnection from it without opening it. A malformed
        /// string makes the SqlConnection constructor throw here, during construction of the
        /// Loader.
        /// </summary>
        private void SetConnectionString(string ConnectionString)
        {
            m_ConnectionString = ConnectionString;
            m_Connection = new SqlConnection(ConnectionString);
        }
        #endregion
    }
}
