using System.Collections.Generic;

using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// describes RemoteServiceBinding class
	/// </summary>
	internal class RemoteServiceBinding : DataObject, IOwnerObject
	{
		/// <summary>
		/// principal name
		/// </summary>
		string	principal_name = string.Empty;
		/// <summary>
		/// principal id
		/// </summary>
		int principal_id = -1;
		/// <summary>
		/// remote service name
		/// </summary>
		string	remote_service_name = string.Empty;
		/// <summary>
		/// service contract id
		/// </summary>
		int service_contract_id = 0;
		/// <summary>
		/// remote principal id
		/// </summary>
		int remote_principal_id = -1;
		/// <summary>
		/// is anonymous on
		/// </summary>
		bool is_anonymous_on = false;
		/// <summary>
		/// user name
		/// </summary>
		string user_name = string.Empty;

		/// <summary>
		/// object constructor
		/// </summary>
		/// <param name="dataObjectsStore">owner data objects store</param>
		public RemoteServiceBinding(DataObjectsStore dataObjectsStore) :
			base(dataObjectsStore, SqlTypes.RemoteServiceBinding) 
		{
		}

		/// <summary>
		/// principal name
		/// </summary>
		public string PrincipalName
		{
			get
			{
				return principal_name;
			}
			set
			{
				principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value);
			}
		}

		/// <summary>
		/// principal id
		/// </summary>
		public int PrincipalId
		{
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
		/// service contract id
		/// </summary>
		public int ServiceContractId
		{
			get { return service_contract_id; }
			set { service_contract_id = value; }
		}

		/// <summary>
		/// remote principal id
		/// </summary>
		public int RemotePrincipalId
		{
			get { return remote_principal_id; }
			set { remote_principal_id = value; }
        }

		/// <summary>
		/// is anonymous on
		/// </summary>
		public bool IsAnonymousOn 
        {
			get { return is_anonymous_on; }
			set { is_anonymous_on = value; }
        }
 
		/// <summary>
		/// user name
		/// </summary>
        public string UserName
		{
			get
			{
				return user_name;
			}
			set
			{
				user_name = ProcessStringField(SqlTypes.Principal, user_name, value);
			}
		}

		/// <summary>
		/// saves data for RemoteServiceBinding data object
		/// </summary>
		/// <param name="values">data row values</param>
		/// <param name="saveDataEnum">data object to save</param>
		/// <returns>true on success</returns>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// saves data for remote service bindings
			if (saveDataEnum == SaveDataEnum.remoteServiceBindings)
			{
				values[0] = this.Name;
                values[1] = this.Id;
				values[2] = this.PrincipalId;
                values[3] = this.RemoteServiceName;
				values[4] = this.ServiceContractId;
				values[5] = this.RemotePrincipalId;
				values[6] = this.IsAnonymousOn;
				values[7] = this.PrincipalName;
				values[8] = this.UserName;
				return true;
			}
			return false;
		}

        /// <summary>
        /// resolves object links
        /// </summary>
		/// <param name="generate">if set resolves the introductions ( i.e. table fro trigger)</param>
		/// <param name="dependentObjects">array to store oids of other object that neds to be included in the generation</param>
        /// <returns>true on success</returns>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
			// When generating, a base failure ends resolution; otherwise the remote principal
			// lookup still runs.
			if (!base.ResolveLinks(generate, dependentObjects) && generate)
                return false;

			// resolves remote principal id
			DataObject obj = DataObjectsStore.FindObject(SqlTypes.Principal, UserName);
			// UserName is looked up even when empty; a missing user leaves remote_principal_id at
			// -1.
			if (obj != null)
				remote_principal_id = obj.Id;
			else
			{
				// store error
				if (generate)
					DataObjectsStore.SaveError(Resources.IgnoreObjectSchemaNotFound, ObjectClass, this, UserName);
				AddDependentObject(dependentObjects, SqlTypes.Principal, user_name);
			}

			// Always true once past the base check: a missing remote user is reported and queued
			// but never fails the binding.
			return true;
        }
	}
}
