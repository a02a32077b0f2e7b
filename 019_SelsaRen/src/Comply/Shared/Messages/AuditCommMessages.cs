using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Messages
{
    /// <summary>
    /// Communication for requesting list of databases
    /// on central server and auditing instances
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommRequestDatabaseList : CommMessageBase
    {
        /// <summary>
        /// Instance Name Id
        /// </summary>
        public InstanceId Id { get; set; }

        /// <summary>
        /// List of database names relevant to 
        /// the instance this communication is sent to
        /// </summary>
        public List<string> DatabaseNames { get; set; }
    }

    /// <summary>
    /// Carries the whole application package as one byte array, so it is serialized and held in
    /// memory in full.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommUpdateApplication : CommMessageBase
    {
        /// <summary>
        /// Application files package, including the Uninstall.exe package executable.
        /// </summary>
        public byte[] ApplicationFiles { get; set; }
    }


    /// <summary>
    /// Communication used for requesting list of auditing instances.
    /// It is sent by front - end component to central server.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommGetListOfInstanceManagers : CommMessageBase
    {
        /// <summary>
        /// List of instances
        /// </summary>
        public List<InstanceName> AuditingInstances { get; set; }
    }

    /// <summary>
    /// Has no parameterless constructor, so the configuration must be supplied when the request is
    /// created. The private setter keeps it from being replaced afterwards.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommInstanceConfigurationRequest : CommMessageBase
    {
        /// <summary>
        /// Instance config info
        /// </summary>
        public ConfigurationInfo ConfigInfo { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CommInstanceConfigurationRequest(ConfigurationInfo configInfo)
            : base()
        {
            // Stored as passed. A null configInfo is not rejected.
            ConfigInfo = configInfo;
        }
    }

    /// <summary>
    /// Communication used for requesting list of auditing 
    /// instances on selected server.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommRequestSqlServerInstaces : CommMessageBase
    {

        /// <summary>
        /// Server name
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// List of sql instances and their activeness
        /// </summary>
        public Dictionary<InstanceName, bool> SqlServerInstances { get; set; }

        /// <summary>
        /// List of Node Names on AlwaysOn instances
        /// </summary>
        public Dictionary<InstanceName, List<string>> NodeNamesPerInstances { get; set; }
    }

    /// <summary>
    /// Communication for sending instance comfiguration to auditing instances
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommInstanceConfigurationPush : CommMessageBase
    {
        /// <summary>
        /// Instance config info
        /// </summary>
        public ConfigurationInfo ConfigInfo { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CommInstanceConfigurationPush(ConfigurationInfo configInfo)
            : base()
        {
            // Stored as passed. A null configInfo is not rejected.
            ConfigInfo = configInfo;
        }
    }

    /// <summary>
    /// Neither constructor assigns Instances, so it stays null until set.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommRequestListOfLiveInstances : CommMessageBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CommRequestListOfLiveInstances()
            : base()
        {

        }

        /// <summary>
        /// Constructor used by InstanceMNamager 
        /// to create a new comm request message.
        /// </summary>
        /// <param name="id">Local instance</param>
        public CommRequestListOfLiveInstances(Communication.CommunicationId id)
            : this()
        {
            // Runs after the parameterless constructor and the base constructor, so Id is the last
            // value set.
            this.Id = id;
        }

        /// <summary>
        /// Qualified as Communication.CommunicationId because this namespace resolves Communication
        /// through its parent SelsaRen.Comply.Shared. It has no using for that namespace.
        /// </summary>
        public Communication.CommunicationId Id { get; set; }

        /// <summary>
        /// List of instances available
        /// </summary>
        public List<InstanceId> Instances { get; set; }
    }

    /// <summary>
    /// Has no fields of its own; the message type alone is the request.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommUpgradeRequest : CommMessageBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CommUpgradeRequest()
            : base()
        {
        }
    }
}
