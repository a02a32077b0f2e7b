/*
 * Holds compile-time constants for the sys.dm_repl_articles view, so code can name the view and
 * address its thirty-two columns by ordinal. The identity fields give the bracketed full name, a
 * negative object id, schema, name and type code "V", followed by four false kind flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmReplArticlesTraits
	{
		/// <summary>
		/// Built from SCHEMA and NAME in brackets joined by a dot: "sys" and "dm_repl_articles"
		/// give "[sys].[dm_repl_articles]".
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_repl_articles]";
		public const int ID = -618821265;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_repl_articles";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ordinals run 1 to 32 contiguously in declaration order.
		/// </summary>
		public const int ARTCACHE_DB_ADDRESS_COLUMN_ID = 1;
		public const int ARTCACHE_TABLE_ADDRESS_COLUMN_ID = 2;
		public const int ARTCACHE_SCHEMA_ADDRESS_COLUMN_ID = 3;
		public const int ARTCACHE_ARTICLE_ADDRESS_COLUMN_ID = 4;
		public const int ARTID_COLUMN_ID = 5;
		public const int ARTFILTER_COLUMN_ID = 6;
		public const int ARTOBJID_COLUMN_ID = 7;
		public const int ARTPUBID_COLUMN_ID = 8;
		public const int ARTSTATUS_COLUMN_ID = 9;
		public const int ARTTYPE_COLUMN_ID = 10;
		public const int WSZARTDESTTABLE_COLUMN_ID = 11;
		public const int WSZARTDESTTABLEOWNER_COLUMN_ID = 12;
		/// <summary>
		/// From 13 to 20 the ids alternate in pairs: each WSZ constant at an odd id is followed by
		/// its CMDTYPE partner at the next even id, for example WSZARTINSCMD 13 with CMDTYPEINS 14;
		/// keep the pairs adjacent if columns move.
		/// </summary>
		public const int WSZARTINSCMD_COLUMN_ID = 13;
		public const int CMDTYPEINS_COLUMN_ID = 14;
		public const int WSZARTDELCMD_COLUMN_ID = 15;
		public const int CMDTYPEDEL_COLUMN_ID = 16;
		public const int WSZARTUPDCMD_COLUMN_ID = 17;
		public const int CMDTYPEUPD_COLUMN_ID = 18;
		public const int WSZARTPARTIALUPDCMD_COLUMN_ID = 19;
		public const int CMDTYPEPARTIALUPD_COLUMN_ID = 20;
		public const int NUMCOL_COLUMN_ID = 21;
		public const int ARTCMDTYPE_COLUMN_ID = 22;
		public const int ARTGENINSCMD_COLUMN_ID = 23;
		public const int ARTGENDELCMD_COLUMN_ID = 24;
		public const int ARTGENUPDCMD_COLUMN_ID = 25;
		public const int ARTPARTIALUPDCMD_COLUMN_ID = 26;
		public const int ARTUPDTXTCMD_COLUMN_ID = 27;
		public const int ARTGENINS2CMD_COLUMN_ID = 28;
		public const int ARTGENDEL2CMD_COLUMN_ID = 29;
		public const int FINRECONCILE_COLUMN_ID = 30;
		public const int FPUBALLOWUPDATE_COLUMN_ID = 31;
		public const int INTPUBLICATIONOPTIONS_COLUMN_ID = 32;
	}
}
