/*
 * Holds one property of a search property list: the owning list id, the property set GUID, an
 * integer id and a description. As a sub-object, its ParentId is the owning list id. It writes six
 * values into a search_properties row. Clone gives the copies that SearchPropertyList uses when
 * inheriting properties from a parent list.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class SearchProperty :
		DataObject, ISubObject
	{
		private int propertyListId;
		private Guid propertySetGuid;
		private int propertyIntId;
		private string propertyDescription;

		internal SearchProperty(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.SearchProperty)
		{
		}

		public int PropertyListId
		{
			get { return propertyListId; }
			set { propertyListId = value; }
		}

		public Guid PropertySetGuid
		{
			get { return propertySetGuid; }
			set { propertySetGuid = value; }
		}

		public int PropertyIntId
		{
			get { return propertyIntId; }
			set { propertyIntId = value; }
		}

		public string PropertyDescription
		{
			get { return propertyDescription; }
			set { propertyDescription = value; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.search_properties)
			{
				values[0] = PropertyListId;
				values[1] = Id;
				values[2] = Name;
				values[3] = PropertySetGuid;
				values[4] = PropertyIntId;
				// A null description is written as DBNull.Value.
				values[5] = PropertyDescription == null ? DBNull.Value : (object)PropertyDescription;
				return true;
			}
			return false;
		}

		public int ParentId
		{
			get { return PropertyListId; }
			set { PropertyListId = value; }
		}

		/// <summary>
		/// The copy takes the name and property fields but not Id.
		/// SearchPropertyList.PostProcessProperties assigns ids later.
		/// </summary>
		internal SearchProperty Clone()
		{
			return new SearchProperty(DataObjectsStore)
			{
				Name = Name,
				PropertyListId = PropertyListId,
				PropertySetGuid = PropertySetGuid,
				PropertyIntId = PropertyIntId,
				PropertyDescription = PropertyDescription
			};
		}
	}
}
