using System.Collections.Generic;

using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// describes Queue class
	/// </summary>
	internal class Queue : SqlObject, IOwnerObject
	{
		/// <summary>
		/// principal id
		/// </summary>
		int principal_id = -1;
		/// <summary>
		/// maximum readers
		/// </summary>
		int max_readers = 0;
		/// <summary>
		/// execute as principal id
		/// </summary>
		int execute_as_principal_id = 0;
		/// <summary>
		/// activation procedure name
		/// </summary>
		ObjectName activation_procedure = new ObjectName();
		/// <summary>
		/// is activation enabled
		/// </summary>
		bool is_activation_enabled = true;
		/// <summary>
		/// is receive enabled
		/// </summary>
		bool is_receive_enabled = true;
		/// <summary>
		/// is enqueue enabled
		/// </summary>
		bool is_enqueue_enabled = true;
		/// <summary>
		/// is retention enabled
		/// </summary>
		bool is_retention_enabled = false;
		/// <summary>
		/// data space id
		/// </summary>
		int data_space_id = 1;
		/// <summary>
		/// is poison message handling enabled
		/// </summary>
		bool is_poison_message_handling_enabled = true;
		/// <summary>
		/// principal name
		/// </summary>
		string principal_name = string.Empty;
		/// <summary>
		/// execute as principal name
		/// </summary>
		string execute_as_principal_name = string.Empty;
		/// <summary>
		/// data space name
		/// </summary>
		string data_space_name = string.Empty;

		/// <summary>
		/// object constructor
		/// </summary>
		/// <param name="dataObjectsStore">data objects store</param>
		public Queue(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Queue) 
		{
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
		/// maximum readers
		/// </summary>
		public int MaxReaders
		{
			get { return max_readers; }
			set { max_readers = value; }
		}

		/// <summary>
		/// activation procedure name
		/// </summary>
		public ObjectName ActivationProcedure
		{
			get
			{
				return activation_procedure;
			}
			set
			{
				// The activation procedure name is processed under the Principal type, not the
				// Procedure type.
				activation_procedure = ProcessObjectNameField(SqlTypes.Principal, 
					activation_procedure, value);
			}
		}

		/// <summary>
		/// execute as principal id
		/// </summary>
		public int ExecuteAsPrincipalId
		{
			get { return execute_as_principal_id; }
			set { execute_as_principal_id = value; }
		}

		/// <summary>
		/// is activation enabled
		/// </summary>
		public bool IsActivationEnabled
		{
			get { return is_activation_enabled; }
			set { is_activation_enabled = value; }
		}

		/// <summary>
		/// is receive enabled
		/// </summary>
		public bool IsReceiveEnabled
		{
			get { return is_receive_enabled; }
			set { is_receive_enabled = value; }
		}

		/// <summary>
		/// is enqueue enabled
		/// </summary>
		public bool IsEnqueueEnabled
		{
			get { return is_enqueue_enabled; }
			set { is_enqueue_enabled = value; }
		}

		/// <summary>
		/// is retention enabled
		/// </summary>
		public bool IsRetentionEnabled
		{
			get { return is_retention_enabled; }
			set { is_retention_enabled = value; }
		}

		/// <summary>
		/// data space id
		/// </summary>
		public int DataSpaceId
		{
			get { return data_space_id; }
			set { data_space_id = value; }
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
		/// execute as principal name
		/// </summary>
		public string ExecuteAsPrincipalName
		{
			get
			{
				return execute_as_principal_name;
			}
			set
			{
				execute_as_principal_name = ProcessStringField(SqlTypes.Principal, 
					execute_as_principal_name, value);
			}
		}

		/// <summary>
		/// data space name
		/// </summary>
		public string DataSpaceName
		{
			get
			{
				return data_space_name;
			}
			set
			{
				data_space_name = ProcessStringField(SqlTypes.DataSpace, data_space_name, value);
			}
		}

		/// <summary>
		/// is poison message handling enabled
		/// </summary>
		public bool IsPoisonMessageHandlingEnabled 
		{
			get { return is_poison_message_handling_enabled; }
			set { is_poison_message_handling_enabled = value; }
		}

		/// <summary>
		/// saves data for Queue data object
		/// </summary>
		/// <param name="values">data row values</param>
		/// <param name="saveDataEnum">data object to save</param>
		/// <returns>true on success</returns>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// saves data for queues
			if (saveDataEnum == SaveDataEnum.queues)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = SchemaId;
				values[3] = PrincipalId;
				// The row column is a short; a MaxReaders value above 32767 wraps on this
				// unchecked cast.
				values[4] = (short) MaxReaders;
				// An empty activation procedure name is written as an empty string, not as
				// ToString() of the empty name.
				values[5] = ((ActivationProcedure != null) && (ActivationProcedure.Name.Length > 0))
					? ActivationProcedure.ToString() : string.Empty;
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
				values[16] = PrincipalName ?? string.Empty;
				values[17] = ExecuteAsPrincipalName ?? string.Empty;
				values[18] = DataSpaceName ?? string.Empty;
				return true;
			}
			return false;
		}

		/// <summary>
		/// resolves object links
		/// </summary>
		/// <param name="generate">if set resolves the intrudoctions ( i.e. table fro trigger)</param>
		/// <param name="dependentObjects">array to store oids of other object that neds to be included in the generation</param>
		/// <returns>true on success</returns>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			// When generating, a base failure ends resolution early; otherwise the queue's own
			// links still resolve.
			if (!base.ResolveLinks(generate, dependentObjects) && generate)
				return false;

			// resolve the data space id
			if (!string.IsNullOrEmpty(data_space_name))
			{
				DataObject obj = DataObjectsStore.FindObject(SqlTypes.DataSpace, data_space_name);
				// A data space name that is not found is added as a filegroup, so it never makes
				// resolution fail.
				if (obj == null)
					obj = DataObjectsStore.AddFileGroup(data_space_name, false);
				if (obj != null)
					DataSpaceId = obj.Id;
			}

			// resolve the execute as principal id
			bool result = true;
			if (!string.IsNullOrEmpty(execute_as_principal_name))
			{
				DataObject obj = DataObjectsStore.FindObject(SqlTypes.Principal, execute_as_principal_name);
				if (obj != null)
					execute_as_principal_id = obj.Id;
				else
				{
					// Only a missing execute-as principal fails the queue; it is also queued as a
					// dependent principal.
					result = false;
					if (generate)
						DataObjectsStore.SaveError(Resources.IgnoreObjectPrincipalNotFound,
							this.ObjectClass, this, this.execute_as_principal_name);
					AddDependentObject(dependentObjects, SqlTypes.Principal, execute_as_principal_name);
				}
			}

			return result;
		}
	}
}
