using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Helpers;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    /// Keyword, data type and function names of the MS SQL grammar, used to change the case of
    /// terminals. The keyword tables are read from the grammar's symbol table on first use.
    /// </summary>
    public static class TokenNames
    {
        private static readonly object s_lock = new object();

        private static readonly string[] s_camelTypes =
        {
            "BigInt", "Binary", "Bit", "Char", "Cursor", "Date", "DateTime", "DateTime2",
            "DateTimeOffset", "Decimal", "Float", "Geography", "Geometry", "HierarchyId", "Image",
            "Int", "Money", "NChar", "NText", "Numeric", "NVarChar", "Real", "RowVersion",
            "SmallDateTime", "SmallInt", "SmallMoney", "Sql_Variant", "SysName", "Table", "Text",
            "Time", "Timestamp", "TinyInt", "UniqueIdentifier", "VarBinary", "VarChar", "Xml",
        };

        private static readonly string[] s_functionNames =
        {
            "ABS", "APP_NAME", "AVG", "CAST", "CEILING", "CHARINDEX", "CHECKSUM", "COALESCE",
            "COLLATIONPROPERTY", "COL_LENGTH", "COL_NAME", "CONTAINSTABLE", "CONVERT", "COUNT",
            "COUNT_BIG", "CURRENT_TIMESTAMP", "CURRENT_USER", "DATALENGTH", "DATEADD", "DATEDIFF",
            "DATENAME", "DATEPART", "DAY", "DB_ID", "DB_NAME", "FLOOR", "FREETEXTTABLE", "GETDATE",
            "GETUTCDATE", "GROUPING", "HOST_NAME", "IIF", "ISNULL", "ISNUMERIC", "LEN", "LOWER",
            "LTRIM", "MAX", "MIN", "MONTH", "NEWID", "NULLIF", "OBJECT_ID", "OBJECT_NAME",
            "OPENDATASOURCE", "OPENQUERY", "OPENROWSET", "OPENXML", "REPLACE", "ROUND", "ROW_NUMBER",
            "RTRIM", "SCOPE_IDENTITY", "SESSION_USER", "STDEV", "STDEVP", "SUBSTRING", "SUM",
            "SYSTEM_USER", "TRY_CAST", "TRY_CONVERT", "UPPER", "USER_NAME", "VAR", "VARP", "YEAR",
        };

        private static BitSet s_allKeywordsSet;
        private static BitSet s_allFunctionsSet;
        private static string[] s_camelKeywordsAsTerminals;
        private static string[] s_camelKeywordsAsIdentifier;

        static TokenNames()
        {
            Array.Sort(s_camelTypes, CaseInsensitiveComparer);
        }

        /// <summary>
        /// Case-insensitive, culture-invariant order used to sort and search every name list here.
        /// </summary>
        public static IComparer CaseInsensitiveComparer
        {
            get
            {
                return System.Collections.CaseInsensitiveComparer.DefaultInvariant;
            }
        }

        /// <summary>
        /// Symbol indexes of the keyword terminals.
        /// </summary>
        public static BitSet AllKeywordsSet2
        {
            get
            {
                LoadKeywords();
                return s_allKeywordsSet;
            }
        }

        /// <summary>
        /// Symbol indexes of the keyword terminals that name built-in functions.
        /// </summary>
        public static BitSet AllFunctionsSet2
        {
            get
            {
                LoadKeywords();
                return s_allFunctionsSet;
            }
        }

        /// <summary>
        /// Data type names, sorted with <see cref="CaseInsensitiveComparer"/>.
        /// </summary>
        public static string[] GetAllTypes()
        {
            return s_camelTypes;
        }

        /// <summary>
        /// Camel-case data type names, sorted with <see cref="CaseInsensitiveComparer"/>.
        /// </summary>
        public static string[] GetCamelTypes()
        {
            return s_camelTypes;
        }

        /// <summary>
        /// Camel-case keyword names, sorted with <see cref="CaseInsensitiveComparer"/>, for
        /// keywords parsed as identifiers.
        /// </summary>
        public static string[] GetCamelKeywordsAsIdentifier()
        {
            LoadKeywords();
            return s_camelKeywordsAsIdentifier;
        }

        /// <summary>
        /// Camel-case keyword names indexed by symbol index; null for other symbols.
        /// </summary>
        public static string[] GetCamelKeywordsAsTerminals()
        {
            LoadKeywords();
            return s_camelKeywordsAsTerminals;
        }

        /// <summary>
        /// Keywords are the grammar's named terminals (Grammar.TerminalsNames); a keyword that is
        /// also a data type takes the type's spelling.
        /// </summary>
        private static void LoadKeywords()
        {
            lock (s_lock)
            {
                if (s_camelKeywordsAsTerminals != null)
                    return;

                var grammar = new Grammar(GrammarType.MsSql, false);
                var names = new HashSet<string>();
                SimpleArray<string> terminalsNames = grammar.TerminalsNames;
                for (int i = 0; i < terminalsNames.Length; i++)
                    names.Add(terminalsNames[i]);

                var functionNames = new HashSet<string>(s_functionNames, StringComparer.OrdinalIgnoreCase);
                Symbol[] symbols = grammar.GetSymbolTable();
                var keywordsSet = new BitSet();
                var functionsSet = new BitSet();
                var camelKeywords = new string[symbols.Length];
                var camelIdentifiers = new List<string>();
                foreach (Symbol symbol in symbols)
                {
                    if (symbol.SymbolType != SymbolType.Terminal || !names.Contains(symbol.Name))
                        continue;

                    int typeIndex = Array.BinarySearch(s_camelTypes, symbol.Name, CaseInsensitiveComparer);
                    string camel = typeIndex >= 0 ? s_camelTypes[typeIndex] : StringHelper.ConvertToCamelCase(symbol.Name);
                    keywordsSet.SetBit(symbol.Index);
                    if (functionNames.Contains(symbol.Name))
                        functionsSet.SetBit(symbol.Index);
                    camelKeywords[symbol.Index] = camel;
                    camelIdentifiers.Add(camel);
                }

                string[] sortedIdentifiers = camelIdentifiers.ToArray();
                Array.Sort(sortedIdentifiers, CaseInsensitiveComparer);

                s_allKeywordsSet = keywordsSet;
                s_allFunctionsSet = functionsSet;
                s_camelKeywordsAsIdentifier = sortedIdentifiers;
                s_camelKeywordsAsTerminals = camelKeywords;
            }
        }
    }
}
