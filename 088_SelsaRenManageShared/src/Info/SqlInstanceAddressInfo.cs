using System;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Classes;

namespace SelsaRen.Manage.Shared.Info
{
    /// <summary>
    /// Represents a value containing all neccessary information to establish a SQL Server connection
    /// </summary>
    [DataContract]
    public class SqlInstanceAddressInfo : EncryptedSerializer<SqlInstanceAddressInfo>, IEquatable<SqlInstanceAddressInfo>
    {
        /// <summary>
        /// Initializes a new instance of the SqlInstanceAddress class.
        /// </summary>
        public SqlInstanceAddressInfo()
        {
            TcpPort = 0;
        }

        /// <summary>
        /// Initializes a new instance of the SqlInstanceAddress class.
        /// </summary>
        /// <param name="instance">instance of the SqlInstance</param>
        public SqlInstanceAddressInfo(SqlInstanceAddressInfo instance)
        {
            // A null instance throws here.
            TcpPort = instance.TcpPort;
            InstanceName = instance.InstanceName;
            MachineAddress = instance.MachineAddress;
        }
        /// <summary>
        /// Initializes a new instance of the SqlInstanceAddress class.
        /// </summary>
        /// <param name="machineAddress">Machine instance of the SqlInstance</param>
        /// <param name="instanceName">Instance name</param>
        /// <param name="tcpPort">Tcp port number</param>
        public SqlInstanceAddressInfo(string machineAddress, string instanceName, int tcpPort = 0)
        {
            MachineAddress = machineAddress;
            InstanceName = instanceName;
            TcpPort = tcpPort;
        }

        /// <summary>
        /// Initializes a new instance of the SqlInstanceAddress class.
        /// </summary>
        /// <param name="fullAddress">Instance address with or without instance</param>
        /// <param name="tcpPort">Tcp port number</param>
        public SqlInstanceAddressInfo(string fullAddress, int tcpPort = 0)
        {
            TcpPort = tcpPort;
            // Text after a second backslash is dropped. A null fullAddress throws here.
            var split = fullAddress.Split('\\');
            MachineAddress = split[0];
            // This check is case-sensitive. Replacing these aliases makes ".\SQLEXPRESS" equal to
            // the same instance written with the machine name.
            if (MachineAddress == "localhost" || MachineAddress == ".")
            MachineAddress = Environment.MachineName;

            // Without a backslash the instance name is empty, so FullAddress is just the machine
            // part.
            if (split.Length > 1) InstanceName = split[1];
            else InstanceName = "";
        }
        
        /// <summary>
        /// Gets the instance's full address string
        /// </summary>
        public string FullAddress
        {
            get
            {
                // "(local)" counts as no instance, so machine "SRV" with instance "(local)" gives
                // "SRV".
                if (string.IsNullOrEmpty(InstanceName) || InstanceName == "(local)") return MachineAddress;
                return $"{MachineAddress}\\{InstanceName}";
            }
        }

        /// <summary>
        /// Represents instance's name
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string InstanceName { get; set; }

        /// <summary>
        /// Represents instance's machine address
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string MachineAddress { get; set; }

        /// <summary>
        /// Gets or sets instance's RememberPassword property
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool RememberPassword { get; set; }

        /// <summary>
        /// Gets the new sql addres from the instance propertys
        /// </summary>
        public string SqlAddress
        {
            get
            {
                if (string.IsNullOrEmpty(InstanceName) || InstanceName == "(local)") return MachineAddress;

                return $"{MachineAddress}\\{InstanceName}";
            }
        }

        /// <summary>
        /// Represents instance's tcp port
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int TcpPort { get; set; }

        /// <summary>
        /// Determines if the provided instance is the same as the represented one in this class
        /// </summary>
        /// <param name="other">Instance to compare with</param>
        /// <returns>True is equal</returns>
        public bool Equals(SqlInstanceAddressInfo other)
        {
            if (other == null)
            {
                return false;
            }

            // Only FullAddress is compared, ignoring case, so addresses that differ only in
            // TcpPort or RememberPassword are equal, and an instance name of "(local)" equals an
            // empty one.
            return String.Equals(FullAddress, other.FullAddress, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Determines if the provided instance is the same as the represented one in this class
        /// </summary>
        /// <param name="obj">Instance to compare with</param>
        /// <returns>True is ok, false is different</returns>
        public override bool Equals(object obj)
        {
            // Null or any object that is not a SqlInstanceAddressInfo gives false.
            return Equals(obj as SqlInstanceAddressInfo);
        }

        /// <summary>
        /// Gets instance hash code
        /// </summary>
        /// <returns>Instance hash code</returns>
        public override int GetHashCode()
        {
            // Uses the same text and comparer as Equals so equal addresses hash alike, e.g.
            // "SRV\A" and "srv\a".
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(FullAddress);
        }

        /// <summary>
        /// Returns the full address of the instance
        /// </summary>
        /// <returns>Full address of the instance</returns>
        public override string ToString()
        {
            return FullAddress;
        }
    }
}
