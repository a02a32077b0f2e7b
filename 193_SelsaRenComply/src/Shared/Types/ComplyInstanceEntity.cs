using System;
using System.Collections.Generic;
using System.Reflection;

using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
	/// <summary>
	/// Table entity that holds information about Comply instances in the network
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ComplyInstanceEntity : BaseEntity<Guid>
	{
		/// <summary>
		/// Official name of this table in the database.
		/// </summary>
		public const string TABLE_NAME = "SelsaRen.ComplyInstance";

		/// <summary>
		/// Each setter marks the entity dirty only on an actual change and never clears the flag.
		/// </summary>
		private bool m_isCentralInstance;
		private Guid m_encryptionKeyID;
		private string m_serverName;
		private byte[] m_Data;
		private bool m_isCluster;
		private string m_clusterName;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is central instance.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is central instance; otherwise, <c>false</c>.
		/// </value>
		[Obfuscation(Exclude = true)]
		public bool IsCentralInstance
		{
			get { return m_isCentralInstance; }
			set
			{
				if (m_isCentralInstance != value)
				{
					IsDirty = true;
				} // if (m_isCentralInstance != value)

				m_isCentralInstance = value;
			}
		}

		/// <summary>
		/// Gets or sets the serialized InstanceConfiguration object.
		/// </summary>
		/// <value>
		/// The serialized InstanceConfiguration object.
		/// </value>
		[Obfuscation(Exclude = true)]
		public byte[] Data
		{
			get { return m_Data; }
			set
			{
				// Arrays compare by reference. A new array with identical bytes marks dirty, while
				// editing the current array in place does not.
				if (m_Data != value)
				{
					IsDirty = true;
				} // if (m_Data != value)

				m_Data = value;
			}
		}

		/// <summary>
		/// Gets or sets the encryption key ID.
		/// </summary>
		/// <value>
		/// The encryption key ID.
		/// </value>
		[Obfuscation(Exclude = true)]
		public Guid EncryptionKeyID
		{
			get { return m_encryptionKeyID; }
			set
			{
				if (m_encryptionKeyID != value)
				{
					IsDirty = true;
				} // if (m_encryptionKeyID != value)

				m_encryptionKeyID = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the server.
		/// </summary>
		/// <value>
		/// The name of the server.
		/// </value>
		[Obfuscation(Exclude = true)]
		public string ServerName
		{
			get { return m_serverName; }
			set
			{
				// String comparison is ordinal and case-sensitive, so a change in letter case
				// alone marks dirty.
				if (m_serverName != value)
				{
					IsDirty = true;
				} // if (m_serverName != value)

				m_serverName = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the server is member of a cluster.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is cluster; otherwise, <c>false</c>.
		/// </value>
		[Obfuscation(Exclude = true)]
		public bool IsCluster
		{
			get { return m_isCluster; }
			set
			{
				if (m_isCluster != value)
				{
					IsDirty = true;
				} // if (m_isCluster != value)

				m_isCluster = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the cluster if one exists.
		/// </summary>
		/// <value>
		/// The cluster.
		/// </value>
		[Obfuscation(Exclude = true)]
		public string ClusterName
		{
			get { return m_clusterName; }
			set
			{
				if (m_clusterName != value)
				{
					IsDirty = true;
				} // if (m_clusterName != value)

				m_clusterName = value;
			}
		}

		/// <summary>
		/// Gets the table name.
		/// </summary>
		/// <value>
		/// The table name.
		/// </value>
		[Obfuscation(Exclude = true)]
		public override string TableName
		{
			get { return TABLE_NAME; }
		}

		/// <summary>
		/// Gets list of properties to be used for settings searching queries.
		/// </summary>
		/// <returns>List of name-value pairs.</returns>
		public override List<ComplyValue> GetProperties ()
		{
			// Data is not included. The key ID is listed as "EncryptionKeyId", cased differently
			// from the property.
			return new List<ComplyValue>
						 {
							 new ComplyValue("SurrogateId", SurrogateId), 
							 new ComplyValue("Id", Id), 
							 new ComplyValue("ServerName", ServerName), 
							 new ComplyValue("IsCentralInstance", IsCentralInstance),
							 new ComplyValue("IsCluster", IsCluster),
							 new ComplyValue("ClusterName", ClusterName),
							 new ComplyValue("EncryptionKeyId", EncryptionKeyID),
							 new ComplyValue("Deleted", Deleted),
							 new ComplyValue("RowTime", RowTime)
						 };
		}

		/// <summary>
		/// Gets list of properties to be used for instance searching query.
		/// </summary>
		/// <returns>List of name-value pairs.</returns>
		public override List<ComplyValue> GetShortListProperties()
		{
			// ServerName and IsCentralInstance form the short list.
			return new List<ComplyValue>
			{
				new ComplyValue("ServerName", ServerName), 
				new ComplyValue("IsCentralInstance", IsCentralInstance)
			};
		}

		/// <summary>
		/// Creates new <see cref="InstanceId"/> from entity parameters.
		/// </summary>
		/// <returns>
		/// <see cref="InstanceId"/> object.
		/// </returns>
		public InstanceId AsInstanceId()
		{
			// Built from the current property values; ClusterName is passed even when IsCluster is
			// false.
			return new InstanceId(new InstanceName(ServerName, IsCluster, ClusterName), IsCentralInstance);
		}

		/// <summary>
		/// Gets the deserialized configuration.
		/// </summary>
		/// <returns>
		/// Deserialized <see cref="SelsaRen.Comply.Shared.Configurations.Configuration"/> object stored in the ComplyInstance table.
		/// </returns>
		public Configuration GetConfiguration()
		{
			// Deserializes whatever bytes Data holds at call time.
			return Configuration.CryptoDeserializeConfiguration(Data);
		}

		/// <summary>
		/// Sets the serialized configuration.
		/// </summary>
		public void SetConfiguration(Configuration configuration)
		{
			// Goes through the Data setter, so dirty tracking applies to the new bytes.
			Data = Configuration.CryptoSerializeConfiguration(configuration);
		}
	} // class ComplyInstanceEntity
}
