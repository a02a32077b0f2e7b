using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Data.SqlClient;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlServer;

namespace SelsaRen.Enforce.SqlScript;

/// <summary>
/// Wraps the information and structure of a SQL script(file)
/// </summary>
public sealed class SQLScript : StatementsHolder
{
	/// <summary>
	/// These lists are public and mutable static arrays, so changes to them are seen by every
	/// script.
	/// </summary>
	public static string[] AggregateFunctions = new string[] { "avg", "min", "checksum_agg", "sum", "count", "stdev", "count_big", "stdevp", "grouping", "var", "grouping_id", "varp", "max" };

	public static string BRIEF = "{sql-script}";

	public static string[] DeprecatedList = new string[]
		{
			"fn_get_sql", "fn_trace_geteventinfo", "fn_trace_getfilterinfo", "fn_trace_getinfo", "fn_trace_gettable", "sp_addapprole", "sp_addextendedproc", "sp_addlogin", "sp_addremotelogin", "sp_addrole", "sp_addserver", "sp_addtype", "sp_adduser", "sp_approlepassword",
			"sp_attach_db", "sp_attach_single_file_db", "sp_bindefault", "sp_bindrule", "sp_bindsession", "sp_certify_removable", "sp_change_users_login", "sp_changeobjectowner", "sp_control_dbmasterkey_password", "sp_create_removable", "sp_db_increased_partitions",
			"sp_dbcmptlevel", "sp_dbfixedrolepermission", "sp_dbremove", "sp_defaultdb", "sp_defaultlanguage", "sp_denylogin", "sp_depends", "sp_dropapprole", "sp_dropextendedproc", "sp_droplogin", "sp_dropremotelogin", "sp_droprole", "sp_droptype", "sp_dropuser",
			"sp_getbindtoken", "sp_grantdbaccess", "sp_grantlogin", "sp_helpdevice", "sp_helpextendedproc", "sp_helpremotelogin", "sp_indexoption", "sp_lock", "sp_password", "sp_remoteoption", "sp_renamedb", "sp_resetstatus", "sp_revokedbaccess", "sp_revokelogin",
			"sp_srvrolepermission", "sp_trace_create", "sp_trace_setevent", "sp_trace_setfilter", "sp_trace_setstatus", "sp_unbindefault", "sp_unbindrule", "xp_grantlogin", "xp_loginConfig", "xp_revokelogin"
		};

	public static string[] UndocumentedList = new string[]
		{
			"MS_sqlctrs_users", "sp_blockcnt", "sp_checknames", "sp_column_privileges_rowset", "sp_column_rowset", "sp_enumerrorlogs", "sp_enumoledbsources", "sp_fixindex", "sp_foreign_keys_rowset", "sp_gettypestring", "sp_indexes_rowset", "sp_linkedservers_rowset", "sp_MS_marksystemobject", "sp_MS_upd_sysobj_category", "sp_MSaddguidcolumn", "sp_MSaddguidindex", "sp_MSaddlogin_implicit_ntlogin", "sp_MSadduser_implicit_ntlogin", "sp_MScheck_uid_owns_anything", "sp_MSdbuseraccess", "sp_MSdbuserpriv", "sp_MSdependencies", "sp_MSdrop_object",
			"sp_MSforeachdb", "sp_MSforeachtable", "sp_MSget_colinfo", "sp_MSget_type", "sp_MSget_file_existence", "sp_MSget_oledbinfo", "sp_MSget_qualified_name", "sp_MSget_setup_paths", "sp_MSgetalertinfo", "sp_MSGetServerProperties", "sp_MSgettools_path", "sp_MSguidtostr", "sp_MShelp_identity_property", "sp_MShelpcolumns", "sp_MShelpindex", "sp_MShelptype", "sp_MSindexspace", "sp_MSis_pk_col", "sp_MSkilldb", "sp_MSloginmappings", "sp_MSmaptype",
			"sp_MSmatchkey", "sp_MSobjectprivs", "sp_MSobjsearch", "sp_MSsetalertinfo", "sp_MSsetbit", "sp_MSSetServerProperties", "sp_MStable_has_unique_index", "sp_MStablechecks", "sp_MStablekeys", "sp_MStablerefs", "sp_MStablespace", "sp_MStestbit", "sp_MSunc_to_drive", "sp_MSuniquecolname", "sp_MSuniquename", "sp_MSuniqueobjectname", "sp_MSuniquetempname", "sp_objectfilegroup", "sp_oledb_column_constraints",
			"sp_oledb_database", "sp_oledb_defdb", "sp_oledb_deflang", "sp_oledb_indexinfo", "sp_oledb_language", "sp_outputbuffer", "sp_primary_keys_rowset", "sp_procedure_params_rowset", "sp_procedures_rowset", "sp_provider_types_rowset", "sp_readerrorlog", "sp_remove_tempdb_file", "sp_table_constraints_rowset", "sp_table_privileges_rowset", "sp_table_statistics_rowset", "sp_tablecollations", "sp_tables_info_rowset", "sp_tables_rowset",
			"sp_tableswc", "sp_tempdbspace", "sp_user_counter", "sp_validlang", "sp_who2"
		};

	public readonly string Path;

	private string content;

	private XmlDocument dom;

	/// <summary>Initializes a new instance of the <see cref="SQLScript" /> class.</summary>
	/// <param name="server">Specifies the server to use to connect to.</param>
	/// <param name="path">Specifies the path of the file to process.</param>
	/// <param name="IsScript"><c>True</c> to treat the <c>path</c> parameter as the actual script to be parsed; <c>False</c> otherwise.</param>
	public SQLScript(Server server, string path, bool IsScript = false)
		: base(new StatementBuilder(server, null, null, null, SqlObjectTypeScope.SqlScript, null)) {
		// When the text is passed directly, Path is empty, and Name then returns an empty string.
		Path = IsScript ? string.Empty : path;
		// File.ReadAllText throws if the file is missing or cannot be read.
		content = IsScript ? path : File.ReadAllText(path);

		dom = ParserWrapper.BuildInternalDOMFromSqlScript(content);
		Stick = dom.DocumentElement;
		// The flat statements list holds each batch followed by that batch's own statements, in
		// document order.
		Stick.ForEachSubStick("batch", stick => {
			var batch = new Batch(new StatementBuilder(server, this, null, this, SqlObjectTypeScope.Batch, stick));
			statements.Add(batch);
			statements.AddRange(batch.Statements);
		});
	}

	#region Batches

	/// <summary>
	/// Gets an array with all <see cref="Batch" />es sections
	/// </summary>
	public IReadOnlyCollection<Batch> Batches => statements.WhereTyped<Batch>();

	#endregion

	#region Comments

	/// <summary>
	/// Gets an array with all <see cref="Comment" />s sections
	/// </summary>
	public IReadOnlyCollection<Comment> Comments => statements.WhereTyped<Comment>();

	#endregion

	#region Connection

	/// <summary>
	/// Gets the <see cref="SqlConnection" /> object that represents the connection to the server that this object reference
	/// </summary>
	public SqlConnection Connection => (server == null || server.Connection == null ||
	                                    server.Connection.State != ConnectionState.Open)
		? null
		: server.Connection;

	#endregion

	#region Name

	/// <summary>
	/// Gets the name of the script
	/// </summary>
	public string Name => System.IO.Path.GetFileName(Path);

	#endregion

	/// <summary>
	/// Returns a <see cref="ReservedWords" /> collection with info about reserved words
	/// </summary>
	public static ReservedWords ReservedWords => new ReservedWords();

	/// <summary>Returns string with text content of script.</summary>
	public override string Script() {
		return content;
	}
}
