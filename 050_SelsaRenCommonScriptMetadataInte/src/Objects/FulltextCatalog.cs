/*
 * Represents a full-text catalog whose optional filegroup is resolved to a data space id during
 * link resolution. Its settings are written as a single catalog row. Most settings are write-only
 * properties that only SaveData reads.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
	using System.Collections.Generic;


	internal class FulltextCatalog : DataObject, IOwnerObject
	{
		private int m_dataSpaceId;
		private ObjectName m_fileGroup;
		private string m_fulltextCatalogPath = string.Empty;
		private bool m_isAccentSensitivityOn = true;
		private string m_principalName = string.Empty;

		public FulltextCatalog(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.FulltextCatalog)
		{
		}

		public ObjectName FileGroup
		{
			set => this.m_fileGroup = this.ProcessObjectNameField(SqlTypes.FileGroup, this.m_fileGroup, value);
		}

		public string FulltextCatalogPath
		{
			set => this.m_fulltextCatalogPath = value;
		}

		public bool IsAccentSensitivityOn
		{
			set => this.m_isAccentSensitivityOn = value;
		}

		public bool IsDefault { get; set; }

		public string PrincipalName
		{
			get => this.m_principalName;
			set => this.m_principalName = this.ProcessStringField(SqlTypes.Principal, this.m_principalName, value);
		}

		#region IOwnerObject Members

		/// <summary>
		/// Defaults to 1 when no owner id is assigned.
		/// </summary>
		public int PrincipalId { get; set; } = 1;

		#endregion IOwnerObject Members

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool isValid = base.ResolveLinks(generate, dependentObjects);
			// With no filegroup set, the data space id stays 0 and the base result is returned
			// unchanged.
			if (this.m_fileGroup == null)
			{
				return isValid;
			}
			DataObject obj1 = this.DataObjectsStore.FindObject(SqlTypes.FileGroup, this.m_fileGroup.Name);
			if (obj1 == null)
			{
				// A filegroup missing from the store is created through AddFileGroup, so the error
				// below only happens when that call also returns null.
				obj1 = this.DataObjectsStore.AddFileGroup(this.m_fileGroup.Name, false);
			}
			if (obj1 != null)
			{
				this.m_dataSpaceId = obj1.Id;
				return isValid;
			}
			this.DataObjectsStore.SaveError($"{this.ObjectClass} {this} ignored. Data space [{this.m_fileGroup.Name}] not found.");
			isValid = false;
			return isValid;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.fullTextCatalogs)
			{
				return false;
			}
			values[0] = this.Id;
			values[1] = this.Name;
			values[2] = this.m_fulltextCatalogPath;
			values[3] = this.IsDefault;
			values[4] = this.m_isAccentSensitivityOn;
			values[5] = this.m_dataSpaceId;
			// Position 6 is always written as 0.
			values[6] = 0;
			values[7] = this.PrincipalId;
			// Filegroup name, or an empty string when none was set.
			values[8] = this.m_fileGroup != null ? this.m_fileGroup.Name : string.Empty;
			values[9] = this.PrincipalName;
			return true;
		}
	}
}
