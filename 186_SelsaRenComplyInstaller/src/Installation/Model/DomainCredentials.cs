using System;
using System.Collections.Generic;
using System.Security.Principal;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Installer.Installation.Model
{
    public class DomainCredentials
    {
        #region Nested type: AccountTypes

        public enum AccountTypes
        {
            AccountNetworkService = 0x00, //Predefined, do not change
            AccountOther = 0x01, //Predefined, do not change
        }

        #endregion

        private const string NETWORK_SERVICE_FULL_NAME = "Network Service";
        private const string NT_AUTHORITY_FULL_NAME = "NT AUTHORITY";
        #region Domain Credentials

        /// <summary>
        /// Defaults to AccountOther, so a new instance has no username or domain until they are
        /// set.
        /// </summary>
        private AccountTypes m_accountType = AccountTypes.AccountOther;

        public DomainCredentials()
        {
            // Every new instance, WebCredentials included, starts with CreateSqlLogin set to true.
            CreateSqlLogin = true;
        }

        public AccountTypes AccountType
        {
            get { return m_accountType; }
            // Only a switch to Network Service overwrites the other fields; switching back to
            // AccountOther keeps the Network Service values until they are set again.
            set
            {
                m_accountType = value;
                if (m_accountType == AccountTypes.AccountNetworkService)
                {
                    Username = NETWORK_SERVICE_FULL_NAME;
                    Domain = NT_AUTHORITY_FULL_NAME;
                    Password = string.Empty;
                }
            }
        }

        public bool CreateSqlLogin { get; set; }

        private string m_username;
        private List<Tuple<AccountTypes, string>> m_predefinedAccount;
        /// <summary>
        /// Built on the first read and cached, pairing each account type with its display caption.
        /// </summary>
        public IEnumerable<Tuple<AccountTypes, string>> PredefinedAccount
        {
            get
            {
                if (m_predefinedAccount == null)
                {
                    m_predefinedAccount = new List<Tuple<AccountTypes, string>>
                                          {
                                              Tuple.Create(AccountTypes.AccountNetworkService, Installer.Wizardry.Resources.InstallerStrings.AccountTypeNetworkService),
                                              Tuple.Create(AccountTypes.AccountOther, Installer.Wizardry.Resources.InstallerStrings.AccountTypeOther)
                                          };
                }

                return m_predefinedAccount;
            }
        }

        public string Domain { get; set; }

        public string FullCredentialsName
        {
            get
            {
                string domain = Domain;
				if (string.IsNullOrEmpty(domain))
				{
                    domain = Environment.MachineName;
				}
                return string.Format("{0}\\{1}", domain, Username);
            }
        }

        public string Password { get; set; }

        public string Username
        {
            get { return m_username; }
            set
            {
                string[] parts = value.Split(@"\".ToCharArray());
                if (parts.Length > 1)
                {
                    Domain = parts[0];
                    m_username = parts[1];
                }
                else
                {
                    m_username = value;
                }
            }
        }

        /// <summary>
        /// The short form must match "Network Service" exactly, including case, while the qualified
        /// form "NT AUTHORITY\Network Service" is compared ignoring case.
        /// </summary>
        internal static bool IsUsernameNetworkService(string username)
        {
            return !username.IsNullOrWhiteSpace() &&
                (string.Compare(username, NETWORK_SERVICE_FULL_NAME) == 0
                || string.Compare(username, GetNetworkServiceUsername(), StringComparison.InvariantCultureIgnoreCase) == 0);
        }
        public static string GetNetworkServiceUsername()
        {
            return "{0}\\{1}".FormatWith(NT_AUTHORITY_FULL_NAME, NETWORK_SERVICE_FULL_NAME);
        }

        public static DomainCredentials GetCurrentUserCredentials()
        {
            return new DomainCredentials {Username = Environment.UserName, Domain = GetDomainName()};
        }

        /// <summary>
        /// Returns the user's domain only when it differs from the machine name, ignoring case. A
        /// local account, whose domain equals the machine name, yields an empty string.
        /// </summary>
        public static string GetDomainName()
        {
            if (String.Compare(Environment.MachineName, Environment.UserDomainName, true) != 0)
            {
                return Environment.UserDomainName;
            }

            return "";
        }

        /// <summary>
        /// Goes through the AccountType setter, so the username, domain and empty password are
        /// filled in one place.
        /// </summary>
        internal static DomainCredentials GetNetworkServiceCredentials()
        {
            return new DomainCredentials {AccountType = AccountTypes.AccountNetworkService};
        }

        #endregion
    }

    public class WebCredentials : DomainCredentials
    {
        #region Constructor

        public WebCredentials(string username, string domain, string password)
        {
            Username = username;
            Domain = domain;
            Password = password;
        }

        public WebCredentials()
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Hides the base factory with new so the result is typed as WebCredentials; a call written
        /// as DomainCredentials.GetCurrentUserCredentials still returns the base type.
        /// </summary>
        static public new WebCredentials GetCurrentUserCredentials()
        {
            return new WebCredentials { Username = Environment.UserName, Domain = DomainCredentials.GetDomainName() };
        }

        #endregion
    }
}
