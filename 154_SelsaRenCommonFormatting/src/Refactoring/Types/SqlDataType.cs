/*
 * Extends ObjectName with a SQL data type's length, precision, scale and xml schema-collection
 * details. The details are parsed either from a type string such as "decimal(10,2)" or from a
 * parse-tree token. Both paths build the type name first, map aliases through ProcessTypeName, and
 * read the parenthesised values with ParseScale or, for xml, ParseXmlCollectionSchemaName.
 * ProcessFloatSynonymType then renames small floats to real. The token path also keeps the source
 * text, which ToString prefers over the bracketed name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using static SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    internal class SqlDataType : ObjectName
    {
        /// <summary>
        /// int.MinValue marks a length, precision or scale that was never given; MAXIMUM_MAX_LENGTH
        /// marks a length written as max.
        /// </summary>
        public const int DEFAULT_MAX_LENGTH = int.MinValue;
        public const int DEFAULT_SCALE = int.MinValue;
        public const int MAXIMUM_MAX_LENGTH = -1;

        private const string XML_CONTENT_KEYWORD = "CONTENT ";
        private const string XML_DOCUMENT_KEYWORD = "DOCUMENT ";
        private const string XML_TYPE_NAME = "xml";

        /// <summary>
        /// Source text of the type as parsed from a token, with line breaks made into spaces; empty
        /// for types built from a string.
        /// </summary>
        private string m_typeText;

        private int m_maxLength = DEFAULT_MAX_LENGTH;
        private int m_precision = DEFAULT_SCALE;
        private int m_scale = DEFAULT_SCALE;

        /// <summary>
        /// Get-only and never assigned in this class, so it stays -1.
        /// </summary>
        public int XmlCollectionSchemaId { get; } = -1;

        internal SqlDataType(string identifier) : base(identifier)
        {
        }

        public string DefaultSchemaName { get; set; }

        public bool IsXmlDocument { get; private set; }

        public int MaxLength => m_maxLength;

        public int Precision
        {
            get => m_precision;
            set => m_precision = value;
        }

        public int Scale
        {
            get => m_scale;
            set => m_scale = value;
        }

        public ObjectName XmlCollectionSchemaName { get; private set; }

        public override string ToString()
        {
            // The token path keeps the source text here, so the type prints as written; otherwise
            // every part is bracketed by the base class.
            if (!string.IsNullOrEmpty(m_typeText))
                return m_typeText;

            return base.ToString();
        }

        internal static SqlDataType GetSqlDataType(string typeStr)
        {
            if (string.IsNullOrEmpty(typeStr))
                return null;

            SqlDataType ret = null;
            try
            {
                typeStr = StringHelper.UnquoteObjectName(typeStr);
                // Splitting on '(', ')' and ',' leaves the name first and the values after it,
                // e.g. "decimal(10,2)" gives decimal, 10, 2 and a trailing empty piece that the
                // loop below drops.
                string[] data = typeStr.Split('(', ')', ',');
                if (data.Length > 0 && !string.IsNullOrEmpty(data[0]))
                {
                    ret = new SqlDataType(data[0]);
                    ProcessTypeName(ret);
                }

                if (data.Length > 1 && ret != null)
                {
                    List<string> valueData = new List<string>();
                    for (int i = 1; i < data.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(data[i]))
                        {
                            valueData.Add(data[i]);
                        }
                    }

                    // xml takes its parenthesised value as a schema collection name, while every
                    // other type reads it as length, precision or scale.
                    if (StringHelper.CaseInsensitiveEqualsString(ret.Name, XML_TYPE_NAME))
                        ret.ParseXmlCollectionSchemaName(valueData.ToArray());
                    else
                        ret.ParseScale(valueData.ToArray());
                }

                // Runs after the values are read because the float-to-real rename depends on the
                // parsed length.
                ProcessFloatSynonymType(ret);
            }
            catch (Exception ex)
            {
                // Any failure while parsing is rethrown as InvalidArgumentException with the
                // original as inner exception.
                throw new
                    InvalidArgumentException(Properties.Resource.ERROR_CAN_NOT_CLONE_SCRIPTING,
                        ex);
            }

            return ret;
        }

        internal static SqlDataType GetSqlDataType(Token typeToken)
        {
            if (typeToken == null || typeToken.AsNonterminal == null)
                return null;

            SqlDataType ret = null;
            try
            {
                // Once a Content or Document word is seen, a later Id token is read as the xml
                // schema collection name rather than as a scale.
                bool contentOrDocument = false;
                for (int i = 0; i < typeToken.AsNonterminal.Tokens.Length; i++)
                {
                    Token tok = typeToken.AsNonterminal.Tokens[i];
                    if (tok.Symbol.Index == 420) //INT
                    {
                        // The loop stops right away for this symbol, before m_typeText is set, so
                        // such a type prints through the base ToString.
                        ret = new SqlDataType("int");
                        break;
                    }
                    else if (tok.Symbol.Index == 2617) //SqlDataTypeName
                    {
                        ret = new SqlDataType(GetSqlTypeName(tok.AsNonterminal));
                        ProcessTypeName(ret);
                    }

                    if (ret != null)
                    {
                        if (tok.Symbol.Index == 2398) //Id
                        {
                            if (contentOrDocument)
                                ret.ParseXmlCollectionSchemaName(tok);
                            else
                                ret.ParseScale(tok);
                        }
                        else if (tok.Symbol.Index == 335 || tok.Symbol.Index == 586) //Content or Document
                        {
                            ret.ParseContentDocumentWords(tok);
                            contentOrDocument = true;
                        }
                        else if (tok.Symbol.Index == 2618) //SqlDataTypeScale
                        {
                            ret.ParseScale(tok);
                        }

                        // Rewritten on each child token once the type exists; the value is always
                        // the text of the whole typeToken.
                        ret.m_typeText = GetTextTypeWithoutComments(typeToken);
                    }
                }

                ProcessFloatSynonymType(ret);
            }
            catch (Exception ex)
            {
                throw
                    new InvalidArgumentException("Invalid parse sql type token",
                        ex);
            }

            return ret;
        }

        internal string GetTypeName()
        {
            return base.ToString();
        }

        internal void ParseContentDocumentWords(Token word)
        {
            // IsXmlDocument becomes true only for symbol 586 and false for the other Content or
            // Document symbol.
            IsXmlDocument = word.Symbol.Index == 586;
        }

        internal void ParseScale(Token precisionScale)
        {
            if (precisionScale.Symbol.Index == 2618)
            {
                List<Token> exprTokens =
                ParsedTreeHelper.FindTokens(precisionScale.AsNonterminal, 863, new int[] {}, null);
                // How a single value is read depends on the type: types with both length and scale
                // take it as precision, scale-only types as scale, and length-only types as max
                // length.
                bool hasLength = TypeHasLength(m_name);
                bool hasScale = TypeHasScale(m_name);
                if (exprTokens.Count == 1)
                {
                    if (hasScale && hasLength)
                        int.TryParse(exprTokens[0].Text, out m_precision);
                    else if (hasScale)
                        int.TryParse(exprTokens[0].Text, out m_scale);
                    else if (hasLength)
                    {
                        int.TryParse(exprTokens[0].Text, out m_maxLength);
                        // Lengths of types listed by TypeHasDoubleLength are doubled, e.g.
                        // nvarchar(50) gives a MaxLength of 100.
                        if (TypeHasDoubleLength(m_name))
                            m_maxLength *= 2;
                    }
                }
                else if (exprTokens.Count == 2)
                {
                    // With two values the first is precision and the second is scale, whatever the
                    // type.
                    int.TryParse(exprTokens[0].Text, out m_precision);
                    int.TryParse(exprTokens[1].Text, out m_scale);
                }
            }
            else if (precisionScale.Symbol.Index == 2398) // identifier
            {
                // An identifier token here means a max length only when its text is "max" in any
                // case; any other identifier changes nothing.
                if (string.Equals(precisionScale.Text, "max", StringComparison.OrdinalIgnoreCase))
                    m_maxLength = MAXIMUM_MAX_LENGTH;
            }
        }

        internal void ParseScale(string[] precisionScale)
        {
            bool hasLength = TypeHasLength(m_name);
            bool hasScale = TypeHasScale(m_name);
            bool success;
            if (precisionScale.Length == 1)
            {
                // "max" is checked before any number parse, so varchar(max) gives
                // MAXIMUM_MAX_LENGTH.
                if (string.Equals(precisionScale[0], "max", StringComparison.OrdinalIgnoreCase))
                {
                    m_maxLength = MAXIMUM_MAX_LENGTH;
                }
                else if (hasScale && hasLength)
                {
                    success = int.TryParse(precisionScale[0], out m_precision);
                    if (!success)
                        m_precision = 0;
                }
                else if (hasScale)
                {
                    success = int.TryParse(precisionScale[0], out m_scale);
                    if (!success)
                        m_scale = 0;
                }
                else if (hasLength)
                {
                    // If the parse fails, TryParse leaves 0 and the doubling is skipped; on
                    // success nchar(10) gives 20.
                    success = int.TryParse(precisionScale[0], out m_maxLength);
                    if (TypeHasDoubleLength(m_name) && success)
                        m_maxLength *= 2;
                }
            }
            else if (precisionScale.Length == 2)
            {
                // Unparsable precision or scale values become 0; lists with three or more values
                // are ignored.
                success = int.TryParse(precisionScale[0], out m_precision);
                if (!success)
                    m_precision = 0;
                success = int.TryParse(precisionScale[1], out m_scale);
                if (!success)
                    m_scale = 0;
            }
        }

        internal void ParseXmlCollectionSchemaName(Token nameToken)
        {
            XmlCollectionSchemaName = GetObjectName(nameToken);
        }

        internal void ParseXmlCollectionSchemaName(string[] data)
        {
            // Only a single value can name a schema collection; any other count leaves the type
            // unchanged.
            if (data.Length != 1)
                return;

            string str = data[0].Trim();
            // The keywords include their trailing space, so "DOCUMENT dbo.s" sets IsXmlDocument
            // and leaves "dbo.s", while a name such as "DOCUMENTS" is kept whole.
            if (str.StartsWith(XML_DOCUMENT_KEYWORD, StringComparison.OrdinalIgnoreCase))
            {
                IsXmlDocument = true;
                str = str.Remove(0, XML_DOCUMENT_KEYWORD.Length).Trim();
            }

            if (!IsXmlDocument && str.StartsWith(XML_CONTENT_KEYWORD, StringComparison.OrdinalIgnoreCase))
            {
                str = str.Remove(0, XML_CONTENT_KEYWORD.Length).Trim();
            }

            // The rest is parsed as a multi-part name, so "dbo.s" gives schema dbo and name s.
            XmlCollectionSchemaName = new ObjectName(str);
        }

        internal static bool TypeHasDoubleLength(string typeName)
        {
            List<string> sortedTypeList = new List<string>(new[] {"nvarchar", "nchar", "ntext"});
            // BinarySearch gives correct results only on a list sorted with the same comparer, so
            // each of these checks sorts its list before searching.
            sortedTypeList.Sort(StringComparer.OrdinalIgnoreCase);
            // Quotes are removed first, so "[nvarchar]" matches too; the search ignores case.
            typeName = StringHelper.UnquoteObjectName(typeName);
            return sortedTypeList.BinarySearch(typeName, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        internal static bool TypeHasLength(string typeName)
        {
            List<string> sortedTypeList = new List<string>(new[]
                                                           {
                                                               "decimal", "float", "numeric", "varchar", "char",
                                                               "nvarchar", "nchar", "binary", "varbinary"
                                                           });
            sortedTypeList.Sort(StringComparer.OrdinalIgnoreCase);
            typeName = StringHelper.UnquoteObjectName(typeName);
            return sortedTypeList.BinarySearch(typeName, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        internal static bool TypeHasScale(string typeName)
        {
            List<string> sortedTypeList = new List<string>(new[]
                                                           {
                                                               "decimal", "numeric", "date", "time", "datetime2",
                                                               "smalldatetime", "datetimeoffset"
                                                           });
            sortedTypeList.Sort(StringComparer.OrdinalIgnoreCase);
            typeName = StringHelper.UnquoteObjectName(typeName);
            return sortedTypeList.BinarySearch(typeName, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        private static string GetSqlTypeName(NonterminalToken token)
        {
            bool hasChar = false;
            bool hasVarying = false;
            bool hasBinary = false;
            bool hasText = false;
            bool hasN = false;
            for (int i = 0; i < token.Tokens.Length; i++)
            {
                Token tok = token.Tokens[i];
                // An Id, XML or float child gives the name at once; the other symbols only set
                // flags, which are combined after the loop.
                if (tok.Symbol.Index == 2398) //Id
                {
                    return ParsedTreeHelper.GetTextWithoutComment(tok);
                }
                else if (tok.Symbol.Index == 1610) //XML
                {
                    return XML_TYPE_NAME;
                }
                else if (tok.Symbol.Index == 587) //float
                {
                    return "float";
                }
                else if (tok.Symbol.Index == 280 || tok.Symbol.Index == 281)
                {
                    hasChar = true;
                }
                else if (tok.Symbol.Index == 237) //binary
                {
                    hasBinary = true;
                }
                else if (tok.Symbol.Index == 1571) //varying
                {
                    hasVarying = true;
                }
                else if (tok.Symbol.Index == 1482) //text
                {
                    hasText = true;
                }
                else if (tok.Symbol.Index == 1022)
                {
                    hasN = true;
                }
            }

            // Binary wins over text and text over char; e.g. the char, varying and 1022 flags
            // build "char", then "varchar", then "nvarchar". With no flags set the name is an
            // empty string.
            if (hasBinary)
            {
                if (!hasVarying)
                {
                    return "binary";
                }
                else
                {
                    return "varbinary";
                }
            }
            else if (hasText)
            {
                if (!hasN)
                {
                    return "text";
                }
                else
                {
                    return "ntext";
                }
            }
            else if (hasChar)
            {
                StringBuilder sb = new StringBuilder("char");
                if (hasVarying)
                {
                    sb.Insert(0, "var");
                }

                if (hasN)
                {
                    sb.Insert(0, "n");
                }

                return sb.ToString();
            }

            return string.Empty;
        }

        private static string GetTextTypeWithoutComments(Token typeToken)
        {
            // Comments are left out of the text, CR characters are removed and each LF becomes a
            // space, so a type spread over several lines prints on one line.
            string typeText = typeToken.TextWithGarbageNonComment;
            typeText = typeText.Replace('\n', ' ');
            typeText = typeText.Replace("\r", string.Empty);
            return typeText;
        }

        private static void ProcessFloatSynonymType(SqlDataType type)
        {
            // A float whose parsed length is from 1 to 24 is renamed real; float(53) and float
            // with no length stay float.
            if (type.m_maxLength > 0
                && type.m_maxLength <= 24
                && StringHelper.CaseInsensitiveEqualsString(type.Name,
                    "float"))
                type.Name = "real";
        }

        private static void ProcessTypeName(SqlDataType type)
        {
            // Alias mapping applies only to unqualified types or types in the sys schema, so a
            // type under a user schema keeps its own name.
            if (string.IsNullOrEmpty(type.SchemaName)
                || StringHelper.CaseInsensitiveEqualsString(type.SchemaName, "sys"))
            {
                type.Name = StringHelper.GetTypeNameByAlias(type.Name);
            }
        }
    }
}
