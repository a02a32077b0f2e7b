/*
 * Constants identifying the INFORMATION_SCHEMA.TABLE_CONSTRAINTS view and 1-based ordinals for its
 * nine columns: constraint identity, owning table, constraint type and two deferral settings.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaTableConstraintsTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLE_CONSTRAINTS]";
		public const int ID = -806458395;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "TABLE_CONSTRAINTS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 6 have the same names and values as in KEY_COLUMN_USAGE; the two classes
		/// differ from 7 on.
		/// </summary>
		public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const int CONSTRAINT_NAME_COLUMN_ID = 3;
		public const int TABLE_CATALOG_COLUMN_ID = 4;
		public const int TABLE_SCHEMA_COLUMN_ID = 5;
		public const int TABLE_NAME_COLUMN_ID = 6;
		/// <summary>
		/// CONSTRAINT_TYPE at 7 is followed by the deferral pair at 8 and 9, making 9 the column
		/// count.
		/// </summary>
		public const int CONSTRAINT_TYPE_COLUMN_ID = 7;
		public const int IS_DEFERRABLE_COLUMN_ID = 8;
		public const int INITIALLY_DEFERRED_COLUMN_ID = 9;
    }
}
