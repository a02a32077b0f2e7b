/*
 * Constants describing the INFORMATION_SCHEMA.VIEWS view and the 1-based positions of its six
 * columns: the view's name triple, its definition text, check option and updatability.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaViewsTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[VIEWS]";
		public const int ID = -750419857;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "VIEWS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The view's own catalog, schema and name are under TABLE_* names here, not VIEW_*, unlike
		/// the usage classes.
		/// </summary>
		public const int TABLE_CATALOG_COLUMN_ID = 1;
		public const int TABLE_SCHEMA_COLUMN_ID = 2;
		public const int TABLE_NAME_COLUMN_ID = 3;
		public const int VIEW_DEFINITION_COLUMN_ID = 4;
		public const int CHECK_OPTION_COLUMN_ID = 5;
		public const int IS_UPDATABLE_COLUMN_ID = 6;
    }
}
