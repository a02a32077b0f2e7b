// Symbol numbers of the MS SQL grammar, under the names that the loader files use.
// The numbers are those of the compiled grammar tables (Grammars.MsSql.cgt), which are missing; until they are
// known, each name holds a placeholder above 30000, which no symbol of that grammar has (its symbols number under 3000).
// SymbolTable.TerminalText holds the keyword texts themselves.
namespace SelsaRen.Common.ScriptMetadata
{
	internal static class SqlConstants
	{
		internal const int ADD_ID = 30001;
		internal const int ALLOW_ENCRYPTED_VALUE_MODIFICATION_ID = 30002;
		internal const int ALLOW_PAGE_LOCKS_ID = 30003;
		internal const int ALLOW_ROW_LOCKS_ID = 30004;
		internal const int ALTER_APPLICATION_ROLE_WITH_OPTION_ID = 30005;
		internal const int ALTER_APPLICATION_ROLE_WITH_OPTION_LIST_ID = 30006;
		internal const int ALTER_USER_WITH_OPTION_ID = 30007;
		internal const int ALTER_USER_WITH_OPTION_LIST_ID = 30008;
		internal const int ASYMMETRIC_KEY_ID = 30009;
		internal const int BUCKETCOUNT_ID = 30010;
		internal const int CERTIFICATE_ID = 30011;
		internal const int CLUSTERED_ID = 30012;
		internal const int CLUSTERED_OPT_ID = 30013;
		internal const int COMPRESSION_DELAY_ID = 30014;
		internal const int DATA_COMPRESSION_ID = 30015;
		internal const int DEFAULT_LANGUAGE_ID = 30016;
		internal const int DROP_ID = 30017;
		internal const int EQUALS_ID = 30018;
		internal const int EXPRESSION_ID = 30019;
		internal const int FILEGROUP_PARTITION_CLAUSE1_ID = 30020;
		internal const int FILEGROUP_PARTITION_CLAUSE2_ID = 30021;
		internal const int FILLFACTOR_ID = 30022;
		internal const int HASH_ID = 30023;
		internal const int HASH_INDEX_OPTIONLIST_WITH_ID = 30024;
		internal const int HASH_WITH_INDEX_OPTION_ID = 30025;
		internal const int IDENTIFIED_VALUES_ID = 30026;
		internal const int IDENTIFIER_ID = 30027;
		internal const int IDENTIFIER_LIST_ID = 30028;
		internal const int IDENTIFIER_LIST_WITH_ORDERINGS_ID = 30029;
		internal const int IGNORE_DUP_KEY_ID = 30030;
		internal const int INDEX_INLINE_CLUSTERED_COLUMNSTORE_ID = 30031;
		internal const int INDEX_INLINE_CLUSTERED_ID = 30032;
		internal const int INDEX_INLINE_NONCLUSTERED_COLUMNSTORE_ID = 30033;
		internal const int INDEX_INLINE_NONCLUSTERED_HASH_ID = 30034;
		internal const int INDEX_INLINE_NONCLUSTERED_HASH_WITH_ID = 30035;
		internal const int INDEX_INLINE_NONCLUSTERED_ID = 30036;
		internal const int INDEX_OPTION_ID = 30037;
		internal const int INDEX_OPTION_LIST_ID = 30038;
		internal const int INDEX_OPTIONS_CLUSTER = 30039;
		internal const int LOGIN_ID = 30040;
		internal const int NAME_ID = 30041;
		internal const int NUMBER_ID = 30042;
		internal const int OBJECT_NAME_ID = 30043;
		internal const int PAD_INDEX_ID = 30044;
		internal const int PRIMARY_KEY_ID = 30045;
		internal const int QUOTED_IDENTIFIER_ID = 30046;
		internal const int ROLE_ID = 30047;
		internal const int SCHEMA_ID = 30048;
		internal const int SIMPLE_ON_OFF_LIST_ID = 30049;
		internal const int STATISTICS_NORECOMPUTE_ID = 30050;
		internal const int TSQL_ALTER_APPLICATION_ROLE_ID = 30051;
		internal const int TSQL_ALTER_ROLE_ID = 30052;
		internal const int TSQL_ALTER_USER_ID = 30053;
		internal const int TSQL_CREATE_APPLICATION_ROLE_ID = 30054;
		internal const int TSQL_CREATE_ROLE_ID = 30055;
		internal const int TSQL_CREATE_USER_ID = 30056;
		internal const int TSQL_CREATE_USER_OPTION_ID = 30057;
		internal const int UNIQUE_ID = 30058;
		internal const int USER_ID = 30059;
		internal const int USER_OPTION_ID = 30060;
		internal const int WITH_PHRASE_ID = 30061;
		internal const int WITHOUT_ID = 30062;
	}

	internal static class TokenTypes
	{
		internal const int Add = 30063;
		internal const int AddProperyClause = 30064;
		internal const int Address = 30065;
		internal const int AliasExpression = 30066;
		internal const int AlterRouteStatement = 30067;
		internal const int AlterSchemaStatement = 30068;
		internal const int AlterSearchPropertyListStatement = 30069;
		internal const int AlterSequenceOptionList = 30070;
		internal const int AlterSequenceOptionStatement = 30071;
		internal const int AlterSequenceStatement = 30072;
		internal const int As = 30073;
		internal const int BrokerInstance = 30074;
		internal const int Cache = 30075;
		internal const int CreateFunctionStatement = 30076;
		internal const int CreateOrAlterProcedureStatement = 30077;
		internal const int CreateRoute = 30078;
		internal const int CreateRouteStatement = 30079;
		internal const int CreateRuleStatement = 30080;
		internal const int CreateSchemaStatement = 30081;
		internal const int CreateSearchPropertyListStatement = 30082;
		internal const int CreateSequenceStatement = 30083;
		internal const int CreateTableStatement = 30084;
		internal const int CreateViewStatement = 30085;
		internal const int Cycle = 30086;
		internal const int Datatype = 30087;
		internal const int DqmlExpression = 30088;
		internal const int Drop = 30089;
		internal const int Equal = 30090;
		internal const int FromClause = 30091;
		internal const int Identifier = 30092;
		internal const int Increment = 30093;
		internal const int InlineStatement = 30094;
		internal const int IntLiteral = 30095;
		internal const int Lifetime = 30096;
		internal const int Maxvalue = 30097;
		internal const int Minvalue = 30098;
		internal const int MirrorAddress = 30099;
		internal const int No = 30100;
		internal const int OwnerId = 30101;
		internal const int PropertyDescFormat = 30102;
		internal const int PropertyId = 30103;
		internal const int PropertyIntId = 30104;
		internal const int PropertySetGuid = 30105;
		internal const int RemoteServiceName = 30106;
		internal const int SchemedDbObject = 30107;
		internal const int SelectExpression = 30108;
		internal const int SelectStatement = 30109;
		internal const int SequenceOptionList = 30110;
		internal const int SequenceOptionStatement = 30111;
		internal const int SignedIntLiteral = 30112;
		internal const int SingleQuoteIdentifier = 30113;
		internal const int SingleSchemaName = 30114;
		internal const int Start = 30115;
		internal const int StatementBlock = 30116;
		internal const int Value = 30117;
		internal const int Variable = 30118;
		internal const int WithOptionList = 30119;
	}

	internal static class SqlLanguage
	{
		internal const int ADD = 30120;
		internal const int ALL = 30121;
		internal const int ALTER_FULLTEXT_INDEX = 30122;
		internal const int ALTER_FULLTEXT_INDEX_ACTION = 30123;
		internal const int ALTER_FULLTEXT_INDEX_COLUMNS_LIST = 30124;
		internal const int ALTER_FULLTEXT_STOPLIST = 30125;
		internal const int ASSIGN_FULL_TEXT_OPTION = 30126;
		internal const int ASSIGN_FULL_TEXT_OPTION_ONE = 30127;
		internal const int AUTO = 30128;
		internal const int CHANGE_TRACKING = 30129;
		internal const int CheckConstraint = 30130;
		internal const int CollationDefinition = 30131;
		internal const int CREATE_FULLTEXT_INDEX = 30132;
		internal const int CREATE_FULLTEXT_STOPLIST = 30133;
		internal const int DataType = 30134;
		internal const int DEFAULT = 30135;
		internal const int DISABLE = 30136;
		internal const int DROP = 30137;
		internal const int ENABLE = 30138;
		internal const int FILEGROUP = 30139;
		internal const int FULL_TEXT_COLUMN_DEFINITION = 30140;
		internal const int FULL_TEXT_COLUMNS_DEFINITION = 30141;
		internal const int FunctionColumnDefinitionConstraint = 30142;
		internal const int FunctionColumnDefinitionSequenceOfConstraint = 30143;
		internal const int FunctionComputedColumnDefinition = 30144;
		internal const int FunctionComputedColumnDefinitionExpression = 30145;
		internal const int IDENTITY = 30146;
		internal const int INTEGER = 30147;
		internal const int LANGUAGE = 30148;
		internal const int MANUAL = 30149;
		internal const int NOT = 30150;
		internal const int NULL = 30151;
		internal const int OBJECT_NAME = 30152;
		internal const int OBJECT_NAME_PERIOD = 30153;
		internal const int OFF = 30154;
		internal const int PERSISTED = 30155;
		internal const int PRIMARY = 30156;
		internal const int PrimaryFileGroupFullTextOption = 30157;
		internal const int ROWGUIDCOL = 30158;
		internal const int SEARCH_PROPERTY_LIST = 30159;
		internal const int SignedInteger = 30160;
		internal const int STATISTICAL_SEMANTICS = 30161;
		internal const int STOPLIST = 30162;
		internal const int STRING = 30163;
		internal const int SYSTEM = 30164;
		internal const int TYPE = 30165;
		internal const int UNIQUE = 30166;
	}

	internal static class GrammarRuleIndex
	{
		internal const int ALTER_PROCEDURE = 30167;
		internal const int ALTER_QUEUE = 30168;
		internal const int ALTER_QUEUE_VALUE_WITH_OPTIONLIST = 30169;
		internal const int ALTER_REMOTE_SERVICE_BINDING_COMPOSITE = 30170;
		internal const int CLR_INFO = 30171;
		internal const int COMPOSITE_DBOBJECT_ID = 30172;
		internal const int COMPOSITE_FILEGROUP_COMPOSITE = 30173;
		internal const int COMPOSITE_ON_OFF_OPTION = 30174;
		internal const int COMPOSITE_PROCEDURE_NAME_COMPOSITE = 30175;
		internal const int COMPOSITE_QUEUE_ACTION_ON = 30176;
		internal const int CREATE_PROCEDURE = 30177;
		internal const int CREATE_QUEUE = 30178;
		internal const int CREATE_REMOTE_SERVICE_BINDING_COMPOSITE = 30179;
		internal const int EQ = 30180;
		internal const int EXTERNAL_NAME = 30181;
		internal const int INTSCONST = 30182;
		internal const int k_ACTIVATION = 30183;
		internal const int k_ASSIGN = 30184;
		internal const int k_AUTHORIZATION = 30185;
		internal const int k_BINDING = 30186;
		internal const int k_DROP = 30187;
		internal const int K_ENCRYPTION = 30188;
		internal const int k_EQ = 30189;
		internal const int k_EXECUTE = 30190;
		internal const int k_FOR = 30191;
		internal const int k_MAX_QUEUE_READERS = 30192;
		internal const int k_OFF = 30193;
		internal const int k_ON = 30194;
		internal const int K_OUTPUT = 30195;
		internal const int k_OWNER = 30196;
		internal const int k_POISON_MESSAGE_HANDLING = 30197;
		internal const int k_PROCEDURE_NAME = 30198;
		internal const int k_QUEUE = 30199;
		internal const int K_READONLY = 30200;
		internal const int K_RECOMPILE = 30201;
		internal const int k_RETENTION = 30202;
		internal const int k_SELF = 30203;
		internal const int k_SERVICE = 30204;
		internal const int k_STATUS = 30205;
		internal const int k_USER = 30206;
		internal const int LOCALDEFAULTID = 30207;
		internal const int LPAREN = 30208;
		internal const int NATIVECOMPILATIONOPTION = 30209;
		internal const int PROCEDURE_NUMBER = 30210;
		internal const int PROCEDURE_OPTIONS = 30211;
		internal const int PROCEDURE_PARAMETERS = 30212;
		internal const int QUEUE_VALUE_WITH_OPTIONLIST = 30213;
		internal const int REPLICATION_OPTION_SELECTOR = 30214;
		internal const int SQLDATATYPE_COMPOSITE = 30215;
		internal const int STRING = 30216;
	}

	internal static class SymbolTable
	{
		internal static class NonterminalIndex
		{
			internal const int ADD_ALTER = 30217;
			internal const int ADD_ALTER_CLAUSE_FROM_EXISTING = 30218;
			internal const int ADD_ALTER_DROP_OPERATOR = 30219;
			internal const int ADD_ALTER_OPERATOR = 30220;
			internal const int ADD_CLAUSE_FROM = 30221;
			internal const int ADD_CLAUSE_WITH_PERMISSION = 30222;
			internal const int ADD_CREATE = 30223;
			internal const int ADD_FILE = 30224;
			internal const int ALTER_CERTIFICATE = 30225;
			internal const int ALTER_TASK_ENTITY_TYPE = 30226;
			internal const int ASYMMETRIC_KEY_ALGORITHM_FROM_ASSEMBLY = 30227;
			internal const int ASYMMETRIC_KEY_ENCRYPTION = 30228;
			internal const int ASYMMETRIC_KEY_SOURCE = 30229;
			internal const int BLOCK_OPERATOR_BLOCK_OPERATOR = 30230;
			internal const int BlockOperator = 30231;
			internal const int CREATE_CERTIFICATE = 30232;
			internal const int DROP_OPTIONS_LIST_OF_FILES = 30233;
		}
		internal static class TerminalIndex
		{
			internal const int ADD = 30234;
			internal const int ALL = 30235;
			internal const int AS = 30236;
			internal const int AUTHORIZATION = 30237;
			internal const int BEGIN_DIALOG = 30238;
			internal const int BINARY_LITERAL = 30239;
			internal const int BY = 30240;
			internal const int CERTIFICATE = 30241;
			internal const int DECRYPTION = 30242;
			internal const int DROP = 30243;
			internal const int ENCRYPTION = 30244;
			internal const int Entity = 30245;
			internal const int EntityPart = 30246;
			internal const int EQ = 30247;
			internal const int EXPIRY_DATE = 30248;
			internal const int EXTERNAL_ACCESS = 30249;
			internal const int FROM = 30250;
			internal const int MESSAGE = 30251;
			internal const int PASSWORD = 30252;
			internal const int PROVIDER = 30253;
			internal const int QUOTED_STRING_LITERAL = 30254;
			internal const int REMOVE = 30255;
			internal const int SAFE = 30256;
			internal const int START_DATE = 30257;
			internal const int SUBJECT = 30258;
			internal const int UNSAFE = 30259;
			internal const int WITH = 30260;
		}
		internal static class TerminalText
		{
			internal const string ASSEMBLY = "ASSEMBLY";
			internal const string BINDING = "BINDING";
			internal const string CATALOG = "CATALOG";
			internal const string CERTIFICATE = "CERTIFICATE";
			internal const string COLLECTION = "COLLECTION";
			internal const string CONTRACT = "CONTRACT";
			internal const string ENDPOINT = "ENDPOINT";
			internal const string KEY = "KEY";
			internal const string LIST = "LIST";
			internal const string OBJECT = "OBJECT";
			internal const string ROLE = "ROLE";
			internal const string ROUTE = "ROUTE";
			internal const string SCHEMA = "SCHEMA";
			internal const string SERVICE = "SERVICE";
			internal const string STOPLIST = "STOPLIST";
			internal const string TYPE = "TYPE";
		}
	}

	internal static class TSqlStatementsSymbols
	{
		internal const int all = 30277;
		internal const int application_role_name = 30278;
		internal const int asymmetric = 30279;
		internal const int certificate_name = 30280;
		internal const int contract_name = 30281;
		internal const int credential_name = 30282;
		internal const int csharpidentifierreplication = 30283;
		internal const int database = 30284;
		internal const int default_name = 30285;
		internal const int disable = 30286;
		internal const int drop_asymmetric_key = 30287;
		internal const int drop_event_notification_statement = 30288;
		internal const int drop_relational_index = 30289;
		internal const int drop_single_index = 30290;
		internal const int drop_symmetric_key = 30291;
		internal const int enable = 30292;
		internal const int endpoint_name = 30293;
		internal const int fulltext_catalog_name = 30294;
		internal const int fulltext_index_name = 30295;
		internal const int function_name = 30296;
		internal const int if_exists = 30297;
		internal const int keyname = 30298;
		internal const int login_name = 30299;
		internal const int message_type_name = 30300;
		internal const int multiple_objects = 30301;
		internal const int objectname = 30302;
		internal const int opt_drop_assembly_from = 30303;
		internal const int opt_drop_trigger = 30304;
		internal const int opt_function = 30305;
		internal const int optional_index = 30306;
		internal const int partition = 30307;
		internal const int partition_scheme_name = 30308;
		internal const int procedure_name = 30309;
		internal const int procedure_or_function_name = 30310;
		internal const int queue_name = 30311;
		internal const int remote_service_binding_name = 30312;
		internal const int role_name = 30313;
		internal const int route_name = 30314;
		internal const int rule_name = 30315;
		internal const int schema_name = 30316;
		internal const int search_property_list_name = 30317;
		internal const int sequence_name = 30318;
		internal const int server = 30319;
		internal const int service_name = 30320;
		internal const int single_object = 30321;
		internal const int statistics_name = 30322;
		internal const int stoplist_name = 30323;
		internal const int synonym_name = 30324;
		internal const int table_name = 30325;
		internal const int type_name = 30326;
		internal const int user_name = 30327;
		internal const int view_name = 30328;
		internal const int xml_schema_collection_name = 30329;
	}

	internal static class SqlGrammarMap
	{
		internal const int ADD = 30330;
		internal const int ALGORITHM = 30331;
		internal const int AlgorithmName = 30332;
		internal const int AsComputedColumnName = 30333;
		internal const int AuthorizationOption = 30334;
		internal const int CollationDefinitionName = 30335;
		internal const int ColPrintsTableConstraint = 30336;
		internal const int ColumnConstraint = 30337;
		internal const int ColumnDefDef = 30338;
		internal const int ColumnDefinition = 30339;
		internal const int ColumnDefinitionForeignKey = 30340;
		internal const int ColumnDefTableConstraint = 30341;
		internal const int ColumnListSimple = 30342;
		internal const int ColumnReference = 30343;
		internal const int ConstraintDefinition = 30344;
		internal const int CreateStatisticsStatement = 30345;
		internal const int DataType = 30346;
		internal const int DROP = 30347;
		internal const int EncryptingOption = 30348;
		internal const int Identifier = 30349;
		internal const int INCREMENTAL = 30350;
		internal const int KeyOption = 30351;
		internal const int KeyOptions = 30352;
		internal const int NamedProcHyphen = 30353;
		internal const int NORECOMPUTE = 30354;
		internal const int NOT = 30355;
		internal const int NULL = 30356;
		internal const int ObjectIdentifier = 30357;
		internal const int ObjectOwner = 30358;
		internal const int ON = 30359;
		internal const int Persisted = 30360;
		internal const int RowGuidCC = 30361;
		internal const int SparsecolumnP = 30362;
		internal const int SQLProcedure = 30363;
		internal const int STATISTICS = 30364;
		internal const int StatisticsOption = 30365;
		internal const int StatisticsOptions = 30366;
		internal const int StatisticsPredicate = 30367;
		internal const int SYMMETRIC = 30368;
		internal const int SynonmH = 30369;
		internal const int TableConstraint = 30370;
		internal const int TableDefinition = 30371;
		internal const int UpdateStatisticsStatement = 30372;
	}

	internal static class GrammarIndexes
	{
		internal const int ALL = 30373;
		internal const int alter_message_type_statement = 30374;
		internal const int alter_partition_function_statement = 30375;
		internal const int alter_partition_scheme_statement = 30376;
		internal const int AUTHORIZATION = 30377;
		internal const int boundary_value = 30378;
		internal const int boundary_values_list = 30379;
		internal const int CAST = 30380;
		internal const int cast_function = 30381;
		internal const int collation_clause = 30382;
		internal const int COLLECTION = 30383;
		internal const int CONVERT = 30384;
		internal const int convert_function = 30385;
		internal const int create_message_type_statement = 30386;
		internal const int create_partition_function_statement = 30387;
		internal const int create_partition_scheme_statement = 30388;
		internal const int database_object_name = 30389;
		internal const int database_objects_list = 30390;
		internal const int EMPTY = 30391;
		internal const int EQUAL = 30392;
		internal const int MERGE = 30393;
		internal const int MINUS = 30394;
		internal const int NONE = 30395;
		internal const int object_name = 30396;
		internal const int PARSE = 30397;
		internal const int parse_function = 30398;
		internal const int PARTITION = 30399;
		internal const int PLUS = 30400;
		internal const int QUOTE_STRING = 30401;
		internal const int RIGHT = 30402;
		internal const int SCHEMA = 30403;
		internal const int SCHEME = 30404;
		internal const int sql_data_type = 30405;
		internal const int TRY_CONVERT = 30406;
		internal const int try_convert_function = 30407;
		internal const int TRY_PARSE = 30408;
		internal const int TYPE = 30409;
		internal const int VALID_XML = 30410;
		internal const int VALIDATION = 30411;
		internal const int WELL_FORMED_XML = 30412;
	}

	internal static class SScriptConstants
	{
		internal const int AlterFulltextStatement = 30413;
		internal const int Cascade = 30414;
		internal const int CreateExternalFileFormatOptionItemList = 30415;
		internal const int CreateExternalFormatOptionItem = 30416;
		internal const int CreateExternalFormatOptionList = 30417;
		internal const int CreateFulltextCatalogParameterList = 30418;
		internal const int CreateFulltextObject = 30419;
		internal const int Credential = 30420;
		internal const int DatabaseName = 30421;
		internal const int DataCompression = 30422;
		internal const int DateFormat = 30423;
		internal const int Default = 30424;
		internal const int Delete = 30425;
		internal const int Enabled = 30426;
		internal const int Encoding = 30427;
		internal const int ExecUnknown = 30428;
		internal const int ExecUnknownsOpts = 30429;
		internal const int ExternalOptionList = 30430;
		internal const int FieldTerminator = 30431;
		internal const int FileFormatOption = 30432;
		internal const int FormatType = 30433;
		internal const int Location = 30434;
		internal const int No = 30435;
		internal const int NoAction = 30436;
		internal const int Node = 30437;
		internal const int Not = 30438;
		internal const int ObjectName = 30439;
		internal const int OneReferentialAction = 30440;
		internal const int OnOff = 30441;
		internal const int Plus = 30442;
		internal const int ReferencedColumns = 30443;
		internal const int ReferencingColumns = 30444;
		internal const int ReferentialActions = 30445;
		internal const int ResourceManagerLocation = 30446;
		internal const int SerdeMethod = 30447;
		internal const int ShardMapName = 30448;
		internal const int SomeCreateExternalFormatOption = 30449;
		internal const int SomeCreateFulltextCatalogParameter = 30450;
		internal const int SomeExternalOption = 30451;
		internal const int SomeFormatType = 30452;
		internal const int String = 30453;
		internal const int StringDelimiter = 30454;
		internal const int TableName = 30455;
		internal const int TypeEDS = 30456;
		internal const int Update = 30457;
		internal const int UseTypeDefault = 30458;
		internal const int Variable = 30459;
	}

	internal static class SqlScriptConstants
	{
		internal const int @additive_operator__PLUS = 30460;
		internal const int @all_expression = 30461;
		internal const int @all_expression_non_type = 30462;
		internal const int @all_expression_non_type_operator_suffix = 30463;
		internal const int @any_expression = 30464;
		internal const int @any_function__LPAREN__function_arguments__RPAREN = 30465;
		internal const int @any_function_non_type__LPAREN__function_arguments__RPAREN = 30466;
		internal const int @any_schema_dependency_expression = 30467;
		internal const int @clr_argument = 30468;
		internal const int @clr_argument__opt_mark = 30469;
		internal const int @constant = 30470;
		internal const int @constant__STRING = 30471;
		internal const int @function_arguments = 30472;
		internal const int @identifier = 30473;
		internal const int @LOCAL_ID = 30474;
		internal const int @primary_expression__LPAREN__all_expression__RPAREN = 30475;
		internal const int @primary_expression__LPAREN__all_expression_non_type__RPAREN = 30476;
		internal const int @primary_non_type_expression = 30477;
		internal const int @primary_non_type_expression__LPAREN__all_expression_non_type__RPAREN = 30478;
		internal const int @primary_non_type_expression_operator_suffix = 30479;
		internal const int @primary_non_type_expression_operator_suffix__LPAREN__all_expression_non_type__RPAREN = 30480;
		internal const int @scalar_function_name = 30481;
	}

	internal static class GrammarModifiedConstants
	{
		internal const int ADD_MASK = 30482;
		internal const int alter_view = 30483;
		internal const int COLLATE = 30484;
		internal const int column_constraint = 30485;
		internal const int COLUMN_DFN = 30486;
		internal const int COLUMN_DFN_LIST = 30487;
		internal const int create_xml_schema_collection = 30488;
		internal const int DATATYPE = 30489;
		internal const int ENCRYPTION = 30490;
		internal const int EXTERNAL_NAME = 30491;
		internal const int FILESTREAM = 30492;
		internal const int GENERATED = 30493;
		internal const int GENERATED_ALWAYS = 30494;
		internal const int ID = 30495;
		internal const int INDEX_OPTION = 30496;
		internal const int MEMORY_OPTIMIZED_OPTION = 30497;
		internal const int OPT_FOR_PATH = 30498;
		internal const int OPT_FOR_PROPERTY = 30499;
		internal const int OPT_FOR_VALUE = 30500;
		internal const int OPT_MEMORY_OPT_OVREF = 30501;
		internal const int opt_not_for_replication = 30502;
		internal const int opt_view_attribute = 30503;
		internal const int OPT_XMLIND_TYPE = 30504;
		internal const int PATH = 30505;
		internal const int ROWGUIDCOL = 30506;
		internal const int SCHEMABINDING = 30507;
		internal const int select_or_set_op_stmt = 30508;
		internal const int string_idstring = 30509;
		internal const int STRING_LITERAL = 30510;
		internal const int tab_constraint_for_function = 30511;
		internal const int TABLE_CONSTRAINT_FOR_FUNC_LIST = 30512;
		internal const int TABLE_TYPE_DEF = 30513;
		internal const int USING_XML_INDEX = 30514;
		internal const int view_attribute_list = 30515;
		internal const int view_def = 30516;
	}

	internal static class NTerminalSymbols
	{
		internal const int AlterFunctionBegin = 30517;
		internal const int AlterIndex = 30518;
		internal const int AscTail = 30519;
		internal const int ClusteredOption = 30520;
		internal const int ColumnNameListWithDesc = 30521;
		internal const int CompoundStatement = 30522;
		internal const int CreateFunctionBegin = 30523;
		internal const int CreateIndex = 30524;
		internal const int DataCompressionOption = 30525;
		internal const int DefinitiveStatement = 30526;
		internal const int ExecuteAsClause = 30527;
		internal const int FilestreamOnIndexOption = 30528;
		internal const int FillFactorOption = 30529;
		internal const int FunctionBody = 30530;
		internal const int IndexName = 30531;
		internal const int IndexOption = 30532;
		internal const int IndexOptionForModification = 30533;
		internal const int IndexOptionForResumableIndex = 30534;
		internal const int IndexRebuildTail = 30535;
		internal const int InlineIndexStatOption = 30536;
		internal const int InTableClause = 30537;
		internal const int KeyOptionalOnPartition = 30538;
		internal const int OnFileGroupPartitionClause = 30539;
		internal const int OptionalOrderClause = 30540;
		internal const int OptionalParameterWithModificationAttribute = 30541;
		internal const int OptionalWithOptionClause = 30542;
		internal const int PartitionTarget = 30543;
		internal const int QualifiedName = 30544;
		internal const int RebuildAllIndexOpts = 30545;
		internal const int RelativeOptionStatement = 30546;
		internal const int ReturnReturnStatement = 30547;
		internal const int ReturnsFunctionOption = 30548;
		internal const int SqlCLRFunctionName = 30549;
		internal const int SqlDataType = 30550;
		internal const int SqlStatement = 30551;
		internal const int TableColumn = 30552;
		internal const int TableConstraint = 30553;
		internal const int TableVariableName = 30554;
	}

	internal static class Terminals
	{
		internal const int add = 30555;
		internal const int any = 30556;
		internal const int authorization = 30557;
		internal const int clustered = 30558;
		internal const int columnstore = 30559;
		internal const int columnstore_archive = 30560;
		internal const int compression_delay = 30561;
		internal const int contains = 30562;
		internal const int contract = 30563;
		internal const int credential = 30564;
		internal const int cryptographic = 30565;
		internal const int data_compression = 30566;
		internal const int default_ = 30567;
		internal const int drop_existing = 30568;
		internal const int equal = 30569;
		internal const int filegroup = 30570;
		internal const int filestream = 30571;
		internal const int identity = 30572;
		internal const int initiator = 30573;
		internal const int integer = 30574;
		internal const int minutes = 30575;
		internal const int modify = 30576;
		internal const int name = 30577;
		internal const int not = 30578;
		internal const int provider = 30579;
		internal const int read_only = 30580;
		internal const int read_write = 30581;
		internal const int readonly_ = 30582;
		internal const int readwrite = 30583;
		internal const int target = 30584;
		internal const int unicode_string = 30585;
	}

	internal static class Nonterminals
	{
		internal const int alter_credential_statement = 30586;
		internal const int alter_database_body = 30587;
		internal const int alter_table_add_constraint_clause = 30588;
		internal const int column_name_list = 30589;
		internal const int column_not_for_replication = 30590;
		internal const int contract_message_type_list = 30591;
		internal const int create_contract_statement = 30592;
		internal const int create_credential_statement = 30593;
		internal const int create_database_statement = 30594;
		internal const int data_compression_option = 30595;
		internal const int db_option = 30596;
		internal const int db_option_list = 30597;
		internal const int db_options = 30598;
		internal const int filegroup_updatability_option = 30599;
		internal const int index_option = 30600;
		internal const int index_predicate = 30601;
		internal const int index_with_opt = 30602;
		internal const int logical_operator = 30603;
		internal const int object_name = 30604;
		internal const int on = 30605;
		internal const int on_opt = 30606;
		internal const int search_condition = 30607;
		internal const int simple_name = 30608;
	}

	internal static class TSqlConstants
	{
		internal const int INDEXCONSTANT_DEFAULT_VALUE_CLAUSE = 30609;
		internal const int INDEXCONSTANT_DELETE = 30610;
		internal const int INDEXCONSTANT_DISABLE = 30611;
		internal const int INDEXCONSTANT_EXTERNAL = 30612;
		internal const int INDEXCONSTANT_INSERT = 30613;
		internal const int INDEXCONSTANT_INSTEAD = 30614;
		internal const int INDEXCONSTANT_NONTERMINAL_column_default = 30615;
		internal const int INDEXCONSTANT_NONTERMINAL_create_default = 30616;
		internal const int INDEXCONSTANT_NONTERMINAL_create_dmltrigger = 30617;
		internal const int INDEXCONSTANT_NONTERMINAL_def_value = 30618;
		internal const int INDEXCONSTANT_NONTERMINAL_dml_trigger_operation = 30619;
		internal const int INDEXCONSTANT_NONTERMINAL_execute_as_clause = 30620;
		internal const int INDEXCONSTANT_NONTERMINAL_execute_as_option = 30621;
		internal const int INDEXCONSTANT_NONTERMINAL_sql_clauses = 30622;
		internal const int INDEXCONSTANT_NONTERMINAL_WITH_APPEND = 30623;
		internal const int INDEXCONSTANT_NONTERMINAL_WITH_APPEND2 = 30624;
		internal const int INDEXCONSTANT_OBJECT_NAME = 30625;
		internal const int INDEXCONSTANT_TRIGGER = 30626;
		internal const int INDEXCONSTANT_UPDATE = 30627;
	}

	internal static class SymbolConstants
	{
		internal const int ALL = 30628;
		internal const int ASYMMETRIC_KEY = 30629;
		internal const int AUTHORIZATIONCLAUSE = 30630;
		internal const int COLUMNNAME = 30631;
		internal const int COLUMNNAMELIST = 30632;
		internal const int DATABASE_PRINCIPAL = 30633;
		internal const int GRANT = 30634;
		internal const int GRANTEENAME = 30635;
		internal const int GRANTEENAMELIST = 30636;
		internal const int MESSAGETYPE = 30637;
		internal const int NONERESERVEDKEYWORDS = 30638;
		internal const int PERMISSION_DENY = 30639;
		internal const int PERMISSION_GRANT = 30640;
		internal const int PERMISSION_REVOKE = 30641;
		internal const int PERMISSIONNAME = 30642;
		internal const int PERMISSIONNAMES = 30643;
		internal const int REMOTESERVICEBINDING = 30644;
		internal const int SECURABLEOBJECTINFO = 30645;
		internal const int SYMMETRIC_KEY = 30646;
		internal const int TYPE_ADDITIONAL = 30647;
		internal const int WITH = 30648;
		internal const int XMLSCHEMACOLLECTION = 30649;
	}

	internal static class XmlTokenizer
	{
		internal static class Names
		{
			internal const int DOCUMENT = 30764;
		}
	}

	internal static class SqlTokenizer
	{
		internal static class Names
		{
			internal const int BINARY = 30650;
			internal const int CHAR = 30651;
			internal const int CHARACTER = 30652;
			internal const int CONTENT = 30653;
			internal const int DATE_TIME = 30654;
			internal const int FLOAT = 30655;
			internal const int ID = 30656;
			internal const int INTEGER_CHARACTERS = 30657;
			internal const int INTEGER_LITERAL = 30658;
			internal const int NATIONAL = 30659;
			internal const int P_S = 30660;
			internal const int PRECISION_SCALE = 30661;
			internal const int STRING_CHARACTERS = 30662;
			internal const int TEXT = 30663;
			internal const int VARYING = 30664;
			internal const int XML = 30665;
		}
	}

	internal static class GrammarConstants
	{
		internal const int AS = 30666;
		internal const int END = 30667;
		internal const int FOR = 30668;
		internal const int IDENTITY = 30669;
		internal const int INT_LITERAL = 30670;
		internal const int LPAREN = 30671;
		internal const int MEMORY_OPTIMIZED = 30672;
		internal const int MEMORY_OPTIMIZED_TYPE = 30673;
		internal const int NOT = 30674;
		internal const int NULL = 30675;
		internal const int REPLICATION = 30676;
		internal const int ROW = 30677;
		internal const int SPARSE = 30678;
		internal const int START = 30679;
	}

	internal static class SqlRuleConstants
	{
		internal const int EMPTY_FOR_NOTIFICATION = 30680;
		internal const int s_event_notification_event_spec = 30681;
		internal const int s_event_notification_name = 30682;
		internal const int s_event_notification_service = 30683;
		internal const int s_identifier = 30684;
		internal const int s_is_fan_in = 30685;
		internal const int s_string = 30686;
		internal const int SERVER = 30687;
		internal const int WITH = 30688;
	}

	internal static class TSymbols
	{
		internal const int KeyForCaller = 30689;
		internal const int KeyForCLUSTERED = 30690;
		internal const int KeyForDrop_Existing = 30691;
		internal const int KeyForIgnoreDupKey = 30692;
		internal const int KeyForNull = 30693;
		internal const int KeyForOwner = 30694;
		internal const int KeyForPadIndex = 30695;
		internal const int KeyForQDisable = 30696;
		internal const int KeyForrAll = 30697;
		internal const int KeyForRead = 30698;
		internal const int KeyForSelf = 30699;
		internal const int KeyForStatisticsNorecompute = 30700;
		internal const int KeyForUNIQUE = 30701;
		internal const int StringLiteral = 30702;
	}

	internal static class S
	{
		internal const int BINARY_STRING = 30703;
		internal const int FLOAT = 30704;
		internal const int LITERAL_STRING = 30705;
		internal const int MINUS = 30706;
		internal const int MONEY_STRING = 30707;
		internal const int PLUS = 30708;
		internal const int REAL16 = 30709;
		internal const int REAL32 = 30710;
		internal const int UNSIGNCED_INTEGER = 30711;
	}

	internal static class NonTerminal
	{
		internal const int EXEC_BODY = 30712;
		internal const int EXEC_EXPRESSION = 30713;
		internal const int EXECUTABLE_IDENTIFIER = 30714;
		internal const int EXPRESSION = 30715;
		internal const int NULL = 30716;
		internal const int PARAMETER = 30717;
		internal const int PARAMETER_NAME = 30718;
		internal const int REF_IDENTIFIER = 30719;
		internal const int SIMPLE_IDENTIFIER = 30720;
		internal const int SIMPLE_INDEX = 30721;
	}
}

namespace SelsaRen.Common.GrammarParser
{
	internal static class SqlSymbol
	{
		internal const int A = 30722;
		internal const int ADD = 30723;
		internal const int Alter_Service = 30724;
		internal const int AN = 30725;
		internal const int BOTTOM = 30726;
		internal const int BOUNDING_BOX = 30727;
		internal const int Contract = 30728;
		internal const int Contract_list = 30729;
		internal const int Contract_name = 30730;
		internal const int Create_Service = 30731;
		internal const int Density_Value = 30732;
		internal const int DROP = 30733;
		internal const int expression = 30734;
		internal const int FLOAT = 30735;
		internal const int INT = 30736;
		internal const int LEFT = 30737;
		internal const int LEVEL_1 = 30738;
		internal const int LEVEL_2 = 30739;
		internal const int LEVEL_3 = 30740;
		internal const int LEVEL_4 = 30741;
		internal const int LEVEL_DENSITY = 30742;
		internal const int LEVEL_GRID = 30743;
		internal const int LOC = 30744;
		internal const int MINUS = 30745;
		internal const int Name = 30746;
		internal const int Named_box_coord = 30747;
		internal const int NUMERIC_STR = 30748;
		internal const int ON = 30749;
		internal const int On_contract = 30750;
		internal const int Option = 30751;
		internal const int Owner = 30752;
		internal const int PAD_INDEX = 30753;
		internal const int Queue_obj = 30754;
		internal const int RIGHT = 30755;
		internal const int Service_name = 30756;
		internal const int TOP = 30757;
		internal const int UNSIGNED_INT = 30758;
		internal const int UNSIGNED_INT_MATH = 30759;
		internal const int UNSIGNED_INT_MATH2 = 30760;
		internal const int USING_GEOGRAPHY_GRID = 30761;
		internal const int USING_GEOMETRY_GRID = 30762;
		internal const int Variables = 30763;
	}
}
