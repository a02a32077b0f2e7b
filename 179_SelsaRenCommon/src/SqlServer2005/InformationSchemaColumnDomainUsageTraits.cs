/*
 * Constants for the INFORMATION_SCHEMA.COLUMN_DOMAIN_USAGE view: its bracketed name, signed int
 * ID, "V" type code, four false flags and ordinals for seven columns.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaColumnDomainUsageTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_DOMAIN_USAGE]";
		public const int ID = -464069102;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "COLUMN_DOMAIN_USAGE";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals are 1-based and have no gaps, from 1 for DOMAIN_CATALOG to 7 for COLUMN_NAME,
		/// so the highest value equals the number of columns described.
		/// </summary>
		public const int DOMAIN_CATALOG_COLUMN_ID = 1;
		public const int DOMAIN_SCHEMA_COLUMN_ID = 2;
		public const int DOMAIN_NAME_COLUMN_ID = 3;
		public const int TABLE_CATALOG_COLUMN_ID = 4;
		public const int TABLE_SCHEMA_COLUMN_ID = 5;
		public const int TABLE_NAME_COLUMN_ID = 6;
		public const int COLUMN_NAME_COLUMN_ID = 7;
    }
}
