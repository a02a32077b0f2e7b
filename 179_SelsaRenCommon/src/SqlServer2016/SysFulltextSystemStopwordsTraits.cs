/*
 * The same set of constants for [sys].[fulltext_system_stopwords], which has only two columns, so
 * STOPWORD is ordinal 1 here but 2 in the stopwords traits.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysFulltextSystemStopwordsTraits {

		public const string FULL_NAME = "[sys].[fulltext_system_stopwords]";
 		public const int ID = -377091052;
 		public const string SCHEMA = "sys";
 		public const string NAME = "fulltext_system_stopwords";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int STOPWORD_COLUMN_ID = 1;
		public const int LANGUAGE_ID_COLUMN_ID = 2;

    }
}
