// Symbol numbers of the MS SQL grammar, under the names that the DependenciesFinder and ScriptTools files use.
// The numbers are those of the compiled grammar tables (Grammars.MsSql.cgt), which are missing; until they are
// known, each name holds a placeholder above 90000, which no symbol of that grammar has (its symbols number under 3000).
namespace SelsaRen.Common.Dependency
{
    internal enum SelsaRen_EnumTok
    {
        EAlterAppRoleOption_Withequals = 90001,
        EAlterTable_oper_all = 90002,
        EApplicationRole_paramValuePair = 90003,
        EHostFunction = 90004,
        EIdentOrKeyword = 90005,
        EScalarString = 90006,
        EUpdateSetItem = 90007,
        EUpdateSetItem_SetEquals = 90008,
        EUpdateSetList = 90009,
        expression = 90010,
        identifier = 90011,
        identifierList = 90012,
        literal = 90013,
        reindex = 90014,
        suroperator = 90015,
        update_stat = 90016,
    }

    internal enum SQLSymbolName
    {
        ALL_EXPRESSION = 90017,
        BRACKETED_EXPRESSION = 90018,
        CHANGETABLE = 90019,
        COLUMN_NAME = 90020,
        COLUMN_NAME_LIST = 90021,
        COMMON_TABLE_EXPRESSION = 90022,
        COMMON_TABLE_EXPRESSION_LIST = 90023,
        CREATE = 90024,
        CTE_COLUMNS = 90025,
        EXPRESSION = 90026,
        INDEX = 90027,
        NOT_SEARCH_EXPRESSION = 90028,
        OBJECT_NAME = 90029,
        OPERATOR = 90030,
        PARAMETER = 90031,
        QUERY_EXPRESSION = 90032,
        SUBSCRIPTED_EXPRESSION = 90033,
        TABLE_HINT_LIST = 90034,
        identifier = 90035,
        string_literal = 90036,
    }

    internal enum Sql
    {
        ASTERISK = 90037,
        COLUMN_ALIAS = 90038,
        EXISTS__predicate__opt = 90039,
        EXPRESSION = 90040,
        EXPRESSION_AS_ALIAS = 90041,
        EXPR_LIST = 90042,
        IDENTIFIER = 90043,
        IN__predicate__opt = 90044,
        IN_operator___identifier___list = 90045,
        LEFT_PAREN__ScalarExpression__RIGHT_PAREN = 90046,
        LEFT_PAREN__function__parameter__comma___identifier__RIGHT_PAREN = 90047,
        LEFT_PAREN__variable_declaration_comma_list__RIGHT_PAREN = 90048,
        OPTIONAL_PARAMETER_LIST = 90049,
        OPTIONAL__GROUP_BY__clause = 90050,
        OPTIONAL__HAVING__clause = 90051,
        OPTIONAL__ORDER_BY__clause = 90052,
        OPTIONAL__UNION__query_expression = 90053,
        OPT_NOT__predicate__opt = 90054,
        ORDER_BY_CLAUSE = 90055,
        OUTPUT__COLUMN_ALIAS__AS__START_ANGLE_BRAKET__IDENTIFIER__END_ANGLE_BRAKET__COMMA__OUTPUT_COLUMN_ITEM__OUTPUT_COLUMN_LIST = 90056,
        OUTPUT__COLUMN_ALIAS__COMMA__OUTPUT_COLUMN_ITEM__OUTPUT_COLUMN_LIST = 90057,
        OVER_CLAUSE = 90058,
        PLUS_EQUALS_item___opt = 90059,
        QUALIFIED_FUNCTION = 90060,
        QUERY_SPECIFICATION = 90061,
        QUERY_SPECIFICATION_INNERS = 90062,
        RESERVED_KEYWORD = 90063,
        SELECT_LIST = 90064,
        SELECT_item = 90065,
        STRING_LITERAL = 90066,
        SqlTypes = 90067,
        WHERE_CLAUSE = 90068,
        WITHIN_GROUP_OPT = 90069,
        containsTableFunction = 90070,
        freetexttable__function = 90071,
        from_clause = 90072,
        frrowSetfunction = 90073,
        girby_into_clause = 90074,
        girby_top_clause = 90075,
        method__name_with_parameters = 90076,
        reference_column_list__opt = 90077,
        some__identifiers = 90078,
        start_bracket_END_BRACKET = 90079,
        table_or_view_name__opt = 90080,
        user_defined_function_identifier__parameter_list = 90081,
    }

    internal static class SQLParser
    {
        internal enum Symbol
        {
            ColumnDefinition = 90082,
            ColumnListWithModifier = 90083,
            ComputedColumnDefinition = 90084,
            ConstraintCheck = 90085,
            ConstraintForeignKey = 90086,
            ConstraintPrimeUnique = 90087,
            CursorDeclaration = 90088,
            DownLevelLdapColumnOptionList = 90089,
            ExecuteStatement = 90090,
            Expression = 90091,
            FromClause = 90092,
            Function = 90093,
            GetConversationGroupStatement = 90094,
            InnerJoin = 90095,
            JoinedTable = 90096,
            LdapColumnOptionList = 90097,
            ListUpdateSetTableList = 90098,
            ManagedTypeDatatype = 90099,
            ObjectName = 90100,
            ObjectNameList = 90101,
            ObjectNameListItem = 90102,
            OnPartitionScheme = 90103,
            OpenXmlTable = 90104,
            OutputClause = 90105,
            ParenthesizedNameList = 90106,
            PivotClause = 90107,
            QualifiedFunction = 90108,
            QueryExpression = 90109,
            ReceiveStatement = 90110,
            References = 90111,
            ResultColumnWithAlias = 90112,
            SearchCondition = 90113,
            SignCertAsmKey = 90114,
            SqlServerDataType = 90115,
            SubqueryExpression = 90116,
            TableConstraint = 90117,
            TableName = 90118,
            TableSource = 90119,
            TableSourceObjectName = 90120,
            TableSourceSubquery = 90121,
            TopClause = 90122,
            UnpivotClause = 90123,
            Values = 90124,
            ValuesList = 90125,
        }
    }

    internal static class GrammarConstants
    {
        internal const int s_AUTHORIZATION = 90126;
        internal const int s_AuthenticationClause = 90127;
        internal const int s_BigName = 90128;
        internal const int s_DistributionDef = 90129;
        internal const int s_DistributionName = 90130;
        internal const int s_Expression = 90131;
        internal const int s_ExternalDataSourceOption = 90132;
        internal const int s_FILEGROUP = 90133;
        internal const int s_FileFormatOption = 90134;
        internal const int s_InstanceEventOnServer = 90135;
        internal const int s_MediumName = 90136;
        internal const int s_OnPartitionScheme = 90137;
        internal const int s_PROPERTY = 90138;
        internal const int s_PartitionSchemeNamesField = 90139;
        internal const int s_ReferencesDef = 90140;
        internal const int s_SqlTypes = 90141;
        internal const int s_StringType = 90142;
        internal const int s_aggregate_parameter_list = 90143;
        internal const int s_alterAsymmetricKeyOption = 90144;
        internal const int s_alterCredentialOption = 90145;
        internal const int s_alterFulltextCatalogOption = 90146;
        internal const int s_alterFulltextStoplistOption = 90147;
        internal const int s_alterSequenceStatement = 90148;
        internal const int s_authorizationOption = 90149;
        internal const int s_catalogClause = 90150;
        internal const int s_computedColumnBodyDef = 90151;
        internal const int s_computedColumnDef = 90152;
        internal const int s_connectConstraint = 90153;
        internal const int s_createAssemblyOption = 90154;
        internal const int s_createAsymmetricKeyOption = 90155;
        internal const int s_createCredentialOption = 90156;
        internal const int s_createExternalDataSourceStatement = 90157;
        internal const int s_createExternalFileFormatStatement = 90158;
        internal const int s_createFulltextCatalogOption = 90159;
        internal const int s_createFulltextStoplistOption = 90160;
        internal const int s_createSequenceStatement = 90161;
        internal const int s_dmlTriggerCommonBody = 90162;
        internal const int s_fulltextCreateGenericSetOption = 90163;
        internal const int s_fulltextCreateGenericWithClause = 90164;
        internal const int s_fulltextCreateWithClause = 90165;
        internal const int s_inAggregate_parameter_list = 90166;
        internal const int s_inContract = 90167;
        internal const int s_keyEncryptionByClause = 90168;
        internal const int s_searchCondition = 90169;
        internal const int s_sequenceDataTypeClause = 90170;
        internal const int s_sequenceSimpleDataTypeClause = 90171;
        internal const int s_std_createExternalTableStatement = 90172;
        internal const int s_updateAssemblyOption = 90173;
    }

    internal static class Symbols
    {
        internal const int __CALLER = 90174;
        internal const int __CREATE = 90175;
        internal const int __DOT = 90176;
        internal const int __FOR = 90177;
        internal const int __SELF = 90178;
        internal const int __STRING = 90179;
        internal const int __USER = 90180;
        internal const int commonDDL = 90181;
        internal const int createDdlTriggerStatement = 90182;
        internal const int createDefaultStatement = 90183;
        internal const int createFunctionStatement = 90184;
        internal const int createLogonTriggerStatement = 90185;
        internal const int createOrAlterDdlTriggerStatement = 90186;
        internal const int createOrAlterFunctionBody = 90187;
        internal const int createOrAlterFunctionReturns = 90188;
        internal const int createOrAlterFunctionStatement = 90189;
        internal const int createOrAlterLogonTriggerStatement = 90190;
        internal const int createOrAlterProcedureOptions = 90191;
        internal const int createOrAlterProcedureStatement = 90192;
        internal const int createOrAlterTriggerStatement = 90193;
        internal const int createOrAlterViewStatement = 90194;
        internal const int createProcedureStatement = 90195;
        internal const int createRuleStatement = 90196;
        internal const int createTriggerStatement = 90197;
        internal const int createViewStatement = 90198;
        internal const int ddlTrigger = 90199;
        internal const int dmlTrigger = 90200;
        internal const int executeArgument = 90201;
        internal const int executeAsStatement = 90202;
        internal const int executeStatement = 90203;
        internal const int executeStringStatement = 90204;
        internal const int functionDefinition = 90205;
        internal const int functionWithOption = 90206;
        internal const int identifier = 90207;
        internal const int internalDDL = 90208;
        internal const int logonTrigger = 90209;
        internal const int objectName = 90210;
        internal const int parameterName = 90211;
        internal const int primitiveExpression = 90212;
        internal const int procedureDefinition = 90213;
        internal const int procedureWithClause = 90214;
        internal const int sqlAndExecuteAsClause = 90215;
        internal const int triggerDefinition = 90216;
        internal const int viewAttribute = 90217;
        internal const int withDmlTriggerClause = 90218;
    }
}
