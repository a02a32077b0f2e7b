/*
 * Constants describing the INFORMATION_SCHEMA.DOMAIN_CONSTRAINTS view and the 1-based positions of
 * its eight columns, used by code that addresses the view by name or ID and its columns by
 * ordinal.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaDomainConstraintsTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[DOMAIN_CONSTRAINTS]";
		public const int ID = -666781024;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "DOMAIN_CONSTRAINTS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const int CONSTRAINT_NAME_COLUMN_ID = 3;
		public const int DOMAIN_CATALOG_COLUMN_ID = 4;
		public const int DOMAIN_SCHEMA_COLUMN_ID = 5;
		public const int DOMAIN_NAME_COLUMN_ID = 6;
		/// <summary>
		/// The two deferral columns close the list at 7 and 8, after the constraint block (1 to 3)
		/// and the domain block (4 to 6).
		/// </summary>
		public const int IS_DEFERRABLE_COLUMN_ID = 7;
		public const int INITIALLY_DEFERRED_COLUMN_ID = 8;
    }
}
