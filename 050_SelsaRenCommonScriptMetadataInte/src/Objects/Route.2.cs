using System;

using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// describes Route class
	/// </summary>
	internal class Route : DataObject, IOwnerObject
	{
		/// <summary>
		/// principal id
		/// </summary>
		int principal_id = 1;
		/// <summary>
		/// remote service name
		/// </summary>
		string remote_service_name = string.Empty;
		/// <summary>
		/// broker instance
		/// </summary>
		string broker_instance = string.Empty;
		/// <summary>
		/// lifetime
		/// </summary>
		object lifetime = DBNull.Value;
		/// <summary>
		/// address
		/// </summary>
		string address = string.Empty;
		/// <summary>
		/// mirror address
		/// </summary>
		string mirror_address = string.Empty;
		/// <summary>
		/// principal name
		/// </summary>
		string principalName = string.Empty;
        
		/// <summary>
		/// object constructor
		/// </summary>
		/// <param name="dataObjectsStore">owner data objects store</param>
		public Route(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Route) 
		{
		}
        
		/// <summary>
		/// principal id
		/// </summary>
		public int PrincipalId
		{
			// Defaults to 1; Route does not resolve PrincipalName into this id in the code here.
			get { return principal_id; }
			set { principal_id = value; }
		}

        /// <summary>
		/// remote service name
        /// </summary>
		public string RemoteServiceName
		{
			get { return remote_service_name; }
			set { remote_service_name = value; }
        }

		/// <summary>
		/// broker instance
		/// </summary>
		public string BrokerInstance
		{
			get { return broker_instance; }
			set { broker_instance = value; }
		}

		/// <summary>
		/// lifetime
		/// </summary>
		public object Lifetime
		{
			// Defaults to DBNull.Value so a route without a lifetime writes a database null into
			// the row.
			get { return lifetime; }
			set { lifetime = value; }
		}

		/// <summary>
		/// address
		/// </summary>
		public string Address
		{
			get { return address; }
			set { address = value; }
        }

		/// <summary>
		/// mirror address
		/// </summary>
		public string MirrorAddress
		{
			get { return mirror_address; }
			set { mirror_address = value; }
        }

		/// <summary>
		/// principal name
		/// </summary>
		public string PrincipalName
		{
			get
			{
				return principalName;
			}
			set
			{
				principalName = ProcessStringField(SqlTypes.Principal, principalName, value);
			}
		}

		/// <summary>
		/// saves data for Route data object
		/// </summary>
		/// <param name="values">data row values</param>
		/// <param name="saveDataEnum">data object to save</param>
		/// <returns>true on success</returns>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// saves data for routes
			if (saveDataEnum == SaveDataEnum.routes)
			{
				values[0] = this.Id;
				values[1] = this.Name;
				values[2] = this.PrincipalId;
				values[3] = this.RemoteServiceName;
				values[4] = this.BrokerInstance;
				values[5] = this.Lifetime;
				values[6] = this.address;
				values[7] = this.MirrorAddress;
				
				values[8] = PrincipalName ?? string.Empty;
				return true;
			}
			return false;
		}
	}
}
