/*
 * Splits T-SQL script lines into tags, maps tags to SQLKeyword values, and converts literal values
 * into CLR and SQL Server types. ExtractTags drives the tokenizing. With a SQLParserHelpersState
 * it first checks whether an open string literal carries over from earlier lines. It then
 * repeatedly asks FindKeywordTag for the longest keyword at the current position, and otherwise
 * cuts the text at the next single-character operator delimiter. OperatorsLookup and
 * KeywordsLookup feed lazily built tables for case-insensitive, reverse and data-type lookup, all
 * held in static fields shared by every caller. GetDataType splits a type name such as varchar(20)
 * into a keyword and a length, which ConvertValue then uses to coerce a value, with date parsing
 * falling back on a large generated list of format patterns.
 */
using SelsaRen.Common.DataScriptLoader.Parser;
using SelsaRen.Common.ScriptData.Parser;
using Microsoft.SqlServer.Types;

using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text;

namespace SelsaRen.Common.DataScriptLoader
{
    /// <summary>
    /// All members are static. The derived lookup tables and the tag cache of FindKeywordTag are
    /// shared by the whole process and are built on first read, so editing KeywordsLookup or
    /// OperatorsLookup after any derived table has been read leaves that table stale.
    /// </summary>
    public static class SQLParserHelpers
    {
        /// <summary>
        /// Converts string to operator, keyword or data-type
        /// </summary>
        public static Dictionary<string, SQLKeyword> OperatorsLookup = new Dictionary<string, SQLKeyword>()
        {
            {Environment.NewLine, SQLKeyword.NEWLINE},
            {"--", SQLKeyword.INLINE_COMMENT},
            {"/*", SQLKeyword.BEGIN_MULTILINE_COMMENT},
            {"*/", SQLKeyword.END_MULTILINE_COMMENT},
            {" ", SQLKeyword.WHITESPACE},
            {";", SQLKeyword.SEMICOLON},
            {":", SQLKeyword.COLON},
            {",", SQLKeyword.COMMA},
            {".", SQLKeyword.FULL_STOP},
            {"_", SQLKeyword.UNDERSCORE},
            {"'", SQLKeyword.APOSTROPHE},
            {"\"", SQLKeyword.QUOTATION_MARK},
            {"(", SQLKeyword.LEFT_PARENTHESIS},
            {")", SQLKeyword.RIGHT_PARENTHESIS},
            {"[", SQLKeyword.LEFT_SQUARE_BRACKET},
            {"]", SQLKeyword.RIGHT_SQUARE_BRACKET},
            {"=", SQLKeyword.EQUALS},
            {"@", SQLKeyword.POINTER},
            {"+", SQLKeyword.PLUS},
            {"-", SQLKeyword.MINUS},
            {"*", SQLKeyword.MUL},
            {"&", SQLKeyword.AND},
            {"/", SQLKeyword.DIV},
            {"|", SQLKeyword.OR},
            {"E", SQLKeyword.EXPONENT},
        };

        public static char[] OperatorsLookupDelimers
        {
            get
            {
                if (m_operatorsLookupDelimers == null)
                {
                    m_operatorsLookupDelimers =
                        OperatorsLookup.Keys.Where(w => w.Length < 2)
                        .Select(s => Convert.ToChar(s))
                        .ToArray();
                }
                return m_operatorsLookupDelimers;
            }
        }
        /// <summary>
        /// Cache behind OperatorsLookupDelimers; it stays null until the getter first runs.
        /// </summary>
        private static char[] m_operatorsLookupDelimers;

        /// <summary>
        /// Converts string to keyword
        /// </summary>
        public static Dictionary<string, SQLKeyword> KeywordsLookup = new Dictionary<string, SQLKeyword>
        {
            {"GO", SQLKeyword.GO},
            {"EXEC", SQLKeyword.EXEC},
            {"EXECUTE", SQLKeyword.EXEC},
            {"INSERT", SQLKeyword.INSERT},
            {"INTO", SQLKeyword.INTO},
            {"VALUES", SQLKeyword.VALUES},
            {"UPDATE", SQLKeyword.UPDATE},
            {"SET", SQLKeyword.SET},
            {"WHERE", SQLKeyword.WHERE},
            {"DECLARE", SQLKeyword.DECLARE},
            {"SELECT", SQLKeyword.SELECT},
            {"FROM", SQLKeyword.FROM},
            {"UPDATETEXT", SQLKeyword.UPDATETEXT},
            {"WRITE", SQLKeyword.WRITE},
            {"ON", SQLKeyword.ON},
            {"OFF", SQLKeyword.OFF},
            {"NULL", SQLKeyword.NULL},
            {"TRUE", SQLKeyword.TRUE},
            {"FALSE", SQLKeyword.FALSE},
            {"CAST", SQLKeyword.CAST},
            {"CONVERT", SQLKeyword.CONVERT},
            {"AS", SQLKeyword.AS},
            {"N'", SQLKeyword.PREFIX_UNICODE_STRING},
            {"0x", SQLKeyword.PREFIX_BINARY_CONSTANT},
            {"$", SQLKeyword.PREFIX_MONEY_CONSTANT},
            {"bigint", SQLKeyword.DT_bigint},
            {"bit", SQLKeyword.DT_bit},
            {"decimal", SQLKeyword.DT_decimal},
            {"int", SQLKeyword.DT_int},
            {"money", SQLKeyword.DT_money},
            {"numeric", SQLKeyword.DT_numeric},
            {"smallint", SQLKeyword.DT_smallint},
            {"smallmoney", SQLKeyword.DT_smallmoney},
            {"tinyint", SQLKeyword.DT_tinyint},
            {"float", SQLKeyword.DT_float},
            {"real", SQLKeyword.DT_real},
            {"date", SQLKeyword.DT_date},
            {"datetime2", SQLKeyword.DT_datetime2},
            {"datetime", SQLKeyword.DT_datetime},
            {"datetimeoffset", SQLKeyword.DT_datetimeoffset},
            {"smalldatetime", SQLKeyword.DT_smalldatetime},
            {"time", SQLKeyword.DT_time},
            {"char", SQLKeyword.DT_char},
            {"text", SQLKeyword.DT_text},
            {"varchar", SQLKeyword.DT_varchar},
            {"nchar", SQLKeyword.DT_nchar},
            {"nvarchar", SQLKeyword.DT_nvarchar},
            {"ntext", SQLKeyword.DT_ntext},
            {"binary", SQLKeyword.DT_binary},
            {"image", SQLKeyword.DT_image},
            {"varbinary", SQLKeyword.DT_varbinary},
            {"timestamp", SQLKeyword.DT_timestamp},
            {"hierarchyid", SQLKeyword.DT_hierarchyid},
            {"sql_variant", SQLKeyword.DT_sql_variant},
            {"uniqueidentifier", SQLKeyword.DT_uniqueidentifier},
            {"xml", SQLKeyword.DT_xml},
            {"geography", SQLKeyword.DT_geography},
            {"geometry", SQLKeyword.DT_geometry},
            {"geometry::STGeomFromText", SQLKeyword.GEOM_STGeomFromText},
            {"geography::STGeomFromText", SQLKeyword.GEOG_STGeomFromText},
            {"geometry::STPointFromText", SQLKeyword.GEOM_STPointFromText},
            {"geography::STPointFromText", SQLKeyword.GEOG_STPointFromText},
            {"hierarchyid::Parse", SQLKeyword.HIERARCHYID_Parse},
            {"IDENTITY_INSERT", SQLKeyword.IDENTITY_INSERT},
            {"CONTENT", SQLKeyword.CONTENT},
            {"DOCUMENT", SQLKeyword.DOCUMENT},

        };

        /// <summary>
        /// Re-keys KeywordsLookup in upper case so GetKeyword can match a tag regardless of case;
        /// for example, the tag varchar becomes VARCHAR and finds DT_varchar. It is built once on
        /// first read. Add throws if two KeywordsLookup keys differ only in case, so keys must stay
        /// unique after uppercasing.
        /// </summary>
        public static Dictionary<string, SQLKeyword> KeywordsLookupUpper
        {
            get
            {
                if (m_keywordsLookupUpper == null)
                {
                    m_keywordsLookupUpper = new Dictionary<string, SQLKeyword>();
                    foreach (KeyValuePair<string, SQLKeyword> item in KeywordsLookup)
                    {
                        m_keywordsLookupUpper.Add(item.Key.ToUpper(), item.Value);
                    }
                }
                return m_keywordsLookupUpper;
            }
        }
        private static Dictionary<string, SQLKeyword> m_keywordsLookupUpper;

        /// <summary>
        /// Maps a keyword or operator back to its text for GetStringValue and GetStringNameValue.
        /// Keyword strings are added first, and only the first string met for a keyword is kept, so
        /// a keyword with two spellings, such as EXEC and EXECUTE, gets back only one of them.
        /// Operators are then added with a plain Add, so an SQLKeyword that appears in both tables
        /// would throw here.
        /// </summary>
        public static Dictionary<SQLKeyword, string> KeywordsOperatorsReverseLookup
        {
            get
            {
                if (m_keywordsOperatorsReverseLookup == null)
                {
                    m_keywordsOperatorsReverseLookup = new Dictionary<SQLKeyword, string>();
                    foreach (KeyValuePair<string, SQLKeyword> item in KeywordsLookup)
                    {
                        if(!m_keywordsOperatorsReverseLookup.ContainsKey(item.Value))
                        {
                            m_keywordsOperatorsReverseLookup.Add(item.Value, item.Key);
                        }
                    }
                    foreach (KeyValuePair<string, SQLKeyword> item in OperatorsLookup)
                    {
                        m_keywordsOperatorsReverseLookup.Add(item.Value, item.Key);
                    }
                }
                return m_keywordsOperatorsReverseLookup;
            }
        }
        private static Dictionary<SQLKeyword, string> m_keywordsOperatorsReverseLookup;

        /// <summary>
        /// Holds only the data-type entries of KeywordsLookup, keyed in lower case (for example
        /// varchar to DT_varchar). Entries are chosen by their enum member name starting with DT_.
        /// The scoped function names such as geometry::STGeomFromText map to members without that
        /// prefix and so stay out. GetDataType searches this table.
        /// </summary>
        public static Dictionary<string, SQLKeyword> KeywordsLookupData
        {
            get
            {
                if (m_keywordsLookupData == null)
                {
                    m_keywordsLookupData = new Dictionary<string, SQLKeyword>();
                    foreach (KeyValuePair<string, SQLKeyword> item in KeywordsLookup)
                    {
                        if (item.Value.ToString().StartsWith(DATA_TYPE_NAME_PREFIX))
                        {
                            m_keywordsLookupData.Add(item.Key.ToLower(), item.Value);
                        }
                    }
                }
                return m_keywordsLookupData;
            }
        }
        private static Dictionary<string, SQLKeyword> m_keywordsLookupData;

        /// <summary>
        /// The names SQL Server is not case sensitive - lowercase and uppercase characters are treated as the same. TSQL formats were agnostic regarding caps.
        /// </summary>
        public const bool NAMES_CASE_SENSITIVE = false;

        /// <summary>
        /// Every data-type enum member name must start with this prefix. KeywordsLookupData selects
        /// entries by it, and ConvertValue strips it to name the type in error messages (DT_tinyint
        /// gives tinyint).
        /// </summary>
        public const string DATA_TYPE_NAME_PREFIX = "DT_";

        /// <summary>
        /// ConvertValue uses this length for char, nchar, varchar, nvarchar, binary and varbinary
        /// when no length is given, so a varchar without a length keeps at most 30 characters.
        /// </summary>
        public const int DEFAULT_CONVERSION_LENGTH = 30;
        /// <summary>
        /// Upper bounds for a parsed length in ConvertValue. The 8000 cap applies to char, varchar,
        /// binary and varbinary, and the 4000 cap below applies to nchar and nvarchar. A larger
        /// requested length is silently lowered to the cap.
        /// </summary>
        public const int DEFAULT_MAX_CHAR_LENGTH = 8000;
        public const int DEFAULT_MAX_NCHAR_LENGTH = 4000;
        public const int MAX_NTEXT_LENGTH = 2147483646;

        /// <summary>
        /// Split text by operator separators and returns it as array of tags.
        /// For example: "SELECT [name],123 FROM t" will be split into: {"SELECT", " ", "[", "name", "]", ",", "123", " ", "FROM", " ", "t"}
        /// </summary>
        /// <param name="lineOriginal">A statement line 'ref' to mark the multi liners, also need a diff line for native parser analysis</param>
        /// <param name="keywords">Keywords</param>
        /// <param name="state">For state 'ref' of input text and output text</param>
        /// <returns>Tags, might lack quotes if were not closed (Eg. "here''s unclosed")</returns>
        public static List<string> ExtractTags(ref string lineOriginal, List<string> keywords, SQLParserHelpersState state = null)
        {
            // line is the working copy that shrinks as tags are cut from its front. lineOriginal
            // is rewritten only at the end, after several lines have been joined for a multi-line
            // literal.
            string line = lineOriginal;

            if (line == null)
                throw new ArgumentNullException("The input text is missing.");

            // A 0x tag sets isHexValue, and it is cleared once the next plain run of text has been
            // cut. While it is set, neither a keyword E nor the E delimiter splits the digits, so
            // 0x1E2, gives 0x, then 1E2, then the comma.
            bool isHexValue = false;
            // isInsideBracket is true between [ and ], where E is likewise not a delimiter. When
            // no keyword matches, a bracketed name such as [Ref] therefore stays whole instead of
            // being cut before its e.
            bool isInsideBracket = false;
            List<string> tags = new List<string>();
            string tagTemp = "";

            // fullLine keeps the untouched input so the multi-line helpers can store or join the
            // whole line even after line has been consumed.
            string fullLine = line;
            #region Check if unqouted tag is started from previous line
            // With a state object this call may consume the whole line. While a literal from an
            // earlier line is still open, or when this line opens one it does not close, line
            // becomes empty and no tags are produced. When the literal closes, line becomes all
            // collected lines joined together, and that joined text is what gets tokenized here.
            processMultilineString1(ref tags, state, tagTemp, ref line, fullLine);
            #endregion

            #region Parse the line
            while (!string.IsNullOrEmpty(line))
            {
                // A \n at the current position is emitted as its own one-character tag without
                // consulting the keyword list.
                if (line.StartsWith("\n"))
                {
                    tags.Add("\n");
                    line = line.Substring(1);
                }
                else
                {
                    // Tag is a fragment of string, the text before the first operator of defined operator delimiters.
                    // Operator delimiters should be added to OperatorsLookup
                    string keyword = FindKeywordTag(line, keywords);
                    // FindKeywordTag may return E or e as a keyword. After 0x that letter is a hex
                    // digit, so the match is dropped and the text falls through to the plain-text
                    // branch below.
                    if (isHexValue)
                    {
                        if (keyword == "E" || keyword == "e")
                        {
                            keyword = null;
                        }
                    }
                    if (keyword != null)
                    {
                        // The keyword's length decides the cut, but the text is taken from line,
                        // so the tag keeps the input's casing: select yields select, not SELECT.
                        tagTemp = line.Substring(0, keyword.Length);
                        line = line.Substring(keyword.Length);

                        // An opening ' or N' hands the rest of the line to processMultilineString.
                        // That method emits the opening quote, the content and the closing quote
                        // as separate tags and leaves line positioned after the closing quote; an
                        // unclosed literal empties line instead.
                        if (tagTemp == "\'" || tagTemp.ToUpper() == "N\'")
                        {
                            processMultilineString(ref tags, state, tagTemp, ref line, fullLine);
                        }
                        else if (tagTemp == "--")
                        {
                            // Inline comments are consumed and are not added to tags. When a
                            // newline follows, the comment ends after it, so the newline is
                            // swallowed together with the comment.
                            int inlineCommentEndIndex = line.IndexOf('\n');
                            if (inlineCommentEndIndex >= 0)
                            {
                                tagTemp = tagTemp + line.Substring(0, inlineCommentEndIndex + 1);
                                line = line.Substring(inlineCommentEndIndex + 1);
                            }
                            else
                            {
                                tagTemp = string.Format("{0}{1}", tagTemp, line);
                                inlineCommentEndIndex = tagTemp.IndexOf("*/");
                                if (inlineCommentEndIndex >= 0)
                                {
                                    tags.Add("*/");
                                    line = tagTemp.Substring(inlineCommentEndIndex + "*/".Length);
                                }
                                else
                                {
                                    line = "";
                                }
                            }
                        }
                        //Hex value
                        else if (tagTemp.ToLower() == "0x")
                        {
                            // Records that hex digits follow, which changes how E is treated until
                            // the next plain text run is cut.
                            isHexValue = true;
                            tags.Add(tagTemp);
                        }
                        else if (tagTemp.ToLower() == "[")
                        {
                            // Square brackets are emitted as tags like other operators but also
                            // switch isInsideBracket. Nesting is not counted, so the first ] ends
                            // bracketed mode.
                            isInsideBracket = true;
                            tags.Add(tagTemp);
                        }
                        else if (tagTemp.ToLower() == "]")
                        {
                            isInsideBracket = false;
                            tags.Add(tagTemp);
                        }
                        else
                        {
                            tags.Add(tagTemp);
                        }
                    }
                    else
                    {
                        // When no keyword matches at this position, the text up to the next
                        // delimiter becomes one tag; for example, name] gives the tag name and
                        // leaves ] for the next round.
                        int nextTagIndex = -1;
                        // Inside a hex value or square brackets E is not an operator delimiter
                        if (!isHexValue && !isInsideBracket)
                        {
                            nextTagIndex = line.ToUpper().IndexOfAny(OperatorsLookupDelimers);
                        }
                        else
                        {
                            //remove E and e from delimiter
                            List<char> list = OperatorsLookupDelimers.ToList();
                            // This reduced list is used only inside a hex value or brackets.
                            // Removing E keeps digits such as 1E2, and names inside [ ], in one
                            // piece.
                            list.Remove('E');
                            list.Remove('e');
                            nextTagIndex = line.ToUpper().IndexOfAny(list.ToArray());
                        }
                        // An index of 0 (a delimiter at the very start) or -1 (no delimiter at
                        // all) makes the rest of the line a single tag, which ends the loop. Only
                        // a positive index cuts off a prefix and clears isHexValue.
                        if (nextTagIndex > 0)
                        {
                            tagTemp = line.Substring(0, nextTagIndex);
                            tags.Add(tagTemp);
                            line = line.Substring(nextTagIndex);
                            isHexValue = false;
                        }
                        else
                        {
                            tagTemp = line;
                            line = "";
                            tags.Add(tagTemp);
                        }
                    }
                }
            }
            #endregion
            // Once a multi-line literal has closed, state.Line holds all the joined lines. That
            // text is written back through lineOriginal so the caller sees the full statement the
            // returned tags belong to, and the state's line buffer and counter are reset for the
            // next statement.
            if (state != null && !state.IsUnquotedTag && state.Line != null)
            {
                lineOriginal = state.Line;
                state.Line = null;
                state.LineCount = 0;
            }

            return tags;
        }

        /// <summary>
        /// Scans for keywords, operators or data-types in line. If keyword has been found then return it.
        /// </summary>
        /// <param name="line">Trimmed line.</param>
        /// <param name="keywords">List of sorted keywords.</param>
        /// <returns>Keywords are treated as case insensitive</returns>
        private static string FindKeywordTag(string line, List<string> keywords)
        {
            //Use caching
            if (!m_tagCacheDictionary.ContainsKey(keywords))
            {
                // The cache is keyed by the List instance itself, because List does not override
                // equality. Each distinct list object therefore gets its own cache, and a list
                // must not be changed after its first use here, or stale candidates are returned.
                m_tagCacheDictionary.Add(keywords, new Dictionary<char, List<string>>());
            }
            var tagListDictionary = m_tagCacheDictionary[keywords];
            // line must be non-empty, which the loop condition in ExtractTags guarantees. Buckets
            // are keyed by the exact first char, and each bucket holds every keyword whose first
            // char matches it ignoring case. As a result, s and S get separate buckets with the
            // same contents, each built only once.
            var firstChar = line[0];
            if (!tagListDictionary.ContainsKey(firstChar))
            {
                tagListDictionary.Add(firstChar, new List<string>());
                foreach (var item in keywords)
                {
                    if (string.Compare(firstChar.ToString(), item[0].ToString(), StringComparison.InvariantCultureIgnoreCase) == 0)
                        tagListDictionary[firstChar].Add(item);
                }
            }
            // Keeps the bucket's keywords that line starts with, ignoring case, and returns the
            // longest survivor, or null when none survives. For datetime2 followed by a space, the
            // candidates date, datetime and datetime2 reduce to datetime2 through the delimiter
            // rule below.
            return tagListDictionary[firstChar].Where(s =>
            {
                var ret = true;
                ret = line.StartsWith(s, StringComparison.InvariantCultureIgnoreCase);
                // A multi-character word must be followed by a delimiter so that it is not found
                // inside a longer word; this is why datetime is not matched inside datetime2. N',
                // 0x and -- are prefixes that may run straight into the following text, so they
                // skip this check. A line that ends exactly with the keyword, and any
                // single-character operator, also skip it.
                if (ret && s.Length > 1 && s != "N'" && s != "0x" && s != "--" && line.Length>s.Length)
                {
                    // FirstOrDefault yields the char '\0' when the next character is not a
                    // delimiter, hence the comparison with 0.
                    var delimiter = OperatorsLookupDelimers.FirstOrDefault(tDel => line[s.Length] == tDel);
                    ret &= delimiter != 0;
                }
                return ret;
            }).OrderByDescending(o => o.Length).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Maps a keyword list, then the first char of the scanned text, to the keywords that can
        /// start there. It grows by one bucket per new first char and is never cleared.
        /// </summary>
        private static Dictionary<List<string>, Dictionary<char, List<string>>> m_tagCacheDictionary =
            new Dictionary<List<string>, Dictionary<char, List<string>>>();

        /// <summary>
        /// Will check if text has ended (closing ' is found as unquoted ')
        /// </summary>
        private static void processMultilineString1(ref List<string> tags, SQLParserHelpersState state, string lastTag, ref string line, string lineFull)
        {
            if (state == null)
            {
                //it's context call, state will be handled later
                return;
            }
            //skip comment lines
            if (!state.IsUnquotedTag && line.Trim().StartsWith("--"))
            {
                // When no literal is open, a line that starts with -- is left to the normal
                // tokenizing path without touching the state.
                return;
            }
            #region Check for odd number of ' in order to ...
            // Doubled quotes '' are escapes inside a literal and must not switch the quoted state.
            // The list is thinned so that a position directly after the previous one is not kept
            // as a separate pair, because it shares a quote with it, as in '''.
            var doubleIndexes = line.IndexOfAll("''", 0);
            //Remove double quotes
            List<int> rDoubleIndexes = new List<int>();
            if(doubleIndexes.Length >0)
            {
                rDoubleIndexes.Add(doubleIndexes[0]);
            }
            for (int i = 1; i < doubleIndexes.Length; i++)
            {
                if(doubleIndexes[i-1]+1 == doubleIndexes[i])
                {
                    i++;
                }
                else 
                {
                    rDoubleIndexes.Add(doubleIndexes[i]);
                }
            }
            doubleIndexes = rDoubleIndexes.ToArray();
            int[] quoteIndexes = line.IndexOfAll("\'", 0);
            int[] startCommentIndexes = line.IndexOfAll("--", 0);
            int[] startQEOCommentIndexes = line.IndexOfAll("/*", 0);
            int[] endQEOCommentIndexes = line.IndexOfAll("*/", 0);

            // The walk starts from the flags saved in state by earlier lines: still inside a
            // literal, or still inside a block comment.
            bool isUnquote = state.IsUnquotedTag;
            bool isInComment = state.IsInComment;
            bool isInCommentMulti = state.IsInCommentMulti;

            var processList = new List<Tuple<int, int>>();
            Array.ForEach(quoteIndexes, delegate (int v) { processList.Add(new Tuple<int, int>(1, v)); });
            Array.ForEach(startCommentIndexes, delegate (int v) { processList.Add(new Tuple<int, int>(2, v)); });
            Array.ForEach(startQEOCommentIndexes, delegate (int v) { processList.Add(new Tuple<int, int>(3, v)); });
            Array.ForEach(endQEOCommentIndexes, delegate (int v) { processList.Add(new Tuple<int, int>(4, v)); });
            processList.Sort(Comparer<Tuple<int, int>>.Create((t1, t2) => t1.Item2.CompareTo(t2.Item2)));
            foreach (var token in processList)
            {
                var index = token.Item2;
                switch (token.Item1)
                {
                    case 1:
                        // A quote switches the in-literal flag unless it is either quote of a kept
                        // '' pair or lies inside a comment. In x = 'it''s' the outer quotes switch
                        // the flag twice and the pair is skipped, so the line ends outside a
                        // literal.
                        if (!doubleIndexes.Contains(index) && !doubleIndexes.Contains(index - 1)
                            && !isInComment && !isInCommentMulti)
                        {
                            isUnquote = !isUnquote;
                        }
                        break;
                    case 2:
                        if (!isUnquote && !isInComment && !isInCommentMulti)
                        {
                            isInComment = true;
                        }
                        break;
                    case 3:
                        if (!isUnquote && !isInComment && !isInCommentMulti)
                        {
                            isInCommentMulti = true;
                        }
                        break;
                    case 4:
                        if (isInCommentMulti)
                        {
                            isInCommentMulti = false;
                        }
                        break;
                }
            }
            // A line may not end both inside a literal and inside a comment; that combination
            // throws a plain Exception.
            if(isUnquote && (isInComment | isInCommentMulti))
            {
                throw new Exception("Multiline errror");
            }
            #endregion
            // This branch continues a literal opened on an earlier line. While the literal stays
            // open, the line is only buffered in state.Line (joined with Environment.NewLine) and
            // line is emptied, so nothing is tokenized. Once it closes, all buffered lines plus
            // this one become the text ExtractTags tokenizes. state.Line keeps that joined text so
            // ExtractTags can hand it back through lineOriginal.
            if (state.IsUnquotedTag)
            {
                if (isUnquote)
                {
                    //update current state, tag is not done yet, continue
                    state.Line = string.Format("{0}{1}{2}", state.Line, Environment.NewLine, lineFull);
                    state.LineCount++;
                    line = "";
                }
                else
                {
                    //read next line, tag is done
                    line = string.Format("{0}{1}{2}", state.Line, Environment.NewLine, lineFull);
                    state.LineCount++;
                    state.Line = line;
                    state.IsUnquotedTag = false;
                }
            }
            else
            { //find next unquote string and update current state
                // A fresh line that opens a literal without closing it starts buffering and
                // produces no tags yet. For example, a call with INSERT INTO t VALUES ('a returns
                // no tags, and a following call with b') returns the tags of both lines joined.
                if (isUnquote)
                {
                    state.IsUnquotedTag = true;
                    state.Line = lineFull;
                    line = "";
                }
            }
            // Only the block-comment flag is written back to the state; a -- comment always ends
            // with its line.
            state.IsInCommentMulti = isInCommentMulti;
        }
        /// <summary>
        /// Will check if line tags has odd number of ' and line will become tag
        /// </summary>
        private static void processMultilineString(ref List<string> tags, SQLParserHelpersState state, string lastTag, ref string line, string lineFull)
        {
            // Called right after an opening ' or N' has been cut, with line holding the text that
            // follows. The closing quote is the first ' that does not start a '' pair. For it''s',
            // 1) the search jumps over the pair and stops at the quote after s, leaving , 1) in
            // line.
            var doubleIndexes = line.IndexOfAll("''", 0);
            var endIndex = line.IndexOf("'");
            while (endIndex >= 0 && doubleIndexes.Any(a => a == endIndex))
            {
                if (endIndex + 2 > line.Length)
                {
                    endIndex = -1;
                    break;
                }
                endIndex = line.IndexOf("'", endIndex + 2);
            }
            if (endIndex >= 0)
            { //string is closed
                // This branch closes a literal that began on an earlier line. The tags saved in
                // state.Tags are put in front. The element at the saved list's last index, which
                // holds the partial literal when tags started empty, gets a \n plus this line's
                // text up to the quote, and the saved line text is extended. The rest of the line
                // is then tokenized normally.
                if (state != null && state.IsUnquotedTag)
                {
                    tags.AddRange(state.Tags);
                    tags[state.Tags.Count - 1] = string.Format("{0}\n{1}", tags[state.Tags.Count - 1], line.Substring(0, endIndex));
                    tags.Add("'");
                    line = line.Substring(endIndex + 1);
                    state.Tags = null;
                    state.IsUnquotedTag = false;
                    state.Line = string.Format("{0}\n{1}", state.Line, lineFull);
                    return;
                }
                // The literal content is emitted raw, with doubled quotes left as '' rather than
                // unescaped. It sits between the opening tag (' or N' as written) and a closing '
                // tag.
                tags.Add(lastTag);
                tags.Add(line.Substring(0, endIndex));
                tags.Add("'");
                line = line.Substring(endIndex + 1);
            }
            else
            { //string is unclosed (or broken)
                // The literal is still open, so both the saved partial literal and the saved line
                // text grow by this line, joined with \n.
                if (state != null && state.IsUnquotedTag)
                {
                    state.Tags[state.Tags.Count - 1] = string.Format("{0}\n{1}", state.Tags[state.Tags.Count - 1], line);
                    state.Line = string.Format("{0}\n{1}", state.Line, lineFull);
                }
                else
                {
                    // The literal opens here and does not close. Without state, the unclosed
                    // content is returned as an ordinary tag with no closing ' after it. With
                    // state, the tags gathered so far are parked in state.Tags and the caller's
                    // list is replaced by an empty one, so ExtractTags returns no tags for this
                    // line.
                    tags.Add(lastTag);
                    tags.Add(line);
                    if (state != null)
                    {
                        state.Tags = tags;
                        tags = new List<string>();
                        state.IsUnquotedTag = true;
                        state.Line = lineFull;
                    }
                }
                line = "";
            }
        }


        /// <summary>
        /// Rebuilds text from a mix of SQLKeyword values and other objects. Each keyword becomes
        /// its text from KeywordsOperatorsReverseLookup, trimmed; every other object is written
        /// through its ToString. Null conditions give an empty string. For example, dbo, FULL_STOP,
        /// t gives dbo.t. NEWLINE trims to nothing, and a keyword with no reverse entry contributes
        /// nothing.
        /// </summary>
        public static string GetStringValue(object[] conditions, bool ignoreWhiteSpace = true)
        {
            if (conditions == null)
                return "";
            var sb = new StringBuilder();
            foreach (var item in conditions)
            {
                if (item is SQLKeyword)
                {
                    SQLKeyword keyword = (SQLKeyword)item;
                    string text = null;
                    // With ignoreWhiteSpace set (the default), WHITESPACE produces no text;
                    // otherwise it is kept untrimmed as a single space.
                    if (keyword != SQLKeyword.WHITESPACE || !ignoreWhiteSpace)
                    {
                        if (KeywordsOperatorsReverseLookup.ContainsKey(keyword))
                        {
                            text = KeywordsOperatorsReverseLookup[keyword];
                        }
                        //Raw values (added from ContextStates) are stored as is
                        if (keyword != SQLKeyword.WHITESPACE)
                        {
                            text = text != null ? text.Trim() : text;
                        }

                    }
                    sb.AppendFormat("{0}", text);
                }
                else
                    sb.AppendFormat("{0}", item);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Get string text value from ParserEventArgs conditions
        /// </summary>
        /// <returns>None valid word is returned if SourceText received</returns>
        public static string GetStringNameValue(StateChangedEventArgs e, bool ignoreWhiteSpace = true)
        {
            // Joins conditions like GetStringValue, except that every keyword not skipped as
            // whitespace is written as e.SourceText. The looked-up text survives only when it
            // already equals the source text. Non-keyword items are written as they are, and null
            // Conditions give an empty string.
            var conditions = e.Conditions;
            if (conditions == null)
                return "";
            var sb = new StringBuilder();
            foreach (var item in conditions)
            {
                if (item is SQLKeyword)
                {
                    SQLKeyword keyword = (SQLKeyword)item;
                    string text = null;
                    if (keyword != SQLKeyword.WHITESPACE || !ignoreWhiteSpace)
                    {
                        if (KeywordsOperatorsReverseLookup.ContainsKey(keyword))
                        {
                            text = KeywordsOperatorsReverseLookup[keyword];
                        }
                        //Raw values (added from ContextStates) are stored as is
                        if (keyword != SQLKeyword.WHITESPACE)
                        {
                            text = text != null ? text.Trim() : text;
                        }
                        if (string.Compare(text, e.SourceText) != 0)
                        {
                            text = e.SourceText;
                        }

                    }
                    sb.AppendFormat("{0}", text);
                }
                else
                    sb.AppendFormat("{0}", item);
            }
            return sb.ToString();
        }



        /// <summary>
        /// Return data type and its length if any from name input.
        /// </summary>
        /// <param name="name">Data type name with optional length in brackets.</param>
        /// <param name="length">Output of data type length eg. (int) OUT is null, (varchar(20)) OUT is 20, (nvarchar(MAX)) OUT is MAX</param>
        /// <returns>SQLKeyword</returns>
        public static SQLKeyword GetDataType(string name, out string length)
        {
            // A blank or null name throws ArgumentNullException; otherwise the name is trimmed
            // before anything else.
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException("The data type name is missing");
            name = name.Trim();

            // nameOnly is the text before the first (. The type word is that text with surrounding
            // spaces and brackets removed and then lowered, so [VarChar](20) yields varchar.
            var nameOnly = name;
            var nameStr = name;
            var indexL = name.IndexOf("(");
            if (indexL > -1)
            {
                nameOnly = name.Substring(0, indexL);
            }
            //[type] can be used as type eg: SELECT CAST(X as [int])
            nameStr = nameOnly.Trim().TrimStart('[').TrimEnd(']');
            var nameOnlyLow = nameStr.ToLower();
            length = null;
            var type = SQLKeyword.None;
            // With a trailing ) the type word is matched as a prefix, longest key first, so
            // datetime2(7) resolves to datetime2 rather than date or datetime. Without one, the
            // lowered word must be a key exactly; otherwise None is returned and length stays
            // null.
            if (name.EndsWith(")"))
            {
                //when parsing text a new state can start without a space char
                var kw = KeywordsLookupData.OrderByDescending(w => w.Key.Length).FirstOrDefault(w => nameOnlyLow.StartsWith(w.Key));
                if (kw.Value != SQLKeyword.None)
                    type = kw.Value;
            }
            else if (KeywordsLookupData.ContainsKey(nameOnlyLow))
            {
                type = KeywordsLookupData[nameOnlyLow];
            }
            if (type != SQLKeyword.None)
            {
                // length is whatever follows the type word, with outer parentheses and spaces
                // removed. varchar(20) gives 20, decimal(10, 2) gives 10, 2, and nvarchar(MAX)
                // gives MAX. A bare int gives an empty string rather than null.
                string subTag = name.Substring(nameOnly.Length);
                subTag = subTag.Trim().TrimStart('(').TrimEnd(')').Trim();
                length = subTag;
            }

            return type;
        }


        /// <summary>
        /// Coerces a parsed literal or value to the CLR form used for the target data type, where
        /// length is the text GetDataType extracted. A null expression gives null for every type.
        /// String input mostly has its surrounding apostrophes removed by CleanAndTrim before
        /// parsing. Parse failures throw ParserException with a message naming the type, and
        /// unsupported sources or targets throw NotSupportedException. style is read only for xml.
        /// </summary>
        public static object ConvertValue(object expression, SQLKeyword tragetDataType, string length, string style = null)
        {
            if (expression == null)
                return null;
            // typeName is the enum member name without the DT_ prefix; the error messages below
            // use it.
            var typeName = tragetDataType.ToString().Substring(SQLParserHelpers.DATA_TYPE_NAME_PREFIX.Length);
            object value = null;
            switch (tragetDataType)
            {
                // The string path uses long.TryParse with the current culture and does not strip
                // apostrophes. Any other input goes through Convert.ToInt64, which throws on
                // overflow.
                case SQLKeyword.DT_bigint:
                    if (expression is string)
                    {
                        string str = expression as string;
                        long result = 0;
                        if (!long.TryParse(str, out result))
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type bigint.", expression));
                        value = result;
                    }
                    else
                        value = Convert.ToInt64(expression);
                    break;
                // bit becomes the int 1 or 0, not a bool. A string must spell TRUE or FALSE, in
                // any case, once apostrophes are removed. Values accepted by Helpers.IsNumericType
                // are compared as doubles: a negative value throws, zero gives 0, and any positive
                // value, even 0.5, gives 1. A bool maps directly, and any other type leaves the
                // result null.
                case SQLKeyword.DT_bit:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        if (str.ToUpper() == "TRUE")
                            value = 1;
                        else if (str.ToUpper() == "FALSE")
                            value = 0;
                        else
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type bit.", expression));
                    }
                    else if (Helpers.IsNumericType(expression))
                    {
                        double result = Convert.ToDouble(expression);
                        if (result < 0)
                            throw new ParserException(string.Format("Conversion failed when converting the value '{0}' to data type bit.", expression));
                        value = result > 0 ? 1 : 0;
                    }
                    else if (Helpers.IsIntegerType(expression))
                        value = Convert.ToInt64(expression) > 0 ? 1 : 0;
                    else if (expression is bool)
                        value = ((bool)expression) == true ? 1 : 0;
                    break;
                // int, smallint and tinyint share one pattern: remove apostrophes, TryParse with
                // the current culture, and throw ParserException when the text does not fit, so
                // '300' fails for tinyint. Non-string input uses Convert, which throws
                // OverflowException when the value is out of range.
                case SQLKeyword.DT_int:
                    if (expression is string)
                    {
                        string str = (expression as string);
                        str = CleanAndTrim(str);
                        int result = 0;
                        if (!int.TryParse(str, out result))
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type int.", expression));
                        value = result;
                    }
                    else
                        value = Convert.ToInt32(expression);
                    break;
                case SQLKeyword.DT_decimal:
                case SQLKeyword.DT_money:
                case SQLKeyword.DT_numeric:
                case SQLKeyword.DT_smallmoney:
                    if (expression is string)
                    {
                        string str = (expression as string);
                        str = CleanAndTrim(str);
                        decimal result = 0;
                        // NumberStyles.Number with the invariant culture accepts a sign, . as the
                        // decimal point and , as a thousands separator, so 1,234.50 parses to
                        // 1234.50. An exponent such as 1E3, or a currency sign, is rejected.
                        if (!decimal.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
                        {
                            typeName = tragetDataType.ToString().Substring(DATA_TYPE_NAME_PREFIX.Length);
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}.", expression, typeName));
                        }
                        value = result;
                    }
                    else
                        value = Convert.ToDecimal(expression);
                    break;
                case SQLKeyword.DT_smallint:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        short result = 0;
                        if (!short.TryParse(str, out result))
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type smallint.", expression));
                        value = result;
                    }
                    else
                        value = Convert.ToInt16(expression);
                    break;
                case SQLKeyword.DT_tinyint:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        byte result = 0;
                        if (!byte.TryParse(str, out result))
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type tinyint.", expression));
                        value = result;
                    }
                    else
                        value = Convert.ToByte(expression);
                    break;
                case SQLKeyword.DT_float:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        double result = 0;
                        // Unlike the decimal types, float and real accept exponents, so 1.5E3
                        // parses to 1500; thousands separators are allowed too.
                        if (!double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
                        {
                            typeName = tragetDataType.ToString().Substring(DATA_TYPE_NAME_PREFIX.Length);
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}.", expression, typeName));
                        }
                        value = result;
                    }
                    else
                        value = Convert.ToDouble(expression);
                    break;
                case SQLKeyword.DT_real:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        float result = 0;
                        if (!float.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
                        {
                            typeName = tragetDataType.ToString().Substring(DATA_TYPE_NAME_PREFIX.Length);
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}.", expression, typeName));
                        }
                        value = result;
                    }
                    else
                        value = Convert.ToSingle(expression);
                    break;
                // date, datetime2, datetime, smalldatetime and time are all parsed as one DateTime
                // and narrowed afterwards.
                case SQLKeyword.DT_date:
                case SQLKeyword.DT_datetime2:
                case SQLKeyword.DT_datetime:
                case SQLKeyword.DT_smalldatetime:
                case SQLKeyword.DT_time:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        DateTime result = DateTime.MinValue;

                        // Collapsing runs of spaces lets the single-space patterns in
                        // SQLDateTimeFormats match text that was padded with extra spaces.
                        str = ReplaceAllDoubleSpaces(str, " ");
                        bool isParsed = false;
                        // Parsing is attempted in this order. First comes the configured exact
                        // format, when one is set, with its errors ignored. Next is a lenient
                        // invariant-culture TryParse. Last is ParseExact over every generated
                        // T-SQL pattern, and its failure becomes a ParserException carrying the
                        // reason.
                        if (!string.IsNullOrEmpty(SelsaRenDateTimeFormat))
                        {
                            try
                            {
                                result = DateTime.ParseExact(str, SelsaRenDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None);
                                isParsed = true;
                            }
                            catch { }
                        }
                        if (!isParsed && !DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                        {
                            try
                            {
                                result = DateTime.ParseExact(str, SQLDateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                            }
                            catch (Exception ex)
                            {
                                throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}. Reason: {2}", expression, typeName, ex.Message));
                            }
                        }
                        // date keeps only the day, time keeps the time of day down to milliseconds
                        // as a TimeSpan, and the other types keep the full DateTime.
                        switch (tragetDataType)
                        {
                            case SQLKeyword.DT_date:
                                value = result.Date;
                                break;
                            case SQLKeyword.DT_datetimeoffset:
                                value = new DateTimeOffset(result);
                                break;
                            case SQLKeyword.DT_time:
                                value = new TimeSpan(0, result.Hour, result.Minute, result.Second, result.Millisecond);
                                break;
                            default:
                                value = result;
                                break;
                        }
                    }
                    else if (Helpers.IsIntegerType(expression))
                    {
                        // An integer counts days after the 1900 base date. datetime and
                        // smalldatetime accept it, so 2 gives the base plus two days at midnight,
                        // while date, datetime2 and time reject it with a ParserException.
                        long numValue = Convert.ToInt64(expression);
                        switch (tragetDataType)
                        {
                            case SQLKeyword.DT_date:
                            case SQLKeyword.DT_datetime2:
                            case SQLKeyword.DT_datetimeoffset:
                            case SQLKeyword.DT_time:
                                throw new ParserException(string.Format("Explicit conversion from data type int to {0} is not allowed for expression '{1}'. ", typeName, expression));
                            case SQLKeyword.DT_timestamp:
                                value = BitConverter.GetBytes(numValue);
                                break;
                            default:
                                value = new DateTime(1900, 1, 1).Add(TimeSpan.FromDays(numValue));
                                break;
                        }
                    }
                    else if (Helpers.IsRealNumberType(expression))
                    {
                        double numValue = Convert.ToDouble(expression);
                        switch (tragetDataType)
                        {
                            case SQLKeyword.DT_date:
                            case SQLKeyword.DT_datetime2:
                            case SQLKeyword.DT_datetimeoffset:
                            case SQLKeyword.DT_time:
                                throw new ParserException(string.Format("Explicit conversion from data type int to {0} is not allowed for expression '{1}'. ", typeName, expression));
                            case SQLKeyword.DT_timestamp:
                                value = BitConverter.GetBytes(numValue);
                                break;
                            default:
                                // A real number adds fractional days, so 1.5 gives the base plus
                                // one day and twelve hours.
                                var ticks = TimeSpan.FromDays(numValue);
                                value = new DateTime(1900, 1, 1).Add(ticks);
                                break;
                        }
                    }
                    else if (expression is DateTime)
                        value = (DateTime)expression;
                    else if (expression is TimeSpan)
                        value = (TimeSpan)expression;
                    else
                        throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}.", expression, typeName));
                    break;
                // timestamp is kept as bytes. Hex text, with an optional lowercase 0x prefix, goes
                // through Helpers.HexStringToByteArray. An integer becomes the 8 bytes of a long
                // in machine byte order, and a real number becomes the 8 bytes of a double wrapped
                // in SqlBinary.
                case SQLKeyword.DT_timestamp:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        if (str.StartsWith("0x"))
                            str = str.Substring(2);
                        value = Helpers.HexStringToByteArray(str);
                    }
                    else if (Helpers.IsIntegerType(expression))
                    {
                        long numValue = Convert.ToInt64(expression);
                        switch (tragetDataType)
                        {
                            case SQLKeyword.DT_date:
                            case SQLKeyword.DT_datetime2:
                            case SQLKeyword.DT_datetimeoffset:
                            case SQLKeyword.DT_time:
                                throw new ParserException(string.Format("Explicit conversion from data type int to {0} is not allowed for expression '{1}'. ", typeName, expression));
                            case SQLKeyword.DT_timestamp:
                                value = BitConverter.GetBytes(numValue);
                                break;
                            default:
                                var ticks = TimeSpan.FromDays(numValue);
                                value = new DateTime(1900, 1, 1).Add(ticks);
                                break;
                        }
                    }
                    else if (Helpers.IsRealNumberType(expression))
                    {
                        double numValue = Convert.ToDouble(expression);
                        switch (tragetDataType)
                        {
                            case SQLKeyword.DT_date:
                            case SQLKeyword.DT_datetime2:
                            case SQLKeyword.DT_datetimeoffset:
                            case SQLKeyword.DT_time:
                                throw new ParserException(string.Format("Explicit conversion from data type int to {0} is not allowed for expression '{1}'. ", typeName, expression));
                            case SQLKeyword.DT_timestamp:
                                value = new System.Data.SqlTypes.SqlBinary(BitConverter.GetBytes(numValue));
                                break;
                            default:
                                var ticks = TimeSpan.FromDays(numValue);
                                value = new DateTime(1900, 1, 1).Add(ticks);
                                break;
                        }
                    }
                    else
                        throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}.", expression, typeName));
                    break;
                // datetimeoffset first tries a lenient invariant parse and then the patterns in
                // SQLDateTimeOffsetFormats. Numbers are rejected and a DateTimeOffset passes
                // through. Any other type, including a DateTime, throws ParserException.
                case SQLKeyword.DT_datetimeoffset:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        str = ReplaceAllDoubleSpaces(str, " ");
                        DateTimeOffset result = DateTimeOffset.MinValue;
                        if (!DateTimeOffset.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                        {
                            try
                            {
                                result = DateTimeOffset.ParseExact(str, SQLDateTimeOffsetFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                            }
                            catch (Exception ex)
                            {
                                throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}. Reason: {2}", expression, typeName, ex.Message));
                            }
                        }
                        value = result;
                    }
                    else if (Helpers.IsIntegerType(expression))
                    {
                        throw new ParserException(string.Format("Explicit conversion from data type int to {0} is not allowed for expression '{1}'. ", typeName, expression));
                    }
                    else if (Helpers.IsRealNumberType(expression))
                    {
                        throw new ParserException(string.Format("Explicit conversion from data type int to {0} is not allowed for expression '{1}'. ", typeName, expression));
                    }
                    else if (expression is DateTimeOffset)
                        value = (DateTimeOffset)expression;
                    else
                        throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type {1}.", expression, typeName));
                    break;
                // char is fixed-width: apostrophes are removed, then the text is padded with
                // spaces or cut to the length. With length 5, 'ab' becomes ab followed by three
                // spaces, and abcdef becomes abcde. Without a length, 30 is used.
                case SQLKeyword.DT_char:
                    string cStr = Convert.ToString(expression);
                    value = CleanAndTrim(cStr);
                    int c_length = DEFAULT_CONVERSION_LENGTH;
                    if (!string.IsNullOrWhiteSpace(length))
                    {
                        // A length that is not an integer, MAX for example, makes TryParse leave
                        // 0, which yields an empty string. Values over 8000 are lowered to 8000.
                        Int32.TryParse(length, out c_length);
                        if (c_length > DEFAULT_MAX_CHAR_LENGTH)
                        {
                            c_length = DEFAULT_MAX_CHAR_LENGTH;
                        }
                    }
                    // The alignment {0,-n} left-aligns the text in a field of n characters,
                    // padding with spaces on the right; Substring then cuts off anything longer.
                    value = string.Format("{0,-" + c_length + "}", value);
                    value = (value as string).Substring(0, c_length);
                    break;
                // nchar works like char but is capped at 4000.
                case SQLKeyword.DT_nchar:
                    string ncStr = Convert.ToString(expression);
                    value = CleanAndTrim(ncStr);
                    int nc_length = DEFAULT_CONVERSION_LENGTH;
                    if (!string.IsNullOrWhiteSpace(length))
                    {
                        Int32.TryParse(length, out nc_length);
                        if (nc_length > DEFAULT_MAX_NCHAR_LENGTH)
                        {
                            nc_length = DEFAULT_MAX_NCHAR_LENGTH;
                        }
                    }
                    value = string.Format("{0,-" + nc_length + "}", value);
                    value = (value as string).Substring(0, nc_length);
                    break;
                // varchar keeps the text as given, apostrophes included, and never pads. MAX or -1
                // keeps the text whole. A number cuts it to that many characters, capped at 8000.
                // No length cuts it to 30, so a 40-character value keeps only its first 30.
                case SQLKeyword.DT_varchar:
                    string vcStr = Convert.ToString(expression);
                    value = vcStr;
                    var vcStr1 = value as string;
                    int vc_length = DEFAULT_CONVERSION_LENGTH;
                    if (!string.IsNullOrWhiteSpace(length))
                    {
                        // A non-numeric length other than MAX or -1 makes the limit 0, so any
                        // non-empty value becomes empty.
                        if (length.ToLower() != "max" && length != "-1")
                        {
                            Int32.TryParse(length, out vc_length);
                            if (vc_length > DEFAULT_MAX_CHAR_LENGTH)
                            {
                                vc_length = DEFAULT_MAX_CHAR_LENGTH;
                            }
                            if (vcStr1.Length > vc_length)
                            {
                                value = vcStr1.Substring(0, Math.Min(vcStr1.Length, vc_length));
                            }
                        }
                    }
                    else
                    {
                        value = vcStr1.Substring(0, Math.Min(vcStr1.Length, vc_length));
                    }
                    break;
                // nvarchar follows the varchar rules but is capped at 4000.
                case SQLKeyword.DT_nvarchar:
                    string nvcStr = Convert.ToString(expression);
                    value = nvcStr;
                    int nvc_length = DEFAULT_CONVERSION_LENGTH;
                    if (!string.IsNullOrWhiteSpace(length))
                    {
                        if (length.ToLower() != "max" && length != "-1")
                        {
                            Int32.TryParse(length, out nvc_length);
                            if (nvc_length > DEFAULT_MAX_NCHAR_LENGTH)
                            {
                                nvc_length = DEFAULT_MAX_NCHAR_LENGTH;
                            }
                            if ((value as string).Length > nvc_length)
                            {
                                var strValue = value as string;
                                value = strValue.Substring(0, Math.Min(strValue.Length, nvc_length));
                            }
                        }
                    }
                    else
                    {
                        var strValue = value as string;
                        value = strValue.Substring(0, Math.Min(strValue.Length, nvc_length));
                    }
                    break;
                // text and ntext only lose their surrounding apostrophes; no length is applied.
                case SQLKeyword.DT_text:
                case SQLKeyword.DT_ntext:
                    string ntStr = Convert.ToString(expression);
                    value = CleanAndTrim(ntStr);
                    break;
                // binary, image and varbinary first produce raw bytes. Strings are read as hex
                // after their apostrophes are removed. Numbers become their BitConverter bytes in
                // machine byte order: an int gives 4 bytes, and a decimal is converted to a double
                // first, giving 8.
                case SQLKeyword.DT_binary:
                case SQLKeyword.DT_image:
                case SQLKeyword.DT_varbinary:
                    if (expression is string)
                    {
                        string sStr = expression as string;
                        sStr = CleanAndTrim(sStr);
                        value = Helpers.HexStringToByteArray(sStr);
                    }
                    else if (Helpers.IsNumericType(expression))
                    {
                        // The switch goes by the runtime type code, so each cast matches the boxed
                        // type exactly. A value whose type code is not listed but that passed
                        // IsNumericType raises NotSupportedException.
                        Type eType = expression.GetType();
                        switch (Type.GetTypeCode(eType))
                        {
                            case TypeCode.Byte:
                                value = BitConverter.GetBytes((byte)expression);
                                break;
                            case TypeCode.SByte:
                                value = BitConverter.GetBytes((sbyte)expression);
                                break;
                            case TypeCode.UInt16:
                                value = BitConverter.GetBytes((ushort)expression);
                                break;
                            case TypeCode.UInt32:
                                value = BitConverter.GetBytes((uint)expression);
                                break;
                            case TypeCode.UInt64:
                                value = BitConverter.GetBytes((ulong)expression);
                                break;
                            case TypeCode.Int16:
                                value = BitConverter.GetBytes((short)expression);
                                break;
                            case TypeCode.Int32:
                                value = BitConverter.GetBytes((int)expression);
                                break;
                            case TypeCode.Int64:
                                value = BitConverter.GetBytes((long)expression);
                                break;
                            case TypeCode.Decimal:
                                value = BitConverter.GetBytes(Convert.ToDouble((decimal)expression));
                                break;
                            case TypeCode.Double:
                                value = BitConverter.GetBytes((double)expression);
                                break;
                            case TypeCode.Single:
                                value = BitConverter.GetBytes((float)expression);
                                break;
                            default:
                                throw new NotSupportedException(string.Format("Not supported data type to convert value '{0}' to data type binary.", expression));
                        }
                    }
                    else
                    {
                        throw new NotSupportedException(string.Format("Conversion failed when converting value '{0}' to data type binary. Not supported conversion.", expression));
                    }
                    // binary is fixed-length: the bytes are copied into a zero-filled array of the
                    // target length, and longer input is cut. An int converted to binary(8) gives
                    // its 4 bytes followed by 4 zero bytes. The default length is 30 and the cap
                    // is 8000.
                    if (tragetDataType == SQLKeyword.DT_binary)
                    {
                        int vb_length = DEFAULT_CONVERSION_LENGTH;
                        if (!string.IsNullOrWhiteSpace(length))
                        {
                            Int32.TryParse(length, out vb_length);
                            if (vb_length > DEFAULT_MAX_CHAR_LENGTH)
                            {
                                vb_length = DEFAULT_MAX_CHAR_LENGTH;
                            }
                        }
                        byte[] empty = new byte[vb_length];
                        Array.Clear(empty, 0, vb_length);
                        byte[] bytes = value as byte[];
                        Array.Copy(bytes, empty, Math.Min(bytes.Length, vb_length));
                        value = empty;
                    }
                    else if (tragetDataType != SQLKeyword.DT_image)
                    {
                        // varbinary is cut but never padded. MAX or -1 keeps all bytes, a number
                        // cuts to that many bytes (capped at 8000), and no length cuts to 30.
                        // image skips this block and keeps every byte.
                        int v_length = DEFAULT_CONVERSION_LENGTH;
                        if (!string.IsNullOrWhiteSpace(length))
                        {
                            if (length.ToLower() != "max" && length != "-1")
                            {
                                Int32.TryParse(length, out v_length);
                                if (v_length > DEFAULT_MAX_CHAR_LENGTH)
                                {
                                    v_length = DEFAULT_MAX_CHAR_LENGTH;
                                }
                                if ((value as byte[]).Length > v_length)
                                {
                                    var byteValue = value as byte[];
                                    value = byteValue.Take(Math.Min(byteValue.Length, v_length)).ToArray();
                                }
                            }
                        }
                        else
                        {
                            var byteValue = value as byte[];
                            value = byteValue.Take(Math.Min(byteValue.Length, v_length)).ToArray();
                        }
                    }
                    break;
                // sql_variant keeps the value's own type. Only strings and byte arrays are
                // limited, to their first 8016 characters or bytes.
                case SQLKeyword.DT_sql_variant:
                    if (expression is string)
                    {
                        if ((expression as string).Length > 8016)
                            value = (expression as string).Substring(0, 8016);
                        else
                            value = expression;
                    }
                    else if (expression is byte[])
                    {
                        if ((expression as byte[]).Length > 8016)
                            value = (expression as byte[]).Take(8016).ToArray();
                        else
                            value = expression;
                    }
                    else
                        value = expression;
                    break;
                case SQLKeyword.DT_uniqueidentifier:
                    if (expression is string)
                    {
                        string str = expression as string;
                        str = CleanAndTrim(str);
                        Guid result = Guid.Empty;
                        // Format D requires 32 hex digits in 8-4-4-4-12 groups separated by
                        // hyphens, with no braces or parentheses.
                        if (!Guid.TryParseExact(str, "D", out result))
                            throw new ParserException(string.Format("Conversion failed when converting value '{0}' to data type uniqueidentifier.", expression));
                        value = result;
                    }
                    else if (expression is Guid)
                        value = (Guid)expression;
                    else
                        throw new NotSupportedException(string.Format("Conversion failed when converting value '{0}' to data type uniqueidentifier. Unsupported source type", expression));
                    break;
                // xml stays a string. A style of NULL, in any case, makes the result null.
                // Otherwise the value is turned into a string and only &lt; and &gt; are turned
                // back into < and >; other entities are left as they are. A non-empty style must
                // parse as an integer, or a plain Exception is thrown.
                case SQLKeyword.DT_xml:
                    if (style != null && style.ToUpper() == "NULL")
                    {
                        value = null;
                        break;
                    }
                    if (expression is string)
                    {
                        value = expression;
                    }
                    else
                    {
                        value = string.Format("{0}", expression);
                    }
                    value = ((string)value).Replace("&lt;", "<").Replace("&gt;", ">");
                    if (!string.IsNullOrWhiteSpace(style))
                    {
                        //https://msdn.microsoft.com/en-gb/library/ms187928.aspx
                        int styleInt = 0;
                        if (!int.TryParse(style, out styleInt))
                        {
                            throw new Exception("Invalid style value in CONVERT statement.");
                        }
                    }
                    break;
                // geography and geometry accept hex text with a 0x prefix in either case, read
                // through Deserialize as the binary serialized form; any other text goes through
                // Parse. A value already of the spatial type passes through, and anything else is
                // returned as its string form.
                case SQLKeyword.DT_geography:
                    if (expression is string)
                    {
                        string r = (expression as string).Trim();
                        if (r.ToLower().StartsWith("0x"))
                            value = SqlGeography.Deserialize(new System.Data.SqlTypes.SqlBytes(Helpers.HexStringToByteArray(r.Substring(2))));
                        else
                            value = SqlGeography.Parse(r);
                    }
                    else if (expression is SqlGeography)
                        value = expression;
                    else
                        value = string.Format("{0}", expression);
                    break;
                case SQLKeyword.DT_geometry:
                    if (expression is string)
                    {
                        string r = (expression as string).Trim();
                        if (r.ToLower().StartsWith("0x"))
                            value = SqlGeometry.Deserialize(new System.Data.SqlTypes.SqlBytes(Helpers.HexStringToByteArray(r.Substring(2))));
                        else
                            value = SqlGeometry.Parse(r);
                    }
                    else if (expression is SqlGeometry)
                        value = expression;
                    else
                        value = string.Format("{0}", expression);
                    break;
                // hierarchyid reads 0x hex from a stream through SqlHierarchyId.Read; any other
                // text goes through SqlHierarchyId.Parse.
                case SQLKeyword.DT_hierarchyid:
                    if (expression is string)
                    {
                        string r = (expression as string).Trim();
                        if (r.ToLower().StartsWith("0x"))
                        {
                            var stream = new MemoryStream(Helpers.HexStringToByteArray(r.Substring(2)));
                            SqlHierarchyId hierarchyValue = new SqlHierarchyId();
                            hierarchyValue.Read(new BinaryReader(stream));
                            value = hierarchyValue;
                        }
                        else
                        {
                            value = SqlHierarchyId.Parse(r);
                        }
                    }
                    else if (expression is SqlHierarchyId)
                        value = expression;
                    else
                        value = string.Format("{0}", expression);
                    break;
                // Every other keyword ends here, including members that are not data types, such
                // as None. The message names the expression's CLR type, not the target type.
                default:
                    throw new NotSupportedException(string.Format("Conversion failed when converting value '{0}' to not supported data type of {1}.", expression, expression.GetType()));
            }

            return value;
        }

        /// <summary>
        /// Strips every leading and trailing apostrophe and nothing else: whitespace stays, and
        /// doubled quotes inside are not unescaped. For example, 'it''s' becomes it''s and ''x''
        /// becomes x. s must not be null.
        /// </summary>
        private static string CleanAndTrim(string s)
        {
            return s.TrimStart('\'').TrimEnd('\'');
        }

        /// <summary>
        /// Resolves a single tag. Keywords are checked first, case-insensitively through
        /// KeywordsLookupUpper, then operators using the same upper-cased text, so e resolves to
        /// EXPONENT. Anything else gives None. For example, nvarchar gives DT_nvarchar, [ gives
        /// LEFT_SQUARE_BRACKET and foo gives None. tag must not be null.
        /// </summary>
        public static SQLKeyword GetKeyword(string tag)
        {
            SQLKeyword keyword = SQLKeyword.None;
            var tagUp = tag.ToUpper();
            if (KeywordsLookupUpper.ContainsKey(tagUp))
                keyword = KeywordsLookupUpper[tagUp];
            else if (OperatorsLookup.ContainsKey(tagUp))
            {
                keyword = OperatorsLookup[tagUp];
                if (keyword == SQLKeyword.EXPONENT && tag.Length > 1)
                    keyword = SQLKeyword.None;
            }
            return keyword;
        }

        /// <summary>
        /// Builds every combination of one entry from each part list, joined by delimiter. When
        /// part3Formats is null, or for a blank entry in it, only two parts are joined. Results are
        /// trimmed but not de-duplicated. For example, delimiter : with parts {h, HH}, {mm} and
        /// {empty, ss} gives h:mm, h:mm:ss, HH:mm and HH:mm:ss.
        /// </summary>
        private static string[] GetAllPossibleFormats(string delimiter, string[] part1Formats, string[] part2Formats, string[] part3Formats)
        {
            var results = new List<string>();
            var sb = new StringBuilder();
            foreach (var p1 in part1Formats)
            {
                foreach (var p2 in part2Formats)
                {
                    if (part3Formats == null)
                    {
                        sb.AppendFormat("{0}{1}{2}", p1, delimiter, p2);
                        results.Add(sb.ToString().Trim());
                        sb.Clear();
                        continue;
                    }
                    foreach (var p3 in part3Formats)
                    {
                        if (string.IsNullOrWhiteSpace(p3))
                        {
                            sb.AppendFormat("{0}{1}{2}", p1, delimiter, p2);
                        }
                        else
                        {
                            sb.AppendFormat("{0}{1}{2}{3}{4}", p1, delimiter, p2, delimiter, p3);
                        }
                        results.Add(sb.ToString().Trim());
                        sb.Clear();
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Gets all date and time combinations. 
        /// </summary>
        /// <returns>All date time formats for T-SQL.</returns>
        public static string[] GetAllSQLDateTimeFormats()
        {
            // Generates the exact-match patterns that ConvertValue falls back on when a date
            // string fails the lenient parse. Times are hour:minute with optional seconds, an
            // optional fraction and an optional AM/PM designator. Dates are month, day and year in
            // several orders and separators. Each date is combined with each time and also with no
            // time at all.
            var dateFormats = new List<string>();
            var timeTailFormats = new List<string>();
            var tFormats = new List<string>();
            var singleCharFormats = new[] { "M", "MM" };
            var singleDayCharFormats = new[] { "d", "dd" };
            var yearFormats = new[] { "yy", "yyyy" };
            var hourFormats = new[] { "h", "hh", "H", "HH" };
            var minuteFormats = new[] { "m", "mm" };
            var secondFormats = new[] { "", "s", "ss" };
            var microSecondFormats = new[] { "", "f", "fff" };
            var meridiemFormats = new[] { "", "tt" };

            tFormats.AddRange(GetAllPossibleFormats(":", hourFormats, minuteFormats, secondFormats));
            // The tail list pairs a fraction {none, f, fff} with a designator {none, tt}, joined
            // by a space and trimmed, giving empty, tt, f, f tt, fff and fff tt.
            timeTailFormats.AddRange(GetAllPossibleFormats(" ", microSecondFormats, meridiemFormats, null));

            var allTimeFormats = new List<string>();
            allTimeFormats.Add("");
            // A fraction tail is attached with a dot only to times that end in seconds; a time
            // without seconds keeps just itself, and Distinct removes the copies this creates.
            // Other tails are appended after a space. For example, HH:mm:ss with fff tt gives
            // HH:mm:ss.fff tt, HH:mm with fff gives HH:mm, and h:mm with tt gives h:mm tt. The
            // empty entry added first yields date-only patterns.
            allTimeFormats.AddRange(tFormats.SelectMany(t1 => timeTailFormats, (t1, t2) => t2.StartsWith("f") ? t1.EndsWith("s") ? string.Format("{0}.{1}", t1, t2).Trim() : t1 : string.Format("{0} {1}", t1, t2).Trim()).Distinct().ToList());

            // Month-day-year order is generated with the /, - and . separators, while the other
            // five orders use / only. Each call yields 2 x 2 x 2 = 8 patterns, from M/d/yy up to
            // MM/dd/yyyy.
            dateFormats.AddRange(GetAllPossibleFormats("/", singleCharFormats, singleDayCharFormats, yearFormats));
            dateFormats.AddRange(GetAllPossibleFormats("-", singleCharFormats, singleDayCharFormats, yearFormats));
            dateFormats.AddRange(GetAllPossibleFormats(".", singleCharFormats, singleDayCharFormats, yearFormats));
            dateFormats.AddRange(GetAllPossibleFormats("/", singleCharFormats, yearFormats, singleDayCharFormats));
            dateFormats.AddRange(GetAllPossibleFormats("/", singleDayCharFormats, singleCharFormats, yearFormats));
            dateFormats.AddRange(GetAllPossibleFormats("/", singleDayCharFormats, yearFormats, singleCharFormats));
            dateFormats.AddRange(GetAllPossibleFormats("/", yearFormats, singleDayCharFormats, singleCharFormats));
            dateFormats.AddRange(GetAllPossibleFormats("/", yearFormats, singleCharFormats, singleDayCharFormats));

            // Every date is paired with every time, and trimming turns a date paired with the
            // empty time into a date-only pattern. For example, MM/dd/yyyy with h:mm tt gives
            // MM/dd/yyyy h:mm tt.
            var results = dateFormats.SelectMany(d => allTimeFormats, (d, t) => string.Format("{0} {1}", d, t).Trim()).ToList();

            // Compact and ISO-style patterns, with a literal T or with no date separators, are
            // added by hand because the generator builds only separated forms.
            results.AddRange(new[] { "yyyy-MM-ddThh:mm:ss", "yyyy-MM-ddThh:mm:ss.fff", "yyyyMMdd", "yyyyMMddhh:mm:ss", "yyyyMMddhh:mm:ss.fff", "yyyyMMdd hh:mm:ss", "yyyyMMdd hh:mm:ss.fff", });
            results.AddRange(new[] { "yyyyMMddHH:mm:ss", "yyyyMMddHH:mm:ss.fff", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.fff" });

            return results.ToArray();
        }

        /// <summary>
        /// Built once when the class is initialised. ConvertValue passes the whole array to
        /// DateTime.ParseExact, which accepts input that matches any one pattern.
        /// </summary>
        public static string[] SQLDateTimeFormats = GetAllSQLDateTimeFormats();

        /// <summary>
        /// When set to a non-empty pattern, ConvertValue tries it first for the date and time
        /// types. A failure there is ignored and parsing continues with the general rules. Because
        /// the field is static, it applies to every conversion in the process.
        /// </summary>
        public static string SelsaRenDateTimeFormat = null;

        /// <summary>
        /// Repeats Replace because one pass removes only non-overlapping pairs: with a single-space
        /// replacement, five spaces become three, then two, then one. A replacement that itself
        /// contains two spaces would never let the loop end.
        /// </summary>
        public static string ReplaceAllDoubleSpaces(string text, string replacement)
        {
            while (text.Contains("  "))
            {
                text = text.Replace("  ", replacement);
            }
            return text;
        }

        /// <summary>
        /// Mapping between SQL native types and Common language runtime 
        ///  (https://msdn.microsoft.com/en-gb/library/x37wh1y0(v=vs.90).aspx)
        /// </summary>
        public static Dictionary<SQLNativeTypes, System.Type> SQLTypeConversionTable = new Dictionary<SQLNativeTypes, Type>() {
            { SQLNativeTypes.Bit, typeof(System.Boolean) },
            { SQLNativeTypes.Image, typeof(System.Byte[]) },
            { SQLNativeTypes.Binary, typeof(System.Byte[]) },
            { SQLNativeTypes.Varbinary, typeof(System.Byte[]) },
            { SQLNativeTypes.Uniqueidentifier, typeof(System.Guid) },
            { SQLNativeTypes.Char, typeof(System.String) },
            { SQLNativeTypes.Nchar, typeof(System.String) },
            { SQLNativeTypes.Text, typeof(System.String) },
            { SQLNativeTypes.Ntext, typeof(System.String) },
            { SQLNativeTypes.Varchar, typeof(System.String) },
            { SQLNativeTypes.Nvarchar, typeof(System.String) },
            { SQLNativeTypes.Date, typeof(System.DateTime) },
            { SQLNativeTypes.Time, typeof(System.TimeSpan) },
            { SQLNativeTypes.Datetime, typeof(System.DateTime) },
            { SQLNativeTypes.Datetime2, typeof(System.DateTime) },
            { SQLNativeTypes.Datetimeoffset, typeof(System.DateTimeOffset) },
            { SQLNativeTypes.Smalldatetime, typeof(System.DateTime) },
            { SQLNativeTypes.Timestamp, typeof(System.String) },
            { SQLNativeTypes.Tiny, typeof(System.Byte) },
            { SQLNativeTypes.Small, typeof(System.Int16) },
            { SQLNativeTypes.Int, typeof(System.Int32) },
            { SQLNativeTypes.Big, typeof(System.Int64) },
            { SQLNativeTypes.Real, typeof(System.Single) },
            { SQLNativeTypes.Float, typeof(System.Double) },
            { SQLNativeTypes.Money, typeof(System.Decimal) },
            { SQLNativeTypes.Decimal, typeof(System.Decimal) },
            { SQLNativeTypes.Numeric, typeof(System.Decimal) },
            { SQLNativeTypes.Smallmoney, typeof(System.Decimal) },
            { SQLNativeTypes.SqlVariant, typeof(System.Object) },
            { SQLNativeTypes.Clr, typeof(System.Byte[]) },
            { SQLNativeTypes.Xml, typeof(System.String) },
        };

        /// <summary>
        /// Gives the lower-case SQL name for each native type. Time and Timestamp are capitalised,
        /// but they still resolve through GetDataType because it lowercases the word before looking
        /// it up.
        /// </summary>
        public static Dictionary<SQLNativeTypes, string> SQLTypeToNameTable = new Dictionary<SQLNativeTypes, string>() {
            { SQLNativeTypes.Image, "image" },
            { SQLNativeTypes.Varbinary, "varbinary" },
            { SQLNativeTypes.Binary, "binary" },
            { SQLNativeTypes.Uniqueidentifier, "uniqueidentifier" },
            { SQLNativeTypes.Bit, "bit" },
            { SQLNativeTypes.Date, "date" },
            { SQLNativeTypes.Datetime2, "datetime2" },
            { SQLNativeTypes.Smalldatetime, "smalldatetime" },
            { SQLNativeTypes.Datetime, "datetime" },
            { SQLNativeTypes.Datetimeoffset, "datetimeoffset" },
            { SQLNativeTypes.Time, "Time" },
            { SQLNativeTypes.Timestamp, "Timestamp" },
            { SQLNativeTypes.Tiny, "tinyint" },
            { SQLNativeTypes.Small, "smallint" },
            { SQLNativeTypes.Int, "int" },
            { SQLNativeTypes.Big, "bigint" },
            { SQLNativeTypes.Real, "real" },
            { SQLNativeTypes.Float, "float" },
            { SQLNativeTypes.Money, "money" },
            { SQLNativeTypes.Decimal, "decimal" },
            { SQLNativeTypes.Numeric, "numeric" },
            { SQLNativeTypes.Smallmoney, "smallmoney" },
            { SQLNativeTypes.Char, "char" },
            { SQLNativeTypes.Nchar, "nchar" },
            { SQLNativeTypes.Text, "text" },
            { SQLNativeTypes.Ntext, "ntext" },
            { SQLNativeTypes.Varchar, "varchar" },
            { SQLNativeTypes.Nvarchar, "nvarchar" },
            { SQLNativeTypes.SqlVariant, "sql_variant" },
            { SQLNativeTypes.Clr, "clr" },
            { SQLNativeTypes.Xml, "xml" },
        };


        /// <summary>
        /// Fallback patterns for datetimeoffset, tried by DateTimeOffset.ParseExact after the
        /// lenient parse fails. zzz takes an offset such as +02:00.
        /// </summary>
        public static string[] SQLDateTimeOffsetFormats = {
            "yyyy-MM-ddThh:mm:ss",
            "yyyy-MM-ddThh:mm:ss+hh:mm",
            "yyyy-MM-ddThh:mm:ss-hh:mm",
            "YYYY-MM-DDThh:mm:ss.fffffff+hh:mm",
            "yyyy-MM-ddThh:mm:ss.fffffff-hh:mm",
            "yyyy-MM-ddThh:mm:ss.fffffffzzz",
            "yyyy-MM-ddThh:mm:sszzz" ,
        };
    }
}
