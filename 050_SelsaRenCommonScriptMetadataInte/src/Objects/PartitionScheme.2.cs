/*
 * Models a partition scheme that maps a partition function onto filegroups. ResolveLinks looks the
 * function up by name and takes its id and fanout. SaveData then creates one
 * InternalPartitionSchema per destination, finding or adding each named filegroup in the store.
 * Until ResolveLinks succeeds, functionFanout stays 0.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class PartitionScheme : DataSpace
	{
		int function_id;
		string function_name = string.Empty;
		ObjectName[] filegroup_names;
		bool isApplyToAll;
		int functionFanout;

		public PartitionScheme(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.PartitionScheme)
		{
			DataSpaceType = "PS";
			this.isApplyToAll = false;
			this.functionFanout = 0;
		}

		internal int FunctionId { get { return function_id; } }
		public string FunctionName { get { return function_name; } set { function_name = ProcessStringField(SqlTypes.PartitionFunction, function_name, value); } }
		public ObjectName[] FilegroupNames { get { return filegroup_names; } set { filegroup_names = value; } }
		public bool IsApplyToAll { get { return isApplyToAll; } set { isApplyToAll = value; } }
		internal int FunctionFanout { get { return functionFanout; } }

		internal override void SaveData(MetadataSource source)
		{
			base.SaveData(source);
			// Without apply-to-all there must be at least as many filegroup names as the fanout;
			// with fewer names, no destination rows are added.
			if (((filegroup_names.Length) < functionFanout) && (!isApplyToAll))
				return;
			if (isApplyToAll)
			{
				// Apply-to-all is honoured only with exactly one filegroup name; with any other
				// count, no destination rows are added.
				if (filegroup_names.Length == 1)
				{
					DataObject fileGroup = DataObjectsStore.FindObject(SqlTypes.FileGroup, filegroup_names[0].Name);
					if (fileGroup == null)
						fileGroup = DataObjectsStore.AddFileGroup(filegroup_names[0].Name, false);
					if (fileGroup != null)
					{
						// Destinations run from 1 to functionFanout + 1 on the single filegroup: a
						// fanout of 3 gives destinations 1, 2, 3 and 4.
						for (int i = 1; i <= functionFanout + 1; i++)
						{
							InternalPartitionSchema partitionSchemaInfo = new InternalPartitionSchema(DataObjectsStore, function_id, function_name, fileGroup, i, functionFanout);
							partitionSchemaInfo.Id = Id;
							DataObjectsStore.AddDataObject(partitionSchemaInfo);
						}
					}
					else
						DataObjectsStore.SaveError(Properties.Resources.IgnoreObjectFilegroupNotFound, ObjectClass, this, filegroup_names[0].Name);
					return;
				}
			}
			else
			{
				DataObject[] fgroups = new DataObject[filegroup_names.Length];
				int j = 0;
				foreach (ObjectName fgroup in filegroup_names)
				{
					DataObject fileGroup = DataObjectsStore.FindObject(SqlTypes.FileGroup, fgroup.Name);
					if (fileGroup == null)
						fileGroup = DataObjectsStore.AddFileGroup(fgroup.Name, false);
					fgroups[j++] = fileGroup;
				}

				// Destination i takes the i-th name: a fanout of 3 with names A, B, C, D puts A, B
				// and C on destinations 1 to 3.
				for (int i = 1; i <= functionFanout; i++)
				{
					InternalPartitionSchema partitionSchemaInfo = new InternalPartitionSchema(DataObjectsStore, function_id, function_name, fgroups[i - 1],
						i, functionFanout);
					partitionSchemaInfo.Id = Id;
					DataObjectsStore.AddDataObject(partitionSchemaInfo);
				}
				// One name beyond the fanout becomes an extra destination, fanout + 1; D goes to
				// destination 4 in that example, and any names after it are ignored.
				if (fgroups.Length > functionFanout)
				{
					InternalPartitionSchema partitionSchemaInfo = new InternalPartitionSchema(DataObjectsStore, function_id, function_name, fgroups[functionFanout],
						functionFanout+1, functionFanout);
					partitionSchemaInfo.Id = Id;
					DataObjectsStore.AddDataObject(partitionSchemaInfo);
				}
				
			}
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool result = base.ResolveLinks(generate, dependentObjects);

			if (!string.IsNullOrEmpty(function_name))
			{
				var pf = DataObjectsStore.FindObject(SqlTypes.PartitionFunction, function_name) as PartitionFunction;
				if (pf != null)
				{
					function_id = pf.Id;
					functionFanout = pf.Fanout;
				}
				else
				{
					if (generate)
						DataObjectsStore.SaveError(Properties.Resources.IgnoreObjectPartitionFunctionNotFound, ObjectClass, this, function_name);
					AddDependentObject(dependentObjects, SqlObjClass.PartitionFunction, function_name);
					// A missing function fails resolution even outside generation, though the
					// error is logged only when generating.
					return false;
				}
			}
			return result;
		}
	}
}
