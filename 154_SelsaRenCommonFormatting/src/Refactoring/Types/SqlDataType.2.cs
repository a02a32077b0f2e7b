using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using StringHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Represents an object for data type
    /// </summary>
    internal class SqlDataType : ObjectName
    {
        /// <summary>
        /// Default max value
        /// </summary>
        public const int DEFAULT_MAX_LENGTH = Int32.MinValue;

        /// <summary>
        /// Maximum max value
        /// </summary>
        public const int MAXIMUM_MAX_LENGTH = -1;

        /// <summary>
        /// Default scale value
        /// </summary>
        public const int DEFAULT_SCALE = Int32.MinValue;
        /// <summary>
        /// The trailing space makes the prefix match only a whole word that is followed by a space.
        /// For "DOCUMENT x.y" this strips nine characters and leaves "x.y".
        /// </summary>
        private const string XML_DOCUMENT_KEYWORD = "DOCUMENT ";
        private const string XML_CONTENT_KEYWORD = "CONTENT ";
        private const string XML_TYPE_NAME = "xml";
        private const int SYMBOL_BINARY = 237;
        private const int SYMBOL_CHAR = 280;
        private const int SYMBOL_CHARACTER = 281;
        private const int SYMBOL_CONTENT = 335;
        private const int SYMBOL_INT = 420;
        private const int SYMBOL_DOCUMENT = 586;
        private const int SYMBOL_FLOAT_SYNONYM = 587;
        private const int SYMBOL_INTEGER_LITERAL = 863;
        private const int SYMBOL_NATIONAL = 1022;
        private const int SYMBOL_TEXT = 1482;
        private const int SYMBOL_VARYING = 1571;
        private const int SYMBOL_XML = 1610;
        private const int SYMBOL_SMALL_IDENT = 2398;
        private const int SYMBOL_TYPE_TOKEN = 2617;
        private const int SYMBOL_ARG_LIST_WITH_PARENS = 2618;
        private bool m_isXmlDocument;
        private ObjectName m_xmlCollectionSchemaName;
        private string m_typeText;
        private string m_defaultSchemaName;
        /// <summary>
        /// Int32.MinValue marks a precision or scale that was not given in the script. This keeps
        /// it apart from a parsed zero.
        /// </summary>
        private int m_scale = DEFAULT_SCALE;
        private int m_precision = DEFAULT_SCALE;
        /// <summary>
        /// Int32.MinValue means the length was not given. MAXIMUM_MAX_LENGTH (-1) means the script
        /// said "max".
        /// </summary>
        private int m_maxLength = DEFAULT_MAX_LENGTH;
        private int xmlCollectionSchemaId = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDataType"/> class with specified identifier
        /// </summary>
        /// <param name="identifier">
        /// This is value for new instance of <see cref="SqlDataType"/>.
        /// </param>
        internal SqlDataType(string identifier) : base(identifier)
        {
        }

        /// <summary>
        /// Get flag that shows if parse type token contains DOCUMENT word.
        /// </summary>
        /// <value>
        /// If parse token contains DOCUMENT word return true otherwise return false
        /// </value>
        public bool IsXmlDocument
        {
            get
            {
                return m_isXmlDocument;
            }
        }

        /// <summary>
        /// Get type xml collection schema name
        /// </summary>
        /// <value>Xml collection schema name</value>
        public ObjectName XmlCollectionSchemaName
        {
            get { return m_xmlCollectionSchemaName; }
        }

        /// <summary>
        /// Gets xml collection schema identifier
        /// </summary>
        /// <value>Xml collection schema identifier.</value>
        public int XmlCollectionSchemaId
        {
            get { return xmlCollectionSchemaId; }
        }

        /// <summary>
        /// Get or set sql data type scale.
        /// </summary>
        /// <value>
        /// Value for type scale
        /// </value>
        public int Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }

        /// <summary>
        /// Gets or sets sql data type precision.
        /// </summary>
        /// <value>
        /// Value for type precision
        /// </value>
        public int Precision
        {
            get { return m_precision; }
            set { m_precision = value; }
        }

        /// <summary>
        /// Gets the maximum length.
        /// </summary>
        /// <value>
        /// The maximum length.
        /// </value>
        public int MaxLength
        {
            get { return m_maxLength; }
        }

        /// <summary>
        /// Gets or sets the default schema name
        /// </summary>
        /// <value>
        /// The default schema name
        /// </value>
        public string DefaultSchemaName
        {
            get { return m_defaultSchemaName; }

            set { m_defaultSchemaName = value; }
        }

        /// <summary>
        /// Returns the type text if it is known, otherwise the type name.
        /// </summary>
        /// <returns>Data type names</returns>
        public override string ToString()
        {
            return string.IsNullOrEmpty(m_typeText) ? base.ToString() : m_typeText;
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <returns>
        /// type name
        /// </returns>
        internal string GetTypeName()
        {
            return base.ToString();
        }

        /// <summary>
        /// Parse content or document words  from type statement
        /// </summary>
        /// <param name="word">
        /// Parsing token
        /// </param>
        internal void ParseContentDocumentWords(Token word)
        {
            // A CONTENT token sets the flag back to false. The last word parsed decides the value.
            m_isXmlDocument = word.Symbol.Index == SYMBOL_DOCUMENT;
        }

        /// <summary>
        /// Parse names with caps to get schemaName
        /// </summary>
        /// <param name="nameToken">
        /// Parsing token with information about schemaName
        /// </param>
        internal void ParseXmlCollectionSchemaName(Token nameToken)
        {
            this.m_xmlCollectionSchemaName = ObjectName.GetObjectName(nameToken);
        }

        /// <summary>
        /// Parse information contained in schema names array
        /// </summary>
        /// <param name="data">
        /// Parsing information
        /// </param>
        internal void ParseXmlCollectionSchemaName(string[] data)
        {
            // Any count other than exactly one part is ignored. The schema name and document flag
            // then keep their earlier values.
            if (data.Length != 1)
            {
                return;
            }

            string text = data[0].Trim();

            if (text.StartsWith(XML_DOCUMENT_KEYWORD, StringComparison.OrdinalIgnoreCase))
            {
                m_isXmlDocument = true;
                text = text.Remove(0, XML_DOCUMENT_KEYWORD.Length).Trim();
            }

            // CONTENT is only stripped when DOCUMENT was not found. The default is content, so no
            // flag changes here.
            if (!m_isXmlDocument && text.StartsWith(XML_CONTENT_KEYWORD, StringComparison.OrdinalIgnoreCase))
            {
                text = text.Remove(0, XML_CONTENT_KEYWORD.Length).Trim();
            }

            m_xmlCollectionSchemaName = new ObjectName(text);
        }

        /// <summary>
        /// Parse parameter corresponding to token
        /// </summary>
        /// <param name="precisionScale">
        /// Parsing paramaters
        /// </param>
        internal void ParseScale(Token precisionScale)
        {
            // Case: type(number, number)
            if (precisionScale.Symbol.Index == SYMBOL_ARG_LIST_WITH_PARENS)
            {
                var number = ParsedTreeHelper.FindTokens(
                    precisionScale.AsNonterminal,
                    SYMBOL_INTEGER_LITERAL,
                    new int[] { },
                    null);

                // needScale actually means the type has a length, and needPrecision means it has a
                // scale. The branches below depend on this swapped naming.
                var needScale = TypeHasLength(m_name);
                var needPrecision = TypeHasScale(m_name);

                if (number.Count == 1)
                {
                    // decimal and numeric are in both lists, so a single number sets the
                    // precision. For the date and time types it sets the scale. For char and
                    // binary types it sets the length.
                    if (needPrecision && needScale)
                    {
                        // The TryParse result is ignored. On a parse failure the out parameter
                        // becomes 0, which overwrites the unset marker.
                        int.TryParse(number[0].Text, out m_precision);
                    }
                    else if (needPrecision)
                    {
                        int.TryParse(number[0].Text, out m_scale);
                    }
                    else if (needScale)
                    {
                        int.TryParse(number[0].Text, out m_maxLength);

                        // Unicode types store two bytes per character. Example: nvarchar(50) gives
                        // MaxLength 100.
                        if (TypeHasDoubleLength(m_name))
                        {
                            m_maxLength *= 2;
                        }
                    }
                }
                else if (number.Count == 2)
                {
                    // With two numbers the precision and scale are always set, whatever the type.
                    // Example: decimal(10,2) gives precision 10 and scale 2.
                    int.TryParse(number[0].Text, out m_precision);
                    int.TryParse(number[1].Text, out m_scale);
                }
            }

            // Case: type(max)
            if ((precisionScale.Symbol.Index == SYMBOL_SMALL_IDENT) &&
                (string.Equals(precisionScale.Text, "max", StringComparison.OrdinalIgnoreCase)))
            {
                m_maxLength = MAXIMUM_MAX_LENGTH;
            }
        }

        /// <summary>
        /// Parse param of corresponding data type
        /// </summary>
        /// <param name="precisionScale">
        /// Parsing paramaters
        /// </param>
        internal void ParseScale(string[] precisionScale)
        {
            var needScale = TypeHasLength(m_name);
            var needPrecision = TypeHasScale(m_name);

            // Case: type(number)
            if (precisionScale.Length == 1)
            {
                //Case: type(max)
                if (string.Equals(precisionScale[0], "max", StringComparison.OrdinalIgnoreCase))
                {
                    // Returning here skips the type checks, so "max" sets MaxLength to -1 for any
                    // type name.
                    m_maxLength = MAXIMUM_MAX_LENGTH;
                    return;
                }

                if (needPrecision && needScale)
                {
                    if (!int.TryParse(precisionScale[0], out m_precision))
                    {
                        m_precision = 0;
                    }
                }
                else if (needPrecision)
                {
                    if (!int.TryParse(precisionScale[0], out m_scale))
                    {
                        m_scale = 0;
                    }
                }
                else if (needScale)
                {
                    // On a failed parse, MaxLength becomes 0 and is not doubled. The unset marker
                    // is lost either way.
                    bool parsed = int.TryParse(precisionScale[0], out m_maxLength);

                    if (TypeHasDoubleLength(m_name) && parsed)
                    {
                        m_maxLength *= 2;
                    }
                }
            }
            else if (precisionScale.Length == 2)
            {
                if (!int.TryParse(precisionScale[0], out m_precision))
                {
                    m_precision = 0;
                }

                if (!int.TryParse(precisionScale[1], out m_scale))
                {
                    m_scale = 0;
                }
            }
        }

        /// <summary>
        /// Parse information from string type with correct types
        /// </summary>
        /// <param name="typeStr">
        /// Some data type on string format
        /// </param>
        /// <returns>
        /// Return canonical data type.
        /// </returns>
        internal static SqlDataType GetSqlDataType(string typeStr)
        {
            if (string.IsNullOrEmpty(typeStr))
            {
                return null;
            }

            SqlDataType retValue = null;

            try
            {
                // The name is unquoted before the split, so a quoted name such as [varchar](10)
                // still yields a bare type name.
                typeStr = StringHelper.UnquoteObjectName(typeStr);

                // Example: "decimal(10,2)" splits into "decimal", "10", "2", "". Empty parts are
                // dropped below.
                var data = typeStr.Split(new[] { '(', ')', ',' });

                // A string that starts with '(' gives an empty first part, so no type is built and
                // the result is null.
                if (data.Length > 0 && !string.IsNullOrEmpty(data[0]))
                {
                    retValue = new SqlDataType(data[0]);
                    ProcessTypeName(retValue);
                }

                if (data.Length > 1 && retValue != null)
                {
                    var newData = new List<string>();
                    for (var i = 1; i < data.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(data[i]))
                        {
                            newData.Add(data[i]);
                        }
                    }

                    if (StringHelper.CaseInsensitiveEqualsString(retValue.Name, XML_TYPE_NAME))
                    {
                        retValue.ParseXmlCollectionSchemaName(newData.ToArray());
                    }
                    else
                    {
                        retValue.ParseScale(newData.ToArray());
                    }
                }
                // This runs even when retValue is null. Any exception, including a null
                // dereference, is rethrown as InvalidArgumentException.
                ProcessFloatSynonymType(retValue);
            }
            catch (Exception ex)
            {
                throw new InvalidArgumentException(Resource.ERROR_CAN_NOT_CLONE_SCRIPTING, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Parse row info from token data type
        /// </summary>
        /// <param name="typeToken">
        /// Token carrying data about data type.
        /// </param>
        /// <returns>
        /// Return canonical data type.
        /// </returns>
        internal static SqlDataType GetSqlDataType(Token typeToken)
        {
            if (typeToken == null || typeToken.AsNonterminal == null)
            {
                return null;
            }

            SqlDataType retValue = null;

            try
            {
                var isXml = false;

                // Go over every part of "type" nonterminal
                for (int index = 0; index < typeToken.AsNonterminal.Tokens.Length; index++)
                {
                    var token = typeToken.AsNonterminal.Tokens[index];

                    // Case: int
                    if (token.Symbol.Index == SYMBOL_INT)
                    {
                        // The int keyword stops the scan, so an int type never gets a type text, a
                        // length or a scale.
                        retValue = new SqlDataType("int");
                        break;
                    }

                    // Case: not int
                    if (token.Symbol.Index == SYMBOL_TYPE_TOKEN)
                    {
                        retValue = new SqlDataType(GetSqlTypeName(token.AsNonterminal));
                        ProcessTypeName(retValue);
                    }

                    if (retValue != null)
                    {
                        // Case: XML CollectionSchemaName
                        if (token.Symbol.Index == SYMBOL_SMALL_IDENT)
                        {
                            // An identifier is treated as an XML schema name only after a CONTENT
                            // or DOCUMENT word. Otherwise it goes to ParseScale, which accepts
                            // only "max".
                            if (isXml)
                            {
                                retValue.ParseXmlCollectionSchemaName(token);
                            }
                            else
                            {
                                retValue.ParseScale(token);
                            }
                        }
                        else if ((token.Symbol.Index == SYMBOL_CONTENT) ||
                                 (token.Symbol.Index == SYMBOL_DOCUMENT))
                        {
                            retValue.ParseContentDocumentWords(token);

                            // Xml collection shema name is in this case
                            isXml = true;
                        }
                        else if (token.Symbol.Index == SYMBOL_ARG_LIST_WITH_PARENS)
                        {
                            retValue.ParseScale(token);
                        }
                        // This is rebuilt on each token after the type is known. The result is the
                        // same full type text every time.
                        retValue.m_typeText = GetTextTypeWithoutComments(typeToken);
                    }
                }

                ProcessFloatSynonymType(retValue);
            }
            catch (Exception ex)
            {
                throw new InvalidArgumentException("Invalid parse sql type token", ex);
            }

            return retValue;
        }

        /// <summary>
        /// Gets the type SQL name.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Type SQL name</returns>
        private static string GetSqlTypeName(NonterminalToken token)
        {
            bool hasBinaryData = false;
            bool hasVarying = false;
            bool hasVaryingMax = false;
            bool hasNCharData = false;
            bool hasNVarying = false;

            // The first identifier, xml token or float synonym returns at once. The keyword flags
            // only matter when none of these appear.
            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case SYMBOL_SMALL_IDENT:
                        return ParsedTreeHelper.GetTextWithoutComment(token.Tokens[i]);

                    case SYMBOL_XML:
                        return "xml";

                    case SYMBOL_FLOAT_SYNONYM:
                        return "float";

                    case SYMBOL_CHAR:
                    case SYMBOL_CHARACTER:
                        hasNCharData = true;
                        break;

                    case SYMBOL_BINARY:
                        hasBinaryData = true;
                        break;

                    case SYMBOL_VARYING:
                        hasVarying = true;
                        break;

                    case SYMBOL_TEXT:
                        hasVaryingMax = true;
                        break;
                    case SYMBOL_NATIONAL:
                        hasNVarying = true;
                        break;
                }
            }
            // Binary takes priority over text, and text over char. This covers the multi-word
            // forms, for example national character varying gives nvarchar.
            if (hasBinaryData)
            {
                if (!hasVarying)
                {
                    return "binary";
                }
                return "varbinary";
            }
            if (hasVaryingMax)
            {
                if (hasNVarying)
                {
                    return "ntext";
                }
                return "text";
            }
            if (hasNCharData)
            {
                StringBuilder retValue = new StringBuilder("char");

                if (hasVarying)
                {
                    retValue.Insert(0, "var");
                }
                if (hasNVarying)
                {
                    retValue.Insert(0, "n");
                }
                return retValue.ToString();
            }
            // An empty name means no recognised keyword was found. The caller still builds a type
            // from it.
            return string.Empty;
        }

        /// <summary>
        /// Determines if  sql data type has length.
        /// </summary>
        /// <param name="typeName">
        /// The name parameter for query
        /// </param>
        /// <returns>
        /// Return answer.
        /// </returns>
        internal static bool TypeHasLength(string typeName)
        {
            // The list is sorted on every call so that BinarySearch works with the same
            // case-insensitive comparer. Adding a name anywhere in the list is enough.
            List<string> types = new List<string> { "decimal", "float", "numeric", "varchar", "char", "nvarchar", "nchar", 
                "binary", "varbinary" };
            // BinarySearch needs the list sorted by the same comparer it searches with. Without
            // this sort, lookups could miss a name that is in the list.
            types.Sort(StringComparer.OrdinalIgnoreCase);

            typeName = StringHelper.UnquoteObjectName(typeName);
            return types.BinarySearch(typeName, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Determines  if sql data type has scale.
        /// </summary>
        /// <param name="typeName">
        /// The name parameter for query
        /// </param>
        /// <returns>
        /// Return answer.
        /// </returns>
        internal static bool TypeHasScale(string typeName)
        {
            List<string> types = new List<string> { "decimal", "numeric", "date", "time", "datetime2", "smalldatetime", 
                "datetimeoffset" };
            types.Sort(StringComparer.OrdinalIgnoreCase);

            typeName = StringHelper.UnquoteObjectName(typeName);
            return types.BinarySearch(typeName, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Determines if  sql data type has double length.
        /// </summary>
        /// <param name="typeName">
        /// The name parameter for query
        /// </param>
        /// <returns>
        /// Return answer.
        /// </returns>
        internal static bool TypeHasDoubleLength(string typeName)
        {
            List<string> types = new List<string> { "nvarchar", "nchar", "ntext" };
            types.Sort(StringComparer.OrdinalIgnoreCase);

            typeName = StringHelper.UnquoteObjectName(typeName);
            return types.BinarySearch(typeName, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Process the type name.
        /// </summary>
        private static void ProcessTypeName(SqlDataType type)
        {
            // Aliases are mapped only for names with no schema or the sys schema. A user type in
            // another schema keeps its name.
            if (string.IsNullOrEmpty(type.SchemaName) || 
                StringHelper.CaseInsensitiveEqualsString(type.SchemaName, "sys"))
            {
                type.Name = StringHelper.GetTypeNameByAlias(type.Name);
            }
        }

        /// <summary>
        /// Process the float synonym type.
        /// </summary>
        private static void ProcessFloatSynonymType(SqlDataType type)
        {
            // In GetSqlDataType a lone float length lands in MaxLength, because float has a length
            // but no scale. Example: float(24) becomes real, while float(25) and plain float stay
            // float.
            if (type.m_maxLength > 0 && type.m_maxLength <= 24 &&
                StringHelper.CaseInsensitiveEqualsString(type.Name, "float"))
            {
                type.Name = "real";
            }
        }

        /// <summary>
        /// Transform type token into text text
        /// </summary>
        /// <param name="typeToken">
        /// Some sql data type
        /// </param>
        private static string GetTextTypeWithoutComments(Token typeToken)
        {
            string typeText = typeToken.TextWithGarbageNonComment;

            // Line breaks are flattened so the type text fits on one line. A CRLF pair becomes one
            // space.
            typeText = typeText.Replace('\n', ' ');
            typeText = typeText.Replace("\r", string.Empty);

            return typeText;
        }
    }
}
