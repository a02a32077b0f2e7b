/*
 * Maps a named partition function's partitions onto filegroups. Link resolution must run before
 * saving: it finds the function by name to learn its id and fanout, which otherwise stay 0. Saving
 * then adds one InternalPartitionSchema per partition to the store. All partitions go to a single
 * filegroup when IsApplyToAll is set; otherwise they take one filegroup each in listed order. Any
 * filegroup not found in the store is created.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class PartitionScheme : DataSpace
	{
		#region Private fields
		private int function_id;
		/// <summary>
		/// The setter tags the value as a partition-function reference through the base
		/// string-field processing.
		/// </summary>
		private string function_name = string.Empty;
		private ObjectName[] filegroup_names;
		private bool isApplyToAll;
		/// <summary>
		/// Copied from the resolved function's Fanout; stays 0 until ResolveLinks finds the
		/// function.
		/// </summary>
		private int functionFanout;
		#endregion Private fields

		#region Ctors
		public PartitionScheme(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.PartitionScheme)
		{
			DataSpaceType = "PS";
			isApplyToAll = false;
			functionFanout = 0;
		}

		#endregion Ctors

		#region Properties
		internal int FunctionId
		{
			get { return function_id; }
		}

		public string FunctionName
		{
			set { function_name = ProcessStringField(SqlTypes.PartitionFunction, function_name, value); }
			get { return function_name; }
		}

		public ObjectName[] FilegroupNames
		{
			set { filegroup_names = value; }
			get { return filegroup_names; }
		}


		public bool IsApplyToAll
		{
			set { isApplyToAll = value; }
			get { return isApplyToAll; }
		}

		internal int FunctionFanout
		{
			get { return functionFanout; }
		}

		#endregion 

		#region Overrides
		internal override void SaveData(MetadataSource source)
		{
			base.SaveData(source);

			// Without apply-to-all, fewer filegroups than the fanout cannot cover every partition,
			// so nothing beyond the base data is written.
			if ((filegroup_names.Length < functionFanout) && !isApplyToAll)
				return;

			if (isApplyToAll)
			{
				// Apply-to-all writes rows only when exactly one filegroup is listed; any other
				// count produces none.
				if (filegroup_names.Length == 1)
				{
					DataObject filegroup_object = DataObjectsStore.FindObject(SqlTypes.FileGroup,
					                                                          filegroup_names[0].Name);
					if(filegroup_object == null)
						filegroup_object = DataObjectsStore.AddFileGroup(filegroup_names[0].Name, false);

					if (filegroup_object!= null)
					{
						// Runs functionFanout+1 times, so a fanout of 4 yields partitions 1
						// through 5 on the same filegroup.
						for (int i = 1; i <= (functionFanout + 1); i++)
						{
							var pSchema = new InternalPartitionSchema(DataObjectsStore, function_id, function_name,
							                                          filegroup_object, i, functionFanout);
							pSchema.Id = Id;
							DataObjectsStore.AddDataObject(pSchema);
						}
					}
					else
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Filegroup [{2}] not found.", ObjectClass, this, filegroup_names[0].Name));
					}
				}
			}
			else
			{
				// Filegroups are resolved in listed order, so the i-th name serves partition i.
				DataObject[] filegroup_objects = new DataObject[filegroup_names.Length];
				int ord_num = 0;
				foreach (ObjectName filegroupName in filegroup_names)
				{
					DataObject filegroup_object = DataObjectsStore.FindObject(SqlTypes.FileGroup, filegroupName.Name);
					if (filegroup_object == null)
						filegroup_object = DataObjectsStore.AddFileGroup(filegroupName.Name, false);

					filegroup_objects[ord_num++] = filegroup_object;
				}
				// With fanout 3 and four filegroups, partitions 1 to 3 take the first three and
				// the block below gives the fourth to partition 4; names past fanout+1 are not
				// used.
				for (int i = 1; i <= functionFanout; i++)
				{
					var pSchema = new InternalPartitionSchema(DataObjectsStore, function_id, function_name,
					                                          filegroup_objects[i - 1], i, functionFanout);
					pSchema.Id = Id;
					DataObjectsStore.AddDataObject(pSchema);
				}

				//saving last filegroup
				if (filegroup_objects.Length > functionFanout)
				{
					var pSchema = new InternalPartitionSchema(DataObjectsStore, function_id, function_name,
					                                          filegroup_objects[functionFanout], (functionFanout + 1),
					                                          functionFanout);
					pSchema.Id = Id;
					DataObjectsStore.AddDataObject(pSchema);
				}
			}
		}

		/// <summary>
		/// The function lookup runs whether or not generate is set. Only the error message depends
		/// on it, and a missing function is always recorded as a dependency.
		/// </summary>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);

			if (!string.IsNullOrEmpty(function_name))
			{
				var function = DataObjectsStore.FindObject(SqlTypes.PartitionFunction, function_name) as PartitionFunction;
				if (function!= null)
				{
					function_id = function.Id;
					functionFanout = function.Fanout;
				}
				else
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Partition function [{2}] not found.",
						                                         ObjectClass, this, function_name));
					}
					AddDependentObject(dependentObjects, SqlTypes.PartitionFunction, function_name);
					ret = false;
				}
			}

			return ret;
		}

		#endregion Overrides
	}
}
