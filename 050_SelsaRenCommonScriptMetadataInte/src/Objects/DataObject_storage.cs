/*
 * Models data spaces, filegroups and full-text catalogs as DataObjects that write positional rows.
 * A FileGroup is a DataSpace with type "FG". Its SaveData fills the filegroups row itself and
 * hands every other row kind to DataSpace, so the same object can also produce a dataSpaces row. A
 * FulltextCatalog keeps a filegroup name and maps it to a data space id in ResolveLinks, adding a
 * filegroup through the store when none exists.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class DataSpace : DataObject
	{
		private string data_space_type;
		private bool is_default;
		private bool is_readonly;

		/// <summary>
		/// The object type is passed in so that subclasses such as FileGroup can reuse this row
		/// layout.
		/// </summary>
		public DataSpace(DataObjectsStore dataObjectsStore, SqlTypes objectType)
			: base(dataObjectsStore, objectType) { }

		public string DataSpaceType
		{
			get { return data_space_type; }
			set { data_space_type = value; }
		}

		public bool IsDefault
		{
			get { return is_default; }
			set { is_default = value; }
		}

		public bool IsReadOnly
		{
			get { return is_readonly; }
			set { is_readonly = value; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if(saveDataEnum == SaveDataEnum.dataSpaces)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = DataSpaceType;
				values[3] = IsDefault;
				values[4] = IsReadOnly;
				return true;
			}
			return false;
		}
    }

	internal class FileGroup : DataSpace
	{
		public FileGroup(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.FileGroup)
		{
            // Sets the data space type written to the dataSpaces row.
            DataSpaceType = "FG";
        }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.filegroups)
			{
				// The filegroups row stores the id as a short, so the id must lie between -32768
				// and 32767 to keep its value.
				values[0] = (short)Id;
				values[1] = Name;
				return true;
			}
			// Any other row kind, including dataSpaces, is handled by DataSpace.
			return base.SaveData(values, saveDataEnum);
		}
	}

	/// <summary>
	/// A full-text catalog whose optional filegroup name becomes data_space_id in ResolveLinks.
	/// </summary>
	internal class FulltextCatalog : DataObject, IOwnerObject
	{
		private bool is_default;
		private string fulltext_catalog_path = string.Empty;
		private bool is_accent_sensitivity_on = true;
		private int principal_id = 1;
		/// <summary>
		/// Stays 0 until ResolveLinks finds or creates the filegroup.
		/// </summary>
		private int data_space_id;
		private string principalName = string.Empty;
		private ObjectName fileGroup;

		public FulltextCatalog(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.FulltextCatalog){}

		public string FulltextCatalogPath
		{
			set { fulltext_catalog_path = value; }
		}

		public bool IsDefault
		{
			get { return is_default; }
			set { is_default = value; }
		}

		public bool IsAccentSensitivityOn
		{
			set { is_accent_sensitivity_on = value; }
		}

		public int PrincipalId
		{
			get { return principal_id; }
			set
			{
				principal_id = value;
			}
		}

		public ObjectName FileGroup
		{
			set
			{
				fileGroup = ProcessObjectNameField(SqlTypes.FileGroup, fileGroup, value);
			}
		}

		public string PrincipalName
		{
			get { return principalName; }
			set
			{
                principalName = ProcessStringField(SqlTypes.Principal, principalName, value);
			}
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if(saveDataEnum == SaveDataEnum.fullTextCatalogs)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = fulltext_catalog_path;
				values[3] = is_default;
				values[4] = is_accent_sensitivity_on;
				values[5] = data_space_id;
				// Slot 6 is always written as 0.
				values[6] = 0;
				values[7] = principal_id;
                // Writes an empty name when no filegroup was set.
                values[8] = fileGroup != null ? fileGroup.Name : string.Empty;
				values[9] = PrincipalName;
				return true;
			}
			return false;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);

			// find filegroup
			if (fileGroup != null)
			{
				// Unlike FulltextIndex, this runs and saves its error whether or not generate is
				// set.
				DataObject found = DataObjectsStore.FindObject(SqlTypes.FileGroup, fileGroup.Name);

				// add virtual filegroup if not found
				if (found == null)
					found = DataObjectsStore.AddFileGroup(fileGroup.Name, false);

				if (found != null)
					data_space_id = found.Id;
				else
				{
					DataObjectsStore.SaveError(SelsaRen.Common.ScriptMetadata.Properties.Resources.IgnoreObjectDataspaceNotFound, ObjectClass, this, fileGroup.Name);
					ret = false;
				}
			}

			return ret;
		}
    }
}
