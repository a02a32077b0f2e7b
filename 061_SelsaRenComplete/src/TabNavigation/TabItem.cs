using SelsaRen.Complete.Helpers;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Complete.TabNavigation
{
    /// <summary>
    /// Tab item that holds all information about each individual tab
    /// </summary>
    public class TabItem : IComparer<TabItem>
    {
        #region Constructors

        /// <summary>
        /// TabItem empty ctor
        /// </summary>
        public TabItem()
        {
        }

        /// <summary>
        /// Creates an instance of the TabItem and fills out all the properties
        /// </summary>
        /// <param name="uniqueTabKey">Unique Tab Key</param>
        /// <param name="serverName">Server name to connect</param>
        /// <param name="databaseName">Database Name</param>
        /// <param name="authType">Authentication Type</param>
        /// <param name="authMethod">Authentication method</param>
        /// <param name="userName">User Name</param>
        /// <param name="password"></param>
        /// <param name="serverType">Server Type</param>
        /// <param name="caption">Tab Caption</param>
        /// <param name="fullName">Full name for the XML file</param>
        /// <param name="createdDate">XML Created Date</param>
        /// <param name="queryText">Query text in editor to restore</param>
        public TabItem(string uniqueTabKey, string serverName, string databaseName, bool authType,
            SqlAuthenticationMethod authMethod, string userName, string password, string serverType, string caption,
            string fullName, DateTime createdDate, string queryText)
        {
            // The password is held in plain form. Only the PasswordEncrypted property writes it
            // encrypted.
            m_uniqueTabKey = uniqueTabKey;
            m_serverName = serverName;
            m_databaseName = databaseName;
            m_authType = authType;
            m_authMethod = authMethod;
            m_username = userName;
            m_password = password;
            m_serverType = serverType;
            m_caption = caption;
            m_fullName = fullName;
            m_createdDate = createdDate;
            m_queryText = queryText;
        }

        #endregion //Constructors

        #region Db Properties

        //Authentication method
        [XmlElement("AuthenticationMethod")]
        public SqlAuthenticationMethod AuthMethod
        {
            // XmlSerializer writes the enum member name, so renaming SqlAuthenticationMethod
            // members would break reading saved tabs.
            get { return m_authMethod; }
            set { m_authMethod = value; }
        }

        //Authentication type
        [XmlElement("AuthenticationType")]
        public bool AuthType
        {
            get { return m_authType; }
            set { m_authType = value; }
        }
        
        //Tab caption
        [XmlElement("Caption")]
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        //XML created date
        [XmlElement("CreatedDate")]
        public DateTime CreatedDate
        {
            get { return m_createdDate; }
            set { m_createdDate = value; }
        }

        //Database name
        [XmlElement("DatabaseName")]
        public string DatabaseName
        {
            get { return m_databaseName; }
            set { m_databaseName = value; }
        }

        //Full XML name
        [XmlElement("FullName")]
        public string FullName
        {
            get { return m_fullName; }
            set { m_fullName = value; }
        }

        //Database Password
        [XmlIgnore]
        public string Password
        {
            // Not written to XML itself; it is saved and restored through PasswordEncrypted.
            get { return m_password; }
            set { m_password = value; }
        }

        //Database Password encrypted XML property
        [XmlElement("Password")]
        public string PasswordEncrypted
        {
            // Each read encrypts again, so serializing writes ciphertext under the "Password"
            // element, and loading decrypts it back into the plain field.
            get { return s_encrypter.EncryptToString(m_password); } //Encrypting password
            set
            {
                m_password = s_encrypter.DecryptString(value);
            } //Decrypting password
        }
        
        // Path to XML
        [XmlIgnore]
        public string PathToXml
        {
            // Not serialized, so after loading it has to be set again by the caller.
            get { return m_pathToXml; }
            set { m_pathToXml = value; }
        }

        //Path to XML folder
        [XmlIgnore]
        public string PathToXmlFolder
        {
            // Not serialized either, and it must be re-set after loading.
            get { return m_pathToXmlFolder; }
            set { m_pathToXmlFolder = value; }
        }

        //Query text
        [XmlIgnore]
        public string QueryText
        {
            get { return m_queryText; }
            set { m_queryText = value; }
        }

        //Query text CDATA[this is needed to be wrapped with CDATA, if we want to keep carriege return in XML]
        [XmlElement("QueryText")]
        public XmlCDataSection QueryTextCDATA
        {
            // CDATA keeps line breaks and characters such as '<' exactly as typed. The new
            // XmlDocument only serves as a factory for the section.
            get { return new XmlDocument().CreateCDataSection(QueryText); }
            // Called only when the QueryText element is present in the file; otherwise QueryText
            // keeps its current value.
            set { QueryText = value.Value; }
        }

        //Server name
        [XmlElement("ServerName")]
        public string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        //Server type
        [XmlElement("ServerType")]
        public string ServerType
        {
            get { return m_serverType; }
            set { m_serverType = value; }
        }
        
        //Unique Tab Key
        [XmlElement("UniqueTabKey")]
        public string UniqueTabKey
        {
            get { return m_uniqueTabKey; }
            set { m_uniqueTabKey = value; }
        }

        //Database UserName
        [XmlElement("UserName")]
        public string Username
        {
            get { return m_username; }
            set { m_username = value; }
        }

        #endregion //Properties

        #region Interface implem

        /// <summary>
        /// Implementation of the IComparer for sorting single instances
        /// </summary>
        public int Compare(TabItem x, TabItem y)
        {
            // Orders by CreatedDate with the oldest first, reducing the result to -1, 0 or 1.
            // DateTime.Compare looks only at ticks and ignores Kind. A null x or y throws.
            var comparedResult = DateTime.Compare(x.CreatedDate, y.CreatedDate);
            if (comparedResult < 0)
                return -1;
            if (comparedResult == 0)
                return 0;

            return 1;
        }

        #endregion //Interface implem

        #region Private fields

        private SqlAuthenticationMethod m_authMethod;
        private bool m_authType;
        private string m_caption;
        private DateTime m_createdDate;
        private string m_databaseName;
        private string m_fullName;
        private string m_pathToXml;
        private string m_pathToXmlFolder;
        private string m_queryText;
        private string m_serverName;
        private string m_serverType;
        private string m_uniqueTabKey;
        /// <summary>
        /// User name and password start as empty strings rather than null.
        /// </summary>
        private string m_password = "";
        private string m_username = "";

        //Encrypter
        private static readonly EncryptionHelper s_encrypter = new EncryptionHelper();

        #endregion //Private fields
    }
}
