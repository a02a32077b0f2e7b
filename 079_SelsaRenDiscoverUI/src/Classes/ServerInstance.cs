/*
 * Wraps a discovered ServiceInstance as an editable UI row and adds connection settings such as
 * credentials, authentication type and timeouts. The constructor that takes a ServiceInstance
 * copies its fields once and subscribes to its PropertyChanged. After that, each change is
 * mirrored into the matching property and Status is recomputed through ServerInstanceHelper. The
 * parameterless constructor and the ServiceInstance setter do neither, so such objects keep
 * whatever values are set on them directly.
 */
using System.ComponentModel;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Discover.UI.Enums;
using SelsaRen.Discover.UI.Helpers;
using ServiceInstance = SelsaRen.Common.Discovery.ServiceInstance;

namespace SelsaRen.Discover.UI.Classes
{
    public class ServerInstance
    {
        #region Fields

        /// <summary>
        /// Source for ServerName. It stays null after the parameterless constructor until
        /// ServiceInstance is assigned.
        /// </summary>
        private ServiceInstance m_serviceInstance;

        #endregion

        #region properties

        public bool AskForCredential { get; set; }
        public AuthenticationType Authentication { get; set; }
        public bool AutoLogin { get; set; }
        public bool CanConnect { get; set; }
        public bool Checker { get; set; }
        public string Computer { get; set; }
        public DiscoveryMethod FindMethod { get; set; }
        public string FQDN { get; set; }
        public string Instance { get; set; }
        public string IP { get; set; }
        public string Link { get; set; }
        public string Login { get; set; } = "";
        public string NeedUpdate { get; set; } = "No";
        public string Password { get; set; } = "";
        public bool RememberPassword { get; set; }
        public int Port { get; set; }
        public string SearchState { get; set; }

        public string ServerName
        {
            get
            {
                // Falls back to the IP address when the wrapped server name is null or empty. It
                // throws NullReferenceException if no instance is wrapped.
                if (string.IsNullOrEmpty(m_serviceInstance.ServerName))
                    return m_serviceInstance.IpAddress;
                return m_serviceInstance.ServerName;
            }
            // Assignments are discarded; the value always comes from the wrapped instance.
            set
            {

            }
        }

        public string Server { get; set; }
        public ServiceInstance ServiceInstance
        {
            get => m_serviceInstance;
            set => m_serviceInstance = value;
        }
        public ServerStatus Status { get; set; }
        public InstanceType Type { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Only SQL Server instances expose VName here; every other type yields an empty string.
        /// </summary>
        public string VersionName
        {
            get
            {
                if (Type == InstanceType.SqlServer)
                    return VName;
                return "";
            }
        }

        public string VName { get; set; }
        public string ProductEdition { get; set; }
        #region Advanced connection properties - sql server instances

        public int ConnectionTimeout { get; set; }
        public bool EncryptConnection { get; set; }
        public int ExecutionTimeout { get; set; }
        public bool Pooling { get; set; }
        #endregion

        #endregion

        public ServerInstance()
        {

        }

        public ServerInstance(ServiceInstance serviceInstance)
        {
            m_serviceInstance = serviceInstance;
            Server = serviceInstance.ComputerName;
            Instance = serviceInstance.Name;
            Type = serviceInstance.Type;
            IP = serviceInstance.IpAddress;
            Port = serviceInstance.Port;
            Version = serviceInstance.Version;
            FQDN = serviceInstance.FQDN;
            FindMethod = serviceInstance.MethodFlag;
            SearchState = serviceInstance.SearchState.ToString();
            // Null or empty source credentials leave the empty-string defaults in place, so null
            // is not copied.
            if (!string.IsNullOrEmpty(serviceInstance.Login))
                Login = serviceInstance.Login;

            if (!string.IsNullOrEmpty(serviceInstance.Password))
                Password = serviceInstance.Password;

            CanConnect = serviceInstance.CanConnect;
            // The subscription makes the ServiceInstance hold a reference to this object, keeping
            // it reachable as long as the source is. This is the only place the subscription is
            // made.
            serviceInstance.PropertyChanged += ServiceInstance_PropertyChanged;

            // These connection settings are fixed defaults rather than values copied from the
            // source instance.
            ConnectionTimeout = 15;
            EncryptConnection = false;
            ExecutionTimeout = 7200;
            Pooling = true;

            // Trusted connections map to Windows authentication and anything else to custom
            // credentials; a later CorrectLogin event can override this.
            Authentication = serviceInstance.IsTrustedConnection ? AuthenticationType.Windows : AuthenticationType.CustomCredential;
        }

        /// <summary>
        /// Reads values from the event sender, not from m_serviceInstance. Events from a sender of
        /// any other type change nothing, not even Status.
        /// </summary>
        private void ServiceInstance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is ServiceInstance instance)
            {
                if (e.PropertyName == nameof(instance.ComputerName))
                {
                    Server = instance.ComputerName;
                }

                else if (e.PropertyName == nameof(instance.Name))
                {
                    Instance = instance.Name;
                }

                else if (e.PropertyName == nameof(instance.Type))
                {
                    Type = instance.Type;
                }

                else if (e.PropertyName == nameof(instance.IpAddress))
                {
                    IP = instance.IpAddress;
                }

                else if (e.PropertyName == nameof(instance.Port))
                {
                    Port = instance.Port;
                }

                else if (e.PropertyName == nameof(instance.Version))
                {
                    Version = instance.Version;
                }

                else if (e.PropertyName == nameof(instance.Login))
                {
                    Login = instance.Login;
                }

                else if (e.PropertyName == nameof(instance.Password))
                {
                    Password = instance.Password;
                }

                else if (e.PropertyName == nameof(instance.CanConnect))
                {
                    CanConnect = instance.CanConnect;
                }

                else if (e.PropertyName == nameof(instance.CorrectLogin) && instance.CorrectLogin != null)
                {
                    // A non-null CorrectLogin overwrites username, password and authentication
                    // together. A null one updates no property.
                    Login = instance.CorrectLogin.Username;
                    Password = instance.CorrectLogin.Password;
                    Authentication = instance.CorrectLogin.Authentication;
                }

                // Runs for every event from a ServiceInstance, including property names not
                // matched above, so Status follows each change.
                Status = ServerInstanceHelper.GetServerStatus(instance);
            }
        }
    }
}
