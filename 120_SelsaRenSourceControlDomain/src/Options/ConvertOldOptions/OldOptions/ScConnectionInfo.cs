using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// Old connection settings read from XML so earlier options can be converted. String setters
    /// pass through Trim, so a null or empty value is stored as an empty string, never null.
    /// </summary>
    public class ScConnectionInfo
    {
        private string m_auxProjectPath;
        private string m_branch;
        private string m_databaseForSysObjects;
        private string m_keyPath;
        private string m_passphrase;
        private string m_projectPath;
        private string m_repository;
        private string m_sourceControlType;
        private string m_userName;
        private string m_workspace;

        [XmlIgnore]
        public string Passphrase
        {
            get { return m_passphrase; }

            // Passphrase is marked XmlIgnore, so it is never written to or read from the XML.
            set { m_passphrase = Trim(value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScConnectionInfo"/> class.
        /// </summary>
        public ScConnectionInfo() { }

        /// <summary>
        /// Gets or sets the auxiliary source control folder location.
        /// Need for Git
        /// </summary>
        /// <value>The auxiliary source control folder.</value>
        [DefaultValue("")]
        public string AuxProjectPath
        {
            get { return m_auxProjectPath; }
            set { m_auxProjectPath = Trim(value); }
        }

        /// <summary>
        /// Source control repository and server connection branch
        /// </summary>
        [DefaultValue("")]
        public string Branch
        {
            get { return m_branch; }
            set { m_branch = Trim(value); }
        }

        ///<summary>
        ///Path for storing scripts with unsupported commands
        ///</summary>
        public string CustomScriptsFolderLocation { get; set; }

        /// <summary>
        /// System objects would be added to source control
        /// from the specified system database
        /// </summary>
        public string DatabaseForSysObjects
        {
            get { return m_databaseForSysObjects; }
            set
            {
                // Wraps the name in brackets unless it already starts with one, e.g. "master"
                // becomes "[master]". Null and empty are kept as given, and a name already
                // starting with "[" is not checked for a closing bracket.
                m_databaseForSysObjects = (String.IsNullOrEmpty(value) || value.StartsWith("[")) ? value : "[" + value + "]";
            }
        }

        /// <summary>
        /// Source control repository and server database model
        /// </summary>
        [XmlAttribute]
        public DatabaseModel DatabaseModel { get; set; }

        ///<summary>
        ///Perforce sc system depot
        ///</summary>
        public string Depot { get; set; }

        /// <summary>
        /// Gets or sets the _password.
        /// </summary>
        [XmlElement("Password")]
        [DefaultValue("")]
        public string EncryptedPassword
        {
            get
            {
                // Writes an empty string unless encryption is switched on and a password exists.
                // If Encrypt throws, the failure is swallowed and an empty string is written, so
                // the password is lost from the XML.
                if (StoreEncryptedPassword && !String.IsNullOrEmpty(Password))
                {
                    try
                    { return Crypto2.Encrypt(Password); }

                    // password can be encrypted or not - Encrypt() can throw exception
                    catch (Exception) { }
                }

                return string.Empty;
            }
            set
            {
                // An empty element leaves Password unchanged rather than clearing it.
                if (String.IsNullOrEmpty(value))
                    return;
                try
                {
                    // If Decrypt throws, Password keeps its previous value with no error.
                    Password = Crypto2.Decrypt(value);
                }
                catch (Exception)
                { 
                    // password can be encrypted or not - Decrypt() can throw exception
                }
            }
        }

        /// <summary>
        /// Only the encrypted form is serialized, under the element name "Password".
        /// </summary>
        [XmlIgnore]
        public string Password { get; set; }

        public bool IsAmazon { get; set; }

        public bool IsAzure { get; set; }

        /// <summary>
        /// Checks is distributed source control system
        /// </summary>
        public bool IsSCSystemDistributed
        {
            get
            {
                // Throws NullReferenceException if SourceControlType is null. The Trim setter
                // never stores null, but the field starts as null until the setter runs. The match
                // is case-sensitive and partial, so any type name containing "Git" counts.
                return SourceControlType.Contains("Git") || SourceControlType.Contains("Mercurial");
            }
        }

        /// <summary>
        /// Gets or sets the key path.
        /// </summary>
        /// <value>The key path.</value>
        public string KeyPairPath
        {
            get { return m_keyPath; }
            set { m_keyPath = Trim(value); }
        }

        /// <summary>
        /// Source control repository and server connection label.
        /// </summary>
        [DefaultValue("")]
        public string Label { get; set; }

        ///<summary>
        ///Path to the last changes exported terminally
        ///</summary>
        public string LastChangesFolder { get; set; }

        /// <summary>
        /// Gets or sets the project path.
        /// </summary>
        /// <value>The project path.</value>
        public string ProjectPath
        {
            get { return m_projectPath; }
            set { m_projectPath = Trim(value); }
        }

        /// <summary>
        /// Source control repository name.
        /// </summary>
        [DefaultValue("")]
        public string Repository
        {
            get { return m_repository; }
            set { m_repository = Trim(value); }
        }

        [XmlAttribute]
        public RepositoryType RepositoryType { get; set; }

        [DefaultValue("")]
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the source control folder.
        /// </summary>
        /// <value>The source control folder.</value>
        public string SourceControlFolder { get; set; }

        /// <summary>
        /// Source control type ID.
        /// </summary>
        [XmlAttribute]
        public string SourceControlType
        {
            get { return m_sourceControlType; }
            set { m_sourceControlType = Trim(value); }
        }

        /// <summary>
        /// Indicate that the password will be stored encrypted.
        /// </summary>
        [DefaultValue(false)]
        public bool StoreEncryptedPassword { get; set; }

        [XmlAttribute]
        public bool TfsPolicyChecked { get; set; }

        /// <summary>
        /// Gets or sets the _user name.
        /// </summary>
        /// <value>The name of the _user.</value>
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = Trim(value); }
        }

        ///<summary>
        ///Path to the folder where object scripts will be store locally for offline work
        ///</summary>
        public string WorkingFolder { get; set; }

        /// <summary>
        /// Source control workspace.
        /// </summary>
        public string Workspace
        {
            get { return m_workspace; }
            set { m_workspace = Trim(value); }
        }

        private static string Trim(string text)
        {
            // Whitespace-only text trims to an empty string.
            return !String.IsNullOrEmpty(text) ? text.Trim() : String.Empty;
        }
    }
}
