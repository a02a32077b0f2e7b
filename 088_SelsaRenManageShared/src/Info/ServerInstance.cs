/*
 * Builds a serializable connection record from a discovered ServiceInstance. The constructor
 * copies its address, identity and credential fields, applies fixed connection defaults and
 * subscribes to the source's PropertyChanged event. The handler then mirrors later changes on the
 * source and recomputes Status through ServerInstanceHelper. ServerInstanceException carries a
 * numeric code that the helper's second overload turns into a ServerStatus. ServerName is not
 * stored but read from ServiceInstance, so that reference must be set before it is used.
 */
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Manage.Shared.Enums;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Info
{
    [DataContract]
    public class ServerInstance
    {
        /// <summary>
        /// Every member uses EmitDefaultValue = false, so false, 0 and null values are left out of
        /// the serialized form.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool AskForCredential { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public AuthenticationType Authentication { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool Checker { get; set; } = false;

        [DataMember(EmitDefaultValue = false)]
        public bool AutoLogin { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool CanConnect { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Computer { get; set; }
    

        [DataMember(EmitDefaultValue = false)]
        public int ConnectionTimeout { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool EncryptConnection { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int ExecutionTimeout { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DiscoveryMethod FindMethod { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Folder { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string FQDN { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Guid Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Instance { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string IP { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Link { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Maintenance { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string NeedUpdate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int? ParameterID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Guid? ParentId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool Pooling { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int Port { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ProductEdition { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool RememberPassword { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string SearchState { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Server { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServerName 
        { 
            get
            {
                // Falls back to the IP address when the source has no server name, whether null or
                // empty.
                if (string.IsNullOrEmpty(ServiceInstance.ServerName))
                {
                    return ServiceInstance.IpAddress;
                }
                else return ServiceInstance.ServerName;
            }
            set { }
        }

        [DataMember(EmitDefaultValue = false)]
        public ServiceInstance ServiceInstance { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ServerStatus Status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public InstanceType Type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Version { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string VName { get; set; }

        /// <summary>
        /// Leaves ServiceInstance null and every member at its default, so ServerName cannot be
        /// read until ServiceInstance is assigned.
        /// </summary>
        public ServerInstance() { }

        public ServerInstance(ServiceInstance serviceInstance)
        {
            ServiceInstance = serviceInstance;
            // Keeps only the text before the first dot, so a computer name of sql1.domain becomes
            // sql1.
            Server = serviceInstance.ComputerName.Split('.').FirstOrDefault();
            Instance = serviceInstance.Name;
            Type = serviceInstance.Type;
            IP = serviceInstance.IpAddress;
            Port = serviceInstance.Port;
            Version = serviceInstance.Version;
            FQDN = serviceInstance.FQDN;
            FindMethod = serviceInstance.MethodFlag;
            SearchState = serviceInstance.SearchState.ToString();
            // Login and Password are overwritten only when the source has a non-empty value;
            // otherwise they keep their initial empty strings.
            if (!string.IsNullOrEmpty(serviceInstance.Login))
            {
                Login = serviceInstance.Login;
            }
            if (!string.IsNullOrEmpty(serviceInstance.Password))
            {
                Password = serviceInstance.Password;
            }
            CanConnect = serviceInstance.CanConnect;
            // This subscription is what keeps the copied fields in step with the source after
            // construction.
            serviceInstance.PropertyChanged += ServiceInstance_PropertyChanged;

            // These connection settings are fixed here for every discovered instance rather than
            // taken from the source.
            ConnectionTimeout = 15;  
            EncryptConnection = false;  
            ExecutionTimeout = 7200;  
            Pooling = true;   
            // A trusted connection on the source selects Windows authentication; anything else
            // selects custom credentials.
            Authentication = serviceInstance.IsTrustedConnection ? AuthenticationType.Windows : AuthenticationType.CustomCredential;
            Id = serviceInstance.Id;
            ParentId = serviceInstance.ParentId;
        }

        [DataMember(EmitDefaultValue = false)]
        public string Login { get; set; } = "";

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; } = "";

        /// <summary>
        /// Copies the one changed property from the source into the matching member. Unlike the
        /// constructor, a ComputerName change stores the full name without cutting it at the first
        /// dot.
        /// </summary>
        void ServiceInstance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events raised by senders that are not a ServiceInstance are ignored entirely.
            if (sender is ServiceInstance instance)
            {
                if (e.PropertyName == "ComputerName")
                {
                    Server = instance.ComputerName;
                }
                else if (e.PropertyName == "Name")
                {
                    Instance = instance.Name;
                }
                else if (e.PropertyName == "Type")
                {
                    Type = instance.Type;
                }
                else if (e.PropertyName == "IpAddress")
                {
                    IP = instance.IpAddress;
                }
                else if (e.PropertyName == "Port")
                {
                    Port = instance.Port;
                }
                else if (e.PropertyName == "Version")
                {
                    Version = instance.Version;
                }
                else if (e.PropertyName == "Login")
                {
                    Login = instance.Login;
                }
                else if (e.PropertyName == "Password")
                {
                    Password = instance.Password;
                }
                else if (e.PropertyName == "CanConnect")
                {
                    CanConnect = instance.CanConnect;
                }
                else if (e.PropertyName == "CorrectLogin")
                {
                    // A null CorrectLogin leaves the credentials as they are; otherwise user name,
                    // password and authentication type are replaced together.
                    if (instance.CorrectLogin != null)
                    {
                        Login = instance.CorrectLogin.Username;
                        Password = instance.CorrectLogin.Password;
                        Authentication = instance.CorrectLogin.Authentication;
                    }
                }
                // Runs after every change event from a ServiceInstance, including property names
                // not matched above, so Status is Online whenever CanConnect is true and
                // LoginError otherwise.
                Status = ServerInstanceHelper.GetServerStatus(instance);
            }
        }
    }

    [DataContract]
    public class ServerInstanceException : Exception
    {
        public int Number { get; set; }

        public ServerInstanceException(string message, int number, Exception innerException = null)
        : base(message, innerException)
        {
            Number = number;
        }

        /// <summary>
        /// Stores the enum's integer value in Number, which the helper's GetServerStatus overload
        /// then maps to a status.
        /// </summary>
        public ServerInstanceException(string message, LoginExceptionStatusEnum status, Exception innerException = null)
        : this(message, (int)status, innerException)
        {
        }
    }

    [DataContract]
    public class ServerInstanceHelper
    {
        public static ServerStatus GetServerStatus(ServiceInstance instance)
        {
            if (instance.CanConnect)
            {
                return ServerStatus.Online;
            }
            else
            {
                return ServerStatus.LoginError;
            }
        }

        public static ServerStatus GetServerStatus(ServerInstanceException ex)
        {
            // A code of 0 gives Offline, 1 gives LoginError, and any other number gives Unknown.
            switch (ex.Number)
            {
                case 0:
                    return ServerStatus.Offline;
                case 1:
                    return ServerStatus.LoginError;
                default:
                    return ServerStatus.Unknown;
            }
        }
    }
}
