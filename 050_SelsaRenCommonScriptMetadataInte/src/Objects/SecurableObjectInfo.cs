/*
 * Describes the target of a permission: its type, name, id and, when known, the resolved
 * DataObject, plus a column list filled in place.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class SecurableObjectInfo
	{
		ObjectName objectName;
		DataObject dataObject;
		/// <summary>
		/// A Null type and an object id of -1 are the unset defaults.
		/// </summary>
		SqlTypes sqlType = SqlTypes.Null;
		int object_id = -1;
		readonly List<string> columnNames = new List<string>();

		public SqlTypes SqlType { get { return sqlType; } set { sqlType = value; } }
		public ObjectName ObjectName { get { return objectName; } set { objectName = value; } }
		public int ObjectId { get { return object_id; } set { object_id = value; } }
		public DataObject DataObject { get { return dataObject; } set { dataObject = value; } }
		public List<string> ColumnNames { get { return columnNames; } }
	}
}
