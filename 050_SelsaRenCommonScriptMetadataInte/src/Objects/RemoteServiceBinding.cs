/*
 * Holds a remote service binding: its owner, remote service name, contract id, the remote user it
 * maps to, and the anonymous flag. ResolveLinks looks the remote user up by UserName to fill
 * RemotePrincipalId. SaveData writes nine values into a remoteServiceBindings row, with Name in
 * slot 0 and Id in slot 1.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class RemoteServiceBinding :
		DataObject, IOwnerObject
	{
		private int principal_id = -1;
		private string remote_service_name = string.Empty;
		private int service_contract_id;
		/// <summary>
		/// Stays -1 until ResolveLinks finds the user named by UserName or a caller sets it.
		/// </summary>
		private int remote_principal_id = -1;
		private bool is_anonymous_on;

		private string principal_name = string.Empty;
		private string user_name = string.Empty;

		public RemoteServiceBinding(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.RemoteServiceBinding)
		{
		}

		public string PrincipalName
		{
			get { return principal_name; }
			set { principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value); }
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

		public int ServiceContractId
		{
			get { return service_contract_id; }
			set { service_contract_id = value; }
		}

		public int RemotePrincipalId
		{
			get { return remote_principal_id; }
			set { remote_principal_id = value; }
		}

		public bool IsAnonymousOn
		{
			get { return is_anonymous_on; }
			set { is_anonymous_on = value; }
		}

		public string UserName
		{
			get { return user_name; }
			set { user_name = ProcessStringField(SqlTypes.Principal, user_name, value); }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.remoteServiceBindings)
			{
				values[0] = Name;
				values[1] = Id;
				values[2] = PrincipalId;
				values[3] = RemoteServiceName;
				values[4] = ServiceContractId;
				values[5] = RemotePrincipalId;
				values[6] = IsAnonymousOn;

				values[7] = PrincipalName;
				values[8] = UserName;
				return true;
			}
			return false;
		}

		/// <summary>
		/// A base failure returns false only in generate mode. An unknown user is recorded as a
		/// Principal dependency and, when generating, logged as an error. Past the base check this
		/// method returns true whether or not the user was found.
		/// </summary>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			if (!base.ResolveLinks(generate, dependentObjects))
			{
				if (generate)
				{
					return false;
				}
			}

			// The lookup runs on UserName as stored, with no empty-name check first.
			var remote_principal = DataObjectsStore.FindObject(SqlTypes.Principal, UserName);
			if (remote_principal == null)
			{
				if (generate)
				{
					DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Schema {2} not found.",
						ObjectClass, this, UserName));
				}
				AddDependentObject(dependentObjects, SqlTypes.Principal, user_name);
			}
			else
			{
				remote_principal_id = remote_principal.Id;
			}
			return true;
		}
	}
}
