using SelsaRen.Common.Documenter.Helpers;
using System;
using System.Xml;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// A class that encapsulates MS SQL Server reading
    /// </summary>
    internal class ServerLoaderDatasource : DataSource, IComparable<ServerLoaderDatasource>, IDisposable
    {
        private bool m_storeEncryptedPassword;

        /// <summary>
        /// True if configuration is to be read.
        /// </summary>
        public bool Configuration { get; set; }

        /// <summary>
        /// Returns Connection Options from project file.
        /// </summary>
        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        /// <summary>
        /// True if instance information is to be read.
        /// </summary>
        public bool Information { get; set; }

        /// <summary>
        /// Instance of Loader class
        /// </summary>
        public Loader Loader { get; set; }

        /// <summary>
        /// Username for login.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Password for logging.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Instance name of the SQL server
        /// Can be both local or remote
        /// Returns: Instance name
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// True if settings is to be read.
        /// </summary>
        public bool Settings { get; set; }

        /// <summary>
        /// Server metadata reader snapshot file name that reads SQL Server metadata offline.
        /// </summary>
        public string SnapshotFileName { get; set; }

        /// <summary>
        /// This flag is used to determine should the connection to the server be made using NT statement of operation or through MS SQL account.
        /// </summary>
        public bool TrustedConnection { get; set; }

        /// <summary>
        /// True if user options is to be read.
        /// </summary>
        public bool UserOptions { get; set; }

        /// <summary>
        /// Perform comparione between instanceinformation object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(ServerLoaderDatasource other)
        {
            // Orders instances by server name with an ordinal comparison, so the order is
            // case-sensitive and does not depend on the current culture.
            return string.CompareOrdinal(Server, other.Server);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Nothing is released here. The call only stops a finalizer from running for this
            // instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Kept so callers can clear every datasource type the same way. This type holds no static
        /// lists, so there is nothing to clear.
        /// </summary>
        public static void ClearServerAndDatabaseLists()
        {
        }

        /// <summary>
        /// Drops the connection details and the loader reference once generation is done, so the
        /// password does not stay in memory on this object.
        /// </summary>
        internal override void FinalizeDatasource()
        {
            this.Server = null;
            this.Login = null;
            this.Password = null;
            this.Loader = null;
            this.Server = null;
        }

        /// <summary>
        /// A snapshot file name takes precedence. When it is null or empty, the loader connects
        /// live using a connection string built from this object's settings. Otherwise it reads the
        /// metadata offline from the snapshot.
        /// </summary>
        internal override void InitializeDatasource(DocumentGenerator generator)
        {

            if (string.IsNullOrEmpty(SnapshotFileName))
            {
                this.Loader = new Loader(GeneralHelper.GetConnectionString(this));
            }
            else
            {
                this.Loader = new Loader(SnapshotFileName, SnapOptions.OptionsTemplateDefault);
            }
        }

        //  <Server>
        //      <Properties
        //              Server="localhost\SQL2005"
        //              TrustedConnection="True"
        //      />
        //      <InstanceInfo
        //              InstanceInfoName="Configuration" 
        //      />
        //      <InstanceInfo
        //              InstanceInfoName="Information" 
        //      />
        //  </Server>
        internal override void LoadFromXml(XmlNode node)
        {
            // Each child is cast to XmlElement, so a comment or text node under the server node
            // throws InvalidCastException. Elements with unknown names are ignored.
            foreach (XmlElement opt in node.ChildNodes)
            {
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:

                        // bool.Parse accepts only "True" or "False", in any case. A missing
                        // attribute gives a NullReferenceException, and any other value gives a
                        // FormatException.
                        TrustedConnection = bool.Parse(opt.Attributes[XmlTags.TRUSTEDCONNECTION].Value);
                        
                        this.m_storeEncryptedPassword = bool.Parse(opt.Attributes[XmlTags.STOREENCRYPEDPASSWORD].Value);

                        // The PASSWORD, LOGIN and SERVER attributes must all be present, even for
                        // a trusted connection. A missing one throws.
                        this.Password = opt.Attributes[SelsaRen.Common.Misc.XmlTags.PASSWORD].Value;
                        this.Login = opt.Attributes[SelsaRen.Common.Misc.XmlTags.LOGIN].Value;
                        this.Server = opt.Attributes[SelsaRen.Common.Misc.XmlTags.SERVER].Value;

                        // The snapshot attribute is optional. When it is absent, SnapshotFileName
                        // is null and InitializeDatasource connects live.
                        this.SnapshotFileName = opt.Attributes[XmlTags.SNAPSHOTFILENAME]?.Value;

						//Decrypt password
                        this.Password = Crypto.Decrypt(this.Password);
                        break;

                    // Each InstanceInfo element switches on one section. Unknown names are
                    // ignored, and a repeated name only sets the same flag again.
                    case XmlTags.INSTANCEINFO:

                        switch (opt.Attributes[XmlTags.INSTANCEINFONAME].Value)
                        {
                            case "Configuration":
                                Configuration = true;
                                break;
                            case "Information":
                                Information = true;
                                break;
                            case "Settings":
                                Settings = true;
                                break;
                            case "User options":
                                UserOptions = true;
                                break;
                        }
                        break;
                }

            }
        }
    }
}
