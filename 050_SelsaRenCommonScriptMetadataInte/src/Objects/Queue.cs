/*
 * Holds a queue's metadata: owner, reader limit, activation procedure, execute-as principal,
 * enabled flags, storage data space and the names behind those ids. ResolveLinks turns the data
 * space name and the execute-as principal name into ids through the shared DataObjectsStore. If
 * the data space is unknown, it adds a file group first. SaveData then writes nineteen values into
 * a queues row, with the ids first and the names last. The name setters pass through the base
 * ProcessStringField or ProcessObjectNameField before storing.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Queue :
		SqlObject, IOwnerObject
	{
		private int principal_id = -1;
		private int max_readers;
		private ObjectName activation_procedure = new ObjectName();
		private int execute_as_principal_id;
		private bool is_activation_enabled = true;
		private bool is_receive_enabled = true;
		private bool is_enqueue_enabled = true;
		private bool is_retention_enabled;
		/// <summary>
		/// Stays at data space 1 unless a setter or ResolveLinks supplies another id.
		/// </summary>
		private int data_space_id = 1;
		private bool is_poison_message_handling_enabled = true;

		private string principal_name = string.Empty;
		private string execute_as_principal_name = string.Empty;
		private string data_space_name = string.Empty;

		public Queue(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Queue)
		{
		}

		public int PrincipalId
		{
			get { return principal_id; }
			set { principal_id = value; }
		}

		public int MaxReaders
		{
			get { return max_readers; }
			set { max_readers = value; }
		}

		public ObjectName ActivationProcedure
		{
			get { return activation_procedure; }
			// Goes through ProcessObjectNameField with SqlTypes.Principal as the type argument.
			set { activation_procedure = ProcessObjectNameField(SqlTypes.Principal, activation_procedure, value); }
		}

		public int ExecuteAsPrincipalId
		{
			get { return execute_as_principal_id; }
			set { execute_as_principal_id = value; }
		}

		public bool IsActivationEnabled
		{
			get { return is_activation_enabled; }
			set { is_activation_enabled = value; }
		}

		public bool IsReceiveEnabled
		{
			get { return is_receive_enabled; }
			set { is_receive_enabled = value; }
		}

		public bool IsEnqueueEnabled
		{
			get { return is_enqueue_enabled; }
			set { is_enqueue_enabled = value; }
		}

		public bool IsRetentionEnabled
		{
			get { return is_retention_enabled; }
			set { is_retention_enabled = value; }
		}

		public int DataSpaceId
		{
			get { return data_space_id; }
			set { data_space_id = value; }
		}

		public string PrincipalName
		{
			get { return principal_name; }
			set { principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value); }
		}

		public string ExecuteAsPrincipalName
		{
			get { return execute_as_principal_name; }
			set { execute_as_principal_name = ProcessStringField(SqlTypes.Principal, execute_as_principal_name, value); }
		}

		public string DataSpaceName
		{
			get { return data_space_name; }
			set { data_space_name = ProcessStringField(SqlTypes.DataSpace, data_space_name, value); }
		}

		public bool IsPoisonMessageHandlingEnabled
		{
			get { return is_poison_message_handling_enabled; }
			set { is_poison_message_handling_enabled = value; }
		}

		/// <summary>
		/// Fills the row only for SaveDataEnum.queues. Other tables get false and an untouched
		/// array.
		/// </summary>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.queues)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = SchemaId;
				values[3] = PrincipalId;
				// The int reader count is cast down to short for this slot.
				values[4] = (short)MaxReaders;
				// An activation procedure with an empty name is written as an empty string instead
				// of its ToString form.
				values[5] = ActivationProcedure != null && ActivationProcedure.Name.Length > 0 ? ActivationProcedure.ToString() : string.Empty;
				values[6] = ExecuteAsPrincipalId;
				values[7] = IsActivationEnabled;
				values[8] = IsReceiveEnabled;
				values[9] = IsEnqueueEnabled;
				values[10] = IsRetentionEnabled;
				values[11] = CreateDate;
				values[12] = DataSpaceId;
				values[13] = IsSystemObject;
				values[14] = IsPoisonMessageHandlingEnabled;

				values[15] = SchemaName;
				// Null names are written as empty strings.
				values[16] = PrincipalName ?? string.Empty;
				values[17] = ExecuteAsPrincipalName ?? string.Empty;
				values[18] = DataSpaceName ?? string.Empty;

				return true;
			}
			return false;
		}

		/// <summary>
		/// In generate mode, a failed base resolution stops here with false. Otherwise resolution
		/// carries on even after a base failure, and the base result plays no part in the value
		/// returned.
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

			if (!string.IsNullOrEmpty(data_space_name))
			{
				DataObject file_group = DataObjectsStore.FindObject(SqlTypes.DataSpace, data_space_name);
				if (file_group == null)
				{
					// An unknown data space name is added to the store as a file group so the
					// queue can still take its id. If AddFileGroup returns null, DataSpaceId keeps
					// its earlier value.
					file_group = DataObjectsStore.AddFileGroup(data_space_name, false);
				}
				if (file_group != null)
				{
					DataSpaceId = file_group.Id;
				}
			}

			// Only a missing execute-as principal makes the result false. That principal is also
			// recorded as a Principal dependency, and the error is saved only when generating.
			var linksResolved = true;
			if (!string.IsNullOrEmpty(execute_as_principal_name))
			{
				var principal = DataObjectsStore.FindObject(SqlTypes.Principal, execute_as_principal_name);
				if (principal == null)
				{
					linksResolved = false;
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Principal {2} not found.",
							ObjectClass, this, execute_as_principal_name));
					}
					AddDependentObject(dependentObjects, SqlTypes.Principal, execute_as_principal_name);
				}
				else
				{
					execute_as_principal_id = principal.Id;
				}
			}
			return linksResolved;
		}
	}
}
