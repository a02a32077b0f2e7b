/*
 * Holds the settings of one source control link and serializes them to XML, some as attributes and
 * others as elements. The constructor calls Reset, which sets empty strings and the default flags.
 * Init copies another link's values straight into the fields. Most string setters pass through
 * Trim, which turns null into an empty string. The plain password is never serialized directly:
 * EncryptedPassword writes it encrypted, under the element name Password, only when
 * StoreEncryptedPassword is set. ConnectionString joins the settings into a key=value string whose
 * shape depends on SourceControlType. IsConnectionEqual decides whether two links point at the
 * same place.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.Common.SC
{
    public class ScConnectionInfo : PropertyNotificationObject, ISCConnectionInfo
    {
        #region private members...
        private string m_sourceControlType;
        private string m_server;
        private string m_userName;
        private string m_keyPath;
        /// <summary>
        /// Kept in plain text in memory; only EncryptedPassword hands out an encrypted form.
        /// </summary>
        private string m_password;
        private string m_repository;
        private string m_branch;
        private string m_projectPath;
        private string m_label;
        private string m_passphrase;
        private bool m_storeEncryptedPassword;
        private bool m_tfsPolicyChecked;
        private string m_auxProjectPath;
        private bool m_isNative;
        private DatabaseModel m_databaseModel;
        private string m_depot;
        private string m_workspace;
        private string m_lastChangesFolder;
        private string m_sourceControlFolder;
        private string m_workingFolder;
        private string m_databaseForSysObjects;
        private string m_customScriptsFolderLocation;
        private bool m_isAzure;
        private bool m_isAmazon;
        private RepositoryType m_repositoryType;
        #endregion private members

        public ScConnectionInfo()
        {
            // Reset leaves IsNative true and DatabaseModel set to DedicatedDatabaseModel, so a
            // fresh object is not all zeros.
            Reset();
        }

        #region public properties...
        [XmlAttribute]
        public string SourceControlType
        {
            get => m_sourceControlType;
            // For example, "  Git " is stored as "Git", and null is stored as "".
            set => m_sourceControlType = Trim(value);
        }

        [XmlAttribute]
        public bool TfsPolicyChecked
        {
            get => m_tfsPolicyChecked;
            set => m_tfsPolicyChecked = value;
        }

        /// <summary>
        /// Unlike UserName, Server and Label are stored without trimming. With DefaultValue(""),
        /// XmlSerializer leaves the element out whenever the value is empty.
        /// </summary>
        [DefaultValue("")]
        public string Server { get => m_server;  set => m_server = value; }

        public string UserName { get => m_userName; set => m_userName = Trim(value); }

        public string KeyPairPath { get => m_keyPath; set => m_keyPath = Trim(value); }

        /// <summary>
        /// Excluded from XML so the clear text is never written; EncryptedPassword carries it
        /// instead.
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get => m_password;
            set => m_password = value;
        }

        [XmlIgnore]
        public string Passphrase
        {
            get => m_passphrase;
            set => m_passphrase = Trim(value);
        }

        [DefaultValue("")]
        [XmlElement("Password")]
        public string EncryptedPassword
        {
            get
            {
                // Returns an empty string when storing is off, the password is empty, or
                // Crypto2.Encrypt throws. Because of the DefaultValue("") above, no Password
                // element is then written at all.
                if (m_storeEncryptedPassword && !string.IsNullOrEmpty(m_password))
                {
                    try
                    {
                        return Crypto2.Encrypt(Password);
                    }
                    catch (Exception)
                    {
                        //swallow it till a better times
                    }
                }
                return string.Empty;
            }
            set
            {
                // An empty or missing element keeps whatever password is already held instead of
                // clearing it.
                if (string.IsNullOrEmpty(value))
                    return;

                try
                {
                    // This setter ignores StoreEncryptedPassword. If Decrypt throws, m_password
                    // keeps its previous value.
                    m_password = Crypto2.Decrypt(value);
                }
                catch (Exception)
                {
                    //swallow it till a better times
                }
            }
        }

        [DefaultValue("")]
        public string Repository { get => m_repository; set => m_repository = Trim(value); }

        [DefaultValue("")]
        public string Branch { get => m_branch; set => m_branch = Trim(value); }

        public string ProjectPath { get => m_projectPath; set => m_projectPath = Trim(value); }

        [DefaultValue("")]
        public string Label { get => m_label; set => m_label = value; }

        [DefaultValue(false)]
        public bool StoreEncryptedPassword { get => m_storeEncryptedPassword; set => m_storeEncryptedPassword = value; }

        [DefaultValue("")]
        public string AuxProjectPath { get => m_auxProjectPath; set => m_auxProjectPath = Trim(value); }

        [XmlAttribute]
        public bool IsNative { get => m_isNative; set => m_isNative = value; }

        [XmlAttribute]
        public DatabaseModel DatabaseModel { get => m_databaseModel; set => m_databaseModel = value; }

        [XmlAttribute]
        public RepositoryType RepositoryType { get => m_repositoryType; set => m_repositoryType = value; }
         
        public string Workspace { get => m_workspace; set => m_workspace = Trim(value); }

        public string Depot { get => m_depot; set => m_depot = value; }

        /// <summary>
        /// The branch is picked by exact, case-sensitive match on the type name. Each value goes
        /// into the string as it is, with no escaping, so a ';' or '=' inside a password ends up in
        /// the result unchanged.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (m_sourceControlType == "Perforce")
                {
                    return string.Format("url={0};login={1};password={2};repository={3};workspace={4}",
                        Server, UserName, Password, Depot, Workspace);
                }
                else if (m_sourceControlType == "Team Foundation Server")
                {
                    return string.Format("url={0};login={1};password={2};branch={3};project={4}", Server,
                        UserName, Password, Branch, ProjectPath);
                }
                else if (m_sourceControlType == "Git")
                {
                    return string.Format(
                        "url={0};login={1};password={2};passphrase={3};repository={4};branch={5};keypairpath={6}",
                        Server, UserName, Password, Passphrase, Repository, Branch, KeyPairPath);
                }
                else if (m_sourceControlType == "Subversion")
                {
                    // remove trailing slash
                    string repository = Repository.TrimEnd(new char[] { '/' });
                    // remove dollar sign if any
                    repository = repository.Replace("$", string.Empty);
                    // Example: Repository "$/proj/" has its trailing '/' trimmed to "$/proj", then
                    // its '$' removed to "/proj".
                    return string.Format("url={0};login={1};password={2};repository={3};branch={4}",
                        Server, UserName, Password, repository, Branch);
                }
                else if (m_sourceControlType == "Mercurial")
                    return string.Format("url={0};login={1};password={2};repository={3};keypairpath={4}", Server,
                        UserName, Password, Repository, KeyPairPath);
                else
                {
                    // Used for an empty type and for any name not matched above.
                    return string.Format("url={0};login={1};password={2};repository={3}", Server,
                        UserName, Password, Repository);
                }
            }
        }

        public string LastChangesFolder { get => m_lastChangesFolder; set => m_lastChangesFolder = value; }

        public string SourceControlFolder { get => m_sourceControlFolder; set => m_sourceControlFolder = value; }

        public string WorkingFolder { get => m_workingFolder; set => m_workingFolder = value; }

        public string CustomScriptsFolderLocation
        {
            get => m_customScriptsFolderLocation;
            set
            {
                var old = m_customScriptsFolderLocation;
                m_customScriptsFolderLocation = value;
                // Within this class, this is the only setter that raises a change notification,
                // passing both the old and the new value.
                OnPropertyChanged(nameof(CustomScriptsFolderLocation), old, m_customScriptsFolderLocation);
            }
        }

        public string DatabaseForSysObjects
        {
            get => m_databaseForSysObjects;

            set
            {
                // "master" becomes "[master]", while "[db]", "" and null are kept as they are.
                // Only the first character is checked, so "[abc" is also left unchanged.
                if (String.IsNullOrEmpty(value) || value.StartsWith("["))
                    m_databaseForSysObjects = value;
                else
                    m_databaseForSysObjects = "[" + value + "]";
            }
        }

        public bool IsAzure
        {
            get => m_isAzure;
            set => m_isAzure = value;
        }

        public bool IsAmazon
        {
            get => m_isAmazon;
            set => m_isAmazon = value;
        } 
        #endregion public properties

        #region public methods...
        public void Reset()
        {
            m_sourceControlType = string.Empty;
            m_tfsPolicyChecked = false;
            m_server = string.Empty;
            m_userName = string.Empty;
            m_keyPath = string.Empty;
            m_password = string.Empty;
            m_passphrase = string.Empty;
            m_repository = string.Empty;
            m_projectPath = string.Empty;
            m_depot = string.Empty;
            m_workspace = string.Empty;
            m_label = string.Empty;
            m_storeEncryptedPassword = false;
            m_auxProjectPath = string.Empty;
            m_isNative = true;
            m_databaseModel = DatabaseModel.DedicatedDatabaseModel;
            m_workingFolder = string.Empty;
            m_lastChangesFolder = string.Empty;
            m_sourceControlFolder = string.Empty;
            m_databaseForSysObjects = string.Empty;
            m_customScriptsFolderLocation = string.Empty;
            m_isAzure = false;
            m_isAmazon = false;
        }

        public void Init(ISCConnectionInfo anotherInfo, bool isAzure, bool isAmazon)
        {
            // The exception is thrown without a parameter name.
            if (anotherInfo == null)
                throw new ArgumentNullException();

            // These assignments write to the fields directly, bypassing the setters, so the copied
            // values are not trimmed or bracketed and no change notification is raised.
            m_auxProjectPath = anotherInfo.AuxProjectPath;
            m_isNative = anotherInfo.IsNative;
            m_databaseModel = anotherInfo.DatabaseModel;
            m_label = anotherInfo.Label;
            m_password = anotherInfo.Password;
            m_projectPath = anotherInfo.ProjectPath;
            m_repository = anotherInfo.Repository;
            m_server = anotherInfo.Server;
            m_branch = anotherInfo.Branch;
            m_depot = anotherInfo.Depot;
            m_workspace = anotherInfo.Workspace;
            m_sourceControlType = anotherInfo.SourceControlType;
            m_tfsPolicyChecked = anotherInfo.TfsPolicyChecked;
            m_storeEncryptedPassword = anotherInfo.StoreEncryptedPassword;
            m_userName = anotherInfo.UserName;
            m_keyPath = anotherInfo.KeyPairPath;
            m_workingFolder = anotherInfo.WorkingFolder;
            m_lastChangesFolder = anotherInfo.LastChangesFolder;
            m_sourceControlFolder = anotherInfo.SourceControlFolder;
            m_databaseForSysObjects = anotherInfo.DatabaseForSysObjects;
            m_customScriptsFolderLocation = anotherInfo.CustomScriptsFolderLocation;
            // Unlike every other value here, the two cloud flags come from the arguments, not from
            // anotherInfo.
            m_isAzure = isAzure;
            m_isAmazon = isAmazon;
            m_repositoryType = anotherInfo.RepositoryType;
            m_passphrase = anotherInfo.Passphrase;
        }
        #endregion public methods

        #region private methods...
        private static string Trim(string text)
        {
            // Null and "" both become "", so the trimming setters never store null.
            if (!string.IsNullOrEmpty(text))
            {
                return text.Trim();
            }

            return string.Empty;
        }

        public bool IsConnectionEqual(ISCConnectionInfo c2)
        {
            return IsConnectionEqual(this, c2);
        }

        public static bool IsConnectionEqual(ISCConnectionInfo c1, ISCConnectionInfo c2)
        {
            // Both arguments must be non-null, because their properties are read straight away.
            // The link kind must match before any field is compared.
            if (c1.IsNative != c2.IsNative)
                return false;

            // All comparisons are ordinal and case-sensitive, so "Git" and "git" differ, and null
            // does not equal "".
            if (string.Compare(c1.SourceControlType, c2.SourceControlType, StringComparison.Ordinal) != 0 ||
                string.Compare(c1.ProjectPath, c2.ProjectPath, StringComparison.Ordinal) != 0 ||
                string.Compare(c1.SourceControlFolder, c2.SourceControlFolder, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (c1.IsNative)
            {
                // Native links must also match on server, credentials, repository and label.
                // Branch, Depot, Workspace and the working folders are never compared.
                if (string.Compare(c1.Server, c2.Server, StringComparison.Ordinal) != 0 ||
                    string.Compare(c1.UserName, c2.UserName, StringComparison.Ordinal) != 0 ||
                    string.Compare(c1.Password, c2.Password, StringComparison.Ordinal) != 0 ||
                    string.Compare(c1.Repository, c2.Repository, StringComparison.Ordinal) != 0 ||
                    string.Compare(c1.Label, c2.Label, StringComparison.Ordinal) != 0)
                {
                    return false;
                }
            }
            else
            {
                // For a non-native link, AuxProjectPath is the only extra field that must match.
                if (string.Compare(c1.AuxProjectPath, c2.AuxProjectPath, StringComparison.Ordinal) != 0)
                    return false;
            }

            return true;
        }
        #endregion private methods
    }
}
