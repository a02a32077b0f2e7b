/*
 * Shared state keys plus a connection string template. CONNECTION_STRING_FORMAT has a single
 * placeholder, so string.Format with the server name "srv" gives "Provider=MSOLAP;Data
 * Source=srv".
 */
namespace SSASLoader.Common
{
	public static class StateConstants
	{
		public const string ASSL = "ASSL";
		public const string CONNECTION_STRING_FORMAT = "Provider=MSOLAP;Data Source={0}";
		public const string FORMAT = "Format";
		public const string FRIENDLY_NAME = "FRIENDLY_NAME";
		public const string FULL_NAME = "FullName";
		public const string IS_PRIVATE = "IsPrivate";
		public const string TABLE = "Table";
		public const string TMSL = "TMSL";
		public const string TYPE = "Type";
	}
}
