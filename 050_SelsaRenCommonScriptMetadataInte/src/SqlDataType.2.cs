/*
 * Parses a SQL type reference, given either as text such as "decimal(10,2)" or as a grammar token
 * subtree, into a name plus optional precision, scale, maximum length and xml schema collection
 * details. Both GetSqlDataType entry points create the instance, with the base ObjectName
 * splitting and unquoting the dotted name. They then normalise aliases with ProcessTypeName, feed
 * the size arguments to ParseScale and finally turn small floats into real. The GetColumn methods
 * later resolve the effective values, preferring what was parsed, then per-type defaults, then the
 * caller's value.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal
{
    using SelsaRen.Common.GrammarParser.Exceptions;
    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.ScriptMetadata.Helpers;
    using SelsaRen.Common.ScriptMetadata.Internal.Objects;
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// The class represents the SQL Server type like "nvarchar(20)" or "varchar(50)".
    /// </summary>
    internal class SqlDataType : ObjectName
    {
        /// <summary>
        /// Grammar symbol indexes, compared with Symbol.Index of parsed tokens to recognise
        /// keywords and subtrees.
        /// </summary>
        private const int BinaryKeywordSymbol = 237;
        private const int CharKeywordSymbol = 280;
        private const int CharacterKeywordSymbol = 281;
        private const int ContentKeywordSymbol = 335;
        private const int IntTypeSymbol = 420;
        private const int DateTime2TypeSymbol = 459;
        private const int DocumentKeywordSymbol = 586;
        private const int FloatKeywordSymbol = 587;
        private const int UnsignedIntegerSymbol = 863;
        private const int NationalKeywordSymbol = 1022;
        private const int TextKeywordSymbol = 1482;
        private const int VaryingKeywordSymbol = 1571;
        private const int XmlKeywordSymbol = 1610;
        private const int NameSymbol = 2398;
        private const int DateTime2PrecisionSymbol = 2456;
        private const int TypeNameSymbol = 2617;
        private const int PrecisionScaleSymbol = 2618;

        /// <summary>
        /// Int32.MinValue means the value was not given in the type text, and the GetColumn methods
        /// then fall back to defaults; maxLength is -1 for max.
        /// </summary>
        private int scale = Int32.MinValue;
        private int precision = Int32.MinValue;
        private int maxLength = Int32.MinValue;
        private bool isXmlDocument;
        /// <summary>
        /// Stays -1 until assigned through XmlCollectionSchemaId.
        /// </summary>
        private int xmlCollectionSchemaId = -1;

        private ObjectName xmlCollectionSchemaName;
        private readonly MetadataSource source;

        #region HelpParseMethods

        /// <summary>
        /// Returns null for null or empty text. Splitting on parentheses and commas yields the name
        /// followed by the arguments, and empty pieces are dropped. For example, "nvarchar(20)"
        /// gives "nvarchar", "20", "" and the argument list ["20"]. Any exception raised while
        /// parsing is rethrown as InvalidArgumentException with the original inside.
        /// </summary>
        internal static SqlDataType GetSqlDataType(string typeStr, MetadataSource source)
        {
            if (String.IsNullOrEmpty(typeStr))
            {
                return null;
            }

            SqlDataType dataType = null;
            try
            {
                typeStr = StringHelper.UnquoteObjectName(typeStr);
                string[] strParts = typeStr.Split(new[] { '(', ')', ',' });
                if (strParts.Length > 0 && !String.IsNullOrEmpty(strParts[0]))
                {
                    dataType = new SqlDataType(strParts[0], source);
                    ProcessTypeName(dataType, source);
                }

                if (strParts.Length > 1 && dataType != null)
                {
                    var attr = new List<string>();
                    for (var i = 1; i < strParts.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(strParts[i]))
                        {
                            attr.Add(strParts[i]);
                        }
                    }

                    // The argument count decides the meaning, e.g. "decimal(10,2)" yields
                    // precision 10 and scale 2.
                    dataType.ParseScale(attr.ToArray());
                }

                // Runs after ParseScale because it needs the parsed maxLength, e.g. float(10) gets
                // maxLength 10 and becomes real.
                ProcessFloatSynonymType(dataType, source);
            }
            catch (Exception ex)
            {
                throw new InvalidArgumentException("Invalid parse sql_type token", ex);
            }

            return dataType;
        }

        /// <summary>
        /// Walks the direct children of the type nonterminal and returns null for a null token or
        /// one that is not a nonterminal. Nothing is recorded until a type-name child creates the
        /// instance, so arguments appearing earlier are skipped.
        /// </summary>
        internal static SqlDataType GetSqlDataType(Token typeToken, MetadataSource source)
        {
            if (typeToken == null || typeToken.AsNonterminal == null)
            {
                return null;
            }

            SqlDataType dataType = null;

            try
            {
                var xmlHere = false;
                for (var i = 0; i < typeToken.AsNonterminal.Tokens.Length; i++)
                {
                    Token t = typeToken.AsNonterminal.Tokens[i];

                    // A plain int child settles the type at once; later children are not read and
                    // no alias mapping runs.
                    if (t.Symbol.Index == IntTypeSymbol)
                    {
                        dataType = new SqlDataType("int", source);
                        break;
                    }

                    if (t.Symbol.Index == TypeNameSymbol || t.Symbol.Index == DateTime2TypeSymbol)
                    {
                        dataType = new SqlDataType(t.Symbol.Index == DateTime2TypeSymbol ? "datetime2" : GetSqlTypeName(t.AsNonterminal), source);
                        ProcessTypeName(dataType, source);
                        // Remembering xml lets a later name child be read as the schema collection
                        // instead of a size such as max.
                        if (string.Compare(dataType.Name, "xml", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            xmlHere = true;
                        }
                    }

                    if (dataType != null)
                    {
                        if (t.Symbol.Index == NameSymbol)
                        {
                            if (xmlHere)
                            {
                                dataType.ParseXmlCollectionSchemaName(t);
                            }
                            else
                            {
                                dataType.ParseScale(t);
                            }
                        }
                        else if (t.Symbol.Index == ContentKeywordSymbol || t.Symbol.Index == DocumentKeywordSymbol)
                        {
                            dataType.ParseContentDocumentWords(t);
                            // CONTENT or DOCUMENT also mark the following name as a schema
                            // collection.
                            xmlHere = true;
                        }
                        else if (t.Symbol.Index == PrecisionScaleSymbol || t.Symbol.Index == DateTime2PrecisionSymbol)
                        {
                            dataType.ParseScale(t);
                        }
                    }
                }
                ProcessFloatSynonymType(dataType, source);
            }
            catch (Exception ex)
            {
                throw new InvalidArgumentException("Invalid parse sql_type token", ex);
            }

            return dataType;
        }

        /// <summary>
        /// Builds a name from keyword flags when the child is not a plain name; NAME, XML and FLOAT
        /// return at once. Binary wins over text, which wins over char. For example, NATIONAL
        /// CHARACTER VARYING gives "nvarchar": "char" is prefixed with "var" and then with "n". No
        /// matching keyword gives an empty string.
        /// </summary>
        private static string GetSqlTypeName(NonterminalToken token)
        {
            bool foundString = false;
            bool foundBinary = false;
            bool foundDoubleByte = false;
            bool foundVariability = false;
            bool foundStrUnicode = false;

            for (var i = 0; i < token.Tokens.Length; i++)
            {
                var t = token.Tokens[i];
                switch (t.Symbol.Index)
                {
                    case NameSymbol:
                        return ParsedTreeHelper.GetTextWithoutComment(t);
                    case XmlKeywordSymbol:
                        return "xml";
                    case FloatKeywordSymbol:
                        return "float";
                    case CharKeywordSymbol:
                    case CharacterKeywordSymbol:
                        foundString = true;
                        break;
                    case BinaryKeywordSymbol:
                        foundBinary = true;
                        break;
                    case TextKeywordSymbol:
                        foundDoubleByte = true;
                        break;
                    case VaryingKeywordSymbol:
                        foundVariability = true;
                        break;
                    case NationalKeywordSymbol:
                        foundStrUnicode = true;
                        break;
                }
            }

            if (foundBinary)
            {
                if (!foundVariability)
                {
                    return "binary";
                }

                return "varbinary";
            }

            if (foundDoubleByte)
            {
                if (!foundStrUnicode)
                {
                    return "text";
                }

                return "ntext";
            }

            if (foundString)
            {
                var type = new StringBuilder("char");
                if (foundVariability)
                {
                    type.Insert(0, "var");
                }

                if (foundStrUnicode)
                {
                    type.Insert(0, "n");
                }

                return type.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Lists types whose single argument is a length or, for decimal and numeric, a precision;
        /// ParseScale combines this with TypeHasScale to choose which.
        /// </summary>
        internal static bool TypeHasLength(string TypeName)
        {
            var name = StringHelper.UnquoteObjectName(TypeName);

            switch (name.ToLower())
            {
                case "decimal":
                    return true;
                case "float":
                    return true;
                case "numeric":
                    return true;
                case "varchar":
                case "char":
                    return true;
                case "nvarchar":
                case "nchar":
                    return true;
                case "binary":
                case "varbinary":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Lists types whose single argument is read as a scale; decimal and numeric are in both
        /// lists, so their single argument becomes precision.
        /// </summary>
        internal static bool TypeHasScale(string TypeName)
        {
            var name = StringHelper.UnquoteObjectName(TypeName);

            switch (name.ToLower())
            {
                case "decimal":
                case "numeric":
                case "date":
                case "time":
                case "datetime2":
                case "smalldatetime":
                case "datetimeoffset":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Lists types whose declared length is doubled into maxLength, e.g. nvarchar(20) gives 40.
        /// </summary>
        internal static bool TypeHasDoubleLength(string TypeName)
        {
            var name = StringHelper.UnquoteObjectName(TypeName).ToLower();
            if (name == "nvarchar" || name == "nchar" || name == "ntext")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps aliases only for unqualified names or names whose schema equals sys under the
        /// source's comparison; names in other schemas keep their name as written.
        /// </summary>
        private static void ProcessTypeName(SqlDataType type, MetadataSource source)
        {
            if (string.IsNullOrEmpty(type.SchemaName) || source.EqualsString(type.SchemaName, "sys"))
            {
                type.Name = StringHelper.GetTypeNameByAlias(type.Name);
            }
        }

        private static void ProcessFloatSynonymType(SqlDataType type, MetadataSource source)
        {
            // A float with a maximum length of 1 to 24 becomes real.
            if (type.maxLength > 0 && type.maxLength <= 24 && source.EqualsString(type.Name, "float"))
            {
                type.Name = "real";
            }
        }

        #endregion

        /// <summary>
        /// Uses the parsed scale first, then the default from GeneratingHelper when that is zero or
        /// more, then the caller's value.
        /// </summary>
        internal int GetColumnScale(int typeScale)
        {
            if (scale != Int32.MinValue)
            {
                return scale;
            }

            int defScale = GeneratingHelper.GetDefaultParameterScale(Name);
            if (defScale >= 0)
            {
                return defScale;
            }
            return typeScale;
        }

        /// <summary>
        /// Same order as GetColumnScale, applied to precision.
        /// </summary>
        internal int GetColumnPrecision(int typePrecision)
        {
            if (precision != Int32.MinValue)
            {
                return precision;
            }

            int defPrecision = GeneratingHelper.GetDefaultParameterPrecision(Name);
            if (defPrecision >= 0)
            {
                return defPrecision;
            }
            return typePrecision;
        }

        /// <summary>
        /// A parsed length wins, including -1 for max. Without one, a positive caller value is
        /// replaced for a few names: 9 for decimal, 1 for varchar, char, varbinary and binary, and
        /// 2 for nvarchar and nchar. For example, a varchar with no length and typeMaxLength 8000
        /// yields 1.
        /// </summary>
        internal int GetColumnMaxLength(int typeMaxLength)
        {
            if (maxLength != Int32.MinValue)
            {
                return maxLength;
            }

            if (typeMaxLength > 0)
            {
                if (source.EqualsString(name, "decimal"))
                {
                    return 9;
                }

                if (
                    source.EqualsString(name, "varbinary") ||
                    source.EqualsString(name, "varchar") ||
                    source.EqualsString(name, "binary") ||
                    source.EqualsString(name, "char")
                    )
                {
                    return 1;
                }

                if (source.EqualsString(name, "nvarchar") || source.EqualsString(name, "nchar"))
                {
                    return 2;
                }
            }

            return typeMaxLength;
        }

        /// <summary>
        /// Reads only type.Scale and writes MaxLength and Precision on the given SqlType; this
        /// instance's own fields are not used, so Scale must be set first.
        /// </summary>
        internal void CalculatePropertiesForDateTime2(SqlType type)
        {
            // Storage grows with fractional precision: scale 0 to 2 gives 6 bytes, 3 to 4 gives 7,
            // more gives 8; precision is 20 plus the scale (19 for scale 0), e.g. scale 7 gives 27.
            if (type.Scale < 3)
            {
                type.MaxLength = 6;
            }
            else if (type.Scale == 3 || type.Scale == 4)
            {
                type.MaxLength = 7;
            }
            else
            {
                type.MaxLength = 8;
            }
            type.Precision = type.Scale == 0 ? 19 : 20 + type.Scale;
        }

        #region Properties

        public bool IsXmlDocument
        {
            get { return isXmlDocument; }
            set { isXmlDocument = value; }
        }

        public ObjectName XmlCollectionSchemaName
        {
            get { return xmlCollectionSchemaName; }
            set { xmlCollectionSchemaName = value; }
        }

        public int XmlCollectionSchemaId
        {
            get { return xmlCollectionSchemaId; }
            set { xmlCollectionSchemaId = value; }
        }

        #endregion

        #region Grammar parsing

        internal void ParseContentDocumentWords(Token word)
        {
            // True only for DOCUMENT; CONTENT sets it to false.
            isXmlDocument = word.Symbol.Index == DocumentKeywordSymbol;
        }

        /// <summary>
        /// The collection name keeps the server, database and schema parts as written. When it has
        /// no schema, dbo is set on both the collection name and this type's own SchemaName, and
        /// that setter throws FieldAccessException if this instance is read-only.
        /// </summary>
        internal void ParseXmlCollectionSchemaName(Token nameToken)
        {
            xmlCollectionSchemaName = GetObjectName(nameToken);
            if (string.IsNullOrEmpty(xmlCollectionSchemaName.SchemaName))
            {
                SchemaName = xmlCollectionSchemaName.SchemaName = "dbo";
            }
        }

        internal void ParseScale(Token precisionScale)
        {
            if (precisionScale.Symbol.Index == PrecisionScaleSymbol || precisionScale.Symbol.Index == DateTime2PrecisionSymbol)
            {
                // Collects the unsigned integer tokens under the subtree; only counts of one or
                // two are handled, and other counts leave the fields unchanged.
                List<Token> precScale = ParsedTreeHelper.FindTokens(precisionScale.AsNonterminal, UnsignedIntegerSymbol, new int[0], null);

                var hasLength = TypeHasLength(name);
                var hasScale = TypeHasScale(name);
                // A single value becomes precision for decimal and numeric, scale for the date and
                // time types, and length for the other sized types. A name in neither list ignores
                // it. Int32.TryParse writes 0 when the text is not a number.
                if (precScale.Count == 1)
                {
                    if (hasScale && hasLength)
                    {
                        Int32.TryParse(precScale[0].Text, out precision);
                    }
                    else if (hasScale)
                    {
                        Int32.TryParse(precScale[0].Text, out scale);
                    }
                    else if (hasLength)
                    {
                        Int32.TryParse(precScale[0].Text, out maxLength);
                        if (TypeHasDoubleLength(name))
                        {
                            maxLength *= 2;
                        }
                    }
                }
                else if (precScale.Count == 2)
                {
                    Int32.TryParse(precScale[0].Text, out precision);
                    Int32.TryParse(precScale[1].Text, out scale);
                }
            }
            else if (precisionScale.Symbol.Index == NameSymbol && precisionScale.Text.ToLower() == "max")
            {
                // A name child reading max means unlimited length, stored as -1.
                maxLength = -1;
            }
        }

        /// <summary>
        /// Text counterpart of the token overload with the same rules, except that max is
        /// recognised among the values themselves; e.g. ["max"] gives -1 and ["7"] for datetime2
        /// gives scale 7.
        /// </summary>
        internal void ParseScale(string[] precisionScale)
        {
            var hasLength = TypeHasLength(name);
            var hasScale = TypeHasScale(name);
            if (precisionScale.Length == 1)
            {
                if (precisionScale[0].ToLower() == "max")
                {
                    maxLength = -1;
                }
                else if (hasScale && hasLength)
                {
                    Int32.TryParse(precisionScale[0], out precision);
                }
                else if (hasScale)
                {
                    Int32.TryParse(precisionScale[0], out scale);
                }
                else if (hasLength)
                {
                    Int32.TryParse(precisionScale[0], out maxLength);
                    if (TypeHasDoubleLength(name))
                    {
                        maxLength *= 2;
                    }
                }
            }
            else if (precisionScale.Length == 2)
            {
                // Two values are always precision then scale, whatever the type name.
                Int32.TryParse(precisionScale[0], out precision);
                Int32.TryParse(precisionScale[1], out scale);
            }

        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the SqlDataType class.
        /// </summary>
        /// <param name="identifier">dotted string name as alias on object</param>
        /// <param name="source"></param>
        internal SqlDataType(string identifier, MetadataSource source)
            : base(identifier)
        {
            // Kept for the name comparisons in GetColumnMaxLength; the base constructor has
            // already split and unquoted the identifier.
            this.source = source;
        }
    }
}
