using System;
using System.IO;
using System.Globalization;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Class providing access to linked server parameters
    /// </summary>
    public class LinkedServer : SqlObject
    {
        string catalog;
        string datasource;
        string location;
        string productname;
        string providername;
        bool collationcompatible;
        bool dataaccess;
        bool distributor;
        bool dpublisher;
        bool publisher;
        bool rpc;
        bool rpcout;
        bool subscriber;
        bool useremotecollation;
        bool lazyschemavalidation;
        string collationname;
        /// <summary>
        /// Unsigned, so Convert.ToUInt32 throws OverflowException on a negative value and Init
        /// returns false.
        /// </summary>
        uint connectiontimeout;
        uint querytimeout;
        DateTime datelastmodified;
        string providerstring;

        /// <summary>
        /// Creates new linked server instance
        /// </summary>
        public LinkedServer()
        {
            // The class is set before InitOrder runs, so the base class sees the LinkedServer
            // class during its own setup.
            objectClass = SqlObjClass.LinkedServer;
            InitOrder();
        }

        /// <summary>
        /// Returns type of current object
        /// </summary>
        public override string ObjectClassName
        {
            get
            {
                return "LinkedServer";
            }
        }

        /// <summary>
        /// Returns class of current object
        /// </summary>
        public override SqlObjClass ObjectClass
        {
            get
            {
                return SqlObjClass.LinkedServer;
            }
        }

        /// <summary>
        /// Returns EXISTS statement for current object
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes statement for creating object to specific StreamWrier
        /// </summary>
        /// <param name="script">StreamWriter where statements are written</param>
        /// <returns>True if function succeded, False otherwise</returns>
        public override bool ScriptCreate(StreamWriter script)
        {
            // Linked servers are only read, so nothing is written and success is reported.
            return true;
        }

        /// <summary>
        /// Writes statement for removing object to specific StreamWriter
        /// </summary>
        /// <param name="script">StreamWriter where statements are written</param>
        /// <returns>True if function succeded, False otherwise</returns>
        public override bool ScriptDrop(StreamWriter script)
        {
            return true;
        }
        /// <summary>
        /// Catalog of linked server 
        /// </summary>
        public string Catalog
        {
            get
            {
                return catalog;
            }
        }

        /// <summary>
        /// Source of connection
        /// </summary>
        public string DataSource
        {
            get
            {
                return datasource;
            }
        }

        /// <summary>
        /// Location of connection
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }
        }

        /// <summary>
        /// Product name of connection
        /// </summary>
        public string ProductName
        {
            get
            {
                return productname;
            }
        }

        /// <summary>
        /// Provider name of connection
        /// </summary>
        public string ProviderName
        {
            get
            {
                return providername;
            }
        }


        /// <summary>
        /// True if collation is compatible
        /// </summary>
        public bool CollationCompatible
        {
            get
            {
                return collationcompatible;
            }
        }

        /// <summary>
        /// True if data access is enabled
        /// </summary>
        public bool DataAccess
        {
            get
            {
                return dataaccess;
            }
        }

        /// <summary>
        /// True if distributor is enabled
        /// </summary>
        public bool Distributor
        {
            get
            {
                return distributor;
            }
        }

        /// <summary>
        /// True if distpubliser is enabled
        /// </summary>
        public bool DistPublisher
        {
            get
            {
                return dpublisher;
            }
        }

        /// <summary>
        /// True if publisher is enabled
        /// </summary>
        public bool Publisher
        {
            get
            {
                return publisher;
            }
        }

        /// <summary>
        /// True if rpc is enabled
        /// </summary>
        public bool Rpc
        {
            get
            {
                return rpc;
            }
        }

        /// <summary>
        /// True if rpc out is enabled
        /// </summary>
        public bool RpcOut
        {
            get
            {
                return rpcout;
            }
        }

        /// <summary>
        /// True if subscriber is enabled
        /// </summary>
        public bool Subscriber
        {
            get
            {
                return subscriber;
            }
        }

        /// <summary>
        /// Name of collation
        /// </summary>
        public string CollationName
        {
            get
            {
                return collationname;
            }
        }

        /// <summary>
        /// Timoue time of connection
        /// </summary>
        public uint ConnectionTimeout
        {
            get
            {
                return connectiontimeout;
            }
        }

        /// <summary>
        /// True if validation is enabled
        /// </summary>
        public bool LazySchemaValidation
        {
            get
            {
                return lazyschemavalidation;
            }
        }

        /// <summary>
        /// Timout time of query
        /// </summary>
        public uint QueryTimeout
        {
            get
            {
                return querytimeout;
            }
        }

        /// <summary>
        /// True if remote collation is in use
        /// </summary>
        public bool UseRemoteCollation
        {
            get
            {
                return useremotecollation;
            }
        }

        /// <summary>
        /// Date modified
        /// </summary>
        public DateTime DateLastModified
        {
            get
            {
                return datelastmodified;
            }
        }

        /// <summary>
        /// Provider string
        /// </summary>
        public string ProviderString
        {
            get
            {
                return providerstring;
            }
        }


        /// <summary>
        /// Rebuilds unique key for identification (objectClass+name)
        /// </summary>
        public override void RebuildKey()
        {
            // The key is class plus name, for example "LinkedServer.REMOTE1"; it is rebuilt after
            // Name is set.
            objectKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", ObjectClass, Name);
        }

        /// <summary>
        /// A list load reads only Name. A full reload also reads the detail columns, and all other
        /// fields keep their defaults when it is not a full reload. Errors make Init return false,
        /// and the fields already set keep their new values.
        /// </summary>
        internal bool Init(System.Data.DataRow row, bool fullReload)
        {
            try
            {
                Name = row["Name"].ToString();
                if (fullReload)
                {
                    // Convert, unlike a direct cast, accepts any numeric column type, but DBNull
                    // still throws InvalidCastException.
                    Id = Convert.ToInt32(row["Id"]);
                    catalog = row["Catalog"].ToString();
                    datasource = row["DataSource"].ToString();
                    location = row["Location"].ToString();
                    productname = row["ProductName"].ToString();
                    providername = row["ProviderName"].ToString();
                    dpublisher = Convert.ToBoolean(row["DistPublisher"], CultureInfo.InvariantCulture);
                    datelastmodified = Convert.ToDateTime(row["DateLastModified"], CultureInfo.InvariantCulture);
                    providerstring = row["ProviderString"].ToString();
                    // These columns are not in every result set, so each one is read only when it
                    // is present; otherwise false, 0 or an empty string is used.
                    collationname = (row.Table.Columns.Contains("CollationName")) ? row["CollationName"].ToString() : string.Empty;
                    collationcompatible = (row.Table.Columns.Contains("CollationCompatible")) ? Convert.ToBoolean(row["CollationCompatible"], CultureInfo.InvariantCulture) : false;
                    dataaccess = (row.Table.Columns.Contains("DataAccess")) ? Convert.ToBoolean(row["DataAccess"], CultureInfo.InvariantCulture) : false;
                    distributor = (row.Table.Columns.Contains("Distributor")) ? Convert.ToBoolean(row["Distributor"], CultureInfo.InvariantCulture) : false;
                    publisher = (row.Table.Columns.Contains("Publisher")) ? Convert.ToBoolean(row["Publisher"], CultureInfo.InvariantCulture) : false;
                    rpc = (row.Table.Columns.Contains("Rpc")) ? Convert.ToBoolean(row["Rpc"], CultureInfo.InvariantCulture) : false;
                    rpcout = (row.Table.Columns.Contains("RpcOut")) ? Convert.ToBoolean(row["RpcOut"], CultureInfo.InvariantCulture) : false;
                    useremotecollation = (row.Table.Columns.Contains("UseRemoteCollation")) ? Convert.ToBoolean(row["UseRemoteCollation"], CultureInfo.InvariantCulture) : false;
                    subscriber = (row.Table.Columns.Contains("Subscriber")) ? Convert.ToBoolean(row["Subscriber"], CultureInfo.InvariantCulture) : false;
                    // The column is named ConnectTimeout, not ConnectionTimeout.
                    connectiontimeout = (row.Table.Columns.Contains("ConnectTimeout")) ? Convert.ToUInt32(row["ConnectTimeout"], CultureInfo.InvariantCulture) : 0;
                    lazyschemavalidation = (row.Table.Columns.Contains("LazySchemaValidation")) ? Convert.ToBoolean(row["LazySchemaValidation"], CultureInfo.InvariantCulture) : false;
                    querytimeout = (row.Table.Columns.Contains("QueryTimeout")) ? Convert.ToUInt32(row["QueryTimeout"], CultureInfo.InvariantCulture) : 0;
                }
                RebuildKey();
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (NullReferenceException)
            {
                return false;
            }
        }
    }
}
