/*
 * Holds one permission by name, whether it covers all permissions, and the columns it applies to.
 * The column list is created once and filled in place through ColumnNames.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class PermissionInfo
	{
		string name;
		bool isAllPermissions = false;
		readonly List<string> columnNames = new List<string>();

		public string Name { get { return name; } set { name = value; } }
		public bool IsAllPermissions { get { return isAllPermissions; } set { isAllPermissions = value; } }
		public List<string> ColumnNames { get { return columnNames; } }
	}
}
