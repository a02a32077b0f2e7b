/*
 * Constants describing the dbo.VIEW1 view by name, ID, type and column ordinals; being const,
 * their values are copied into calling assemblies at build time, so changing one means rebuilding
 * those callers.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class DboView1Traits
	{
		public const string FULL_NAME = "[dbo].[VIEW1]";
		public const int ID = 1755153298;
		public const string SCHEMA = "dbo";
		public const string NAME = "VIEW1";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ID_COLUMN_ID = 1;
		public const int TS_COLUMN_ID = 2;
    }
}
