/*
 * Constants naming the INFORMATION_SCHEMA.CHECK_CONSTRAINTS view and giving 1-based ordinals for
 * its four columns, for code that looks the view up by name or ID or reads its columns by
 * position.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaCheckConstraintsTraits
	{
		/// <summary>
		/// FULL_NAME is a literal, not built from SCHEMA and NAME; "[" + "INFORMATION_SCHEMA" +
		/// "].[" + "CHECK_CONSTRAINTS" + "]" gives this value, so editing either of those must be
		/// mirrored here.
		/// </summary>
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[CHECK_CONSTRAINTS]";
		public const int ID = -266402733;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "CHECK_CONSTRAINTS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const int CONSTRAINT_NAME_COLUMN_ID = 3;
		public const int CHECK_CLAUSE_COLUMN_ID = 4;
    }
}
