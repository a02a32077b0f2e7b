/*
 * Describes a message type with its owning principal, validation text and optional XML schema
 * collection, and writes them as an eight-value row for messageTypes. ResolveLinks turns the
 * schema collection name into an id. The id written by SaveData reflects that lookup only after
 * ResolveLinks has run; until then XmlCollectionId keeps whatever was set, -1 by default.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class MessageType : DataObject, IOwnerObject
	{
		ObjectName xml_schema_collection_name;
		string validation = string.Empty;
		/// <summary>
		/// -1 means no collection id is known; the setter or ResolveLinks replaces it.
		/// </summary>
		int xml_collection_id = -1;
		string principal_name = string.Empty;
		int principal_id = -1;

		public MessageType(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.MessageType)
		{
		}
		public string PrincipalName
		{
			get { return principal_name; }
			set
			{
				principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value);
			}
		}
		public int PrincipalId
		{
			get { return principal_id; }
			set { principal_id = value; }
		}
		public string Validation
		{
			get { return validation; }
			set { validation = value; }
		}
		public int XmlCollectionId
		{
			get { return xml_collection_id; }
			set { xml_collection_id = value; }
		}
		public ObjectName SchemaCollectionName
		{
			get { return xml_schema_collection_name; }
			set
			{
				xml_schema_collection_name = ProcessObjectNameField(SqlTypes.XmlSchemaCollection, xml_schema_collection_name, value);
			}
		}
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.messageTypes)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = PrincipalId;
				values[3] = Validation;
				values[4] = XmlCollectionId;
				values[5] = PrincipalName;
				{
					// A missing schema collection name yields two empty strings rather than nulls.
					values[6] =
						(xml_schema_collection_name == null) ? string.Empty : xml_schema_collection_name.SchemaName;
					values[7] =
						(xml_schema_collection_name == null) ? string.Empty : xml_schema_collection_name.Name;
				}
				return true;
			}
			return false;
		}
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			// A base failure stops resolution only when generating; otherwise the lookup still
			// runs so dependencies are collected.
			if ((!base.ResolveLinks(generate, dependentObjects)) && generate)
				return false;

			if (SchemaCollectionName != null)
			{
				DataObject xmlschema = DataObjectsStore.FindObject(SqlTypes.XmlSchemaCollection, SchemaCollectionName.SchemaName, SchemaCollectionName.Name);
				if (xmlschema != null)
				{
					xml_collection_id = xmlschema.Id;
				}
				else
				{
					// The missing collection is logged only while generating, but it is recorded
					// as a dependency either way, and the method still returns true with the old
					// id kept.
					if (generate)
						DataObjectsStore.SaveError(Resources.IgnoreObjectSchemaNotFound, ObjectClass, this, SchemaCollectionName);
					AddDependentObject(dependentObjects, SqlObjClass.XmlSchemaCollection, SchemaCollectionName);
				}
			}
			return true;
		}
	}
}
