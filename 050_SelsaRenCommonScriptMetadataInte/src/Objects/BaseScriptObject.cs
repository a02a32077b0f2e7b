/*
 * Wraps a metadata payload together with the IMetadataObject that saves it, and resolves the
 * payload's references before saving. ResolveLinks tests the payload against three concrete kinds
 * in turn: a security policy needs its schema, a policy predicate needs its target table, and an
 * XML index needs its parent table and column. The found ids are written back into the payload.
 * Zero is the not-found id throughout: the helpers return it after logging and recording a
 * dependency, and any zero makes resolution fail.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class BaseScriptObject : DataObject
	{
		public BaseScriptObject(DataObjectsStore dataObjectsStore, object _data, IMetadataObject _meta) : base(dataObjectsStore, SqlTypes.Null)
		{
			Data = _data;
			Meta = _meta;
		}

		internal object Data { get; set; }

		internal IMetadataObject Meta { get; set; }

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			if (Data is Sql2016SecurityPolicy data)
			{
				data.SchemaId = ResolveSchema(generate, dependentObjects, data.SchemaName);
				if (data.SchemaId == 0)
				{
					return false;
				}
			}

			if (Data is Sql2016SecurityPolicyPredicate predicate)
			{
				predicate.TargetObjectId = ResolveTable(generate, dependentObjects, predicate.TargetObjectName);
				if (predicate.TargetObjectId == 0)
				{
					return false;
				}
			}

			if (Data is Sql2017XmlIndex index)
			{
				// The parent table id is set before the loops and the column lookup below, since
				// both read index.ParentId. Namespaces and paths get the table as their owner and
				// this index's Id as their parent.
				index.ParentId = ResolveTable(generate, dependentObjects, index.ParentName);
				if (index.ParentId == 0)
				{
					return false;
				}

				foreach (Sql2017XmlIndexNamespace ns in index.Namespaces)
				{
					ns.ParentOwnerId = index.ParentId;
					ns.ParentId = index.Id;
				}

				foreach (Sql2017XmlIndexPath path in index.Paths)
				{
					path.ParentOwnerId = index.ParentId;
					path.ParentId = index.Id;
				}

				DataObject columnObject = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, index.ParentId, index.ColumnName);
				if (columnObject is TableColumn column)
				{
					index.ColumnId = column.Id;
				}
				else
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("Ignored index column of index {0}. Table column {1} of table with id = {2} not found.", this, index.ColumnName, index.ParentName));
					}
					return false;
				}
			}

			return true;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// saveDataEnum is not passed on, so Meta alone decides whether a row is written for
			// this payload.
			return Meta.SaveData(values, Data);
		}

		private int ResolveSchema(bool generate, List<DependentObject> dependentObjects, string schemaName)
		{
			DataObject schemaObject = DataObjectsStore.FindObject(SqlTypes.Schema, schemaName);
			if (schemaObject != null)
			{
				return schemaObject.Id;
			}
			if (generate)
			{
				DataObjectsStore.SaveError($"{ObjectClass} {this} ignored. Schema {schemaName} not found.");
			}
			AddDependentObject(dependentObjects, SqlObjClass.Schema, schemaName);
			return 0;
		}

		private int ResolveTable(bool generate, List<DependentObject> dependentObjects, string tableName)
		{
			// Splits a dotted name: the last part is the object, and the first part is the schema
			// when there is more than one part, otherwise the store's default schema is used. For
			// example "s.T" gives schema s and table T, while "T" gives the default schema and T.
			string[] nameParts = tableName.Split('.');
			string schemaName = DataObjectsStore.DefaultSchemaName;
			string objectName = nameParts[nameParts.Length - 1];
			if (nameParts.Length > 1)
			{
				schemaName = nameParts[0];
			}
			ObjectName.UnQuoteString(ref schemaName);
			ObjectName.UnQuoteString(ref objectName);

			DataObject tableObject = DataObjectsStore.FindObject(SqlTypes.Table, schemaName, objectName);
			if (tableObject != null)
			{
				return tableObject.Id;
			}
			if (generate)
			{
				DataObjectsStore.SaveError($"{ObjectClass} {this} ignored. Schema {tableName} not found.");
			}
			AddDependentObject(dependentObjects, SqlObjClass.Table, tableName);
			return 0;
		}
	}
}
