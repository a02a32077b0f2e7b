using System;
using System.Collections.Generic;
using SelsaRen.Comply.Installer.Wizardry.Resources;

namespace SelsaRen.Comply.Installer.Installation.Model
{
    public class DomainCredentials
    {
        private const string NETWORK_SERVICE_FULL_NAME = "Network Service";
        private const string NT_AUTHORITY_FULL_NAME = "NT AUTHORITY";

        private string m_username;
        private List<Tuple<AccountTypes, string>> m_predefinedAccount;
        private AccountTypes m_accountType = AccountTypes.AccountOther;

        public DomainCredentials()
        {
            CreateSqlLogin = true;
        }

        /// <summary>
        /// Selecting Network Service overwrites Username, Domain and Password with the built-in
        /// account and an empty password. Setting AccountOther changes only the type and keeps the
        /// current values.
        /// </summary>
        public AccountTypes AccountType
        {
            get { return m_accountType; }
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

        /// <summary>
        /// Built on first read and cached after that. It pairs each of the two account types with
        /// its display string, in a fixed order.
        /// </summary>
        public IEnumerable<Tuple<AccountTypes, string>> PredefinedAccount
        {
            get
            {
                if (m_predefinedAccount == null)
                {
                    m_predefinedAccount = new List<Tuple<AccountTypes, string>>();

                    m_predefinedAccount.Add(Tuple.Create(
                        AccountTypes.AccountNetworkService,
                        InstallerStrings.AccountTypeNetworkService));

                    m_predefinedAccount.Add(Tuple.Create(
                        AccountTypes.AccountOther,
                        InstallerStrings.AccountTypeOther));
                }

                return m_predefinedAccount;
            }
        }

        public string Domain { get; set; }

        /// <summary>
        /// An empty Domain falls back to the machine name. For example, Username "svc" with no
        /// domain on machine HOST gives "HOST\svc".
        /// </summary>
        public string FullCredentialsName
        {
            get
            {
                var domain = Domain;
                if(string.IsNullOrEmpty(domain))
                {
                    domain = Environment.MachineName;
                }

                return string.Format("{0}\\{1}", domain, Username);
            }
        }

        public string Password { get; set; }

        /// <summary>
        /// "CORP\svc" sets Domain to CORP and Username to svc, while a value with no backslash
        /// leaves Domain as it was. Only the first two segments are used, so "a\b\c" keeps b as the
        /// username.
        /// </summary>
        public string Username
        {
            get { return m_username; }
            set
            {
                // In case username is provided as "domain\username"
                var tokens = value.Split("\\".ToCharArray());
                if (tokens.Length > 1)
                {
                    Domain = tokens[0];
                    m_username = tokens[1];
                }
                else
                {
                    m_username = value;
                }
            }
        }

        /// <summary>
        /// Plain "Network Service" must match case exactly, while "NT AUTHORITY\Network Service"
        /// matches ignoring case. A blank name is never treated as Network Service.
        /// </summary>
        internal static bool IsUsernameNetworkService(string username)
        {
            return !username.IsNullOrWhiteSpace() &&
                   (string.Compare(username, NETWORK_SERVICE_FULL_NAME) == 0
                    || string.Compare(username, GetNetworkServiceUsername(), StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        public static string GetNetworkServiceUsername()
        {
            return "{0}\\{1}".With(NT_AUTHORITY_FULL_NAME, NETWORK_SERVICE_FULL_NAME);
        }

        /// <summary>
        /// Domain is assigned after Username in the initializer, so it overrides any domain parsed
        /// from the user name.
        /// </summary>
        public static DomainCredentials GetCurrentUserCredentials()
        {
            return new DomainCredentials
                {
                    Username = Environment.UserName,
                    Domain = GetDomainName()
                };
        }

        /// <summary>
        /// Returns an empty string when the user's domain equals the machine name, ignoring case.
        /// FullCredentialsName then turns that empty domain back into the machine name.
        /// </summary>
        public static string GetDomainName()
        {
            if (String.Compare(Environment.MachineName, Environment.UserDomainName, true) != 0)
            {
                return Environment.UserDomainName;
            }

            return "";
        }
        
        internal static DomainCredentials GetNetworkServiceCredentials()
        {
            return new DomainCredentials
                {
                    AccountType = AccountTypes.AccountNetworkService
                };
        }

        public enum AccountTypes
        {
            AccountNetworkService,
            AccountOther
        }
    }
}
