/*
 * Answers questions about built-in SQL names for formatting code. It tells whether a parsed token
 * or a plain string is a function, a string function or a table hint. It also maps a function,
 * keyword, type or global variable name to the spelling stored in a list. Five of the name lists
 * start empty, and each one is filled on first use under a lock on that list. The function-name
 * and table-hint lists are sorted with one shared comparer, which lets BinarySearch work on them.
 * Token checks combine the token's text, its own and its parent's grammar symbol index, the
 * terminal after it and a bit set from TokenNames.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Helpers
{
    /// <summary>
    /// Being static, the lists below are shared by every caller in the process. Each lazily filled
    /// list is filled at most once, because the fill only runs while the list is empty and nothing
    /// in this class ever clears it.
    /// </summary>
    internal static class SysObjectNamesHelper
    {
        /// <summary>
        /// Orders strings through StringHelper.CaseInsensitiveCompareString. The single Instance
        /// both sorts functionNames and tableHints and then searches them. List.BinarySearch gives
        /// correct answers only on a list sorted with the same comparer the search uses, so any
        /// sort or search of these two lists has to keep passing this same object.
        /// </summary>
        private class CaseInsensitiveComparer : IComparer<string>
        {
            /// <summary>
            /// The private constructor leaves Instance as the only object of this type, so no
            /// caller can sort with one comparer and search with another.
            /// </summary>
            private CaseInsensitiveComparer()
            {
            }

            /// <summary>
            /// Returns the helper's result unchanged, read in the IComparer&lt;string&gt; sense:
            /// negative, zero or positive. Sort and BinarySearch both call it, and they agree with
            /// each other only while the helper orders any pair of strings the same way on every
            /// call.
            /// </summary>
            public int Compare(string x, string y)
            {
                // Any change to how the helper orders strings changes both the order of the two
                // sorted lists and which entries their searches find. The sort and the search stay
                // in step only because both go through this one method.
                return StringHelper.CaseInsensitiveCompareString(x, y);
            }

            /// <summary>
            /// Created once by the auto-property initializer and read again on every sort and every
            /// search.
            /// </summary>
            public static CaseInsensitiveComparer Instance { get; } = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// IsFunctionToken compares these grammar symbol indexes with token.Parent.Symbol.Index for
        /// DEFAULT, IDENTITY, LEFT, RIGHT and UPDATE. One of those words counts as a function token
        /// only when its parent node carries the matching index. The values have to agree with the
        /// numbering of the symbols in the parsed tree. An index that no parent ever carries makes
        /// that word fail the check every time.
        /// </summary>
        private const int DefaultSymbolIndex = 2130;
        private const int IdentitySymbolIndex = 2309;
        private const int LeftSymbolIndex = 2351;
        private const int RightSymbolIndex = 2548;
        private const int UpdateSymbolIndex = 2476;
        /// <summary>
        /// Compared with the token's own symbol index, not its parent's. A token with this index
        /// gets false from IsFunctionToken before the TokenNames bit set is read.
        /// </summary>
        private const int CurrentSymbolIndex = 265;

        /// <summary>
        /// Filled on first use by InitializeFunctionNames and then sorted. GetFunctionCamelCaseName
        /// scans it, and IsFunctionName binary-searches it. The list object is also the lock target
        /// for its own one-time fill, and no code reassigns the field, so the lock and the data
        /// always stay on the same object.
        /// </summary>
        private static List<string> functionNames = new List<string>();
        /// <summary>
        /// Filled on first use by InitializeGlobalVariableNames. It is read only through the linear
        /// scan in GetListStringValue, so the order of its entries has no effect on results. Every
        /// entry keeps the @@ prefix.
        /// </summary>
        private static List<string> globalVariableNames = new List<string>();
        /// <summary>
        /// Filled on first use by InitializeKeywordNames. The list is never sorted and is read only
        /// through a linear scan, so the order in which entries are added does not change which
        /// word matches.
        /// </summary>
        private static List<string> keywordNames = new List<string>();
        /// <summary>
        /// IsStringFunctionName checks this list with List.Contains, which uses ordinal,
        /// case-sensitive equality. The input is upper-cased first, so 'ltrim' becomes 'LTRIM' and
        /// matches. The field initializer fills the list before the method reads it, so it needs no
        /// lock or lazy fill. New entries must be written in upper case, or no input can ever match
        /// them.
        /// </summary>
        private static List<string> s_StringFunctionNames = new List<string>() { 
           "ASCII",
           "CHAR",
           "CHARINDEX",
           "DIFFERENCE",
           "LEFT",
           "LEN",
           "LOWER",
           "LTRIM",
           "NCHAR",
           "PATINDEX",
           "QUOTENAME",
           "REPLACE",
           "REPLICATE",
           "REVERSE",
           "RIGHT",
           "RTRIM",
           "SOUNDEX",
           "SPACE",
           "STR",
           "STUFF",
           "SUBSTRING",
           "UNICODE",
           "UPPER"};

        /// <summary>
        /// Filled on first use by InitializeTableHints and then sorted, because IsTableHint finds
        /// entries only through BinarySearch.
        /// </summary>
        private static List<string> tableHints = new List<string>();
        /// <summary>
        /// Filled on first use by InitializeTypeNames and read only through the linear scan in
        /// GetTypeCamelCaseName. The list is never sorted.
        /// </summary>
        private static List<string> typeNames = new List<string>();

        /// <summary>
        /// Returns the stored spelling of a built-in function name, or null when functionNames has
        /// no match. Matching ignores case because GetListStringValue lower-cases both sides. For
        /// example, 'dateadd' and 'DATEADD' both return 'DateAdd', while a name that is not listed
        /// returns null.
        /// </summary>
        public static string GetFunctionCamelCaseName(string functionName)
        {
            // The lock makes the empty check and the fill a single step. Without it, two threads
            // could both see Count 0 and both run InitializeFunctionNames, adding every name twice
            // or touching the non-thread-safe List<T> at the same moment. A caller that arrives
            // during the fill waits here and then sees the full, sorted list.
            lock (functionNames)
            {
                // A Count of 0 is the only marker for not yet filled. Every Initialize method adds
                // entries, so once the first call has run, this branch is never taken again.
                if (functionNames.Count == 0)
                {
                    InitializeFunctionNames();
                }
            }

            // The lookup runs after the lock is released. By then the list is filled, and nothing
            // in this class adds to it again.
            return GetListStringValue(functionNames, functionName);
        }

        public static string GetGlobalVariableCamelCaseName(string globalVariableName)
        {
            // This is the same guarded one-time fill as in GetFunctionCamelCaseName, but it locks
            // globalVariableNames. Each list therefore fills independently, and filling one never
            // waits on another.
            lock (globalVariableNames)
            {
                if (globalVariableNames.Count == 0)
                {
                    InitializeGlobalVariableNames();
                }
            }

            // A null argument throws NullReferenceException inside the Find predicate. This
            // happens because value.ToLower() is evaluated when the predicate tests the first
            // non-null entry.
            return GetListStringValue(globalVariableNames, globalVariableName);
        }

        /// <summary>
        /// Returns a keyword in the casing stored in keywordNames, or null when the word is not
        /// listed. For example, 'nolock' gives 'NoLock' and 'xact_abort' gives 'Xact_Abort'. Some
        /// words also appear in functionNames or typeNames with different casing, so the result
        /// depends on which getter the caller uses.
        /// </summary>
        public static string GetKeywordCamelCaseName(string keywordName)
        {
            lock (keywordNames)
            {
                // The list is filled only while it is still empty. Because this check sits inside
                // the lock, a second caller cannot start a second fill.
                if (keywordNames.Count == 0)
                {
                    InitializeKeywordNames();
                }
            }

            // The keyword list holds over a thousand entries and is not sorted. GetListStringValue
            // therefore walks it from the start on every call and stops at the first entry whose
            // lower-cased form equals the lower-cased input.
            return GetListStringValue(keywordNames, keywordName);
        }

        /// <summary>
        /// Returns the stored spelling of a data type word, or null. Each entry is a single word,
        /// so 'nvarchar' returns 'NVarchar' and 'datetime2' returns 'DateTime2'. A string holding
        /// two words separated by a space matches no entry.
        /// </summary>
        public static string GetTypeCamelCaseName(string typeName)
        {
            // This is the same guarded one-time fill as the other getters, here with typeNames as
            // both the lock and the list being filled.
            lock (typeNames)
            {
                if (typeNames.Count == 0)
                {
                    InitializeTypeNames();
                }
            }

            // The result uses the list's spelling, not the caller's. For example, 'INT' returns
            // 'Int'.
            return GetListStringValue(typeNames, typeName);
        }

        /// <summary>
        /// Decides whether a token is a function name with two checks run in order. First comes
        /// IsFunctionToken, which looks at grammar symbols and the following terminal. If that
        /// returns false, the method binary-searches functionNames for the token's text. Either
        /// check alone is enough for true, and false comes back only when both fail.
        /// </summary>
        public static bool IsFunctionName(Token token)
        {
            // The list must be filled before the search below. The sort at the end of
            // InitializeFunctionNames runs inside this lock, which is what makes BinarySearch
            // valid once the lock is released.
            lock (functionNames)
            {
                if (functionNames.Count == 0)
                {
                    InitializeFunctionNames();
                }
            }

            // A false answer from the token check does not decide the result, because the list
            // search below still runs on the token's text. For example, a token reading 'GetDate'
            // whose symbol index has no bit set in the TokenNames bit set can still return true
            // through the list.
            if (IsFunctionToken(token))
            {
                return true;
            }

            // BinarySearch returns the index of a match (0 or more) or, when there is none, the
            // bitwise complement of the insertion point, which is always negative. So '> -1' means
            // found. token.Text is passed as it stands, without trimming, and how case is treated
            // follows StringHelper.CaseInsensitiveCompareString.
            return functionNames.BinarySearch(token.Text, CaseInsensitiveComparer.Instance) > -1;
        }

        /// <summary>
        /// Tells whether a name belongs to the fixed set in s_StringFunctionNames. Upper-casing the
        /// input with the invariant culture makes the check ignore case, so 'substring' and
        /// 'SubString' both return true. This set is separate from functionNames: 'Trim' appears
        /// only in functionNames, so it returns false here. A null name throws on ToUpperInvariant.
        /// </summary>
        public static bool IsStringFunctionName(string name)
        {
            if (s_StringFunctionNames.Contains(name.ToUpperInvariant()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tells whether a name is one of the entries in tableHints. The answer comes from
        /// BinarySearch with the shared comparer, so how case is treated follows
        /// StringHelper.CaseInsensitiveCompareString. A name that is not listed, such as 'INDEX',
        /// returns false. Unlike the name getters, this method only answers yes or no and never
        /// returns the stored entry.
        /// </summary>
        public static bool IsTableHint(string name)
        {
            // Fills and sorts tableHints once, under its own lock, before the search reads it.
            lock (tableHints)
            {
                if (tableHints.Count == 0)
                {
                    InitializeTableHints();
                }
            }

            // Uses the same found test as IsFunctionName: a non-negative BinarySearch result means
            // the name is present. The search is valid only because InitializeTableHints sorted
            // the list with this same comparer.
            return tableHints.BinarySearch(name, CaseInsensitiveComparer.Instance) > -1;
        }

        /// <summary>
        /// Decides from the parse tree, not from any name list, whether a token is a function.
        /// DEFAULT, IDENTITY, LEFT, RIGHT and UPDATE are decided only by the parent's grammar
        /// symbol. FORMAT is decided by whether the next terminal is '('. Every other token is
        /// decided by its own symbol index in TokenNames.AllFunctionsSet2. Being internal, it can
        /// be called on its own, without the functionNames search that IsFunctionName adds.
        /// </summary>
        internal static bool IsFunctionToken(Token token)
        {
            // The switch compares upper-cased text, so 'left', 'Left' and 'LEFT' all reach the
            // same case. Each case returns from inside the switch, and any other text falls
            // through to the symbol check below.
            switch (token.Text.ToUpperInvariant())
            {
                // Each of these five cases returns at once, so the bit set below is never
                // consulted for them. They read token.Parent.Symbol, so the token needs a parent
                // node. For example, a LEFT token whose parent's symbol index is 2351 returns
                // true, and a LEFT token under any other parent index returns false.
                case "DEFAULT":
                    return token.Parent.Symbol.Index == DefaultSymbolIndex;
                case "IDENTITY":
                    return token.Parent.Symbol.Index == IdentitySymbolIndex;
                case "LEFT":
                    return token.Parent.Symbol.Index == LeftSymbolIndex;
                case "RIGHT":
                    return token.Parent.Symbol.Index == RightSymbolIndex;
                case "UPDATE":
                    return token.Parent.Symbol.Index == UpdateSymbolIndex;
                // FORMAT counts as a function only in call form. In FORMAT(x, 'N2'), the terminal
                // returned by NextTerminalNonComment is '(', so the result is true. If that
                // terminal is anything else, if the token is not a terminal, or if no terminal
                // follows, the result is false.
                case "FORMAT":
                    // IsTerminal is tested before AsTerminal is used, and the null test covers a
                    // FORMAT with no terminal after it. If either test fails, the method returns
                    // false instead of reading a missing token.
                    if (token.IsTerminal && token.AsTerminal.NextTerminalNonComment != null)
                    {
                        // Equals("(") compares the whole token text ordinally and with case, so
                        // the result is true only when that text is exactly one opening
                        // parenthesis.
                        return token.AsTerminal.NextTerminalNonComment.Text.Equals("(");
                    }
                    return false;
			}

            // Reached for any text not named in the switch. A token whose own symbol index equals
            // CurrentSymbolIndex is rejected here before the bit set is read. Every other index is
            // looked up as a bit position in TokenNames.AllFunctionsSet2, and a set bit means
            // function.
            if (token.Symbol.Index != CurrentSymbolIndex)
            {
                // The symbol index is used directly as the bit number. The answer is therefore
                // right only while that bit set is laid out by the same symbol numbering that the
                // parser assigns.
                return TokenNames.AllFunctionsSet2.GetBit(token.Symbol.Index);
            }

            return false;
        }



        /// <summary>
        /// Returns the first entry that equals value once both are lower-cased, keeping the entry's
        /// stored casing, or null (the default for string) when no entry matches. For example, with
        /// value 'COUNT_BIG' the predicate compares 'count_big' with each lowered entry and returns
        /// 'Count_Big'. The s != null test skips null entries. ToLower without arguments uses the
        /// current culture.
        /// </summary>
        private static string GetListStringValue(List<string> list, string value)
        {
            // For each entry, value.ToLower() is computed again inside the predicate, so a scan of
            // n entries lower-cases the input up to n times.
            return list.Find(s => s != null && s.ToLower().Equals(value.ToLower()));
        }

        /// <summary>
        /// Adds the built-in function names in the spelling that GetFunctionCamelCaseName returns,
        /// then sorts them so IsFunctionName can binary-search. Because of the final sort, the
        /// order of the Add calls does not matter. A new name only has to be added before the Sort
        /// call.
        /// </summary>
        private static void InitializeFunctionNames()
        {
            // The casing written in each Add call is exactly what GetFunctionCamelCaseName hands
            // back for that name, so changing a spelling here changes the output for every caller.
            functionNames.Add("Default");
            functionNames.Add("Ltrim");
            functionNames.Add("Rtrim");
            functionNames.Add("Trim");
            functionNames.Add("Ascii");
            functionNames.Add("nChar");
            functionNames.Add("Soundex");
            functionNames.Add("Char");
            functionNames.Add("PatIndex");
            functionNames.Add("Space");
            functionNames.Add("CharIndex");
            functionNames.Add("Replace");
            functionNames.Add("Str");
            functionNames.Add("Difference");
            functionNames.Add("QuoteName");
            functionNames.Add("Stuff");
            functionNames.Add("Left");
            functionNames.Add("Replicate");
            functionNames.Add("SubString");
            functionNames.Add("Len");
            functionNames.Add("Reverse");
            functionNames.Add("Unicode");
            functionNames.Add("Lower");
            functionNames.Add("Right");
            functionNames.Add("Upper");
            functionNames.Add("String_Agg");
            functionNames.Add("String_Escape");
            functionNames.Add("String_Split");
            functionNames.Add("Translate");
            functionNames.Add("OpenDataSource");
            functionNames.Add("OpenXml");
            functionNames.Add("ContainsTable");
            functionNames.Add("FreeTextTable");
            functionNames.Add("OpenQuery");
            functionNames.Add("OpenRowset");
            functionNames.Add("Binary_Checksum");
            functionNames.Add("Checksum");
            functionNames.Add("Checksum_Agg");
            functionNames.Add("Count_Big");
            functionNames.Add("Grouping ");
            functionNames.Add("Varp");
            functionNames.Add("StDevP");
            functionNames.Add("Avg");
            functionNames.Add("Max");
            functionNames.Add("Min");
            functionNames.Add("Count");
            functionNames.Add("StDev");
            functionNames.Add("Var");
            functionNames.Add("Sum");
            functionNames.Add("Cursor_Status");
            functionNames.Add("Day");
            functionNames.Add("GetDate");
            functionNames.Add("GetUtcDate");
            functionNames.Add("Month");
            functionNames.Add("Year");
            functionNames.Add("DateAdd");
            functionNames.Add("DateDiff");
            functionNames.Add("DateName");
            functionNames.Add("DatePart");
            functionNames.Add("Abs");
            functionNames.Add("Degrees");
            functionNames.Add("Rand");
            functionNames.Add("Acos");
            functionNames.Add("Exp");
            functionNames.Add("Round");
            functionNames.Add("Asin");
            functionNames.Add("Floor");
            functionNames.Add("Sign");
            functionNames.Add("Atan");
            functionNames.Add("Log");
            functionNames.Add("Sin");
            functionNames.Add("Atn2");
            functionNames.Add("Log10");
            functionNames.Add("Square");
            functionNames.Add("Ceiling");
            functionNames.Add("Pi");
            functionNames.Add("Sqrt");
            functionNames.Add("Cos");
            functionNames.Add("Power");
            functionNames.Add("Tan");
            functionNames.Add("Cot");
            functionNames.Add("Radians");
            functionNames.Add("Col_Length");
            functionNames.Add("Col_Name");
            functionNames.Add("FullTextCatalogProperty");
            functionNames.Add("ColumnProperty");
            functionNames.Add("FullTextServiceProperty");
            functionNames.Add("DatabaseProperty");
            functionNames.Add("Index_Col");
            functionNames.Add("DatabasePropertyEx");
            functionNames.Add("IndexKey_Property");
            functionNames.Add("Db_Id");
            functionNames.Add("IndexProperty");
            functionNames.Add("Db_Name");
            functionNames.Add("Object_Id");
            functionNames.Add("File_Id");
            functionNames.Add("Object_Name");
            functionNames.Add("File_Name");
            functionNames.Add("ObjectProperty");
            functionNames.Add("Filegroup_Id");
            functionNames.Add("FileGroup_Name");
            functionNames.Add("Sql_Variant_Property");
            functionNames.Add("FileGroupProperty");
            functionNames.Add("TypeProperty");
            functionNames.Add("FileProperty");
            functionNames.Add("Is_SrvRoleMember");
            functionNames.Add("SUser_SID");
            functionNames.Add("SUser_SName");
            functionNames.Add("User_Id");
            functionNames.Add("Has_DbAccess");
            functionNames.Add("User");
            functionNames.Add("Is_Member");
            functionNames.Add("SUser_Id");
            functionNames.Add("SUser_Name");
            functionNames.Add("App_Name");
            functionNames.Add("Case");
            functionNames.Add("Cast");
            functionNames.Add("Convert");
            functionNames.Add("Coalesce");
            functionNames.Add("CollationProperty");
            functionNames.Add("Current_Timestamp");
            functionNames.Add("Current_User");
            functionNames.Add("DataLength");
            functionNames.Add("FormatMessage");
            functionNames.Add("GetAnsiNull");
            functionNames.Add("Host_Id");
            functionNames.Add("Host_Name");
            functionNames.Add("Ident_Current");
            functionNames.Add("Ident_Incr");
            functionNames.Add("Ident_Seed");
            functionNames.Add("Identity");
            functionNames.Add("IsDate");
            functionNames.Add("IsNull");
            functionNames.Add("IsNumeric");
            functionNames.Add("NewId");
            functionNames.Add("NullIf");
            functionNames.Add("ParseName");
            functionNames.Add("Permissions");
            functionNames.Add("RowCount_Big");
            functionNames.Add("Scope_Identity");
            functionNames.Add("ServerProperty");
            functionNames.Add("SessionProperty");
            functionNames.Add("Session_User");
            functionNames.Add("Stats_Date");
            functionNames.Add("System_User");
            functionNames.Add("User_Name");
            functionNames.Add("User");
            functionNames.Add("SetUser");
            functionNames.Add("PatIndex");
            functionNames.Add("TextPtr");
            functionNames.Add("TextValid");
            functionNames.Add("PwdEncrypt");
            functionNames.Add("PwdCompare");
            functionNames.Add("Encrypt");
            functionNames.Add("Decrypt");
            functionNames.Add("Grouping");
            functionNames.Add("Char");
            functionNames.Add("Binary");
            functionNames.Add("NChar");
            functionNames.Add("NVarChar");
            functionNames.Add("VarBinary");
            functionNames.Add("VarChar");
            functionNames.Add("Decimal");
            functionNames.Add("Dec");
            functionNames.Add("Numeric");
            functionNames.Add("Trigger_NestLevel");
            functionNames.Add("EventData");
            functionNames.Add("File_IdEx");
            functionNames.Add("ObjectPropertyEx");
            functionNames.Add("Type_Id");
            functionNames.Add("Type_Name");
            functionNames.Add("Has_Perms_By_Name");
            functionNames.Add("Schema_Id");
            functionNames.Add("Schema_Name");
            functionNames.Add("Database_Principal_Id");
            functionNames.Add("Columns_Updated");
            functionNames.Add("Error_Line");
            functionNames.Add("Error_Message");
            functionNames.Add("Error_Number");
            functionNames.Add("Error_Procedure");
            functionNames.Add("Error_Severity");
            functionNames.Add("Error_State");
            functionNames.Add("Update");
            functionNames.Add("Xact_State");
            functionNames.Add("Row_Number");
            functionNames.Add("Dense_Rank");
            functionNames.Add("Rank");
            functionNames.Add("NTile");
            functionNames.Add("EncryptByKey");
            functionNames.Add("DecryptByKey");
            functionNames.Add("EncryptByPassPhrase");
            functionNames.Add("DecryptByPassPhrase");
            functionNames.Add("Key_Id");
            functionNames.Add("Key_Guid");
            functionNames.Add("EncryptByAsymKey");
            functionNames.Add("DecryptByAsymKey");
            functionNames.Add("EncryptByCert");
            functionNames.Add("DecryptByCert");
            functionNames.Add("Cert_Id");
            functionNames.Add("AsymKey_Id");
            functionNames.Add("CertProperty");
            functionNames.Add("SignByAsymKey");
            functionNames.Add("VerifySignedByAsymKey");
            functionNames.Add("SignByCert");
            functionNames.Add("VerifySignedByCert");
            functionNames.Add("DecryptByKeyAutoCert");
            functionNames.Add("AssemblyProperty");
            functionNames.Add("PublishingServerName");
            functionNames.Add("Original_Login");
            functionNames.Add("AppLock_Mode");
            functionNames.Add("AppLock_Test");
            functionNames.Add("ConnectionProperty");
            functionNames.Add("Context_Info");
            functionNames.Add("Current_Request_Id");
            functionNames.Add("DecryptByKeyAutoAsymKey");
            functionNames.Add("Get_Filestream_Transaction_Context");
            functionNames.Add("Get_Transmission_Status");
            functionNames.Add("Grouping_Id");
            functionNames.Add("HashBytes");
            functionNames.Add("Kill");
            functionNames.Add("LoginProperty");
            functionNames.Add("Min_Active_RowVersion");
            functionNames.Add("NewSequentialId");
            functionNames.Add("Object_Definition");
            functionNames.Add("Object_Schema_Name");
            functionNames.Add("Original_Db_Name");
            functionNames.Add("PathName");
            functionNames.Add("Predicate");
            functionNames.Add("SwitchOffset");
            functionNames.Add("SysDateTime");
            functionNames.Add("SysDateTimeOffset");
            functionNames.Add("SysUtcDateTime");
            functionNames.Add("Tertiary_Weights");
            functionNames.Add("ToDateTimeOffset");
            functionNames.Add("With XmlNamespaces");
            functionNames.Add("Xml_Schema_Namespace");
            functionNames.Add("Bit_Length");
            functionNames.Add("Concat");
            functionNames.Add("Octet_Length");
            functionNames.Add("Truncate");
            functionNames.Add("Current_Date");
            functionNames.Add("Current_Time");
            functionNames.Add("DayName");
            functionNames.Add("DayOfMonth");
            functionNames.Add("DayOfWeek");
            functionNames.Add("Hour");
            functionNames.Add("Minute");
            functionNames.Add("MonthName");
            functionNames.Add("Quarter");
            // These two names are stored fully in upper case. GetFunctionCamelCaseName('eomonth')
            // therefore returns 'EOMONTH', because the stored casing is returned as written.
            functionNames.Add("DATEFROMPARTS");
            functionNames.Add("EOMONTH");
            functionNames.Add("Week");
            functionNames.Add("ChangeTable");
            // Openjson and Isjson are stored with only one capital letter, and that is the
            // spelling GetFunctionCamelCaseName returns for them.
            functionNames.Add("Openjson");
            functionNames.Add("Isjson");
            functionNames.Add("Json_Value");
            functionNames.Add("Json_Query");
            functionNames.Add("Json_Modify");
            functionNames.Add("Current_Transaction_Id");
            functionNames.Add("Decompress");
            functionNames.Add("Compress");
            functionNames.Add("Session_Context");
            functionNames.Add("Certencoded");
            functionNames.Add("Certprivatekey");
            functionNames.Add("Is_Rolemember");
            functionNames.Add("Choose");
            functionNames.Add("Datediff_Big");
            functionNames.Add("Crypt_Gen_Random");
            functionNames.Add("Try_Cast");
            functionNames.Add("Concat_Ws");
            functionNames.Add("Cume_Dist");
            functionNames.Add("First_Value");
            functionNames.Add("Lag");
            functionNames.Add("Last_Value");
            functionNames.Add("Lead");
            functionNames.Add("Percent_Rank");
            // This must run after every Add. BinarySearch in IsFunctionName assumes ascending
            // order under this comparer. Because the sort runs inside the caller's lock, no reader
            // that has passed the lock ever sees a filled but unsorted list.
            functionNames.Sort(CaseInsensitiveComparer.Instance);
        }

        /// <summary>
        /// Adds the global variable names with their @@ prefix. The list is not sorted, since
        /// GetGlobalVariableCamelCaseName reads it with a linear Find.
        /// </summary>
        private static void InitializeGlobalVariableNames()
        {
            // Casing after the prefix varies by entry, for example '@@RowCount' and '@@Cpu_Busy'.
            // Whatever is written here is what a lookup returns.
            globalVariableNames.Add("@@Connections");
            globalVariableNames.Add("@@Max_Connections");
            globalVariableNames.Add("@@Cpu_Busy");
            globalVariableNames.Add("@@DateFirst");
            globalVariableNames.Add("@@Dbts");
            globalVariableNames.Add("@@Error");
            globalVariableNames.Add("@@Fetch_Status");
            globalVariableNames.Add("@@Identity");
            globalVariableNames.Add("@@Cursor_Rows");
            globalVariableNames.Add("@@Idle");
            globalVariableNames.Add("@@Io_Busy");
            globalVariableNames.Add("@@LangId");
            globalVariableNames.Add("@@Language");
            globalVariableNames.Add("@@Lock_Timeout");
            globalVariableNames.Add("@@MaxCharLen");
            globalVariableNames.Add("@@Max_Connections");
            globalVariableNames.Add("@@Max_Precision");
            globalVariableNames.Add("@@NestLevel");
            globalVariableNames.Add("@@Options");
            globalVariableNames.Add("@@Pack_Received");
            globalVariableNames.Add("@@Pack_Sent");
            globalVariableNames.Add("@@Packet_Errors");
            globalVariableNames.Add("@@ProcId");
            globalVariableNames.Add("@@RowCount");
            globalVariableNames.Add("@@RemServer");
            globalVariableNames.Add("@@ServerName");
            globalVariableNames.Add("@@ServiceName");
            globalVariableNames.Add("@@Spid");
            globalVariableNames.Add("@@TextSize");
            globalVariableNames.Add("@@TimeTicks");
            globalVariableNames.Add("@@Total_Errors");
            globalVariableNames.Add("@@Total_Read");
            globalVariableNames.Add("@@Total_Write");
            globalVariableNames.Add("@@TranCount");
            globalVariableNames.Add("@@Version");
        }

        /// <summary>
        /// Adds over a thousand keywords in the spelling GetKeywordCamelCaseName returns. The list
        /// is not sorted afterwards, and GetListStringValue scans it from the start. An entry's
        /// position would matter only if two entries differed only in case, in which case the
        /// earlier one would be returned.
        /// </summary>
        private static void InitializeKeywordNames()
        {
            keywordNames.Add("Absent");
            keywordNames.Add("Absolute");
            keywordNames.Add("Accent_Sensitivity");
            keywordNames.Add("Access");
            keywordNames.Add("Action");
            keywordNames.Add("Activation");
            keywordNames.Add("Active");
            keywordNames.Add("Add");
            keywordNames.Add("Add_Counter_Signature");
            keywordNames.Add("Add_Role_Member");
            keywordNames.Add("Add_Server_Role_Member");
            keywordNames.Add("Add_Signature");
            keywordNames.Add("Add_Signature_Schema_Object");
            keywordNames.Add("Address");
            keywordNames.Add("Administer");
            keywordNames.Add("Aes");
            keywordNames.Add("Aes_128");
            keywordNames.Add("Aes_192");
            keywordNames.Add("Aes_256");
            keywordNames.Add("After");
            keywordNames.Add("Aggregate");
            keywordNames.Add("Algorithm");
            keywordNames.Add("All");
            keywordNames.Add("All_Connections");
            keywordNames.Add("All_Constraints");
            keywordNames.Add("All_ErrorMsgs");
            keywordNames.Add("All_Indexes");
            keywordNames.Add("All_Levels");
            keywordNames.Add("All_Results");
            keywordNames.Add("All_Sparse_Columns");
            keywordNames.Add("Allow_Multiple_Event_Loss");
            keywordNames.Add("Allow_Page_Locks");
            keywordNames.Add("Allow_Read");
            keywordNames.Add("Allow_Row_Locks");
            keywordNames.Add("Allow_Single_Event_Loss");
            keywordNames.Add("Allow_Snapshot_Isolation");
            keywordNames.Add("Alter");
            keywordNames.Add("Alter_Application_Role");
            keywordNames.Add("Alter_Assembly");
            keywordNames.Add("Alter_Asymmetric_Key");
            keywordNames.Add("Alter_Authorization");
            keywordNames.Add("Alter_Authorization_Database");
            keywordNames.Add("Alter_Authorization_Server");
            keywordNames.Add("Alter_Availability_Group");
            keywordNames.Add("Alter_Broker_Priority");
            keywordNames.Add("Alter_Certificate");
            keywordNames.Add("Alter_Credential");
            keywordNames.Add("Alter_Cryptographic_Provider");
            keywordNames.Add("Alter_Database");
            keywordNames.Add("Alter_Database_Audit_Specification");
            keywordNames.Add("Alter_Database_Encryption_Key");
            keywordNames.Add("Alter_Endpoint");
            keywordNames.Add("Alter_Event_Session");
            keywordNames.Add("Alter_Extended_Property");
            keywordNames.Add("Alter_Fulltext_Catalog");
            keywordNames.Add("Alter_Fulltext_Index");
            keywordNames.Add("Alter_Fulltext_Stoplist");
            keywordNames.Add("Alter_Function");
            keywordNames.Add("Alter_Index");
            keywordNames.Add("Alter_Instance");
            keywordNames.Add("Alter_Linked_Server");
            keywordNames.Add("Alter_Login");
            keywordNames.Add("Alter_Master_Key");
            keywordNames.Add("Alter_Message");
            keywordNames.Add("Alter_Message_Type");
            keywordNames.Add("Alter_Partition_Function");
            keywordNames.Add("Alter_Partition_Scheme");
            keywordNames.Add("Alter_Plan_Guide");
            keywordNames.Add("Alter_Procedure");
            keywordNames.Add("Alter_Queue");
            keywordNames.Add("Alter_Remote_Server");
            keywordNames.Add("Alter_Remote_Service_Binding");
            keywordNames.Add("Alter_Resource_Governor_Config");
            keywordNames.Add("Alter_Resource_Pool");
            keywordNames.Add("Alter_Role");
            keywordNames.Add("Alter_Route");
            keywordNames.Add("Alter_Schema");
            keywordNames.Add("Alter_Search_Property_List");
            keywordNames.Add("Alter_Sequence");
            keywordNames.Add("Alter_Server_Audit");
            keywordNames.Add("Alter_Server_Audit_Specification");
            keywordNames.Add("Alter_Server_Configuration");
            keywordNames.Add("Alter_Server_Role");
            keywordNames.Add("Alter_Service");
            keywordNames.Add("Alter_Service_Master_Key");
            keywordNames.Add("Alter_Symmetric_Key");
            keywordNames.Add("Alter_Table");
            keywordNames.Add("Alter_Trigger");
            keywordNames.Add("Alter_User");
            keywordNames.Add("Alter_View");
            keywordNames.Add("Alter_Workload_Group");
            keywordNames.Add("Alter_Xml_Schema_Collection");
            keywordNames.Add("And");
            keywordNames.Add("Anonymous");
            keywordNames.Add("Ansi_Defaults");
            keywordNames.Add("Ansi_Null_Default");
            keywordNames.Add("Ansi_Null_Dflt_Off");
            keywordNames.Add("Ansi_Null_Dflt_On");
            keywordNames.Add("Ansi_Nulls");
            keywordNames.Add("Ansi_Padding");
            keywordNames.Add("Ansi_Warnings");
            keywordNames.Add("Any");
            keywordNames.Add("Append");
            keywordNames.Add("Application");
            keywordNames.Add("Application_Log");
            keywordNames.Add("Application_Role_Change_Password_Group");
            keywordNames.Add("Apply");
            keywordNames.Add("ArithAbort");
            keywordNames.Add("ArithIgnore");
            keywordNames.Add("As");
            keywordNames.Add("Asc");
            keywordNames.Add("Assembly");
            keywordNames.Add("Asymmetric");
            keywordNames.Add("At");
            keywordNames.Add("Attach");
            keywordNames.Add("Attach_Rebuild_Log");
            keywordNames.Add("Audit");
            keywordNames.Add("Audit__Schema_Object_Gdr_Event");
            keywordNames.Add("Audit_Add_Db_User_Event");
            keywordNames.Add("Audit_Add_Login_To_Server_Role_Event");
            keywordNames.Add("Audit_Add_Member_To_Db_Role_Event");
            keywordNames.Add("Audit_Add_Role_Event");
            keywordNames.Add("Audit_AddLogin_Event");
            keywordNames.Add("Audit_App_Role_Change_Password_Event");
            keywordNames.Add("Audit_Backup_Restore_Event");
            keywordNames.Add("Audit_Change_Audit_Event");
            keywordNames.Add("Audit_Change_Database_Owner");
            keywordNames.Add("Audit_Change_Group");
            keywordNames.Add("Audit_Database_Management_Event");
            keywordNames.Add("Audit_Database_Object_Access_Event");
            keywordNames.Add("Audit_Database_Object_Gdr_Event");
            keywordNames.Add("Audit_Database_Object_Management_Event");
            keywordNames.Add("Audit_Database_Object_Take_ownership_Event");
            keywordNames.Add("Audit_Database_Operation_Event");
            keywordNames.Add("Audit_Database_Principal_Impersonation_Event");
            keywordNames.Add("Audit_Database_Principal_Management_Event");
            keywordNames.Add("Audit_Database_Scope_Gdr_Event");
            keywordNames.Add("Audit_Dbcc_Event");
            keywordNames.Add("Audit_Guid");
            keywordNames.Add("Audit_Login");
            keywordNames.Add("Audit_Login_Change_Password_Event");
            keywordNames.Add("Audit_Login_Change_Property_Event");
            keywordNames.Add("Audit_Login_Failed");
            keywordNames.Add("Audit_Login_Gdr_event");
            keywordNames.Add("Audit_Logout");
            keywordNames.Add("Audit_Schema_Object_Access_Event");
            keywordNames.Add("Audit_Schema_Object_Management_Event");
            keywordNames.Add("Audit_Schema_Object_Take_Ownership_Event");
            keywordNames.Add("Audit_Server_Alter_Trace_Event");
            keywordNames.Add("Audit_Server_Object_Gdr_Event");
            keywordNames.Add("Audit_Server_Object_Management_Event");
            keywordNames.Add("Audit_Server_Operation_Event");
            keywordNames.Add("Audit_Server_Principal_Impersonation_Event");
            keywordNames.Add("Audit_Server_Principal_Management_Event");
            keywordNames.Add("Audit_Server_Scope_Gdr_Event");
            keywordNames.Add("Auth_Realm");
            keywordNames.Add("Authenticate");
            keywordNames.Add("Authentication");
            keywordNames.Add("Authorization");
            keywordNames.Add("Auto");
            keywordNames.Add("Auto_Cleanup");
            keywordNames.Add("Auto_Close");
            keywordNames.Add("Auto_Create_Statistics");
            keywordNames.Add("Auto_Shrink");
            keywordNames.Add("Auto_Update_Statistics");
            keywordNames.Add("Auto_Update_Statistics_Async");
            keywordNames.Add("Availability");
            keywordNames.Add("Backup");
            keywordNames.Add("Backup_Restore_Group");
            keywordNames.Add("Backup_Service_Master_Key");
            keywordNames.Add("Base64");
            keywordNames.Add("Basic");
            keywordNames.Add("Batches");
            keywordNames.Add("BatchSize");
            keywordNames.Add("Begin");
            keywordNames.Add("Begin_Dialog");
            keywordNames.Add("Between");
            keywordNames.Add("Binary");
            keywordNames.Add("Bind_Default");
            keywordNames.Add("Bind_Rule");
            keywordNames.Add("Binding");
            keywordNames.Add("Blocked_Process_Report");
            keywordNames.Add("BlockSize");
            keywordNames.Add("Bounding_Box");
            keywordNames.Add("Break");
            keywordNames.Add("Broker");
            keywordNames.Add("Broker_Conversation_Group");
            keywordNames.Add("Broker_Instance");
            keywordNames.Add("Broker_Login_Group");
            keywordNames.Add("Broker_Queue_Disabled");
            keywordNames.Add("Browse");
            keywordNames.Add("BufferCount");
            keywordNames.Add("Bulk");
            keywordNames.Add("Bulk_Logged");
            keywordNames.Add("By");
            keywordNames.Add("Cache");
            keywordNames.Add("Called");
            keywordNames.Add("Caller");
            keywordNames.Add("Cascade");
            keywordNames.Add("Case");
            keywordNames.Add("Cast");
            keywordNames.Add("Catalog");
            keywordNames.Add("Catch");
            keywordNames.Add("Cells_Per_Object");
            keywordNames.Add("Certificate");
            keywordNames.Add("Change");
            keywordNames.Add("Change_Retention");
            keywordNames.Add("Change_Tracking");
            keywordNames.Add("Change_Tracking_Context");
            keywordNames.Add("Changes");
            keywordNames.Add("ChangeTable");
            keywordNames.Add("Char");
            keywordNames.Add("Character");
            keywordNames.Add("Character_Set");
            keywordNames.Add("Check");
            keywordNames.Add("Check_Constraints");
            keywordNames.Add("Check_Expiration");
            keywordNames.Add("Check_Policy");
            keywordNames.Add("CheckAlloc");
            keywordNames.Add("CheckCatalog");
            keywordNames.Add("CheckConstraints");
            keywordNames.Add("CheckDb");
            keywordNames.Add("CheckFileGroup");
            keywordNames.Add("CheckIdent");
            keywordNames.Add("CheckPoint");
            // 'CheckSum' here and 'Checksum' in functionNames differ only in case. The spelling a
            // caller gets depends on whether it asks GetKeywordCamelCaseName or
            // GetFunctionCamelCaseName.
            keywordNames.Add("CheckSum");
            keywordNames.Add("CheckTable");
            keywordNames.Add("Classifier_Function");
            keywordNames.Add("CleanTable");
            keywordNames.Add("Cleanup");
            keywordNames.Add("Clear");
            keywordNames.Add("Clear_Port");
            keywordNames.Add("Close");
            keywordNames.Add("Clustered");
            keywordNames.Add("Codepage");
            keywordNames.Add("Collate");
            keywordNames.Add("Collection");
            keywordNames.Add("Column");
            keywordNames.Add("Column_Set");
            keywordNames.Add("Columns");
            keywordNames.Add("ColumnStore");
            keywordNames.Add("Commit");
            keywordNames.Add("Committed");
            keywordNames.Add("Compatibility_Level");
            keywordNames.Add("Compression");
            keywordNames.Add("Compute");
            keywordNames.Add("Concat");
            keywordNames.Add("Concat_Null_Yields_Null");
            keywordNames.Add("ConcurrencyViolation");
            keywordNames.Add("Connect");
            keywordNames.Add("Connection");
            keywordNames.Add("Constraint");
            keywordNames.Add("Containment");
            keywordNames.Add("Contains");
            keywordNames.Add("ContainsTable");
            keywordNames.Add("Content");
            keywordNames.Add("Context_Info");
            keywordNames.Add("Continue");
            keywordNames.Add("Continue_After_Error");
            keywordNames.Add("Contract");
            keywordNames.Add("Contract_Name");
            keywordNames.Add("Control");
            keywordNames.Add("Conversation");
            keywordNames.Add("Conversation_Group_Id");
            keywordNames.Add("Conversation_Handle");
            keywordNames.Add("Convert");
            keywordNames.Add("Cookie");
            keywordNames.Add("Copy_Only");
            keywordNames.Add("Count_Rows");
            keywordNames.Add("Counter");
            keywordNames.Add("Create");
            keywordNames.Add("Create_Application_Role");
            keywordNames.Add("Create_Assembly");
            keywordNames.Add("Create_Asymmetric_Key");
            keywordNames.Add("Create_Availability_Group");
            keywordNames.Add("Create_Broker_Priority");
            keywordNames.Add("Create_Certificate");
            keywordNames.Add("Create_Contract");
            keywordNames.Add("Create_Credential");
            keywordNames.Add("Create_Cryptographic_Provider");
            keywordNames.Add("Create_Database");
            keywordNames.Add("Create_Database_Audit_Specification");
            keywordNames.Add("Create_Database_Encryption_Key");
            keywordNames.Add("Create_Default");
            keywordNames.Add("Create_Endpoint");
            keywordNames.Add("Create_Event_Notification");
            keywordNames.Add("Create_Event_Session");
            keywordNames.Add("Create_Extended_Procedure");
            keywordNames.Add("Create_Extended_Property");
            keywordNames.Add("Create_Fulltext_Catalog");
            keywordNames.Add("Create_Fulltext_Index");
            keywordNames.Add("Create_Fulltext_Stoplist");
            keywordNames.Add("Create_Function");
            keywordNames.Add("Create_Index");
            keywordNames.Add("Create_Linked_Server");
            keywordNames.Add("Create_Linked_Server_Login");
            keywordNames.Add("Create_Login");
            keywordNames.Add("Create_Master_Key");
            keywordNames.Add("Create_Message");
            keywordNames.Add("Create_Message_Type");
            keywordNames.Add("Create_New");
            keywordNames.Add("Create_Partition_Function");
            keywordNames.Add("Create_Partition_Scheme");
            keywordNames.Add("Create_Plan_Guide");
            keywordNames.Add("Create_Procedure");
            keywordNames.Add("Create_Queue");
            keywordNames.Add("Create_Remote_Server");
            keywordNames.Add("Create_Remote_Service_Binding");
            keywordNames.Add("Create_Resource_Pool");
            keywordNames.Add("Create_Role");
            keywordNames.Add("Create_Route");
            keywordNames.Add("Create_Rule");
            keywordNames.Add("Create_Schema");
            keywordNames.Add("Create_Search_Property_List");
            keywordNames.Add("Create_Sequence");
            keywordNames.Add("Create_Server_Audit");
            keywordNames.Add("Create_Server_Audit_Specification");
            keywordNames.Add("Create_Server_Role");
            keywordNames.Add("Create_Service");
            keywordNames.Add("Create_Spatial_Index");
            keywordNames.Add("Create_Statistics");
            keywordNames.Add("Create_Symmetric_Key");
            keywordNames.Add("Create_Synonym");
            keywordNames.Add("Create_Table");
            keywordNames.Add("Create_Trigger");
            keywordNames.Add("Create_Type");
            keywordNames.Add("Create_User");
            keywordNames.Add("Create_View");
            keywordNames.Add("Create_Workload_Group");
            keywordNames.Add("Create_Xml_Index");
            keywordNames.Add("Create_Xml_Schema_Collection");
            keywordNames.Add("Creation_Disposition");
            keywordNames.Add("Credential");
            keywordNames.Add("Cross");
            keywordNames.Add("Cryptographic");
            keywordNames.Add("Cryptographic_Provider");
            keywordNames.Add("Cube");
            keywordNames.Add("Current");
            keywordNames.Add("Cursor");
            keywordNames.Add("Cursor_Close_On_Commit");
            keywordNames.Add("Cursor_Default");
            keywordNames.Add("Cycle");
            keywordNames.Add("Data");
            keywordNames.Add("Data_Compression");
            keywordNames.Add("Data_File_Auto_Grow");
            keywordNames.Add("Data_File_Auto_Shrink");
            keywordNames.Add("Data_Purity");
            keywordNames.Add("Database");
            keywordNames.Add("Database_Change_Group");
            keywordNames.Add("Database_Mirroring");
            keywordNames.Add("Database_Mirroring_Action_Group");
            keywordNames.Add("Database_Mirroring_State_Change");
            keywordNames.Add("Database_Object_Access_Group");
            keywordNames.Add("Database_Object_Change_Group");
            keywordNames.Add("Database_Object_Ownership_Change_Group");
            keywordNames.Add("Database_Object_Permission_Change_Group");
            keywordNames.Add("Database_Operation_Group");
            keywordNames.Add("Database_Ownership_Change_Group");
            keywordNames.Add("Database_Permission_Change_Group");
            keywordNames.Add("Database_Principal_Change_Group");
            keywordNames.Add("Database_Principal_Impersonation_Group");
            keywordNames.Add("Database_Role_Member_Change_Group");
            keywordNames.Add("Database_Snapshot");
            keywordNames.Add("DataFileType");
            keywordNames.Add("DataSpace");
            keywordNames.Add("Date_Correlation_Optimization");
            keywordNames.Add("DateFirst");
            keywordNames.Add("DateFormat");
            keywordNames.Add("Days");
            keywordNames.Add("Db_Chaining");
            keywordNames.Add("Dbcc");
            keywordNames.Add("Dbcc_Group");
            keywordNames.Add("DbReindex");
            keywordNames.Add("DbRepair");
            keywordNames.Add("Ddl");
            keywordNames.Add("Ddl_Application_Role_Events");
            keywordNames.Add("Ddl_Assembly_Events");
            keywordNames.Add("Ddl_ASymmetric_Key_Events");
            keywordNames.Add("Ddl_Authorization_Database_Events");
            keywordNames.Add("Ddl_Authorization_Server_Events");
            keywordNames.Add("Ddl_Availability_Group_Events");
            keywordNames.Add("Ddl_Broker_Priority_Events");
            keywordNames.Add("Ddl_Certificate_Events");
            keywordNames.Add("Ddl_Contract_Events");
            keywordNames.Add("Ddl_Credential_Events");
            keywordNames.Add("Ddl_Crypto_Signature_Events");
            keywordNames.Add("Ddl_Cryptographic_Provider_Events");
            keywordNames.Add("Ddl_Database_Audit_Specification_Events");
            keywordNames.Add("Ddl_Database_Encryption_Key_Events");
            keywordNames.Add("Ddl_Database_Events");
            keywordNames.Add("Ddl_Database_Level_Events");
            keywordNames.Add("Ddl_Databse_Security_Events");
            keywordNames.Add("Ddl_Default_Events");
            keywordNames.Add("Ddl_Endpoint_Events");
            keywordNames.Add("Ddl_Event_Notification_Events");
            keywordNames.Add("Ddl_Event_Session_Events");
            keywordNames.Add("Ddl_Events");
            keywordNames.Add("Ddl_Extended_Procedure_Events");
            keywordNames.Add("Ddl_Extended_Property_Events");
            keywordNames.Add("Ddl_Fulltext_Catalog_Events");
            keywordNames.Add("Ddl_Fulltext_Stoplist_Events");
            keywordNames.Add("Ddl_Function_Events");
            keywordNames.Add("Ddl_Gdr_Database_Events");
            keywordNames.Add("Ddl_Gdr_Server_Events");
            keywordNames.Add("Ddl_Index_Events");
            keywordNames.Add("Ddl_Linked_Server_Events");
            keywordNames.Add("Ddl_Linked_Server_Login_Events");
            keywordNames.Add("Ddl_Login_Events");
            keywordNames.Add("Ddl_Master_Key_Events");
            keywordNames.Add("Ddl_Message_Events");
            keywordNames.Add("Ddl_Message_Type_Events");
            keywordNames.Add("Ddl_Partition_Events");
            keywordNames.Add("Ddl_Partition_Function_Events");
            keywordNames.Add("Ddl_Partition_Scheme_Events");
            keywordNames.Add("Ddl_Plan_Guide_Events");
            keywordNames.Add("Ddl_Procedure_Events");
            keywordNames.Add("Ddl_Queue_Events");
            keywordNames.Add("Ddl_Remote_Server_Events");
            keywordNames.Add("Ddl_Remote_Service_Binding_Events");
            keywordNames.Add("Ddl_Resource_Governor_Events");
            keywordNames.Add("Ddl_Resource_Pool");
            keywordNames.Add("Ddl_Role_Events");
            keywordNames.Add("Ddl_Route_Events");
            keywordNames.Add("Ddl_Rule_Events");
            keywordNames.Add("Ddl_Schema_Events");
            keywordNames.Add("Ddl_Search_Property_List_Events");
            keywordNames.Add("Ddl_Sequence_Events");
            keywordNames.Add("Ddl_Server_Audit_Events");
            keywordNames.Add("Ddl_Server_Audit_Specification_Events");
            keywordNames.Add("Ddl_Server_Level_Events");
            keywordNames.Add("Ddl_Server_Security_Events");
            keywordNames.Add("Ddl_Service_Events");
            keywordNames.Add("Ddl_Service_Master_Key_Events");
            keywordNames.Add("Ddl_Ssb_Events");
            keywordNames.Add("Ddl_Statistics_Events");
            keywordNames.Add("Ddl_Symmetric_Key_Events");
            keywordNames.Add("Ddl_Synonym_Events");
            keywordNames.Add("Ddl_Table_Events");
            keywordNames.Add("Ddl_Table_View_Events");
            keywordNames.Add("Ddl_Trigger_Events");
            keywordNames.Add("Ddl_Type_Events");
            keywordNames.Add("Ddl_User_Events");
            keywordNames.Add("Ddl_View_Events");
            keywordNames.Add("Ddl_Workload_Group");
            keywordNames.Add("Ddl_Xml_Schema_Collection_Events");
            keywordNames.Add("Deadlock_Graph");
            keywordNames.Add("Deadlock_Priority");
            keywordNames.Add("Deallocate");
            keywordNames.Add("Declare");
            keywordNames.Add("Decrypt");
            keywordNames.Add("Decryption");
            keywordNames.Add("Default");
            keywordNames.Add("Default_Database");
            keywordNames.Add("Default_Fulltext_Language");
            keywordNames.Add("Default_Language");
            keywordNames.Add("Default_Logon_Domain");
            keywordNames.Add("Default_Schema");
            keywordNames.Add("Definition");
            keywordNames.Add("Delay");
            keywordNames.Add("Delete");
            keywordNames.Add("Density_Vector");
            keywordNames.Add("Deny");
            keywordNames.Add("Deny_Database");
            keywordNames.Add("Deny_Server");
            keywordNames.Add("Dependents");
            keywordNames.Add("Deprecation_Announcement");
            keywordNames.Add("Deprecation_Final_Support");
            keywordNames.Add("Des");
            keywordNames.Add("Desc");
            keywordNames.Add("Description");
            keywordNames.Add("Desx");
            keywordNames.Add("Dialog");
            keywordNames.Add("Differential");
            keywordNames.Add("Digest");
            keywordNames.Add("Directory_Name");
            keywordNames.Add("Disable");
            keywordNames.Add("Disable_Broker");
            keywordNames.Add("Disabled");
            keywordNames.Add("Disk");
            keywordNames.Add("Display");
            keywordNames.Add("Distinct");
            keywordNames.Add("Distributed");
            keywordNames.Add("Dmy");
            keywordNames.Add("Document");
            keywordNames.Add("Double");
            keywordNames.Add("Drop");
            keywordNames.Add("Drop_Application_Role");
            keywordNames.Add("Drop_Assembly");
            keywordNames.Add("Drop_Asymmetric_Key");
            keywordNames.Add("Drop_Availability_Group");
            keywordNames.Add("Drop_Broker_Priority");
            keywordNames.Add("Drop_Certificate");
            keywordNames.Add("Drop_Contract");
            keywordNames.Add("Drop_Counter_Signature");
            keywordNames.Add("Drop_Credential");
            keywordNames.Add("Drop_Cryptographic_Provider");
            keywordNames.Add("Drop_Database");
            keywordNames.Add("Drop_Database_Audit_Specification");
            keywordNames.Add("Drop_Database_Encryption_Key");
            keywordNames.Add("Drop_Default");
            keywordNames.Add("Drop_Endpoint");
            keywordNames.Add("Drop_Event_Notification");
            keywordNames.Add("Drop_Event_Session");
            keywordNames.Add("Drop_Existing");
            keywordNames.Add("Drop_Extended_Procedure");
            keywordNames.Add("Drop_Extended_Property");
            keywordNames.Add("Drop_Fulltext_Catalog");
            keywordNames.Add("Drop_Fulltext_Index");
            keywordNames.Add("Drop_Fulltext_Stoplist");
            keywordNames.Add("Drop_Function");
            keywordNames.Add("Drop_Index");
            keywordNames.Add("Drop_Linked_Server");
            keywordNames.Add("Drop_Linked_Server_Login");
            keywordNames.Add("Drop_Login");
            keywordNames.Add("Drop_Master_Key");
            keywordNames.Add("Drop_Message");
            keywordNames.Add("Drop_Message_Type");
            keywordNames.Add("Drop_Partition_Function");
            keywordNames.Add("Drop_Partition_Scheme");
            keywordNames.Add("Drop_Plan_Guide");
            keywordNames.Add("Drop_Procedure");
            keywordNames.Add("Drop_Queue");
            keywordNames.Add("Drop_Remote_Server");
            keywordNames.Add("Drop_Remote_Service_Binding");
            keywordNames.Add("Drop_Resource_Pool");
            keywordNames.Add("Drop_Role");
            keywordNames.Add("Drop_Role_Member");
            keywordNames.Add("Drop_Route");
            keywordNames.Add("Drop_Rule");
            keywordNames.Add("Drop_Schema");
            keywordNames.Add("Drop_Search_Property_List");
            keywordNames.Add("Drop_Sequence");
            keywordNames.Add("Drop_Server_Audit");
            keywordNames.Add("Drop_Server_Audit_Specification");
            keywordNames.Add("Drop_Server_Role");
            keywordNames.Add("Drop_Server_Role_Member");
            keywordNames.Add("Drop_Service");
            keywordNames.Add("Drop_Signature");
            keywordNames.Add("Drop_Signature_Schema_Object");
            keywordNames.Add("Drop_Statistics");
            keywordNames.Add("Drop_Symmetric_Key");
            keywordNames.Add("Drop_Synonym");
            keywordNames.Add("Drop_Table");
            keywordNames.Add("Drop_Trigger");
            keywordNames.Add("Drop_Type");
            keywordNames.Add("Drop_User");
            keywordNames.Add("Drop_View");
            keywordNames.Add("Drop_Workload_Group");
            keywordNames.Add("Drop_Xml_Schema_Collection");
            keywordNames.Add("DropCleanBuffers");
            keywordNames.Add("Dym");
            keywordNames.Add("Dynamic");
            keywordNames.Add("Elements");
            keywordNames.Add("Else");
            keywordNames.Add("Emergency");
            keywordNames.Add("Empty");
            keywordNames.Add("EmptyFile");
            keywordNames.Add("Enable");
            keywordNames.Add("Enable_Broker");
            keywordNames.Add("Enabled");
            keywordNames.Add("Encryption");
            keywordNames.Add("End");
            keywordNames.Add("EndPoint");
            keywordNames.Add("Endpoint_Url");
            keywordNames.Add("Error");
            keywordNames.Add("Error_Broker_Conversations");
            keywordNames.Add("ErrorFile");
            keywordNames.Add("ErrorLog");
            keywordNames.Add("Escape");
            keywordNames.Add("EstimateOnly");
            keywordNames.Add("Event");
            keywordNames.Add("Event_Retention_Mode");
            keywordNames.Add("EventLog");
            keywordNames.Add("Except");
            keywordNames.Add("Exception");
            keywordNames.Add("Exchange_Spill_Event");
            keywordNames.Add("Exec");
            keywordNames.Add("Executable");
            keywordNames.Add("Execute");
            keywordNames.Add("Execution_Warnings");
            keywordNames.Add("Exists");
            keywordNames.Add("Expand");
            keywordNames.Add("ExpireDate");
            keywordNames.Add("Expiry_Date");
            keywordNames.Add("Explicit");
            keywordNames.Add("Extended_Logical_Checks");
            keywordNames.Add("External");
            keywordNames.Add("External_Access");
            keywordNames.Add("Fail_Operation");
            keywordNames.Add("Failed_Login_Group");
            keywordNames.Add("Failover");
            keywordNames.Add("Fan_In");
            keywordNames.Add("Fast");
            keywordNames.Add("Fast_Forward");
            keywordNames.Add("FastFirstRow");
            keywordNames.Add("Fetch");
            keywordNames.Add("FieldTerminator");
            keywordNames.Add("File");
            keywordNames.Add("FileGroup");
            keywordNames.Add("FileGrowth");
            keywordNames.Add("FileListOnly");
            keywordNames.Add("FileName");
            keywordNames.Add("FilePath");
            keywordNames.Add("FileStream");
            keywordNames.Add("FileStream_on");
            keywordNames.Add("FileTable");
            keywordNames.Add("FileTable_Collate_FileName");
            keywordNames.Add("FileTable_Directory");
            keywordNames.Add("FileTable_NameSpace");
            keywordNames.Add("FillFactor");
            keywordNames.Add("Fips_Flagger");
            keywordNames.Add("Fire_Triggers");
            keywordNames.Add("First");
            keywordNames.Add("FirstRow");
            keywordNames.Add("FmtOnly");
            keywordNames.Add("Fn");
            keywordNames.Add("Following");
            keywordNames.Add("For");
            keywordNames.Add("Force");
            keywordNames.Add("Force_Failover_Allow_Data_Loss");
            keywordNames.Add("Force_Service_Allow_Data_Loss");
            keywordNames.Add("Forced");
            keywordNames.Add("ForcePlan");
            keywordNames.Add("Foreign");
            keywordNames.Add("Format");
            keywordNames.Add("FormatFile");
            keywordNames.Add("Forward_Only");
            keywordNames.Add("Free");
            keywordNames.Add("FreeProcCache");
            keywordNames.Add("FreeSessionCache");
            keywordNames.Add("FreeSystemCache");
            keywordNames.Add("FreeText");
            keywordNames.Add("FreeTextTable");
            keywordNames.Add("From");
            keywordNames.Add("Ft_Crawl_Aborted");
            keywordNames.Add("Ft_Crawl_Started");
            keywordNames.Add("Ft_Crawl_Stopped");
            keywordNames.Add("Full");
            keywordNames.Add("FullScan");
            keywordNames.Add("FullText");
            keywordNames.Add("Function");
            keywordNames.Add("Gb");
            keywordNames.Add("Geography_Auto_Grid");
            keywordNames.Add("Geography_Grid");
            keywordNames.Add("Geometry_Auto_Grid");
            keywordNames.Add("Geometry_Grid");
            keywordNames.Add("Get");
            keywordNames.Add("Global");
            keywordNames.Add("Go");
            keywordNames.Add("Goto");
            keywordNames.Add("Governor");
            keywordNames.Add("Grant");
            keywordNames.Add("Grant_Database");
            keywordNames.Add("Grant_Server");
            keywordNames.Add("Grids");
            keywordNames.Add("Group");
            keywordNames.Add("Group_Max_Requests");
            keywordNames.Add("Grouping");
            keywordNames.Add("Hadr");
            keywordNames.Add("Hash");
            keywordNames.Add("Hash_Warning");
            keywordNames.Add("Hashed");
            keywordNames.Add("Having");
            keywordNames.Add("Header_Limit");
            keywordNames.Add("HeaderOnly");
            keywordNames.Add("Help");
            keywordNames.Add("High");
            keywordNames.Add("Hint");
            keywordNames.Add("Histogram");
            keywordNames.Add("Holdlock");
            keywordNames.Add("Honor_Broker_Priority");
            keywordNames.Add("Hours");
            keywordNames.Add("Http");
            keywordNames.Add("Identity");
            keywordNames.Add("Identity_Insert");
            keywordNames.Add("Identity_Value");
            keywordNames.Add("If");
            keywordNames.Add("Ignore_Constraints");
            keywordNames.Add("Ignore_Dup_Key");
            keywordNames.Add("Ignore_NonClustered_ColumnStore_Index");
            keywordNames.Add("Ignore_Triggers");
            keywordNames.Add("Iif");
            keywordNames.Add("Immediate");
            keywordNames.Add("Impersonate");
            keywordNames.Add("Implicit_Transactions");
            keywordNames.Add("Importance");
            keywordNames.Add("In");
            keywordNames.Add("Include");
            keywordNames.Add("Increment");
            keywordNames.Add("Incremental");
            keywordNames.Add("Index");
            keywordNames.Add("IndexDefrag");
            keywordNames.Add("Infinite");
            keywordNames.Add("Init");
            keywordNames.Add("Initiator");
            keywordNames.Add("Inner");
            keywordNames.Add("Input");
            keywordNames.Add("InputBuffer");
            keywordNames.Add("Insensitive");
            keywordNames.Add("Insert");
            keywordNames.Add("Instead");
            keywordNames.Add("Integrated");
            keywordNames.Add("Intersect");
            keywordNames.Add("Into");
            keywordNames.Add("Io");
            keywordNames.Add("Is");
            keywordNames.Add("Isolation");
            keywordNames.Add("Job");
            keywordNames.Add("Join");
            keywordNames.Add("Kb");
            keywordNames.Add("Keep");
            keywordNames.Add("Keep_Cdc");
            keywordNames.Add("Keep_Nulls");
            keywordNames.Add("Keep_Replication");
            keywordNames.Add("KeepDefaults");
            keywordNames.Add("KeepFixed");
            keywordNames.Add("KeepIdentity");
            keywordNames.Add("KeepNulls");
            keywordNames.Add("Kerberos");
            keywordNames.Add("Key");
            keywordNames.Add("Key_Source");
            keywordNames.Add("Keys");
            keywordNames.Add("Keyset");
            keywordNames.Add("Kill");
            keywordNames.Add("KiloBytes_Per_Batch");
            keywordNames.Add("LabelOnly");
            keywordNames.Add("Language");
            keywordNames.Add("LastRow");
            keywordNames.Add("Left");
            keywordNames.Add("Level");
            keywordNames.Add("Level_1");
            keywordNames.Add("Level_2");
            keywordNames.Add("Level_3");
            keywordNames.Add("Level_4");
            keywordNames.Add("LifeTime");
            keywordNames.Add("Like");
            keywordNames.Add("Linked");
            keywordNames.Add("List");
            keywordNames.Add("Listener_Ip");
            keywordNames.Add("Listener_Port");
            keywordNames.Add("Load");
            keywordNames.Add("LoadHistory");
            keywordNames.Add("Lob_Compaction");
            keywordNames.Add("Local");
            keywordNames.Add("Local_Service_Name");
            keywordNames.Add("Lock_Deadlock");
            keywordNames.Add("Lock_Deadlock_Chain");
            keywordNames.Add("Lock_Escalation");
            keywordNames.Add("Lock_Timeout");
            keywordNames.Add("Log");
            keywordNames.Add("Log_File_Auto_Grow");
            keywordNames.Add("Log_File_Auto_Shrink");
            keywordNames.Add("Login");
            keywordNames.Add("Login_Change_Password_Group");
            keywordNames.Add("Login_Type");
            keywordNames.Add("Logon");
            keywordNames.Add("Logout_Group");
            keywordNames.Add("Loop");
            keywordNames.Add("Low");
            keywordNames.Add("Machine");
            keywordNames.Add("Manual");
            keywordNames.Add("Mark");
            keywordNames.Add("Mark_In_Use_For_Removal");
            keywordNames.Add("Master");
            keywordNames.Add("Matched");
            keywordNames.Add("Max_Cpu_Percent");
            keywordNames.Add("Max_Dispatch_Latency");
            keywordNames.Add("Max_Dop");
            keywordNames.Add("Max_Event_Size");
            keywordNames.Add("Max_Files");
            keywordNames.Add("Max_Memory");
            keywordNames.Add("Max_Memory_Percent");
            keywordNames.Add("Max_Queue_Readers");
            keywordNames.Add("Max_Rollover_Files");
            keywordNames.Add("MaxDop");
            keywordNames.Add("MaxErrors");
            keywordNames.Add("MaxRecursion");
            keywordNames.Add("MaxSize");
            keywordNames.Add("MaxTransferSize");
            keywordNames.Add("MaxValue");
            keywordNames.Add("Mb");
            keywordNames.Add("Mdy");
            keywordNames.Add("MediaDescription");
            keywordNames.Add("MediaName");
            keywordNames.Add("MediaPassword");
            keywordNames.Add("Medium");
            keywordNames.Add("Member");
            keywordNames.Add("Memory_Partition_Mode");
            keywordNames.Add("Merge");
            keywordNames.Add("Message");
            keywordNames.Add("Message_Forward_Size");
            keywordNames.Add("Message_Forwarding");
            keywordNames.Add("Min_Cpu_Percent");
            // These entries are not in alphabetical order. Since this list is only scanned
            // linearly, position has no effect on lookups.
            keywordNames.Add("Min_Iops_Per_Volume");
            keywordNames.Add("Max_Iops_Per_Volume");
            keywordNames.Add("Min_Memory_Percent");
            keywordNames.Add("Minutes");
            keywordNames.Add("MinValue");
            keywordNames.Add("Mirror");
            keywordNames.Add("Mirror_Address");
            keywordNames.Add("Missing_Column_Statistics");
            keywordNames.Add("Missing_Join_Predicate");
            keywordNames.Add("Mixed");
            keywordNames.Add("Modify");
            keywordNames.Add("Mount_Tape");
            keywordNames.Add("Move");
            keywordNames.Add("Multi_User");
            keywordNames.Add("Must_Change");
            keywordNames.Add("Myd");
            keywordNames.Add("Name");
            keywordNames.Add("NameSpace");
            keywordNames.Add("National");
            keywordNames.Add("Negotiate");
            keywordNames.Add("Nested_Triggers");
            keywordNames.Add("Never");
            keywordNames.Add("New_Account");
            keywordNames.Add("New_Broker");
            keywordNames.Add("New_Password");
            keywordNames.Add("NewAlloc");
            keywordNames.Add("NewName");
            keywordNames.Add("Next");
            keywordNames.Add("No");
            keywordNames.Add("No_Checksum");
            keywordNames.Add("No_Compression");
            keywordNames.Add("No_Event_Loss");
            keywordNames.Add("No_Infomsgs");
            keywordNames.Add("No_Log");
            keywordNames.Add("No_Truncate");
            keywordNames.Add("No_Wait");
            keywordNames.Add("NoCheck");
            keywordNames.Add("NoCount");
            keywordNames.Add("NoExec");
            keywordNames.Add("NoFormat");
            keywordNames.Add("NoInit");
            keywordNames.Add("NoLock");
            keywordNames.Add("Non_Transacted_Access");
            keywordNames.Add("NonClustered");
            keywordNames.Add("None");
            keywordNames.Add("NoRecompute");
            keywordNames.Add("NoRecovery");
            keywordNames.Add("NoReseed");
            keywordNames.Add("NoReset");
            keywordNames.Add("NoRewind");
            keywordNames.Add("NoSkip");
            keywordNames.Add("Not");
            keywordNames.Add("Notification");
            keywordNames.Add("Notifications");
            keywordNames.Add("NoTruncate");
            keywordNames.Add("NoUnload");
            keywordNames.Add("NoWait");
            keywordNames.Add("Ntlm");
            keywordNames.Add("Null");
            keywordNames.Add("Numeric_Roundabort");
            keywordNames.Add("Object");
            keywordNames.Add("Object_Altered");
            keywordNames.Add("Object_Created");
            keywordNames.Add("Object_Deleted");
            keywordNames.Add("Of");
            keywordNames.Add("Off");
            keywordNames.Add("Offline");
            keywordNames.Add("Offset");
            keywordNames.Add("Offsets");
            keywordNames.Add("Old_Account");
            keywordNames.Add("Old_Password");
            keywordNames.Add("Oledb_Call_Event");
            keywordNames.Add("Oledb_Errors");
            keywordNames.Add("Oledb_Provider_Information");
            keywordNames.Add("Oledb_QueryInterface_Event");
            keywordNames.Add("On");
            keywordNames.Add("On_Failure");
            keywordNames.Add("Online");
            keywordNames.Add("Only");
            keywordNames.Add("Open");
            keywordNames.Add("Open_Existing");
            keywordNames.Add("OpenDataSource");
            keywordNames.Add("OpenQuery");
            // 'OpenRowSet' here and 'OpenRowset' in functionNames differ in case. The same word is
            // returned with a different capital letter depending on the getter used.
            keywordNames.Add("OpenRowSet");
            keywordNames.Add("OpenTran");
            keywordNames.Add("OpenXml");
            keywordNames.Add("Operations");
            keywordNames.Add("Optimistic");
            keywordNames.Add("Optimize");
            keywordNames.Add("Option");
            keywordNames.Add("Or");
            keywordNames.Add("Order");
            keywordNames.Add("Out");
            keywordNames.Add("Outer");
            keywordNames.Add("Output");
            keywordNames.Add("OutputBuffer");
            keywordNames.Add("Over");
            keywordNames.Add("Override");
            keywordNames.Add("Owner");
            keywordNames.Add("Ownership");
            keywordNames.Add("Pad_Index");
            keywordNames.Add("Page");
            keywordNames.Add("Page_Verify");
            keywordNames.Add("PageCount");
            keywordNames.Add("Paglock");
            keywordNames.Add("Param");
            keywordNames.Add("Parameterization");
            keywordNames.Add("Parse");
            keywordNames.Add("ParseOnly");
            keywordNames.Add("Partial");
            keywordNames.Add("Partition");
            keywordNames.Add("Partitions");
            keywordNames.Add("Partner");
            keywordNames.Add("Password");
            keywordNames.Add("Path");
            keywordNames.Add("Pause");
            keywordNames.Add("Per_Cpu");
            keywordNames.Add("Per_Node");
            keywordNames.Add("Percent");
            keywordNames.Add("Percentile_Cont");
            keywordNames.Add("Percentile_Disc");
            keywordNames.Add("Permission_Set");
            keywordNames.Add("Persisted");
            keywordNames.Add("Physical_Only");
            keywordNames.Add("Pintable");
            keywordNames.Add("Pivot");
            keywordNames.Add("Plan");
            keywordNames.Add("Poison_Message_Handling");
            keywordNames.Add("Pool");
            keywordNames.Add("Population");
            keywordNames.Add("Ports");
            keywordNames.Add("Preceding");
            keywordNames.Add("Precision");
            keywordNames.Add("Primary");
            keywordNames.Add("Print");
            keywordNames.Add("Priority");
            keywordNames.Add("Priority_Level");
            keywordNames.Add("Private");
            keywordNames.Add("Privileges");
            keywordNames.Add("Proc");
            keywordNames.Add("ProcCache");
            keywordNames.Add("Procedure");
            keywordNames.Add("Procedure_Name");
            keywordNames.Add("Profile");
            keywordNames.Add("Property");
            keywordNames.Add("Property_Description");
            keywordNames.Add("Property_Int_Id");
            keywordNames.Add("Property_Set_Guid");
            keywordNames.Add("Provider");
            keywordNames.Add("Provider_Key_Name");
            keywordNames.Add("Qn_Dynamics");
            keywordNames.Add("Qn_Parameter_Table");
            keywordNames.Add("Qn_Subscription");
            keywordNames.Add("Qn_Template");
            keywordNames.Add("Query");
            keywordNames.Add("Query_Governor_Cost_Limit");
            keywordNames.Add("Queue");
            keywordNames.Add("Queue_Activation");
            keywordNames.Add("Queue_Delay");
            keywordNames.Add("Quoted_Identifier");
            keywordNames.Add("RaisError");
            keywordNames.Add("Range");
            keywordNames.Add("Raw");
            keywordNames.Add("Rc2");
            keywordNames.Add("Rc4");
            keywordNames.Add("Rc4_128");
            keywordNames.Add("Read");
            keywordNames.Add("Read_Committed_Snapshot");
            keywordNames.Add("Read_Connections_Only");
            keywordNames.Add("Read_Only");
            keywordNames.Add("Read_Write");
            keywordNames.Add("Read_Write_Filegroups");
            keywordNames.Add("ReadCommitted");
            keywordNames.Add("ReadCommittedLock");
            keywordNames.Add("ReadOnly");
            keywordNames.Add("ReadPast");
            keywordNames.Add("ReadText");
            keywordNames.Add("ReadWrite");
            keywordNames.Add("Rebuild");
            keywordNames.Add("Receive");
            keywordNames.Add("Recompile");
            keywordNames.Add("Reconfigure");
            keywordNames.Add("Recovery");
            keywordNames.Add("Recursive_Triggers");
            keywordNames.Add("References");
            keywordNames.Add("Regenerate");
            keywordNames.Add("Related_Conversation");
            keywordNames.Add("Related_Conversation_Group");
            keywordNames.Add("Relative");
            keywordNames.Add("Remote");
            keywordNames.Add("Remote_Proc_Transactions");
            keywordNames.Add("Remote_Service_Name");
            keywordNames.Add("Remove");
            keywordNames.Add("Rename");
            keywordNames.Add("Reorganize");
            keywordNames.Add("Repeatable");
            keywordNames.Add("RepeaTableRead");
            keywordNames.Add("Replace");
            keywordNames.Add("Replica");
            keywordNames.Add("Replication");
            keywordNames.Add("Request_Max_Cpu_Time_Sec");
            keywordNames.Add("Request_Max_Memory_Grant_Percent");
            keywordNames.Add("Request_Memory_Grant_Timeout_Sec");
            keywordNames.Add("Required");
            keywordNames.Add("Resample");
            keywordNames.Add("Reseed");
            keywordNames.Add("Reserve_Disk_Space");
            keywordNames.Add("Reset");
            keywordNames.Add("Resource");
            keywordNames.Add("Resources");
            keywordNames.Add("Restart");
            keywordNames.Add("Restore");
            keywordNames.Add("Restore_Service_Master_Key");
            keywordNames.Add("Restricted_User");
            keywordNames.Add("Result");
            keywordNames.Add("Resume");
            keywordNames.Add("RetainDays");
            keywordNames.Add("Retention");
            keywordNames.Add("Return");
            keywordNames.Add("Returns");
            keywordNames.Add("Revert");
            keywordNames.Add("Revoke");
            keywordNames.Add("Revoke_Database");
            keywordNames.Add("Revoke_Server");
            keywordNames.Add("Rewind");
            keywordNames.Add("RewindOnly");
            keywordNames.Add("Right");
            keywordNames.Add("Robust");
            keywordNames.Add("Role");
            keywordNames.Add("RollBack");
            keywordNames.Add("RollUp");
            keywordNames.Add("Root");
            keywordNames.Add("Route");
            keywordNames.Add("Row");
            keywordNames.Add("RowCount");
            keywordNames.Add("RowguidCol");
            keywordNames.Add("RowLock");
            keywordNames.Add("Rows");
            keywordNames.Add("Rows_Per_Batch");
            keywordNames.Add("Rowsets_Only");
            keywordNames.Add("RowTerminator");
            keywordNames.Add("Rsa_1024");
            keywordNames.Add("Rsa_2048");
            keywordNames.Add("Rsa_512");
            keywordNames.Add("Rule");
            keywordNames.Add("Safe");
            keywordNames.Add("Safety");
            keywordNames.Add("Sample");
            keywordNames.Add("Save");
            keywordNames.Add("Schema");
            keywordNames.Add("Schema_Object_Access_Group");
            keywordNames.Add("Schema_Object_Change_Group");
            keywordNames.Add("Schema_Object_Ownership_Change_Group");
            keywordNames.Add("Schema_Object_Permission_Change_Group");
            keywordNames.Add("SchemaBinding");
            keywordNames.Add("Scheme");
            keywordNames.Add("Scroll");
            keywordNames.Add("Scroll_Locks");
            keywordNames.Add("Search");
            keywordNames.Add("Secondary_Role");
            keywordNames.Add("Seconds");
            keywordNames.Add("Secret");
            keywordNames.Add("Security_Log");
            keywordNames.Add("Select");
            keywordNames.Add("Self");
            keywordNames.Add("Send");
            keywordNames.Add("Sent");
            keywordNames.Add("Sequence");
            keywordNames.Add("Serializable");
            keywordNames.Add("Server");
            keywordNames.Add("Server_Memory_Change");
            keywordNames.Add("Server_Object_Change_Group");
            keywordNames.Add("Server_Object_Ownership_Change_Group");
            keywordNames.Add("Server_Object_Permission_Change_Group");
            keywordNames.Add("Server_Operation_Group");
            keywordNames.Add("Server_Permission_Change_Group");
            keywordNames.Add("Server_Principal_Change_Group");
            keywordNames.Add("Server_Principal_Impersonation_Group");
            keywordNames.Add("Server_Role_Member_Change_Group");
            keywordNames.Add("Server_State_Change_Group");
            keywordNames.Add("Service");
            keywordNames.Add("Service_Broker");
            keywordNames.Add("Service_Name");
            keywordNames.Add("Session");
            keywordNames.Add("Session_Timeout");
            keywordNames.Add("Sessions");
            keywordNames.Add("Set");
            keywordNames.Add("SetError");
            keywordNames.Add("Sets");
            keywordNames.Add("Settings");
            keywordNames.Add("Setuser");
            keywordNames.Add("Show_Statistics");
            keywordNames.Add("ShowContig");
            keywordNames.Add("ShowPlan");
            keywordNames.Add("ShowPlan_All");
            keywordNames.Add("ShowPlan_All_For_Query_Compile");
            keywordNames.Add("ShowPlan_Text");
            keywordNames.Add("ShowPlan_Xml");
            keywordNames.Add("ShowPlan_Xml_For_Query_Compile");
            keywordNames.Add("ShowPlan_Xml_Statistics_Profile");
            keywordNames.Add("ShrinkDatabase");
            keywordNames.Add("ShrinkFile");
            keywordNames.Add("Shutdown");
            keywordNames.Add("Sid");
            keywordNames.Add("Signature");
            keywordNames.Add("Simple");
            keywordNames.Add("Single_Blob");
            keywordNames.Add("Single_Clob");
            keywordNames.Add("Single_Nclob");
            keywordNames.Add("Single_User");
            keywordNames.Add("Site");
            keywordNames.Add("Size");
            keywordNames.Add("Skip");
            keywordNames.Add("Snapshot");
            keywordNames.Add("Soap");
            keywordNames.Add("Some");
            keywordNames.Add("Sort_In_Tempdb");
            keywordNames.Add("Sort_Warnings");
            keywordNames.Add("Source");
            keywordNames.Add("Sp_CacheInsert");
            keywordNames.Add("Sp_CacheMiss");
            keywordNames.Add("Sp_CacheRemove");
            keywordNames.Add("Sp_Recompile");
            keywordNames.Add("Sparse");
            keywordNames.Add("Spatial");
            keywordNames.Add("Spatial_Window_Max_Cells");
            keywordNames.Add("Specification");
            keywordNames.Add("Split");
            keywordNames.Add("Sql");
            keywordNames.Add("Sql_StmtRecompile");
            keywordNames.Add("SqlPerf");
            keywordNames.Add("Ssl");
            keywordNames.Add("Ssl_Port");
            keywordNames.Add("Standard");
            keywordNames.Add("StandBy");
            keywordNames.Add("Start");
            keywordNames.Add("Start_Date");
            keywordNames.Add("Started");
            keywordNames.Add("StartLog");
            keywordNames.Add("Startup_State");
            keywordNames.Add("Stat_Header");
            keywordNames.Add("State");
            keywordNames.Add("Statement");
            keywordNames.Add("Static");
            keywordNames.Add("Statistical_Semantics");
            keywordNames.Add("Statistics");
            keywordNames.Add("Statistics_NoRecompute");
            keywordNames.Add("Stats");
            keywordNames.Add("Stats_Stream");
            keywordNames.Add("Status");
            keywordNames.Add("StatusOnly");
            keywordNames.Add("Stop");
            keywordNames.Add("Stop_On_Error");
            keywordNames.Add("StopAt");
            keywordNames.Add("StopAtMark");
            keywordNames.Add("StopBeforeMark");
            keywordNames.Add("StopList");
            keywordNames.Add("StopLog");
            keywordNames.Add("Stopped");
            keywordNames.Add("Subject");
            keywordNames.Add("Subscribe");
            keywordNames.Add("Subscription");
            keywordNames.Add("Successful_Login_Group");
            keywordNames.Add("Supported");
            keywordNames.Add("Suspend");
            keywordNames.Add("Switch");
            keywordNames.Add("Symmetric");
            keywordNames.Add("Synonym");
            keywordNames.Add("System");
            keywordNames.Add("Table");
            keywordNames.Add("TableResults");
            keywordNames.Add("TableSample");
            keywordNames.Add("TabLock");
            keywordNames.Add("TabLockx");
            keywordNames.Add("Take");
            keywordNames.Add("Tape");
            keywordNames.Add("Target");
            keywordNames.Add("Target_Recovery_Time");
            keywordNames.Add("Tb");
            keywordNames.Add("Tcp");
            keywordNames.Add("Text");
            keywordNames.Add("Textimage_On");
            keywordNames.Add("TextSize");
            keywordNames.Add("Then");
            keywordNames.Add("Throw");
            keywordNames.Add("Ties");
            keywordNames.Add("Time");
            keywordNames.Add("TimeOut");
            keywordNames.Add("Timer");
            keywordNames.Add("To");
            keywordNames.Add("Top");
            keywordNames.Add("Torn_Page_Detection");
            keywordNames.Add("Trace");
            keywordNames.Add("Trace_Change_Group");
            keywordNames.Add("Trace_File_Close");
            keywordNames.Add("TraceOff");
            keywordNames.Add("TraceOn");
            keywordNames.Add("TraceStatus");
            keywordNames.Add("Track_Causality");
            keywordNames.Add("Track_Columns_Updated");
            keywordNames.Add("Tracking");
            keywordNames.Add("Tran");
            keywordNames.Add("Transaction");
            keywordNames.Add("Transfer");
            keywordNames.Add("Transform_Noise_Words");
            keywordNames.Add("Trigger");
            keywordNames.Add("Triple_Des");
            keywordNames.Add("Triple_Des_3key");
            keywordNames.Add("Truncate");
            keywordNames.Add("Truncate_Only");
            keywordNames.Add("TruncateOnly");
            keywordNames.Add("Trustworthy");
            keywordNames.Add("Try");
            keywordNames.Add("Try_Convert");
            keywordNames.Add("Try_Parse");
            keywordNames.Add("Tsql");
            keywordNames.Add("Two_Digit_Year_Cutoff");
            keywordNames.Add("Type");
            keywordNames.Add("Type_Warning");
            keywordNames.Add("UnBind_Default");
            keywordNames.Add("UnBind_Rule");
            keywordNames.Add("Unbounded");
            keywordNames.Add("UnChecked");
            keywordNames.Add("UnCommitted");
            keywordNames.Add("Undefined");
            keywordNames.Add("Union");
            keywordNames.Add("Unique");
            keywordNames.Add("Unknown");
            keywordNames.Add("Unlimited");
            keywordNames.Add("Unload");
            keywordNames.Add("Unlock");
            keywordNames.Add("UnpinTable");
            keywordNames.Add("Unpivot");
            keywordNames.Add("Unsafe");
            keywordNames.Add("Update");
            keywordNames.Add("Update_Statistics");
            keywordNames.Add("UpdateText");
            keywordNames.Add("UpdateUsage");
            keywordNames.Add("UpdLock");
            keywordNames.Add("Use");
            keywordNames.Add("Used");
            keywordNames.Add("User");
            keywordNames.Add("User_Error_Message");
            keywordNames.Add("UserConfigurable_0");
            keywordNames.Add("UserConfigurable_1");
            keywordNames.Add("UserConfigurable_2");
            keywordNames.Add("UserConfigurable_3");
            keywordNames.Add("UserConfigurable_4");
            keywordNames.Add("UserConfigurable_5");
            keywordNames.Add("UserConfigurable_6");
            keywordNames.Add("UserConfigurable_7");
            keywordNames.Add("UserConfigurable_8");
            keywordNames.Add("UserConfigurable_9");
            keywordNames.Add("UserOptions");
            keywordNames.Add("Using");
            keywordNames.Add("Valid_Xml");
            keywordNames.Add("Validation");
            keywordNames.Add("Value");
            keywordNames.Add("Values");
            keywordNames.Add("Varying");
            keywordNames.Add("VerifyOnly");
            keywordNames.Add("Version");
            keywordNames.Add("View");
            keywordNames.Add("View_Metadata");
            keywordNames.Add("Views");
            keywordNames.Add("Visibility");
            keywordNames.Add("WaitFor");
            keywordNames.Add("WebMethod");
            keywordNames.Add("Well_Formed_Xml");
            keywordNames.Add("When");
            keywordNames.Add("Where");
            keywordNames.Add("While");
            keywordNames.Add("Windows");
            keywordNames.Add("With");
            keywordNames.Add("Within");
            keywordNames.Add("Without");
            keywordNames.Add("Witness");
            keywordNames.Add("Work");
            keywordNames.Add("WorkLoad");
            keywordNames.Add("Write");
            keywordNames.Add("WriteText");
            keywordNames.Add("Wsdl");
            keywordNames.Add("Xact_Abort");
            keywordNames.Add("Xlock");
            keywordNames.Add("Xmax");
            keywordNames.Add("Xmin");
            keywordNames.Add("Xml");
            keywordNames.Add("XmlData");
            keywordNames.Add("XmlNameSpaces");
            keywordNames.Add("XmlSchema");
            keywordNames.Add("Xquery_Static_Type");
            keywordNames.Add("Xsinil");
            keywordNames.Add("Ydm");
            keywordNames.Add("Ymax");
            keywordNames.Add("Ymd");
            keywordNames.Add("Ymin");
        }

        /// <summary>
        /// Adds the table hint names and sorts them for the BinarySearch in IsTableHint.
        /// IsTableHint only answers yes or no and never returns an entry, so the upper-case
        /// spelling here is never handed back to a caller.
        /// </summary>
        private static void InitializeTableHints()
        {
            tableHints.Add("FASTFIRSTROW");
            tableHints.Add("HOLDLOCK");
            tableHints.Add("NOLOCK");
            tableHints.Add("PAGLOCK");
            tableHints.Add("READCOMMITTED");
            tableHints.Add("READPAST");
            tableHints.Add("READUNCOMMITTED");
            tableHints.Add("REPEATABLEREAD");
            tableHints.Add("ROWLOCK");
            tableHints.Add("SERIALIZABLE");
            tableHints.Add("TABLOCK");
            tableHints.Add("TABLOCKX");
            tableHints.Add("UPDLOCK");
            tableHints.Add("XLOCK");
            tableHints.Add("NOEXPAND");
            tableHints.Add("KEEPIDENTITY");
            tableHints.Add("KEEPDEFAULTS");
            tableHints.Add("IGNORE_CONSTRAINTS");
            tableHints.Add("IGNORE_TRIGGERS");
            tableHints.Add("NOWAIT");
            tableHints.Add("READCOMMITTEDLOCK");
            tableHints.Add("FORCESEEK");
            tableHints.Add("FORCESCAN");
            // Sorting after the last Add keeps the list ordered for BinarySearch. Any new hint has
            // to be added before this call.
            tableHints.Sort(CaseInsensitiveComparer.Instance);
        }

        /// <summary>
        /// Adds the data type words returned by GetTypeCamelCaseName. The list is not sorted and
        /// its lookups are linear, so the alphabetical order here is only for readability.
        /// </summary>
        private static void InitializeTypeNames()
        {
            typeNames.Add("BigInt");
            typeNames.Add("Binary");
            typeNames.Add("Bit");
            typeNames.Add("Char");
            typeNames.Add("Character");
            typeNames.Add("Content");
            typeNames.Add("Cursor");
            typeNames.Add("Date");
            typeNames.Add("DateTime");
            // DateTime2 is its own entry, and the digit is matched as part of the word. So
            // 'datetime2' returns 'DateTime2', while 'datetime' matches the earlier entry and
            // returns 'DateTime'.
            typeNames.Add("DateTime2");
            typeNames.Add("DateTimeOffset");
            typeNames.Add("Dec");
            typeNames.Add("Decimal");
            typeNames.Add("Document");
            typeNames.Add("Double");
            typeNames.Add("Float");
            typeNames.Add("HierarchyId");
            typeNames.Add("Image");
            typeNames.Add("Int");
            typeNames.Add("Integer");
            typeNames.Add("Money");
            typeNames.Add("National");
            typeNames.Add("NChar");
            typeNames.Add("NText");
            typeNames.Add("Numeric");
            // 'NVarchar' is the stored spelling, so 'nvarchar' returns 'NVarchar' with a
            // lower-case c. functionNames holds 'NVarChar' instead, so the two getters return
            // different casings for the same word.
            typeNames.Add("NVarchar");
            typeNames.Add("Precision");
            typeNames.Add("Real");
            typeNames.Add("RowVersion");
            typeNames.Add("SmallDateTime");
            typeNames.Add("SmallInt");
            typeNames.Add("SmallMoney");
            typeNames.Add("Sql_Variant");
            typeNames.Add("Table");
            typeNames.Add("Text");
            typeNames.Add("Time");
            typeNames.Add("Timestamp");
            typeNames.Add("TinyInt");
            typeNames.Add("UniqueIdentifier");
            typeNames.Add("VarBinary");
            typeNames.Add("VarChar");
            typeNames.Add("Varying");
            typeNames.Add("Xml");
        }

    }
}
