/*
 * Holds the grammar symbol indexes that the dependency code compares tokens against, looked up by
 * symbol name from a loaded grammar. Initialize must run after the grammar is loaded and before
 * any property is read. Until then, and for any name the grammar lacks, a property stays at the
 * int default of 0.
 */
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// The setters are private, so Initialize is the only way these values change; calling it again
    /// with another grammar overwrites only the names that grammar contains.
    /// </summary>
    internal class SymbolIds
    {

        internal static int AString { get; private set; }

        internal static int D { get; private set; }

        internal static int Default { get; private set; }

        internal static int Guid { get; private set; }

        internal static int HexNumber { get; private set; }

        internal static int Identifier { get; private set; }

        internal static int Identifier2 { get; private set; }

        internal static int IntegerNumber { get; private set; }

        internal static int MoneyNumber { get; private set; }

        internal static int RealExp2Number { get; private set; }

        internal static int RealExpNumber { get; private set; }

        internal static int RealNumber { get; private set; }

        internal static int T { get; private set; }

        internal static int Ts { get; private set; }

        internal static int Variable { get; private set; }

        public static void Initialize(Grammar grammar)
        {
            // Scans the whole symbol table and matches names with ordinal, case-sensitive string
            // equality, so 'DEFAULT' and 'default' are different symbols; if a name occurs more
            // than once, the index of the last occurrence is kept.
            for (int i = 0; i < grammar.GetSymbolTable().Length; i++)
            {
                Symbol symbol = grammar.GetSymbolTable()[i];
                // Names not listed here are ignored; each property is set only from a symbol whose
                // name matches its case exactly.
                switch (symbol.Name)
                {
                    case "integer_number":
                        IntegerNumber = symbol.Index;
                        break;
                    case "hex_number":
                        HexNumber = symbol.Index;
                        break;
                    case "money_number":
                        MoneyNumber = symbol.Index;
                        break;
                    case "real_number":
                        RealNumber = symbol.Index;
                        break;
                    case "real_exp_number":
                        RealExpNumber = symbol.Index;
                        break;
                    case "real_exp_2_number":
                        RealExp2Number = symbol.Index;
                        break;
                    case "a_string":
                        AString = symbol.Index;
                        break;
                    case "identifier":
                        Identifier = symbol.Index;
                        break;
                    case "identifier2":
                        Identifier2 = symbol.Index;
                        break;
                    case "variable":
                        Variable = symbol.Index;
                        break;
                    case "DEFAULT":
                        Default = symbol.Index;
                        break;
                    case "t":
                        T = symbol.Index;
                        break;
                    case "ts":
                        Ts = symbol.Index;
                        break;
                    case "d":
                        D = symbol.Index;
                        break;
                    case "guid":
                        Guid = symbol.Index;
                        break;
                }
            }
        }
    }
}
