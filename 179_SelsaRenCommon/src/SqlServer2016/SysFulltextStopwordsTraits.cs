/*
 * Compile-time constants describing the [sys].[fulltext_stopwords] view: its bracket-quoted
 * two-part name, a negative ID, type code "V", four false table-kind flags, and column ordinals
 * numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysFulltextStopwordsTraits {

		public const string FULL_NAME = "[sys].[fulltext_stopwords]";
 		public const int ID = -505;
 		public const string SCHEMA = "sys";
 		public const string NAME = "fulltext_stopwords";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int STOPLIST_ID_COLUMN_ID = 1;
		public const int STOPWORD_COLUMN_ID = 2;
		public const int LANGUAGE_COLUMN_ID = 3;
		public const int LANGUAGE_ID_COLUMN_ID = 4;

    }
}
