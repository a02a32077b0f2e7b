/*
 * Compile-time constants describing one SQL Server 2000 function object: its bracketed full name,
 * numeric ID, schema, name, type code, four flags and the ordinal of its only column, with warning
 * 1591 (missing XML docs) suppressed around them.
 */
#pragma warning disable 1591
using System.Xml.Serialization;


namespace SelsaRen.Common.SqlServer2000
{
	public static class SystemFunctionSchemaFnVirtualservernodesTraits
	{
		public const string FULL_NAME = "[system_function_schema].[fn_virtualservernodes]";
		public const int ID = 1797581442;
		public const string SCHEMA = "system_function_schema";
		public const string NAME = "fn_virtualservernodes";
		public const string TYPE = "TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NODENAME_COLUMN_ID = 1;
	}
}
#pragma warning restore 1591
