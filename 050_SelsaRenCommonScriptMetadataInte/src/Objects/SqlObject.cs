using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// A schema-scoped object of the catalog: writes its row of the objects and objectsMetadata lists.
	/// </summary>
	internal abstract class SqlObject : DataObject, ISchemaObject
	{
		protected string object_type = string.Empty;
		private int m_lastColumnId;

		protected SqlObject(DataObjectsStore dataObjectsStore, SqlTypes objectType)
			: base(dataObjectsStore, objectType)
		{
			SchemaName = dataObjectsStore.DefaultSchemaName;
			IsQuotedIdentifiers = true;
			IsAnsiNulls = true;
		}

		public string ObjectType
		{
			get { return object_type; }
			set { object_type = value; }
		}

		public string SchemaName { get; set; }

		public int SchemaId { get; set; }

		public int ParentId { get; set; }

		public bool IsQuotedIdentifiers { get; set; }

		public bool IsAnsiNulls { get; set; }

		public bool IsSystemObject { get; set; }

		public DateTime CreateDate { get; set; } = DateTime.Now;

		public int PrincipalId { get; set; }

		public bool IsPublished { get; set; }

		public bool IsSchemaPublished { get; set; }

		public bool IsTriggerDisabled { get; set; }

		/// <summary>
		/// Moves the object to another schema (ALTER SCHEMA ... TRANSFER).
		/// </summary>
		internal void SetSchema(int schemaId, string schemaName)
		{
			SchemaId = schemaId;
			SchemaName = schemaName;
		}

		/// <summary>
		/// Column ids count from 1 within each object.
		/// </summary>
		internal int GetNextColumnId()
		{
			return ++m_lastColumnId;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			switch (saveDataEnum)
			{
				case SaveDataEnum.objects:
					values[0] = Id;
					values[1] = Name;
					values[2] = SchemaId;
					values[3] = SchemaName;
					values[4] = object_type;
					values[5] = IsSystemObject ? 1 : 0;
					return true;

				case SaveDataEnum.objectsMetadata:
					values[0] = Id;
					values[1] = IsAnsiNulls ? 1 : 0;
					values[2] = IsQuotedIdentifiers ? 1 : 0;
					values[3] = IsPublished;
					values[4] = IsSchemaPublished;
					values[5] = (this as IOwnerObject)?.PrincipalId ?? PrincipalId;
					values[6] = CreateDate;
					values[7] = ParentId;
					values[8] = ((this as ITrigger)?.IsDisabled ?? IsTriggerDisabled) ? 1 : 0;
					values[9] = ParentId != 0 ? DataObjectsStore.FindObjectNameById(ParentId) : null;
					values[10] = (this as IOwnerObject)?.PrincipalName;
					return true;

				default:
					return false;
			}
		}
	}
}
