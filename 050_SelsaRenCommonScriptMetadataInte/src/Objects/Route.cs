/*
 * Holds a route's metadata: owner, remote service, broker instance, lifetime, address and mirror
 * address. For the routes table, SaveData copies these into nine slots. Nothing here resolves
 * links, so PrincipalId keeps whatever was set, 1 by default.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Route :
		DataObject, IOwnerObject
	{
		private int principal_id = 1;
		private string remote_service_name = string.Empty;
		private string broker_instance = string.Empty;
		/// <summary>
		/// Starts as DBNull.Value and is written to the row as is, so an unset lifetime goes out as
		/// a database null.
		/// </summary>
		private object lifetime = System.DBNull.Value;
		private string address = string.Empty;
		private string mirror_address = string.Empty;
		private string principalName = string.Empty;

		public Route(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Route)
		{
		}

		public int PrincipalId
		{
			get { return principal_id; }
			set { principal_id = value; }
		}

		public string RemoteServiceName
		{
			get { return remote_service_name; }
			set { remote_service_name = value; }
		}

		public string BrokerInstance
		{
			get { return broker_instance; }
			set { broker_instance = value; }
		}

		public object Lifetime
		{
			get { return lifetime; }
			set { lifetime = value; }
		}

		public string Address
		{
			get { return address; }
			set { address = value; }
		}

		public string MirrorAddress
		{
			get { return mirror_address; }
			set { mirror_address = value; }
		}

		public string PrincipalName
		{
			get { return principalName; }
			set { principalName = ProcessStringField(SqlTypes.Principal, principalName, value); }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.routes)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = PrincipalId;
				values[3] = RemoteServiceName;
				values[4] = BrokerInstance;
				values[5] = Lifetime;
				values[6] = address;
				values[7] = MirrorAddress;
				// A null principal name is written as an empty string.
				values[8] = PrincipalName ?? string.Empty;
				return true;
			}
			return false;
		}
	}
}
