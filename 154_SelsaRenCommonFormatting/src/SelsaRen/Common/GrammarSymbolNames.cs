// Symbol and rule numbers of the MS SQL grammar, under the other names that files of this part use for them.
// The numbers are those of the compiled grammar tables (Grammars.MsSql.cgt), which are missing; until they are
// known, each name holds a placeholder above 100000, which no symbol or rule of that grammar has.
namespace SelsaRen.Common
{
    internal static class BnfTerm
    {
        internal static class IdBnfTerm
        {
            public const int AssignableParameterDeclaration = 100001;
            public const int CaseWhenClause = 100002;
            public const int ColumnDefinition = 100003;
            public const int ColumnExpression = 100004;
            public const int ColumnName = 100005;
            public const int CursorDeclaration = 100006;
            public const int CursorForLoop = 100007;
            public const int CursorKeyword = 100008;
            public const int CursorWithUpdate = 100009;
            public const int DeclareStatement = 100010;
            public const int DeclareStatementBody = 100011;
            public const int DeclareVariableValueStatement = 100012;
            public const int Expression = 100013;
            public const int ExtraFunctionParameter = 100014;
            public const int FetchClause = 100015;
            public const int FunctionCall = 100016;
            public const int FunctionParameter = 100017;
            public const int InlineIndexColumnName = 100018;
            public const int KwIsNull = 100019;
            public const int LocalOrQuotedIdentifier = 100020;
            public const int MemberAccess = 100021;
            public const int MemberAccessOperator = 100022;
            public const int ParameterModifiers = 100023;
            public const int ProcedureParameterDeclaration = 100024;
            public const int SelectExpressionPart = 100025;
            public const int SelectWhereClause = 100026;
            public const int SelectedColumn = 100027;
            public const int SetVariableCommand = 100028;
            public const int SetVariableValueDeclaration = 100029;
            public const int SimpleName = 100030;
            public const int Statement = 100031;
            public const int TableDefinition = 100032;
            public const int TriggerForClause = 100033;
            public const int TryCatchStatement = 100034;
            public const int VariableValue = 100035;
            public const int WhereClause = 100036;
        }
    }
    internal static class Closure
    {
        public const int EofToken = 100037;
    }
    internal static class ComDataDictionaryTokens
    {
        public const int EComDDCTE = 100038;
        public const int EInto = 100039;
        public const int EWith = 100040;
    }
    internal static class CommaConstants
    {
        internal static class EToken
        {
            public const int EComma = 100041;
            public const int EParenthesisClose = 100042;
        }
    }
    internal static class CommonVars
    {
        public const int Add_signature = 100043;
        public const int Alter_authorization = 100044;
        public const int Alter_database = 100045;
        public const int Alter_ddl_trigger = 100046;
        public const int Alter_fulltextindex = 100047;
        public const int Alter_function = 100048;
        public const int Alter_index = 100049;
        public const int Alter_logon_trigger = 100050;
        public const int Alter_procedure = 100051;
        public const int Alter_queue = 100052;
        public const int Alter_resource = 100053;
        public const int Alter_schema = 100054;
        public const int Alter_searchpropertylist = 100055;
        public const int Alter_sequence = 100056;
        public const int Alter_table = 100057;
        public const int Alter_trigger = 100058;
        public const int Alter_view = 100059;
        public const int Begin = 100060;
        public const int Break = 100061;
        public const int ColumnDefinition = 100062;
        public const int ComputedColumnDefinition = 100063;
        public const int Continue = 100064;
        public const int Create_aggregate = 100065;
        public const int Create_assembly = 100066;
        public const int Create_asymmetric = 100067;
        public const int Create_broker = 100068;
        public const int Create_certificate = 100069;
        public const int Create_columnstore = 100070;
        public const int Create_contract = 100071;
        public const int Create_database = 100072;
        public const int Create_database_encryption = 100073;
        public const int Create_ddl_trigger = 100074;
        public const int Create_default = 100075;
        public const int Create_endpoint = 100076;
        public const int Create_event_notification = 100077;
        public const int Create_fulltext = 100078;
        public const int Create_fulltextindex = 100079;
        public const int Create_fulltextstoplist = 100080;
        public const int Create_function = 100081;
        public const int Create_index = 100082;
        public const int Create_logon_trigger = 100083;
        public const int Create_message = 100084;
        public const int Create_procedure = 100085;
        public const int Create_queue = 100086;
        public const int Create_rule = 100087;
        public const int Create_sequence = 100088;
        public const int Create_statistics = 100089;
        public const int Create_table = 100090;
        public const int Create_trigger = 100091;
        public const int Create_type = 100092;
        public const int Create_view = 100093;
        public const int DataType = 100094;
        public const int Database = 100095;
        public const int DdlTriggerActionList = 100096;
        public const int Declare = 100097;
        public const int Declare_cursor = 100098;
        public const int Delete = 100099;
        public const int Deny = 100100;
        public const int Disable_trigger = 100101;
        public const int Drop = 100102;
        public const int Enable = 100103;
        public const int Enable_trigger = 100104;
        public const int EventNotificationActionList = 100105;
        public const int EventsSession = 100106;
        public const int EventsSessionPart = 100107;
        public const int Execute = 100108;
        public const int Existingpath = 100109;
        public const int For = 100110;
        public const int Freetexttable = 100111;
        public const int FunctionParameter = 100112;
        public const int Go = 100113;
        public const int GoBlock = 100114;
        public const int Goto = 100115;
        public const int Grant = 100116;
        public const int Index = 100117;
        public const int Insert = 100118;
        public const int NextValueFor = 100119;
        public const int Notification = 100120;
        public const int NumberInResultSet = 100121;
        public const int Object = 100122;
        public const int On = 100123;
        public const int OptionForTableHints = 100124;
        public const int Output = 100125;
        public const int Parameter = 100126;
        public const int Plan = 100127;
        public const int Primary = 100128;
        public const int ProcedureParameter = 100129;
        public const int Readtext = 100130;
        public const int References = 100131;
        public const int ReplicationRole = 100132;
        public const int RestrictionReferences = 100133;
        public const int ResultSet = 100134;
        public const int Return = 100135;
        public const int Returns = 100136;
        public const int ReturnsScalar = 100137;
        public const int ReturnsTable = 100138;
        public const int Schemabinding = 100139;
        public const int Select = 100140;
        public const int Set = 100141;
        public const int Signature_ = 100142;
        public const int Table_ = 100143;
        public const int Top = 100144;
        public const int Trigger = 100145;
        public const int TriggerActionList = 100146;
        public const int Truncate = 100147;
        public const int Tsql = 100148;
        public const int Update = 100149;
        public const int UpdateFunction = 100150;
        public const int Update_statistics = 100151;
        public const int Use = 100152;
        public const int WaitFor = 100153;
        public const int With = 100154;
        public const int Within = 100155;
        public const int Writetext = 100156;
    }
    internal static class ConcurrentJoinConstants
    {
        internal static class EToken
        {
            public const int EOperatorConcurrentJoinStep1 = 100157;
        }
    }
    internal static class DataTypesMutable
    {
        public const int FULL_ID = 100158;
        public const int FUNCTION_ID = 100159;
        public const int F_ID = 100160;
    }
    internal static class ExpressionsAndFunctionsTokens
    {
        public const int ECommonTableExpression = 100161;
        public const int ECommonTableExpression2 = 100162;
        public const int EWhenClause = 100163;
        public const int EWhenClauseMatched = 100164;
    }
    internal static class Gbnf_parser
    {
        internal static class EToken
        {
            public const int EBegin = 100165;
            public const int ECreate = 100166;
            public const int EEnd = 100167;
            public const int EReturn = 100168;
        }
    }
    internal static class GrammarConstants
    {
        internal static class NON_TERMINAL
        {
            public const int CHECK = 100169;
            public const int CHECK_COLUMN = 100170;
            public const int DATA_TYPE = 100171;
            public const int INDEXED_COLUMNS_DECLARATION = 100172;
            public const int INLINE_COLUMNS_DECLARATION = 100173;
            public const int PLAIN_NAME = 100174;
        }
    }
    internal enum GrammarRuleIndex
    {
        column_def = 100175,
        column_def_table = 100176,
        column_def_tbl = 100177,
        column_def_tbl_item = 100178,
        column_deriv_def = 100179,
        data_type = 100180,
        data_type_opt = 100181,
        filetable_with = 100182,
        id_list = 100183,
        id_simple = 100184,
        opt_column_name_list = 100185,
        opt_identity = 100186,
        opt_proc_param = 100187,
        opt_proc_param_list = 100188,
        opt_routine_param_list_1p = 100189,
        path_name_string = 100190,
        proc_param = 100191,
        query_expression = 100192,
        query_specification = 100193,
        routine_param = 100194,
        scalar_function = 100195,
        scalar_function_return = 100196,
        simple_id = 100197,
        simple_table = 100198,
        table_value_constructor = 100199,
        type_def = 100200,
        values_body = 100201,
    }
    internal static class IndexForSymbols
    {
        public const int ASTERISK = 100202;
        public const int COMPUTECLAUSE = 100203;
        public const int FORCLAUSE = 100204;
        public const int FROM = 100205;
        public const int GROUPBYCLAUSE = 100206;
        public const int HAVINGCLAUSE = 100207;
        public const int ID = 100208;
        public const int KEYWORDSELECT = 100209;
        public const int MULTIPARTIDENTIFIERSTAR = 100210;
        public const int OBJECTNAME = 100211;
        public const int OPTIONCLAUSE = 100212;
        public const int ORDERBYCLAUSE = 100213;
        public const int PRIMARYEXPRESSION = 100214;
        public const int QUERYEXPRESSION = 100215;
        public const int QUERYSPECIFICATION = 100216;
        public const int SELECTLIST = 100217;
        public const int SELECTLISTELEM = 100218;
        public const int SELECTSTATEMENT = 100219;
        public const int SELECTTOPCLAUSE = 100220;
        public const int SIMPLETABLENAME = 100221;
        public const int SUPERID = 100222;
        public const int TABLENAMESET = 100223;
        public const int TABLEREFERENCE = 100224;
        public const int TABLESOURCEFROM = 100225;
        public const int TABLESOURCEITEMJOINED = 100226;
        public const int TABLESOURCEWITHACTIVECTE = 100227;
        public const int VARIABLE = 100228;
        public const int WHERECLAUSE = 100229;
        public const int WITHCTENAMELIST = 100230;
    }
    internal static class Indexer
    {
        public const int PREDICATE_CTEDECL = 100231;
        public const int PREDICATE_CTEELEM = 100232;
        public const int PREDICATE_CTESTATEMENT = 100233;
        public const int PREDICATE_SELECTSTATEMENT = 100234;
    }
    internal static class Keywords
    {
        public const int APPLY = 100235;
        public const int AS = 100236;
        public const int BULK = 100237;
        public const int CONCAT = 100238;
        public const int DEFAULT = 100239;
        public const int EXEC = 100240;
        public const int FOR = 100241;
        public const int IN = 100242;
        public const int INSERT = 100243;
        public const int INTO = 100244;
        public const int JOIN = 100245;
        public const int MERGE = 100246;
        public const int ON = 100247;
        public const int OPTION = 100248;
        public const int OUTPUT = 100249;
        public const int PERCENT = 100250;
        public const int PIVOT = 100251;
        public const int SELECT = 100252;
        public const int TIES = 100253;
        public const int TOP = 100254;
        public const int USING = 100255;
        public const int VALUES = 100256;
        public const int WHEN = 100257;
        public const int WITH = 100258;
    }
    internal static class KeywordsType
    {
        public const int Template = 100259;
    }
    internal static class MS_TSql_100_SyntaxidTokens
    {
        public const int EElse = 100260;
        public const int EInto = 100261;
        public const int EMerge = 100262;
        public const int EThen = 100263;
        public const int ETop = 100264;
        public const int EValues = 100265;
    }
    internal static class MsSqlGrammarEnum
    {
        public const int ConstantValue = 100266;
        public const int DefaultConstantValue = 100267;
        public const int ExecuteParameter = 100268;
        public const int FunctionParameterDeclaration = 100269;
        public const int OptionalReservedWords = 100270;
        public const int ProceduraCallExecutionParameters = 100271;
        public const int ProcedureParameterDeclaration = 100272;
        public const int ScopedDefaultConstant = 100273;
        public const int SqlCommandIdentifier = 100274;
    }
    internal static class MyLanguageConstants
    {
        internal static class Tokens
        {
            public const int COMMA = 100275;
        }
    }
    internal static class NonTerminals
    {
        public const int all = 100276;
        public const int bulkColumnsTable = 100277;
        public const int bulkFormatFileTable = 100278;
        public const int bulkTable = 100279;
        public const int correlationName = 100280;
        public const int deleteTableDependent = 100281;
        public const int derivedTable = 100282;
        public const int enlistedSingleSelect = 100283;
        public const int enlistedStatement = 100284;
        public const int extTableOpenDatasource = 100285;
        public const int extTableOpenRowset = 100286;
        public const int extendedPropertyName = 100287;
        public const int fromClause = 100288;
        public const int identifier = 100289;
        public const int joinedTable = 100290;
        public const int mergeTableReference = 100291;
        public const int multipartIdentifier = 100292;
        public const int objectName = 100293;
        public const int objectNameItem = 100294;
        public const int selectStatement = 100295;
        public const int selectStatementNotImplicitlyEnlisted = 100296;
        public const int selectStatementSingleRowNotImplicitlyEnlisted = 100297;
        public const int sourceCodeForSelect = 100298;
        public const int tableDerivedTable = 100299;
        public const int tableOnlyTableSource = 100300;
        public const int tablesOrDerivedTables = 100301;
        public const int updateTableReference = 100302;
    }
    internal static class NonterminalTokenSymbol
    {
        public const int Delete_from_clause = 100303;
    }
    internal static class ObjectNameParts
    {
        public const int Database = 100304;
        public const int Name = 100305;
        public const int None = 100306;
        public const int Schema = 100307;
        public const int Server = 100308;
    }
    internal static class OffsetAndConstants
    {
        internal static class EToken
        {
            public const int EOffset = 100309;
        }
    }
    internal static class OnTokens
    {
        internal static class EToken
        {
            public const int EOn = 100310;
        }
    }
    internal static class OpenParenthesisConstants
    {
        internal static class EToken
        {
            public const int EOpenParenthesis = 100311;
        }
    }
    internal static class OptionTerminalSymbolIndex
    {
        public const int APPLY = 100312;
        public const int AS = 100313;
        public const int CHANGES = 100314;
        public const int DISTINCT = 100315;
        public const int LPAREN = 100316;
        public const int MINUS = 100317;
        public const int VERSION = 100318;
        public const int WITH = 100319;
    }
    internal static class ParentThesis
    {
        internal static class EParenthesisToken
        {
            public const int ECloseParenthesis = 100320;
            public const int EOpenParenthesis = 100321;
        }
    }
    internal static class ProductionConstants
    {
        public const int COLUMN_DEFINITION = 100322;
        public const int CREATE_STATISTICS = 100323;
        public const int DECLARE_TABLE_VARIABLE_STATEMENT = 100324;
        public const int DELETE_STATEMENT = 100325;
        public const int EXTENDED_PROPERTY_FUNCTION = 100326;
        public const int INSERT_STATEMENT = 100327;
        public const int MERGE_STATEMENT = 100328;
        public const int SELECT_STATEMENT = 100329;
        public const int SIMPLE_TRIGGER_START = 100330;
        public const int TABLE_ALIAS_VARIABLE_EXPRESSION = 100331;
        public const int TABLE_CHECK = 100332;
        public const int TABLE_INDEX = 100333;
        public const int TABLE_INDEX_END = 100334;
        public const int TRIGGER_START = 100335;
        public const int TRUNCATE_STATEMENT = 100336;
        public const int UPDATE_STATEMENT = 100337;
        public const int VIEW_DECLARATION = 100338;
    }
    internal static class ProductionIndex
    {
        public const int AlterFunction = 100339;
        public const int AlterIndex = 100340;
        public const int AlterOrCreateXmlIndex = 100341;
        public const int AlterProcedure = 100342;
        public const int AlterQueueStatement = 100343;
        public const int AlterTrigger = 100344;
        public const int AlterView = 100345;
        public const int BulkInsert = 100346;
        public const int CreateIndex = 100347;
        public const int CreateTrigger = 100348;
        public const int CreateVectorIndex = 100349;
        public const int DefaultDetail = 100350;
        public const int Delete = 100351;
        public const int DmlWhenClause = 100352;
        public const int DropIndex = 100353;
        public const int DropObjects = 100354;
        public const int ExecuteCall = 100355;
        public const int FromClause = 100356;
        public const int FulltextIndexOptions = 100357;
        public const int NotforReplication = 100358;
        public const int ObjectColumnPermissionRightList = 100359;
        public const int ObjectPermissionColumnList = 100360;
        public const int ObjectPermissionRightList = 100361;
        public const int ObjectPermissionWithGrantOptionClause = 100362;
        public const int ObjectType = 100363;
        public const int OnFilegroup = 100364;
        public const int SelectStatement = 100365;
        public const int SetObject = 100366;
        public const int TableSpec = 100367;
        public const int TriggerDMLClause = 100368;
        public const int TruncateTable = 100369;
        public const int Update = 100370;
        public const int ViewOptions = 100371;
    }
    internal static class RULE
    {
        public const int TableSelect = 100372;
        public const int UpdateDataStatementRule = 100373;
    }
    internal static class ReturnIndentsConstraints
    {
        internal static class EToken
        {
            public const int EKwDefault = 100374;
            public const int EOutput = 100375;
            public const int EOutputClause = 100376;
        }
    }
    internal static class ReturnTableConstraints
    {
        internal static class EToken
        {
            public const int EAs = 100377;
            public const int EClose = 100378;
            public const int ERETURNS = 100379;
        }
    }
    internal static class Scanner
    {
        public const int ADD_ASSIGNMENT = 100380;
        public const int ASC = 100381;
        public const int ASSIGNMENT = 100382;
        public const int BEGIN = 100383;
        public const int BLOCK_LIST = 100384;
        public const int CASE = 100385;
        public const int CASE_RESULT_EXPRESSION = 100386;
        public const int COLLATE = 100387;
        public const int COMMA = 100388;
        public const int DESC = 100389;
        public const int DIV_ASSIGNMENT = 100390;
        public const int ELSE = 100391;
        public const int END = 100392;
        public const int EQUALS_OPERATOR = 100393;
        public const int FROM = 100394;
        public const int IN = 100395;
        public const int MOD_ASSIGNMENT = 100396;
        public const int MULT_ASSIGNMENT = 100397;
        public const int OBJECT_NAME_KEYWORD_SUBSTITUTE = 100398;
        public const int OBJECT_NAME_SUBSTITUTE = 100399;
        public const int OPEN_PARENTHESIS = 100400;
        public const int ORDER_BY_EXPRESSION_LIST = 100401;
        public const int QUERY_STATEMENT = 100402;
        public const int QUERY_UPDATE_SET_ELEMENT_OPERATOR = 100403;
        public const int SINGLE_CASE_RESULT = 100404;
        public const int SQL_RETURN_TYPE_ELEMENT_ = 100405;
        public const int STATEMENT = 100406;
        public const int STRINGCONCAT_ASSIGNMENT = 100407;
        public const int SUB_QUERY = 100408;
        public const int TAKEAWAY_ASSIGNMENT = 100409;
        public const int THEN = 100410;
        public const int UPDATE_SET_STATEMENT_ELEMENT_LIST = 100411;
        public const int USING = 100412;
        public const int WHEN = 100413;
    }
    internal static class ScriptGrammar
    {
        public const int IDX_ALIAS = 100414;
        public const int IDX_ALTER_TABLE_STATEMENT = 100415;
        public const int IDX_ANY_FUNCTION = 100416;
        public const int IDX_CHANGE_TABLE = 100417;
        public const int IDX_COLUMN_DEFINITION = 100418;
        public const int IDX_COLUMN_DEFINITIONS = 100419;
        public const int IDX_CREATE_ALTER_FUNCTION_STATEMENT = 100420;
        public const int IDX_CREATE_ALTER_PROCEDURE_STATEMENT = 100421;
        public const int IDX_CREATE_ALTER_VIEW_STATEMENT = 100422;
        public const int IDX_CREATE_STATISTICS_STATEMENT = 100423;
        public const int IDX_CREATE_TABLE_STATEMENT = 100424;
        public const int IDX_CREATE_VIEW_STATEMENT = 100425;
        public const int IDX_DATABASE_NAME = 100426;
        public const int IDX_DROP_STATEMENT = 100427;
        public const int IDX_ID = 100428;
        public const int IDX_INSERT_INTO_COLUMN = 100429;
        public const int IDX_KW_DOCUMENT = 100430;
        public const int IDX_KW_ON = 100431;
        public const int IDX_KW_TABLE = 100432;
        public const int IDX_KW_VIEW = 100433;
        public const int IDX_KW_XML = 100434;
        public const int IDX_MERGE_INSERT = 100435;
        public const int IDX_OBJECT_TO_DROP = 100436;
        public const int IDX_ORDER_BY_COLUMN = 100437;
        public const int IDX_PIVOT_TABLE_REF = 100438;
        public const int IDX_TABLE_EXPRESSION = 100439;
        public const int IDX_TABLE_HINT_LIST = 100440;
        public const int IDX_TABLE_REFERENCE = 100441;
        public const int IDX_UNPIVOT_TABLE_REF = 100442;
        public const int IDX__ALIAS = 100443;
    }
    internal static class SelsaRenGrammarSymbols
    {
        public const int ALIAS_BODY = 100444;
        public const int BINARY_QUERY_EXPRESSION = 100445;
        public const int BOOLEAN_EXPRESSION = 100446;
        public const int COLUMN_ELEM = 100447;
        public const int COLUMN_NAME_LIST = 100448;
        public const int COMMON_TABLE_EXPRESSION = 100449;
        public const int COMMON_TABLE_EXPRESSION_LIST = 100450;
        public const int DELETE_STATEMENT = 100451;
        public const int DERIVED_TABLE = 100452;
        public const int DML_FROM_CLAUSE = 100453;
        public const int ELSE_EXPRESSION = 100454;
        public const int ENCRYPT_SUBQUERY = 100455;
        public const int EXIST_PREDICATE = 100456;
        public const int EXPRESSION = 100457;
        public const int FROM_CLAUSE = 100458;
        public const int FUNCTION_PARAM = 100459;
        public const int FUNCTION_PARAMS = 100460;
        public const int FUNCTION_PARAM_LIST = 100461;
        public const int GROUP_BY_CLAUSE = 100462;
        public const int HAVING_CLAUSE = 100463;
        public const int INDEX_VALUE = 100464;
        public const int INSERT_STATEMENT = 100465;
        public const int INSERT_VALUES = 100466;
        public const int JOINED_TABLE = 100467;
        public const int JOINED_TABLE_PART = 100468;
        public const int JOINED_TABLE_PARTS = 100469;
        public const int MERGE_INTO = 100470;
        public const int MERGE_STATEMENT = 100471;
        public const int NOT_EXIST_PREDICATE = 100472;
        public const int OBJECT_NAME = 100473;
        public const int OPTIONAL_MATCH_CLAUSE = 100474;
        public const int OPTIONAL_MATCH_LIST = 100475;
        public const int ORDER_BY_CLAUSE = 100476;
        public const int ORDER_BY_LIST = 100477;
        public const int ORDER_BY_WITH_OFFSET = 100478;
        public const int OUTPUT_CLAUSE = 100479;
        public const int OUTPUT_DML_LIST_ELEM = 100480;
        public const int PARTITION_EXPRESS_LIST = 100481;
        public const int PIVOT_CLAUSE = 100482;
        public const int PRIMARY_EXPRESSION = 100483;
        public const int QUALIFIED_FUNCTION = 100484;
        public const int QUERY_EXPRESSION = 100485;
        public const int QUERY_SPECIFICATION = 100486;
        public const int SEARCH_CONDITION = 100487;
        public const int SELECT_COLUMN_LIST = 100488;
        public const int SELECT_LIST = 100489;
        public const int SELECT_LIST_SELECT_ITEM = 100490;
        public const int SELECT_LIST_SELECT_ITEM_EXPRESSION = 100491;
        public const int SEPARATE_COMMON_TABLE_EXPRESSION = 100492;
        public const int SIMPLE_EXPRESSION = 100493;
        public const int SIMPLE_ID = 100494;
        public const int SINGLE_LOCAL_ID = 100495;
        public const int SQL_CASE = 100496;
        public const int SQL_CAST = 100497;
        public const int SQL_CHANGETABLE = 100498;
        public const int SQL_CHANGETABLE_BODY = 100499;
        public const int SQL_CONVERT = 100500;
        public const int SQL_IIF_COMMAND = 100501;
        public const int SQL_OVER = 100502;
        public const int SQL_PARSE = 100503;
        public const int SQL_PARSE_COMMAND = 100504;
        public const int SQL_PERCENTILE_CONT = 100505;
        public const int SQL_PERCENTILE_DISC = 100506;
        public const int SQL_SOURCE_CONVERT = 100507;
        public const int SQL_STATEMENT = 100508;
        public const int SQL_TRY_CONVERT = 100509;
        public const int SQL_WITHIN = 100510;
        public const int TABLE_ALIAS = 100511;
        public const int TABLE_DESTINATION = 100512;
        public const int TABLE_REFERENCE = 100513;
        public const int TABLE_REFERENCE_LIST = 100514;
        public const int THEN_EXPRESSION = 100515;
        public const int UNPIVOT_CLAUSE = 100516;
        public const int UPDATE_ELEM = 100517;
        public const int UPDATE_SET_ITEM = 100518;
        public const int UPDATE_SET_LIST = 100519;
        public const int UPDATE_STATEMENT = 100520;
        public const int WHEN_EXPRESSION = 100521;
        public const int WHEN_MATCHED = 100522;
        public const int WHEN_NOT_MATCHED = 100523;
        public const int WHEN_SEARCH_CONDITION = 100524;
        public const int WHERE_CLAUSE = 100525;
        public const int WITH_COMMON_TABLE_EXPRESSION = 100526;
        public const int WITH_TABLE_HINTS = 100527;
    }
    internal static class SelsaRenGrammarTableConstants
    {
        internal static class SqlSymbols
        {
            public const int As_tag_opt = 100528;
            public const int Execute_parameter = 100529;
            public const int Expression_parameter = 100530;
            public const int Function_parameter = 100531;
            public const int Object_name = 100532;
            public const int Object_name_base = 100533;
            public const int Out_or_output_tag = 100534;
            public const int Procedure_parameter = 100535;
            public const int Procedure_parameter_default_value = 100536;
            public const int Sql_type = 100537;
            public const int Sql_type_name = 100538;
        }
        internal static class SqlTerminalSymbols
        {
            public const int AS = 100539;
            public const int COMMA = 100540;
            public const int DEFAULT = 100541;
            public const int EQUAL = 100542;
            public const int IDENTIFIER = 100543;
            public const int OUT = 100544;
            public const int OUTPUT = 100545;
            public const int READONLY = 100546;
            public const int Variable = 100547;
        }
    }
    internal static class SelsaRenMssqlTSqlConstants
    {
        internal static class Symbols
        {
            public const int After = 100548;
            public const int Apply = 100549;
            public const int As = 100550;
            public const int Begin = 100551;
            public const int Case = 100552;
            public const int ComputeFunction = 100553;
            public const int Cross = 100554;
            public const int Declare = 100555;
            public const int Delete = 100556;
            public const int Else = 100557;
            public const int End = 100558;
            public const int Equality = 100559;
            public const int Execute = 100560;
            public const int External = 100561;
            public const int For = 100562;
            public const int From = 100563;
            public const int Full = 100564;
            public const int Hash = 100565;
            public const int If = 100566;
            public const int Inner = 100567;
            public const int Insert = 100568;
            public const int Instead = 100569;
            public const int Join = 100570;
            public const int LRoundBracket = 100571;
            public const int Left = 100572;
            public const int Loop = 100573;
            public const int Merge = 100574;
            public const int Of = 100575;
            public const int On = 100576;
            public const int Option = 100577;
            public const int Outer = 100578;
            public const int Output = 100579;
            public const int Pivot = 100580;
            public const int RRoundBracket = 100581;
            public const int Remote = 100582;
            public const int Return = 100583;
            public const int Right = 100584;
            public const int Select = 100585;
            public const int Unpivot = 100586;
            public const int Update = 100587;
            public const int Where = 100588;
            public const int With = 100589;
        }
    }
    internal static class SelsaRenRefactoringTokens
    {
        public const int VERSION = 100590;
        public const int VERSIONS = 100591;
    }
    internal static class SelsaRenToken
    {
        public const int ON = 100592;
        public const int ROWGUIDCOL = 100593;
        public const int STRING = 100594;
        public const int VARIABLE = 100595;
    }
    internal static class SqlConst
    {
        public const int PRIMARY_TABLE_NOJOIN = 100596;
        public const int SINGLE_SELECT_STATEMENT = 100597;
    }
    internal static class SqlConstants
    {
        public const int INTEGER_CONSTANT = 100598;
        internal static class SpecialTerminals
        {
            public const int Comma = 100599;
            public const int Equal = 100600;
            public const int OpenParenthesis = 100601;
        }
        internal static class SqlSymbols
        {
            public const int COLUMN = 100602;
            public const int alterProcedureStatement = 100603;
            public const int alterTableAdd = 100604;
            public const int alterTableAdd1 = 100605;
            public const int alterTableDrop = 100606;
            public const int alterTableList = 100607;
            public const int column_def_opt = 100608;
            public const int column_def_opt_list = 100609;
            public const int column_def_table_constraint = 100610;
            public const int createProcedureStatement = 100611;
            public const int objectFullName = 100612;
            public const int table_constraint = 100613;
        }
        internal static class WordIndexes2008
        {
            public const int closeParen = 100614;
            public const int dataSourceList = 100615;
            public const int divExprPart2SimpleExpr = 100616;
            public const int expression2008 = 100617;
            public const int fullJoinedTable = 100618;
            public const int innerJoinedTable = 100619;
            public const int leftJoinedTable = 100620;
            public const int multipartDataSource = 100621;
            public const int multipartObjectName = 100622;
            public const int multipartTableDataSourceList2000 = 100623;
            public const int optionalAlias = 100624;
            public const int primaryExpressionWithoutCaseAndGroup = 100625;
            public const int query = 100626;
            public const int selectElementsListStar = 100627;
            public const int simpleExpression = 100628;
            public const int simpleObjectName = 100629;
            public const int sysName = 100630;
            public const int tableOrViewName = 100631;
            public const int unionKw = 100632;
            public const int versionSpecificAlias2008 = 100633;
            public const int withTableHints = 100634;
        }
    }
    internal static class SqlGrammar
    {
        internal static class NT
        {
            public const int ALTER_TABLE_ACTION_ADD_COMPUTED_COLUMN = 100635;
            public const int Create_Table_Column_Definitions__N___Table_Element_List_Opt_3 = 100636;
            public const int Qualified_Name = 100637;
        }
    }
    internal static class SqlGrammarConstants
    {
        public const int AS = 100638;
        public const int BooleanValueExpressionGroup55 = 100639;
        public const int CaAs = 100640;
        public const int FROM = 100641;
        public const int FromSearchClause = 100642;
        public const int JoinCondition = 100643;
        public const int SElect = 100644;
        public const int SElectList = 100645;
        public const int SelectColumnAs = 100646;
        public const int StMergePattern = 100647;
        public const int StSelectStatement = 100648;
        public const int UPDATE = 100649;
        public const int WHERE = 100650;
    }
    internal static class SqlKeywordsIds
    {
        public const int CLOSE_BRACE = 100651;
        public const int RETURN = 100652;
    }
    internal static class SqlNonterminalIndex
    {
        public const int SqlStatement = 100653;
    }
    internal static class SqlNonterminals
    {
        public const int ColumnList = 100654;
    }
    internal static class SqlParser
    {
        internal static class Symbols
        {
            public const int ApplyPart = 100655;
            public const int BasedOnClause = 100656;
            public const int CHANGES = 100657;
            public const int CROSS = 100658;
            public const int CTE_ObjName = 100659;
            public const int CaseFunction = 100660;
            public const int CastFunction = 100661;
            public const int Change_table_Function = 100662;
            public const int Changes____Version__Params = 100663;
            public const int ColumnAlias = 100664;
            public const int ColumnAliasList = 100665;
            public const int Common_table_exp = 100666;
            public const int Common_table_exps = 100667;
            public const int ConvertFunction = 100668;
            public const int DeleteStatement = 100669;
            public const int ELSE = 100670;
            public const int ElemCall = 100671;
            public const int ElsePart = 100672;
            public const int ExpressionItem = 100673;
            public const int ExpressionItemList = 100674;
            public const int ExpressionList = 100675;
            public const int FromClause = 100676;
            public const int GenericIdentifier = 100677;
            public const int GroupByClause = 100678;
            public const int HavingClause = 100679;
            public const int INDEX = 100680;
            public const int INSERT = 100681;
            public const int IdentityFunction = 100682;
            public const int IfFunction = 100683;
            public const int InsertMerge = 100684;
            public const int InsertSource = 100685;
            public const int InsertStatement = 100686;
            public const int InsertStatementValue = 100687;
            public const int JoinParts = 100688;
            public const int MergeStatement = 100689;
            public const int MergeTableDest = 100690;
            public const int NextValueForFunction = 100691;
            public const int OUTPUT = 100692;
            public const int ObjectName = 100693;
            public const int ObjectNameList = 100694;
            public const int OrderBy = 100695;
            public const int OrderByClause = 100696;
            public const int OrderByExpressionList = 100697;
            public const int OutputClause = 100698;
            public const int OutputClauseItem = 100699;
            public const int OutputClauseList = 100700;
            public const int OverClause = 100701;
            public const int ParseFunction = 100702;
            public const int PartitionClause = 100703;
            public const int PercentileCalcFunction = 100704;
            public const int Percentile_calc_Function = 100705;
            public const int Pivot_ = 100706;
            public const int PrimaryExpression = 100707;
            public const int PrimaryExpressionDot = 100708;
            public const int QualifiedFunction = 100709;
            public const int QueryExpression = 100710;
            public const int QuerySpecification = 100711;
            public const int Quoted_constant = 100712;
            public const int RowguidColFunction = 100713;
            public const int RowsetFunction = 100714;
            public const int ScalarExpression = 100715;
            public const int SearchCondition = 100716;
            public const int Search__Condition__Item = 100717;
            public const int Search__predicate = 100718;
            public const int SelectList = 100719;
            public const int SelectListElem = 100720;
            public const int SimpleExpression = 100721;
            public const int THEN = 100722;
            public const int TableAlias = 100723;
            public const int TableDest = 100724;
            public const int TableReferences = 100725;
            public const int TableSource = 100726;
            public const int TableSourceList = 100727;
            public const int TryConvertFunction = 100728;
            public const int UnionOperator = 100729;
            public const int UniqueNameAssignment_Expression = 100730;
            public const int Unpivot_ = 100731;
            public const int UpdateFromClause = 100732;
            public const int UpdateMerge = 100733;
            public const int UpdateSetItem = 100734;
            public const int UpdateSetList = 100735;
            public const int UpdateStatement = 100736;
            public const int VERSION = 100737;
            public const int ValueExpression = 100738;
            public const int WHEN = 100739;
            public const int WhenClause = 100740;
            public const int WhereClause = 100741;
            public const int WithStatement = 100742;
            public const int containspredicate = 100743;
            public const int freetextpredicate = 100744;
        }
    }
    internal static class SqlParserTokenType
    {
        public const int expression = 100745;
        public const int expression_in_parentheses = 100746;
        public const int expression_list = 100747;
        public const int function_name_medium = 100748;
    }
    internal static class SqlProductions
    {
        public const int CREATEVIEW = 100749;
        public const int IDENTIFIERVARIABLE = 100750;
    }
    internal static class SqlSymbol
    {
        public const int AS = 100751;
        public const int EXTERNAL_FORMAT_OPT = 100752;
        public const int FOR = 100753;
        public const int FOR_CLAUSE_OPT = 100754;
        public const int FOR_INSERT_UPDATE_DELETE = 100755;
        public const int FOR_INSERT_UPDATE_DELETE_INTO = 100756;
        public const int KEY_READ_ONLY = 100757;
        public const int LPAREN = 100758;
        public const int OPTION_LIST = 100759;
        public const int RESOURCE_PARAMETER = 100760;
        public const int RESOURCE_PARAMETER_AFFINITY = 100761;
        public const int RPAREN = 100762;
        public const int SELECT_STATEMENT = 100763;
        public const int SELECT_STATEMENT_UNION = 100764;
        public const int SEQUANCE_OPTION = 100765;
        public const int SEQUANCE_OPTIONS = 100766;
        public const int SEQUENCER_OPTIONS_LIST = 100767;
        public const int SEQUENCE_PROPERTY_LIST = 100768;
        public const int UPDATE_OF_COLUMNS = 100769;
        public const int USING = 100770;
        public const int USING_PARMS = 100771;
        public const int VIEW_ATTRIBUTE_BRACKET = 100772;
        public const int VIEW_ATTRIBUTE_LIST = 100773;
        public const int WITH = 100774;
        public const int WITH_PARMS = 100775;
        public const int WITH_SELECT_STATEMENT = 100776;
    }
    internal static class SqlSymbols
    {
        public const int AUTHORIZATION = 100777;
        public const int Argument_list_or_asterisk = 100778;
        public const int Create_default = 100779;
        public const int Create_rule = 100780;
        public const int DEFAULT = 100781;
        public const int Execute_parameter = 100782;
        public const int Execute_parameter_list = 100783;
        public const int Execute_statement = 100784;
        public const int Expression_parameter = 100785;
        public const int Expression_parameter_list = 100786;
        public const int FUNCTION = 100787;
        public const int Full_object_name = 100788;
        public const int Full_object_name_list = 100789;
        public const int Function_call = 100790;
        public const int ID = 100791;
        public const int LIKE = 100792;
        public const int ON = 100793;
        public const int Object_type = 100794;
        public const int Opt_schema_schema_name_clause = 100795;
        public const int PROC = 100796;
        public const int PROCEDURE = 100797;
        public const int PROCEDURE_NAME = 100798;
        public const int Procedure_name_reference = 100799;
        public const int Procedure_parameter = 100800;
        public const int Procedure_statement_not_for_replication = 100801;
        public const int Queue_option = 100802;
        public const int RULE = 100803;
        public const int Schema_name = 100804;
        public const int Simple_object_name = 100805;
        public const int TABLE = 100806;
        public const int TYPE = 100807;
        public const int Table_hint_list = 100808;
        internal static class Terminals
        {
            public const int SEMICOLON = 100809;
        }
        public const int VIEW = 100810;
        public const int Xml_index_definition = 100811;
        public const int grant = 100812;
        public const int output_target = 100813;
    }
    internal static class SqlTerminalConstants
    {
        internal static class SelsaRen_ID_TAB_SYMBOLS
        {
            public const int ID_ID = 100814;
        }
    }
    internal static class SqlTerminals
    {
        public const int Convert = 100815;
        public const int NmAs = 100816;
        public const int Select = 100817;
    }
    internal static class SqlTokenIndex
    {
        public const int CURSOR = 100818;
        public const int Comment = 100819;
        public const int DECLARE = 100820;
        public const int GO = 100821;
        public const int LabelName = 100822;
        public const int Separator = 100823;
        public const int TableToken = 100824;
        public const int Variable = 100825;
        public const int Whitespace = 100826;
    }
    internal static class SqlTokenType
    {
        public const int ObjectName = 100827;
        public const int REFERENCES = 100828;
    }
    internal static class SqlTokens
    {
        public const int ALTER_TABLE_CONSTRAINT_DEFINITION_EXPRESSION = 100829;
        public const int CHECK_WHERE = 100830;
        public const int COLUMN_NAME = 100831;
        public const int CREATE_VIEW = 130015;
        public const int EXPRIN_SUBQUERY = 130016;
    }
    internal static class SymbolIndex
    {
        public const int END_OF_FILE = 100832;
        public const int IDENTIFIER = 100833;
        public const int IDENTIFIER_VAR = 100834;
        public const int KEYWORD_AS = 100835;
        public const int KEYWORD_GO = 100836;
        public const int RULE_EXPR_UNIT = 100837;
        public const int STATEMENT_GO_LINE = 100838;
        public const int T_BEGIN_COMMENT = 100839;
        public const int T_COMMENT_ANSI = 100840;
        public const int T_END_COMMENT = 100841;
        public const int add_expression = 100842;
        public const int all_expression = 100843;
        public const int column_alias = 100844;
        public const int expression = 100845;
        public const int identifier = 100846;
        public const int internal_Comment_Line = 100847;
        public const int keyword_AS = 100848;
        public const int keyword_Message = 100849;
        public const int mult_expression = 100850;
        public const int object_name = 100851;
        public const int object_name_base = 100852;
        public const int select_body = 100853;
        public const int select_list = 100854;
        public const int select_source = 100855;
        public const int separator_assignment = 100856;
        public const int separator_comma = 100857;
        public const int separator_dot = 100858;
        public const int symbol_assignment = 100859;
        public const int table_alias = 100860;
    }
    internal static class SymbolTable
    {
        internal static class NonterminalConstants
        {
            public const int Aggreagetcollection = 100861;
            public const int AlterFunctionStatement = 100862;
            public const int AlterProcedureStatement = 100863;
            public const int AlterTriggerStatement = 100864;
            public const int AlterViewStatement = 100865;
            public const int BaseCallParam = 100866;
            public const int BeginEndBlockStatement = 100867;
            public const int CheckConstraint = 100868;
            public const int ColumnAlias = 100869;
            public const int ColumnOrColonAlias = 100870;
            public const int ComputedColumnDefinition = 100871;
            public const int ConvertStatement = 100872;
            public const int ConvertStatementWithMarkup = 100873;
            public const int CreateAggregateStatement = 100874;
            public const int CreateDefaultStatement = 100875;
            public const int CreateFunctionStatement = 100876;
            public const int CreateProcParam = 100877;
            public const int CreateProcedureStatement = 100878;
            public const int CreateRuleStatement = 100879;
            public const int CreateSchemaStatement = 100880;
            public const int CreateTableStatement = 100881;
            public const int CreateTriggerStatement = 100882;
            public const int CreateViewStatement = 100883;
            public const int CursorVariableDef = 100884;
            public const int DataType = 100885;
            public const int Datacompression = 100886;
            public const int DeclareStatement = 100887;
            public const int DefaultConstraint = 100888;
            public const int ExecuteWith = 100889;
            public const int ExternalBodyCall = 100890;
            public const int FunctionOption = 100891;
            public const int IdOrCursor = 100892;
            public const int Identifier = 100893;
            public const int IndexOption = 100894;
            public const int InsertMergeValue = 100895;
            public const int InsertStatement = 100896;
            public const int InsertStatementValue = 100897;
            public const int KeywordExpression = 100898;
            public const int KeywordExpressionWithMarkup = 100899;
            public const int Labeledstatement = 100900;
            public const int MergeStatement = 100901;
            public const int MergeValue = 100902;
            public const int OdbcFunctionArgument = 100903;
            public const int OnMathIPredicate = 100904;
            public const int OrderByClause = 100905;
            public const int OutputClause = 100906;
            public const int ParenthesisEnclosedExpr = 100907;
            public const int ParenthesisEnclosedExprWithMarkup = 100908;
            public const int ParenthesisEnclosedQueryExpression = 100909;
            public const int ParenthesisEnclosedQueryExpressionWithMarkup = 100910;
            public const int PivotAggregation = 100911;
            public const int ProcedureOption = 100912;
            public const int QueryListWithGo = 100913;
            public const int RoutineParam = 100914;
            public const int ScalarExpression = 100915;
            public const int ScalarLikeFunctionCallArgWithHint = 100916;
            public const int SelectListElem = 100917;
            public const int SelectStatement = 100918;
            public const int SelectStatementWithMarkup = 100919;
            public const int Selectlist = 100920;
            public const int SetParseonlyStatement = 100921;
            public const int SetShowplanStatement = 100922;
            public const int Setter_Scalar_Function = 100923;
            public const int StandardFunctionArgument = 100924;
            public const int Statement = 100925;
            public const int StatementWithLabel = 100926;
            public const int TableValuedOdbcFunctionArgument = 100927;
            public const int TryConvertStatement = 100928;
            public const int TryConvertStatementWithMarkup = 100929;
            public const int UpdateSetClause = 100930;
            public const int Update_Elem = 100931;
            public const int UseStatement = 100932;
            public const int VariableDef = 100933;
            public const int VariableDefW = 100934;
            public const int Viewattribute = 100935;
            public const int Query = 130013;
            public const int StatementList = 130014;
        }
        internal static class TerminalConstants
        {
            public const int AS = 100936;
            public const int BEGIN = 100937;
            public const int BREAK = 100938;
            public const int CONTINUE = 100939;
            public const int Comma = 100940;
            public const int END = 100941;
            public const int EQ = 100942;
            public const int GOTO = 100943;
            public const int LOCAL_ID = 100944;
            public const int OUTPUT = 100945;
            public const int QuotedString = 100946;
            public const int RETURN = 100947;
            public const int SELECT = 100948;
            public const int Semicolon = 100949;
            public const int WITH = 100950;
        }
    }
    internal static class SymbolTableConstants
    {
        public const int AS = 100951;
        public const int COLUMN = 100952;
        public const int COLUMN_ALIAS = 100953;
        public const int DOT = 100954;
        public const int EXPRESSION = 100955;
        public const int EXTENDED_STRING = 100956;
        public const int FILTER_DEFINITION = 100957;
        public const int FULL_COLUMN_NAME = 100958;
        public const int FULL_COLUMN_NAME_LIST = 100959;
        public const int INSERT_STATEMENT = 100960;
        public const int KEEP_CLAUSES = 100961;
        public const int QUALIFIED_NAME = 100962;
        public const int QUERY_SPECIFICATION = 100963;
        public const int QUOTED_STRING = 100964;
        public const int SELECT = 100965;
        public const int SELECTBODY = 100966;
        public const int SELECT_ASSIGN = 100967;
        public const int SELECT_INTO_TABLE = 100968;
        public const int SELECT_LIST = 100969;
        public const int SELECT_SOURCE = 100970;
        public const int SELECT_SOURCE_ITEM = 100971;
        public const int SELECT_STATEMENT = 100972;
        public const int SPROC_OPTION_LIST = 100973;
    }
    internal static class Symbols
    {
        public const int Cast = 100974;
        public const int DoubleDot = 100975;
        public const int LParenthesis = 100976;
        public const int RParenthesis = 100977;
        public const int rowguidcol = 100978;
    }
    internal static class SyntaxToken
    {
        public const int SuiteRef = 100979;
        public const int absolutE_catalog_partition_name = 100980;
        public const int assignmentOperator = 100981;
        public const int asterisk = 100982;
        public const int bracketExpression = 100983;
        public const int bulkOpenFunction = 100984;
        public const int caseFunction = 100985;
        public const int caseWhenClause = 100986;
        public const int castFunction = 100987;
        public const int changetableFunction = 100988;
        public const int collateClause = 100989;
        public const int columnNameList = 100990;
        public const int columnSource = 100991;
        public const int comma = 100992;
        public const int commonTableExpression = 100993;
        public const int comparisonOperator = 100994;
        public const int computeBy = 100995;
        public const int computeByColumns = 100996;
        public const int computeOpt = 100997;
        public const int connStr = 100998;
        public const int convertFunction = 100999;
        public const int cteDefinition = 101000;
        public const int ctl_ctc_Expr = 101001;
        public const int date_Function = 101002;
        public const int deleteSpecification = 101003;
        public const int delete_Statement = 101004;
        public const int dmlFromClause = 101005;
        public const int elseClause = 101006;
        public const int execOpt = 101007;
        public const int execParameters = 101008;
        public const int execStatement = 101009;
        public const int execVar = 101010;
        public const int exec_Statement = 101011;
        public const int exprList = 101012;
        public const int expression = 101013;
        public const int expressionName = 101014;
        public const int expressionNameList = 101015;
        public const int expressionParams = 101016;
        public const int forCHANGESOrversion = 101017;
        public const int freetextPredicate = 101018;
        public const int fromClause = 101019;
        public const int getutcdate_Function = 101020;
        public const int graveAccent = 101021;
        public const int groupByClause = 101022;
        public const int havingClause = 101023;
        public const int identifierList = 101024;
        public const int iif_Function = 101025;
        public const int insertClause = 101026;
        public const int insertColumnsAndSource = 101027;
        public const int insertValues = 101028;
        public const int insert_Statement = 101029;
        public const int insert_withDefault = 101030;
        public const int joinSource = 101031;
        public const int joinSourceList = 101032;
        public const int joinType = 101033;
        public const int joinedTable = 101034;
        public const int json_Function = 101035;
        public const int leftFunction = 101036;
        public const int leftParen_OrSquareBracket_expression = 101037;
        public const int mergeInto = 101038;
        public const int merge_Statement = 101039;
        public const int modificationTableName = 101040;
        public const int numerical_literal = 101041;
        public const int objectName = 101042;
        public const int openRowSetFunction = 101043;
        public const int openXml_FuncInvoc = 101044;
        public const int operandExpression = 101045;
        public const int orderByClause = 101046;
        public const int orderByExpression = 101047;
        public const int orderByExpressionList = 101048;
        public const int outputClause = 101049;
        public const int outputDmlList = 101050;
        public const int outputDmlListElem = 101051;
        public const int overClause = 101052;
        public const int parse_Function = 101053;
        public const int percentileCont_Function = 101054;
        public const int percentileDisc_Function = 101055;
        public const int pivotClause = 101056;
        public const int presentFunction = 101057;
        public const int primaryExpression = 101058;
        public const int qualifiedFunction = 101059;
        public const int qualifiedFunctionName = 101060;
        public const int qualifiedObjectName = 101061;
        public const int queryExpression = 101062;
        public const int querySpecification = 101063;
        public const int queryUnionExpression = 101064;
        public const int replace_Function = 101065;
        public const int rightFunction = 101066;
        public const int rowValues = 101067;
        public const int rowsetFunction = 101068;
        public const int searchCondition = 101069;
        public const int searchConditionList = 101070;
        public const int searchedWhenClause = 101071;
        public const int selectItemAlias = 101072;
        public const int selectList = 101073;
        public const int selectListItem = 101074;
        public const int simpleWhenClause = 101075;
        public const int staticStatement = 101076;
        public const int tableAlias = 101077;
        public const int tableHint = 101078;
        public const int tableHintList = 101079;
        public const int tableReferences = 101080;
        public const int tableSource = 101081;
        public const int topClause = 101082;
        public const int topClausePrefix = 101083;
        public const int tvP_ColsTableExpr = 101084;
        public const int tvP_RowsTableExpr = 101085;
        public const int unaryExpression = 101086;
        public const int unpivotClause = 101087;
        public const int updateClause = 101088;
        public const int updateSetItem = 101089;
        public const int updateSetList = 101090;
        public const int update_Statement = 101091;
        public const int valueParams = 101092;
        public const int values = 101093;
        public const int valuesParams = 101094;
        public const int whenClause = 101095;
        public const int whenClauseList = 101096;
        public const int whereClause = 101097;
        public const int with_Statement = 101098;
    }
    internal static class TSqlGrammarDefinitionEnum
    {
        public const int NExpression = 101099;
        public const int NOpExpression = 101100;
    }
    internal static class TSqlSymbols
    {
        public const int AND = 101101;
        public const int COMMA = 101102;
        public const int DISTINCT = 101103;
        public const int DOT = 101104;
        public const int LPAREN = 101105;
        public const int OR = 101106;
        public const int RPAREN = 101107;
        public const int SELECT = 101108;
        public const int SEMI = 101109;
        public const int UPDATE = 101110;
        public const int binary_operator_expression = 101111;
        public const int column_name = 101112;
        public const int create_table_as_select_statement = 101113;
        public const int create_table_statement = 101114;
        public const int cube_spec = 101115;
        public const int ddl_column_definition = 101116;
        public const int equal_condition_expression = 101117;
        public const int expression = 101118;
        public const int for_clause = 101119;
        public const int full_group_by_item = 101120;
        public const int full_snapshot_option = 101121;
        public const int group_clause = 101122;
        public const int grouping_sets_item_list_plural = 101123;
        public const int grouping_sets_item_list_singular = 101124;
        public const int grouping_sets_spec = 101125;
        public const int insert_defaults_set_clause = 101126;
        public const int option_hint = 101127;
        public const int order_by_clause = 101128;
        public const int order_by_expression = 101129;
        public const int query_expression = 101130;
        public const int query_expression_margin = 101131;
        public const int query_expression_order_by_clause = 101132;
        public const int subselect_expression = 101133;
        public const int xml_common_directives = 101134;
    }
    internal static class Terminal
    {
        public const int GarbageMultiLineComment = 101135;
        public const int Identifier = 101136;
        public const int Semicolon = 101137;
    }
    internal static class TerminalIndex
    {
        public const int TAG_DOUBLE_COLON = 101138;
        public const int TAG_SLASH = 101139;
        public const int TOKEN_Dot = 101140;
        public const int TOKEN_INSERT = 101141;
        public const int TOKEN_INTO = 101142;
        public const int TOKEN_Keyend = 101143;
        public const int TOKEN_Localvariable = 101144;
        public const int TOKEN_Openroundbracket = 101145;
        public const int TOKEN_Regularidentifier = 101146;
        public const int TOKEN_Squarebracketedquotedidentifier = 101147;
        public const int quoted_identifier = 101148;
    }
    internal static class Terminals
    {
        public const int ALTER = 101149;
        public const int BEGIN = 101150;
        public const int BULK = 101151;
        public const int CASE = 101152;
        public const int CREATE = 101153;
        public const int Comma = 101154;
        public const int DECLARE = 101155;
        public const int DELETE = 101156;
        public const int DIALOG = 101157;
        public const int DISTRIBUTED = 101158;
        public const int END = 101159;
        public const int Execute_START = 101160;
        public const int FUNCTION = 101161;
        public const int IF = 101162;
        public const int INSERT = 101163;
        public const int MERGE = 101164;
        public const int PROC = 101165;
        public const int PROCEDURE = 101166;
        public const int RETURN = 101167;
        public const int SELECT = 101168;
        public const int TRAN = 101169;
        public const int TRANSACTION = 101170;
        public const int TRIGGER = 101171;
        public const int UPDATE = 101172;
        public const int USING = 101173;
        public const int Uid_token = 101174;
        public const int VIEW = 101175;
        public const int WHILE = 101176;
        public const int WITH = 101177;
    }
    internal static class TokenIndex
    {
        public const int Args = 101178;
        public const int Data_type_method = 101179;
        public const int Factor = 101180;
        public const int Function_call = 101181;
        public const int Group_by_item = 101182;
        public const int Query_specification = 101183;
        public const int Select_keyword = 101184;
    }
    internal static class UsingTokens
    {
        public const int EUsing = 101185;
    }
    internal static class SqlParserObjectsIds
    {
        public const int beginEndBlock = 130001;
        public const int createFunctionStatement = 130002;
        public const int externalNameMethod = 130003;
        public const int function = 130004;
        public const int functionReturnTypes = 130005;
        public const int lrrRuleCreateOrAlterFunctionStatement2 = 130006;
        public const int openDate = 130007;
        public const int scalarFunctionBody = 130008;
        public const int scalarFunctionReturn = 130009;
        public const int selectStatement = 130010;
        public const int tabularFunctionReturn = 130011;
        public const int variable = 130012;
    }
}
