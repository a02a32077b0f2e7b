// Symbol and rule numbers of the MS SQL grammar under the namespace-qualified names that files of this part use.
// The numbers are those of the compiled grammar tables (Grammars.MsSql.cgt), which are missing; until they are
// known, each name holds a placeholder above 110000, which no symbol or rule of that grammar has.
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
    internal static class NonTerminalId
    {
        public const int comment = 110001;
        public const int create_or_alter_procedure = 110002;
        public const int empty_statement = 110003;
        public const int end = 110004;
        public const int from_table_list = 110005;
        public const int insert_rest = 110006;
        public const int join_on = 110007;
        public const int join_type = 110008;
        public const int object_or_table_variable_name_no_schema = 110009;
        public const int object_ref = 110010;
        public const int opt_from_clause = 110011;
        public const int procedure_body = 110012;
        public const int select_comma_list = 110013;
        public const int select_expression = 110014;
        public const int select_expression_or_variable_name = 110015;
        public const int select_list = 110016;
        public const int select_table = 110017;
        public const int statement = 110018;
        public const int statement_list = 110019;
        public const int table_id = 110020;
    }
    internal static class TerminalId
    {
        public const int NAKED_IDENTIFIER = 110021;
        public const int T_ON_KEYWORD = 110022;
        public const int T_OUTER_KEYWORD = 110023;
        public const int T_SELECT_KEYWORD = 110024;
        public const int T_WHERE_KEYWORD = 110025;
    }
}
namespace SelsaRen.Common.GrammarParser
{
    internal static class RuleIds
    {
        public const int BuiltinFunc = 110026;
        public const int CallParameter = 110027;
        public const int Column = 110028;
        public const int ComputedColumnExpression = 110029;
        public const int Expression2 = 110030;
        public const int Function = 110031;
        public const int SelectCaseStmt = 110032;
    }
}
namespace SelsaRen.Common.Misc
{
    internal static class GrammarSymbolsIndexes
    {
        public const int BRACKET_IDENTIFIER = 110033;
        public const int BRACKET_OPEN = 110034;
        public const int COMMA = 110035;
        public const int DBO = 110036;
        public const int DOT = 110037;
        public const int ERROR = 110038;
        public const int QUOTED_IDENTIFIER = 110039;
        public const int QUOTES = 110040;
        public const int ROUND_BRACKET_CLOSE = 110041;
        public const int ROUND_BRACKET_OPEN = 110042;
        public const int VARIABLE = 110043;
    }
}
