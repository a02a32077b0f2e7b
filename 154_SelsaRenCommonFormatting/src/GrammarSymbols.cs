// Symbol numbers of the MS SQL grammar, under the names that the formatting, refactoring and checker files use.
// The numbers are those of the compiled grammar tables (Grammars.MsSql.cgt), which are missing; until they are
// known, each name holds a placeholder above 95000, which no symbol of that grammar has (its symbols number under 3000).
namespace SelsaRen.Common.GrammarParser.SqlGrammarSymbols
{
    internal static class SqlGrammarSymbols
    {
        public const int ALL = 95001;
        public const int BECOMES = 95002;
        public const int FOR = 95003;
        public const int GLOBAL_SCALAR_VAR = 95004;
        public const int LPAREN = 95005;
        public const int PARAMETER_NAME = 95006;
        public const int RPAREN = 95007;
        public const int SCALAR_TYPE = 95008;
        public const int SCALAR_VAR = 95009;
        public const int datatype = 95010;
        public const int datatype_vartype_default_def = 95011;
        public const int extended_reserved_keyword = 95012;
        public const int identifier = 95013;
        public const int plain_keyword = 95014;
        public const int proprietary_datatype_type = 95015;
        public const int proprietary_keyword_literalfns = 95016;
        public const int proprietary_keyword_oddfns = 95017;
        public const int proprietary_keyword_system_functions = 95018;
        public const int reserved_keyword_rowset_functions = 95019;
        public const int reserved_keyword_system_functions = 95020;
        public const int reserved_oec_function = 95021;
        public const int MINUS = 95062;
        public const int intersect_ = 95063;
        public const int union_ = 95064;
    }
}

namespace SelsaRen.Common.GrammarParser
{
    internal static class MsSQLTokens
    {
    }
}

namespace SelsaRen.Common.Formatting.Sql
{
    internal static class SqlLanguage
    {
        public const int Application = 95022;
        public const int Authorization = 95023;
        public const int Catalog = 95024;
        public const int Certificate = 95025;
        public const int Collection = 95026;
        public const int Contract = 95027;
        public const int Credential = 95028;
        public const int Default = 95029;
        public const int DropList = 95030;
        public const int DropName = 95031;
        public const int Endpoint = 95032;
        public const int Fulltext = 95033;
        public const int Function = 95034;
        public const int Index = 95035;
        public const int List = 95036;
        public const int Message = 95037;
        public const int MessageTypes = 95038;
        public const int ObjectName = 95039;
        public const int ObjectNamePart = 95040;
        public const int On = 95041;
        public const int OnTokens = 95042;
        public const int Partition = 95043;
        public const int Proc = 95044;
        public const int Procedure = 95045;
        public const int Property = 95046;
        public const int Queue = 95047;
        public const int Role = 95048;
        public const int Route = 95049;
        public const int Rule = 95050;
        public const int Schema = 95051;
        public const int Scheme = 95052;
        public const int Search = 95053;
        public const int Service = 95054;
        public const int Stoplist = 95055;
        public const int Synonym = 95056;
        public const int Table = 95057;
        public const int Type = 95058;
        public const int User = 95059;
        public const int View = 95060;
        public const int Xml = 95061;
    }
}
