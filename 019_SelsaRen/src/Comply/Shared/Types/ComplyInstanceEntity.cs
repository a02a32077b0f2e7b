using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Clas represents one record of ComplyInstance table.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ComplyInstanceEntity:BaseEntity<Guid>
    {       
        #region Variables

        /// <summary>
        /// Each setter below sets IsDirty only when the value actually changes, so assigning an
        /// identical value leaves the entity clean.
        /// </summary>
        private bool m_isCentralInstance;
        private Guid m_encryptionKeyID;
        private string m_serverName;
        private byte[] m_Data;
        private bool m_isCluster;
        private string m_clusterName;
        
        #endregion

        #region Properties

        /// <summary>
        /// Is central instance field <br />
        /// Not nullable
        /// </summary>
        public bool IsCentralInstance
        {
            // The central-instance flag is passed into the InstanceId built by AsInstanceId.
            get { return m_isCentralInstance; }
            set
            {
                if (m_isCentralInstance != value) 
                    { IsDirty = true; }

                m_isCentralInstance = value;
            }
        }

        /// <summary>
        /// Data represents Comply Configuration Model 
        /// Not nullable
        /// </summary>
        public byte[] Data
        {
            // Holds the configuration serialized and encrypted by
            // Configuration.CryptoSerializeConfiguration. Use GetConfiguration and
            // SetConfiguration rather than reading or writing the bytes directly.
            get { return m_Data; }
            set
            {
                // Arrays are compared by reference, so assigning a new array with identical
                // contents still marks the entity dirty.
                if (m_Data != value) 
                    { IsDirty = true; }

                m_Data = value; 
            }
        }

        /// <summary>
        /// ID of the encryption key used to encrypt the row.<br/>
        /// See corresponding encryption key table.<br/>
        /// Not nullable
        /// </summary>
        public Guid EncryptionKeyID
        {
            get { return m_encryptionKeyID; }
            set
            {
                // This identifies the key row used to encrypt this record, so it must stay in step
                // with how Data was encrypted.
                if (m_encryptionKeyID != value) { IsDirty = true; }
                m_encryptionKeyID = value;
            }
        }

        /// <summary>
        /// ServerName <br />
        /// Not nullable
        /// </summary>
        public string ServerName
        {
            get { return m_serverName; }
            set
            {
                // Strings are compared by value here, so reassigning equal text does not mark the
                // entity dirty.
                if (m_serverName != value) { IsDirty = true; }
                m_serverName = value;
            }
        }

        /// <summary>
        /// IsCluster <br />
        /// Nullable 
        /// </summary>
        public bool IsCluster
        {
            get { return m_isCluster; }
            set
            {
                // IsCluster and ClusterName together with ServerName form the InstanceName in
                // AsInstanceId.
                if (m_isCluster != value)
                    IsDirty = true;

                m_isCluster = value;
            }
        }

        /// <summary>
        /// ClusterName <br />
        /// Nullable 
        /// </summary>
        public string ClusterName
        {
            get { return m_clusterName; }
            set
            {
                if (m_clusterName != value)
                    IsDirty = true;
                        
                m_clusterName = value;
            }
        }
        
        #endregion

        /// <summary>
        /// Default table name of associated table
        /// required for sql creation/modification
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.ComplyInstance";

        /// <summary>
        /// Name of corresponding associated table
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }
        
        /// <summary>
        /// Returns a list of table properties/columns with the corresponding values
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetProperties()
        {
            // Data is not part of this list. The property "EncryptionKeyId" differs in case from
            // the C# member EncryptionKeyID, so the column name must be written as shown.
            return new List<ComplyValue>()
            {
                new ComplyValue("SurrogateId", SurrogateId),
                new ComplyValue("Id", Id),
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("IsCentralInstance", IsCentralInstance),
                new ComplyValue("IsCluster", IsCluster),
                new ComplyValue("ClusterName", ClusterName),
                new ComplyValue("EncryptionKeyId", EncryptionKeyID),
                new ComplyValue("Deleted", Deleted),
                new ComplyValue("RowTime", RowTime),
            };
        }

        /// <summary>
        /// Returns a list of columns that are required for list view in client
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // The client list view shows only the server name and whether the instance is central.
            return new List<ComplyValue>()
                       {
                            new ComplyValue("ServerName", ServerName),
                            new ComplyValue("IsCentralInstance", IsCentralInstance),
                       };
        }

        /// <summary>
        /// Converts the current instance entity to SelsaRen.Comply.Shared.InstanceId object.
        /// </summary>
        /// <returns></returns>
        public InstanceId AsInstanceId()
        {
            // A change to ServerName, IsCluster, ClusterName or IsCentralInstance changes the
            // identity returned here and passed to alerting.
            return new InstanceId(new InstanceName(ServerName, IsCluster, ClusterName), 
                IsCentralInstance);
        }

        /// <summary>
        /// Gets the configuration from the entity data
        /// </summary>
        /// <returns>Configuration object or null if the Data was not initialized</returns>
        public Configuration GetConfiguration()
        {
            // A null result, for example when Data was never set, is passed back to the caller as
            // null.
            var config = Configuration.CryptoDeserializeConfiguration(Data);

            if (config == null)
                return null;

            // Alerting settings are bound to this instance after every deserialization, so each
            // call returns a freshly initialized object.
            if (config.AlertingConfiguration != null)
                config.AlertingConfiguration.InitializeForInstance(AsInstanceId());

            return config;
        }

        /// <summary>
        /// Sets the Data property with a serilized instance of the passed config object
        /// </summary>
        /// <param name="configuration"></param>
        public void SetConfiguration(Configuration configuration)
        {
            // Goes through the Data setter, so a new array always marks the entity dirty.
            Data = Configuration.CryptoSerializeConfiguration(configuration);
        }

        #region Constructor

        /// <summary>
        /// Creates an instance of ComplyInstanceEntity class 
        /// </summary>
        public ComplyInstanceEntity()
        {
        }
        #endregion
    }
}
