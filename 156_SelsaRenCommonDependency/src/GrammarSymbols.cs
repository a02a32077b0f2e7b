// Symbol numbers of the MS SQL grammar, under the names that the DependenciesFinder and ScriptTools files use.
// The numbers are those of the compiled grammar tables (Grammars.MsSql.cgt), which are missing; a number not known
// from the code that reads the grammar by number is a negative placeholder, which no symbol of any grammar has.
namespace SelsaRen.Common.Dependency
{
    internal enum SelsaRen_EnumTok
    {
        EAlterAppRoleOption_Withequals = -1,
        EAlterTable_oper_all = -2,
        EApplicationRole_paramValuePair = -3,
        EHostFunction = -4,
        EIdentOrKeyword = -5,
        EScalarString = -6,
        EUpdateSetItem = -7,
        EUpdateSetItem_SetEquals = -8,
        EUpdateSetList = -9,
        expression = -10,
        identifier = -11,
        identifierList = -12,
        literal = -13,
        reindex = -14,
        suroperator = -15,
        update_stat = -16,
    }

    internal enum SQLSymbolName
    {
        ALL_EXPRESSION = -17,
        BRACKETED_EXPRESSION = -18,
        CHANGETABLE = -19,
        COLUMN_NAME = -20,
        COLUMN_NAME_LIST = -21,
        COMMON_TABLE_EXPRESSION = -22,
        COMMON_TABLE_EXPRESSION_LIST = -23,
        CREATE = -24,
        CTE_COLUMNS = -25,
        EXPRESSION = -26,
        INDEX = -27,
        NOT_SEARCH_EXPRESSION = -28,
        OBJECT_NAME = -29,
        OPERATOR = -30,
        PARAMETER = -31,
        QUERY_EXPRESSION = -32,
        SUBSCRIPTED_EXPRESSION = -33,
        TABLE_HINT_LIST = -34,
        identifier = -35,
        string_literal = -36,
    }

    internal enum Sql
    {
        ASTERISK = -37,
        COLUMN_ALIAS = -38,
        EXISTS__predicate__opt = -39,
        EXPRESSION = -40,
        EXPRESSION_AS_ALIAS = -41,
        EXPR_LIST = -42,
        IDENTIFIER = -43,
        IN__predicate__opt = -44,
        IN_operator___identifier___list = -45,
        LEFT_PAREN__ScalarExpression__RIGHT_PAREN = -46,
        LEFT_PAREN__function__parameter__comma___identifier__RIGHT_PAREN = -47,
        LEFT_PAREN__variable_declaration_comma_list__RIGHT_PAREN = -48,
        OPTIONAL_PARAMETER_LIST = -49,
        OPTIONAL__GROUP_BY__clause = -50,
        OPTIONAL__HAVING__clause = -51,
        OPTIONAL__ORDER_BY__clause = -52,
        OPTIONAL__UNION__query_expression = -53,
        OPT_NOT__predicate__opt = -54,
        ORDER_BY_CLAUSE = -55,
        OUTPUT__COLUMN_ALIAS__AS__START_ANGLE_BRAKET__IDENTIFIER__END_ANGLE_BRAKET__COMMA__OUTPUT_COLUMN_ITEM__OUTPUT_COLUMN_LIST = -56,
        OUTPUT__COLUMN_ALIAS__COMMA__OUTPUT_COLUMN_ITEM__OUTPUT_COLUMN_LIST = -57,
        OVER_CLAUSE = -58,
        PLUS_EQUALS_item___opt = -59,
        QUALIFIED_FUNCTION = -60,
        QUERY_SPECIFICATION = -61,
        QUERY_SPECIFICATION_INNERS = -62,
        RESERVED_KEYWORD = -63,
        SELECT_LIST = -64,
        SELECT_item = -65,
        STRING_LITERAL = -66,
        SqlTypes = -67,
        WHERE_CLAUSE = -68,
        WITHIN_GROUP_OPT = -69,
        containsTableFunction = -70,
        freetexttable__function = -71,
        from_clause = -72,
        frrowSetfunction = -73,
        girby_into_clause = -74,
        girby_top_clause = -75,
        method__name_with_parameters = -76,
        reference_column_list__opt = -77,
        some__identifiers = -78,
        start_bracket_END_BRACKET = -79,
        table_or_view_name__opt = -80,
        user_defined_function_identifier__parameter_list = -81,
    }

    internal static class SQLParser
    {
        internal enum Symbol
        {
            ColumnDefinition = -82,
            ColumnListWithModifier = -83,
            ComputedColumnDefinition = -84,
            ConstraintCheck = -85,
            ConstraintForeignKey = -86,
            ConstraintPrimeUnique = -87,
            CursorDeclaration = -88,
            DownLevelLdapColumnOptionList = -89,
            ExecuteStatement = -90,
            Expression = -91,
            FromClause = -92,
            Function = -93,
            GetConversationGroupStatement = -94,
            InnerJoin = -95,
            JoinedTable = -96,
            LdapColumnOptionList = -97,
            ListUpdateSetTableList = -98,
            ManagedTypeDatatype = -99,
            ObjectName = -100,
            ObjectNameList = -101,
            ObjectNameListItem = -102,
            OnPartitionScheme = -103,
            OpenXmlTable = -104,
            OutputClause = -105,
            ParenthesizedNameList = -106,
            PivotClause = -107,
            QualifiedFunction = -108,
            QueryExpression = -109,
            ReceiveStatement = -110,
            References = -111,
            ResultColumnWithAlias = -112,
            SearchCondition = -113,
            SignCertAsmKey = -114,
            SqlServerDataType = -115,
            SubqueryExpression = -116,
            TableConstraint = -117,
            TableName = -118,
            TableSource = -119,
            TableSourceObjectName = -120,
            TableSourceSubquery = -121,
            TopClause = -122,
            UnpivotClause = -123,
            Values = -124,
            ValuesList = -125,
        }
    }

    internal static class GrammarConstants
    {
        internal const int s_AUTHORIZATION = -126;
        internal const int s_AuthenticationClause = -127;
        internal const int s_BigName = -128;
        internal const int s_DistributionDef = -129;
        internal const int s_DistributionName = -130;
        internal const int s_Expression = -131;
        internal const int s_ExternalDataSourceOption = -132;
        internal const int s_FILEGROUP = -133;
        internal const int s_FileFormatOption = -134;
        internal const int s_InstanceEventOnServer = -135;
        internal const int s_MediumName = -136;
        internal const int s_OnPartitionScheme = -137;
        internal const int s_PROPERTY = -138;
        internal const int s_PartitionSchemeNamesField = -139;
        internal const int s_ReferencesDef = -140;
        internal const int s_SqlTypes = -141;
        internal const int s_StringType = -142;
        internal const int s_aggregate_parameter_list = -143;
        internal const int s_alterAsymmetricKeyOption = -144;
        internal const int s_alterCredentialOption = -145;
        internal const int s_alterFulltextCatalogOption = -146;
        internal const int s_alterFulltextStoplistOption = -147;
        internal const int s_alterSequenceStatement = -148;
        internal const int s_authorizationOption = -149;
        internal const int s_catalogClause = -150;
        internal const int s_computedColumnBodyDef = -151;
        internal const int s_computedColumnDef = -152;
        internal const int s_connectConstraint = -153;
        internal const int s_createAssemblyOption = -154;
        internal const int s_createAsymmetricKeyOption = -155;
        internal const int s_createCredentialOption = -156;
        internal const int s_createExternalDataSourceStatement = -157;
        internal const int s_createExternalFileFormatStatement = -158;
        internal const int s_createFulltextCatalogOption = -159;
        internal const int s_createFulltextStoplistOption = -160;
        internal const int s_createSequenceStatement = -161;
        internal const int s_dmlTriggerCommonBody = -162;
        internal const int s_fulltextCreateGenericSetOption = -163;
        internal const int s_fulltextCreateGenericWithClause = -164;
        internal const int s_fulltextCreateWithClause = -165;
        internal const int s_inAggregate_parameter_list = -166;
        internal const int s_inContract = -167;
        internal const int s_keyEncryptionByClause = -168;
        internal const int s_searchCondition = -169;
        internal const int s_sequenceDataTypeClause = -170;
        internal const int s_sequenceSimpleDataTypeClause = -171;
        internal const int s_std_createExternalTableStatement = -172;
        internal const int s_updateAssemblyOption = -173;
    }

    internal static class Symbols
    {
        internal const int __CALLER = -174;
        internal const int __CREATE = -175;
        internal const int __DOT = -176;
        internal const int __FOR = -177;
        internal const int __SELF = -178;
        internal const int __STRING = -179;
        internal const int __USER = -180;
        internal const int commonDDL = -181;
        internal const int createDdlTriggerStatement = -182;
        internal const int createDefaultStatement = -183;
        internal const int createFunctionStatement = -184;
        internal const int createLogonTriggerStatement = -185;
        internal const int createOrAlterDdlTriggerStatement = -186;
        internal const int createOrAlterFunctionBody = -187;
        internal const int createOrAlterFunctionReturns = -188;
        internal const int createOrAlterFunctionStatement = -189;
        internal const int createOrAlterLogonTriggerStatement = -190;
        internal const int createOrAlterProcedureOptions = -191;
        internal const int createOrAlterProcedureStatement = -192;
        internal const int createOrAlterTriggerStatement = -193;
        internal const int createOrAlterViewStatement = -194;
        internal const int createProcedureStatement = -195;
        internal const int createRuleStatement = -196;
        internal const int createTriggerStatement = -197;
        internal const int createViewStatement = -198;
        internal const int ddlTrigger = -199;
        internal const int dmlTrigger = -200;
        internal const int executeArgument = -201;
        internal const int executeAsStatement = -202;
        internal const int executeStatement = -203;
        internal const int executeStringStatement = -204;
        internal const int functionDefinition = -205;
        internal const int functionWithOption = -206;
        internal const int identifier = -207;
        internal const int internalDDL = -208;
        internal const int logonTrigger = -209;
        internal const int objectName = -210;
        internal const int parameterName = -211;
        internal const int primitiveExpression = -212;
        internal const int procedureDefinition = -213;
        internal const int procedureWithClause = -214;
        internal const int sqlAndExecuteAsClause = -215;
        internal const int triggerDefinition = -216;
        internal const int viewAttribute = -217;
        internal const int withDmlTriggerClause = -218;
    }
}
