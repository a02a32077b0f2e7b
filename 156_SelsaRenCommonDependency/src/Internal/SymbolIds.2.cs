/*
 * Holds the grammar symbol indexes for a fixed set of symbol names in static fields, so other code
 * can compare a token's symbol index against them without looking names up again. Initialize must
 * run with the loaded Grammar before any property is read. Until then, and for any listed name the
 * grammar lacks, a property returns 0, the default of its field. The values are shared by the
 * whole process, and a later Initialize call overwrites only the names found in the new grammar,
 * leaving the rest as they were.
 */
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Grammar symbols
    /// </summary>
    internal class SymbolIds
    {
        /// <summary>
        /// Stores integer number 
        /// </summary>
        private static int s_integerNumber;

        /// <summary>
        /// Index of the symbol named "integer_number" once Initialize has run; the other properties
        /// follow the same pattern with their own names.
        /// </summary>
        internal static int IntegerNumber
        {
            get { return s_integerNumber; }
        }

        /// <summary>
        /// Stores the hex number
        /// </summary>
        private static int s_hexNumber;

        internal static int HexNumber
        {
            get { return s_hexNumber; }
        }

        /// <summary>
        /// Stores money number
        /// </summary>
        private static int s_moneyNumber;

        internal static int MoneyNumber
        {
            get { return s_moneyNumber; }
        }

        /// <summary>
        /// Stores the real number
        /// </summary>
        private static int s_realNumber;

        internal static int RealNumber
        {
            get { return s_realNumber; }
        }

        /// <summary>
        /// Stores the real number with exponent with format x.xE[xxx]
        /// </summary>
        private static int s_realExpNumber;

        internal static int RealExpNumber
        {
            get { return s_realExpNumber; }
        }

        /// <summary>
        /// Stores the real number with exponent with format x.x[xx]E[xxx]
        /// </summary>
        private static int s_realExp2Number;

        internal static int RealExp2Number
        {
            get { return s_realExp2Number; }
        }

        /// <summary>
        /// Stores the A string
        /// </summary>
        private static int s_aString;

        internal static int AString
        {
            get { return s_aString; }
        }

        /// <summary>
        /// Stores the identifier
        /// </summary>
        private static int s_identifier;

        /// <summary>
        /// Filled only from a symbol spelled exactly "identifier"; "identifier2" is a separate case
        /// and never sets this field.
        /// </summary>
        internal static int Identifier
        {
            get { return s_identifier; }
        }

        /// <summary>
        /// Stores the second identifier
        /// </summary>
        private static int s_identifier2;

        internal static int Identifier2
        {
            get { return s_identifier2; }
        }

        /// <summary>
        /// Stores variable
        /// </summary>
        private static int s_variable;

        internal static int Variable
        {
            get { return s_variable; }
        }

        /// <summary>
        /// Stores the default
        /// </summary>
        private static int s_default;

        /// <summary>
        /// Set from the symbol named "DEFAULT", the only upper-case name in the switch, so the
        /// grammar must use that exact case.
        /// </summary>
        internal static int Default
        {
            get { return s_default; }
        }

        /// <summary>
        /// Stores the guid
        /// </summary>
        private static int s_guid;

        internal static int Guid
        {
            get { return s_guid; }
        }

        /// <summary>
        /// Stores the T
        /// </summary>
        private static int s_t;

        /// <summary>
        /// Filled from the symbol named "t"; Ts and D are filled the same way from "ts" and "d".
        /// </summary>
        internal static int T
        {
            get { return s_t; }
        }

        /// <summary>
        /// Stores the TS
        /// </summary>
        private static int s_ts;

        internal static int Ts
        {
            get { return s_ts; }
        }

        /// <summary>
        /// Stores the D
        /// </summary>
        private static int s_d;

        internal static int D
        {
            get { return s_d; }
        }

        /// <summary>
        /// Initializes objects
        /// </summary>
        /// <param name="grammar"></param>
        public static void Initialize(Grammar grammar)
        {
            // GetSymbolTable() is called for the bound on each pass and again for each element,
            // and every symbol is visited once in table order.
            for (var i = 0; i < grammar.GetSymbolTable().Length; ++i)
            {
                var symbol = grammar.GetSymbolTable()[i];
                // A switch on a string matches ordinally and case-sensitively, so a symbol named
                // "Identifier" would leave s_identifier unchanged. Names not listed are ignored,
                // and if two symbols share a listed name, the later one in the table wins.
                switch (symbol.Name)
                {
                    case "integer_number":
                        // Stores the symbol's Index, not its position in the loop, though the two
                        // may coincide.
                        s_integerNumber = symbol.Index;
                        break;
                    case "hex_number":
                        s_hexNumber = symbol.Index;
                        break;
                    case "money_number":
                        s_moneyNumber = symbol.Index;
                        break;
                    case "real_number":
                        s_realNumber = symbol.Index;
                        break;
                    case "real_exp_number":
                        s_realExpNumber = symbol.Index;
                        break;
                    case "real_exp_2_number":
                        s_realExp2Number = symbol.Index;
                        break;
                    case "a_string":
                        s_aString = symbol.Index;
                        break;
                    case "identifier":
                        s_identifier = symbol.Index;
                        break;
                    case "identifier2":
                        s_identifier2 = symbol.Index;
                        break;
                    case "variable":
                        s_variable = symbol.Index;
                        break;
                    case "DEFAULT":
                        s_default = symbol.Index;
                        break;
                    case "t":
                        s_t = symbol.Index;
                        break;
                    case "ts":
                        s_ts = symbol.Index;
                        break;
                    case "d":
                        s_d = symbol.Index;
                        break;
                    case "guid":
                        s_guid = symbol.Index;
                        break;
                }

            }
        }
    }
}
