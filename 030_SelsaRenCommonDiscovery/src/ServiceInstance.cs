using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Discovery.Helpers;
using SelsaRen.Common.Discovery.Properties;
using SelsaRen.Common.Logging;
using System.Reflection;

namespace SelsaRen.Common.Discovery
{
    /// <summary>
    /// Represents a service instance that is found by using <see cref="DiscoveryHelper"/> (class)
    /// </summary>
    public class ServiceInstance : INotifyPropertyChanged, IEquatable<ServiceInstance>
    {
        /// <summary>
        /// Reflection property cache for ToStringInternal, filled on the first call and shared by
        /// nothing else.
        /// </summary>
        private PropertyInfo[] _PropertyInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceInstance"/> class
        /// </summary>
        public ServiceInstance()
        {
            // Every instance gets a fresh Guid, so two scans of the same server never share an Id.
            // Use Equals or EqualsInst to match them.
            Id = Guid.NewGuid();
            // Strings start as empty rather than null, so the IsNullOrEmpty checks and
            // string.Equals comparisons below act the same on a new object.
            SetEmptyStrings();
            IsTrustedConnection = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceInstance"/> class
        /// </summary>
        /// <param name="ip">IP address of the instance</param>
        /// <param name="mac">MAC address of the instance</param>
        public ServiceInstance(uint ip, byte[] mac)
        {
            Id = Guid.NewGuid();
            SetEmptyStrings();
            IpAddressInt = ip;
            MacAddress = mac;
            IsTrustedConnection = false;
        }


        #region Public properties

        /// <summary>
        /// Name of the server
        /// </summary>
        internal string ASServerName
        {
            get
            {
                string serverName = null;

                if (string.IsNullOrEmpty(ComputerName))
                    serverName = $"tcp:{IpScanHelper.IntToIpAddress(IpAddressInt)}{(Port <= 0 ? "" : $",{Port}")}";
                else
                    serverName = $"{(string.IsNullOrEmpty(Name) ? ComputerName : $"{ComputerName}\\{Name}")}{(Port <= 0 ? "" : $",{Port}")}";

                return serverName;
            }
        }

        /// <summary>
        /// Gets/Sets a value indicating whether the instance is available
        /// </summary>
        public bool CanConnect
        {
            // Setters of the notifying properties raise PropertyChanged every time, even when the
            // new value equals the old one.
            get => m_canConnect;
            set
            {
                m_canConnect = value;
                RaisePropertyChanged();
            }
        }

        private bool m_canConnect;

        /// <summary>
        /// Name of the computer
        /// </summary>
        public string ComputerName
        {
            get => m_computerName;
            set
            {
                m_computerName = value;
                RaisePropertyChanged();
            }
        }

        private string m_computerName;

        /// <summary>
        /// Login information that is confirmed valid for the instance
        /// </summary>
        public Login CorrectLogin
        {
            get => m_correctLogin;
            set
            {
                m_correctLogin = value;
                RaisePropertyChanged();
            }
        }

        private Login m_correctLogin;

        /// <summary>
        /// Fully Qualified Domain Name of the computer
        /// </summary>
        public string FQDN
        {
            get => m_FQDN;
            set
            {
                m_FQDN = value;
                RaisePropertyChanged();
            }
        }

        private string m_FQDN;

        /// <summary>
        /// Id of the instance
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// IP address in String format
        /// </summary>
        public string IpAddress
        {
            get => m_ipAddress;
            set
            {
                m_ipAddress = value;
                RaisePropertyChanged();
            }
        }

        private string m_ipAddress;

        /// <summary>
        /// IP address in Integer format
        /// </summary>
        internal uint IpAddressInt { get; set; }

        internal bool IsLocalhost { get; set; }

        /// <summary>
        /// Name of the server
        /// </summary>
        internal string ISServerName
        {
            get
            {
                string serverName = null;

                if (string.IsNullOrEmpty(ComputerName))
                    serverName = IpScanHelper.IntToIpAddress(IpAddressInt).ToString();
                else
                    serverName = ComputerName;

                return serverName;
            }
        }

        /// <summary>
        /// Indicates that instance is accessed with Windows Authentication
        /// </summary>
        public bool IsTrustedConnection { get; set; }

        /// <summary>
        /// Login account
        /// </summary>
        public string Login
        {
            get => m_login;
            set
            {
                m_login = value;
                RaisePropertyChanged();
            }
        }

        private string m_login;

        /// <summary>
        /// MAC address
        /// </summary>
        internal byte[] MacAddress { get; set; }

        /// <summary>
        /// Gets/Sets the enumerator value indicating the method with which the instance was discovered with (by default set as UDP broadcast discovery)
        /// </summary>
        public DiscoveryMethod MethodFlag
        {
            get => m_methodFlag;
            set
            {
                m_methodFlag = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Name of the instance
        /// </summary>
        public string Name
        {
            get => m_name;
            set
            {
                m_name = value;
                RaisePropertyChanged();
            }
        }

        private DiscoveryMethod m_methodFlag;

        private string m_name;

        /// <summary>
        /// ParentId of the instance
        /// </summary>
        public Guid? ParentId { get; set; }

        /// <summary>
        /// Login password
        /// </summary>
        public string Password
        {
            get => m_password;
            set
            {
                m_password = value;
                RaisePropertyChanged();
            }
        }

        private string m_password;

        /// <summary>
        /// Path to the binary files of the instance
        /// </summary>
        public string Path
        {
            get => m_path;
            set
            {
                m_path = value;
                RaisePropertyChanged();
            }
        }

        private string m_path;

        /// <summary>
        /// Network port of the computer
        /// </summary>
        public int Port
        {
            get => m_port;
            set
            {
                m_port = value;
                RaisePropertyChanged();
            }
        }

        private int m_port;

        /// <summary>
        /// Registry name (MSSQL10_50.INST1, MSSQL11.INST2 etc.)
        /// </summary>
        internal string RegName { get; set; }

        /// <summary>
        /// Name of the server
        /// </summary>
        internal string RSServerName
        {
            get
            {
                string serverName = null;

                // The two forms differ. With no computer name the instance name becomes its own
                // path segment ("/INST/ReportServer_..."). With a computer name it is joined as
                // "ReportServer_INST/".
                if (string.IsNullOrEmpty(ComputerName))
                    serverName = $"http:\\\\{IpScanHelper.IntToIpAddress(IpAddressInt)}/{Name}/ReportServer_ReportService2006.asmx";
                else
                    serverName = $"http:\\\\{ComputerName}/ReportServer_{Name}/ReportService2006.asmx";

                return serverName;
            }
        }

        /// <summary>
        /// Gets/Sets the enumerator value indicating the current state of the search
        /// </summary>
        public SearchState SearchState { get; set; }

        /// <summary>
        /// Server name, which is used in the JSON file
        /// </summary>
        public string ServerName
        {
            get
            {
                // Default instances have an empty Name, so they fall back to ComputerName, then to
                // IpAddress. A named instance always uses "Computer\Name", even when ComputerName
                // is empty.
                if (string.IsNullOrEmpty(Name))
                {
                    if (string.IsNullOrEmpty(ComputerName))
                        return IpAddress;
                    else
                        return ComputerName;
                }
                else
                {
                    return $"{ComputerName}\\{Name}";
                }
            }
        }

        /// <summary>
        /// ComputerName{/Name}{,Port}
        /// </summary>
        public string ServerNamePort
        {
            get
            {
                string serverName = null;

                // Same format as ASServerName. For example, ComputerName "HOST", Name "INST" and
                // Port 1433 give "HOST\INST,1433".
                if (string.IsNullOrEmpty(ComputerName))
                    serverName = $"tcp:{IpScanHelper.IntToIpAddress(IpAddressInt)}{(Port <= 0 ? "" : $",{Port}")}";
                else
                    serverName = $"{(string.IsNullOrEmpty(Name) ? ComputerName : $"{ComputerName}\\{Name}")}{(Port <= 0 ? "" : $",{Port}")}";

                return serverName;
            }
        }

        /// <summary>
        /// Service name
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// Type of the instance (SQL Server, SSAS, SSRS or SSIS)
        /// </summary>
        public InstanceType Type
        {
            get => m_type;
            set
            {
                m_type = value;
                RaisePropertyChanged();
            }
        }

        private InstanceType m_type;

        /// <summary>
        /// Version of the instance
        /// </summary>
        public string Version
        {
            get => m_version;
            set
            {
                m_version = value;
                RaisePropertyChanged();
            }
        }

        private string m_version;

        #endregion /Public properties

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified instance
        /// </summary>
        /// <param name="other">An instance to compare to this instance</param>
        /// <returns>True if the value of the other instance is the same as this instance, otherwise false</returns>
        public bool Equals(ServiceInstance other)
        {
            if (other == null)
                return false;

            // This is the == operator, which is not overloaded here, so it compares references.
            if (this == other)
                return true;

            var retval = new List<bool>();

            retval.Add(string.Equals(ComputerName, other.ComputerName));
            retval.Add(string.Equals(Name, other.Name));
            // IP and port are compared only when both sides have them, so a missing value does not
            // count against equality.
            if (!string.IsNullOrEmpty(IpAddress) && !string.IsNullOrEmpty(other.IpAddress))
                retval.Add(string.Equals(IpAddress, other.IpAddress));
            if (Type == InstanceType.SqlServer && other.Type == InstanceType.SqlServer && Port != 0 && other.Port != 0)
                retval.Add(Port == other.Port);
            // If either Type is Undefined the result is always false, even for the same reference
            // only when this branch is reached.
            if (Type != InstanceType.Undefined && other.Type != InstanceType.Undefined)
                retval.Add(Type == other.Type);
            else
                retval.Add(false);

            // True only when every check that was added holds.
            return retval.All(i => i);            
        }
        
        /// <summary>
        /// Occurs when the value of a property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add => m_propertyChanged += value;
            remove => m_propertyChanged -= value;
        }

        /// <summary>
        /// Creates a new instance object with a new Id and ParentId
        /// </summary>
        /// <returns>A new instance object with a new Id and ParentId</returns>
        public ServiceInstance Clone()
        {
            // MemberwiseClone is shallow. MacAddress, CorrectLogin and the event subscribers are
            // shared with the source object.
            ServiceInstance retval = (ServiceInstance) MemberwiseClone();

            retval.Id = Guid.NewGuid();
            // ParentId links the clone back to the object it was made from.
            retval.ParentId = Id;

            return retval;
        }

        /// <summary>
        /// Determines whether specified instance is the same as the current instance
        /// </summary>
        /// <param name="other">Instance to check</param>
        /// <returns>TRUE if the instances are the same; otherwise, FALSE</returns>
        public bool EqualsInst(ServiceInstance other)
        {
            if (other == null)
                return false;

            // The check is needed for the instances that are discovered with ODBC. Sometimes they don't have the port included truncating the instance name, which in turn doesn't include the real instance name (usually <IP,port>\<name>)
            if (string.Equals(ServerName, other.ServerName) && Type == other.Type)
                if (other.MethodFlag == DiscoveryMethod.SCM || other.MethodFlag == DiscoveryMethod.WMI)
                    return true;

            // When instances are discovered with the broadcast mode (using IP), the server name and the ip addresses might be different 
            // but the instance is most likely the same due to a server having multiple IP addresses. 
            // There is a check of all IP addresses sent in the SSRP response to see if any is matching the others as well as the server name (including the instance name) and instance type
            if (!string.IsNullOrEmpty(IpAddress) && !string.IsNullOrEmpty(other.IpAddress)) 
            {
                List<IPAddress> ipList = new List<IPAddress>();
                List<IPAddress> secondIPList = new List<IPAddress>();

                // IpAddress may hold a comma separated list. Entries that fail to parse are logged
                // and skipped.
                foreach (var ips in IpAddress.Split(','))
                {
                    try
                    {
                        IPAddress ip = IPAddress.Parse(ips);
                        ipList.Add(ip);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning(Resources.WARN_IPPARSE_ERR, ex);
                    }
                }
                foreach (var ips in other.IpAddress.Split(','))
                {
                    try
                    {
                        IPAddress ip = IPAddress.Parse(ips);
                        secondIPList.Add(ip);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning(Resources.WARN_IPPARSE_ERR, ex);
                    }
                }

                IPAddress serverIp = null;
                IPAddress otherServerIp = null;

                try
                {
                    // TryParse fails when ServerName is a host name, and the IP stays null. That
                    // null decides which of the two cross-checks below applies.
                    IPAddress.TryParse(ServerName, out serverIp);
                }
                catch (Exception ex)
                {
                    Logger.Warning(Resources.WARN_IPPARSE_ERR, ex);
                }
                try
                {
                    IPAddress.TryParse(other.ServerName, out otherServerIp);
                }
                catch (Exception ex)
                {
                    Logger.Warning(Resources.WARN_IPPARSE_ERR, ex);
                }

                // Every IP match also needs at least one address shared between the two IP lists.
                var ipExists = ipList.Any(ip => secondIPList.Contains(ip));

                if ((string.Equals(ServerName, other.ServerName) && Type == other.Type) && ipExists)
                    return true;
                if ((serverIp != null && otherServerIp == null && Type == other.Type && secondIPList.Contains(serverIp)) && ipExists)
                    return true;
                if ((otherServerIp != null && serverIp == null && Type == other.Type && ipList.Contains(otherServerIp)) && ipExists)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Event which is run when data changes
        /// </summary>
        /// <param name="propertyName">Name of the property that is changed</param>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            m_propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns a string containing property names and their values of the current instance
        /// </summary>
        /// <returns>Current instance properties</returns>
        public string ToStringInternal()
        {
            if (_PropertyInfos == null)
            {
                _PropertyInfos = this.GetType().GetProperties();
            }

            var sb = new StringBuilder();

            foreach (var info in _PropertyInfos)
            {
                var value = info.Name == nameof(Password) ? "***" : info.GetValue(this, null) ?? "(null)";
                sb.Append($"{info.Name}:{value},");

            }

            return sb.ToString();
        }

        private event PropertyChangedEventHandler m_propertyChanged;

        private void SetEmptyStrings()
        {
            ComputerName = string.Empty;
            Name = string.Empty;
            IpAddress = string.Empty;
            Version = string.Empty;
            FQDN = string.Empty;
            Login = string.Empty;
            Password = string.Empty;
            Path = string.Empty;
            ServiceName = string.Empty;
        }
    }
}
