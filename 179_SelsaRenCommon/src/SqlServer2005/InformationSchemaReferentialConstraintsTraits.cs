/*
 * Constants for the INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS view, giving its name, ID, type
 * code, flags and 1-based ordinals for nine columns: the referencing constraint, the unique
 * constraint it points to, then match, update and delete rules.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaReferentialConstraintsTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[REFERENTIAL_CONSTRAINTS]";
		public const int ID = -391819058;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "REFERENTIAL_CONSTRAINTS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const int CONSTRAINT_NAME_COLUMN_ID = 3;
		/// <summary>
		/// UNIQUE_CONSTRAINT_* at 4 to 6 name the referenced constraint, separate from the
		/// referencing one at 1 to 3.
		/// </summary>
		public const int UNIQUE_CONSTRAINT_CATALOG_COLUMN_ID = 4;
		public const int UNIQUE_CONSTRAINT_SCHEMA_COLUMN_ID = 5;
		public const int UNIQUE_CONSTRAINT_NAME_COLUMN_ID = 6;
		/// <summary>
		/// The three rule columns end the list at 7, 8 and 9.
		/// </summary>
		public const int MATCH_OPTION_COLUMN_ID = 7;
		public const int UPDATE_RULE_COLUMN_ID = 8;
		public const int DELETE_RULE_COLUMN_ID = 9;
    }
}
