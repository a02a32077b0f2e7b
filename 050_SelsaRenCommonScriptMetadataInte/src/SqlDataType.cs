/*
 * Models a SQL data type: a possibly schema-qualified name plus optional precision, scale, maximum
 * length and XML schema-collection details. Two static GetSqlDataType entry points build one,
 * either from text such as nvarchar(50) or from a parsed type token. Each normalizes alias names
 * through ProcessTypeName, feeds numeric arguments to ParseScale, and finally turns a short float
 * into real. Unset numeric facets stay at int.MinValue. The GetColumn methods later combine parsed
 * facets with GeneratingHelper defaults or the per-type values the caller passes. Any parse
 * failure surfaces as InvalidArgumentException.
 */
#region Using Directives

using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;
using System.Text;

#endregion Using Directives

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    internal class SqlDataType : ObjectName
    {
        private bool isXmlDocument = false;
        private ObjectName xmlCollectionSchemaName;
        /// <summary>
        /// int.MinValue marks a facet the source did not give; for maxLength, -1 is a real value
        /// set for max.
        /// </summary>
        private int scale = int.MinValue;
        private int precision = int.MinValue;
        private int maxLength = int.MinValue;
        private int xmlCollectionSchemaId = -1;
        /// <summary>
        /// Used for the name comparisons in GetColumnMaxLength and the float check, so those follow
        /// the source's case rule.
        /// </summary>
        private readonly MetadataSource source;

        internal SqlDataType(string identifier, MetadataSource source)
            : base(identifier)
        {
            this.source = source;
        }

        /// <summary>
        /// Gets Scale of the object depending on parsed scale and scale per type 
        /// </summary>
        /// <param name="typeScale">Scale by type for the object</param>
        /// <returns>Scale for the object</returns>
        internal int GetColumnScale(int typeScale)
        {
            // Precedence: the parsed scale, then GeneratingHelper's default for this name when
            // non-negative, then typeScale. For example, decimal(10,2) returns 2 whatever
            // typeScale is.
            if (this.scale != int.MinValue)
            {
                return this.scale;
            }

            int scale = GeneratingHelper.GetDefaultParameterScale(Name);
            if (scale >= 0)
            {
                return scale;
            }

            return typeScale;
        }

        /// <summary>
        /// Gets Precision of the object depending on parsed Precision and precision per type 
        /// </summary>
        /// <param name="typePrecision">Precision by type for the object</param>
        /// <returns>Precision for the object</returns>
        internal int GetColumnPrecision(int typePrecision)
        {
            // Same three-step precedence as GetColumnScale, applied to precision.
            if (this.precision != int.MinValue)
            {
                return this.precision;
            }

            int precision = GeneratingHelper.GetDefaultParameterPrecision(Name);
            if (precision >= 0)
            {
                return precision;
            }

            return typePrecision;
        }

        /// <summary>
        /// Gets MaxLength of the object depending on parsed MaxLength and MaxLength per type 
        /// </summary>
        /// <param name="typeMaxLength">MaxLength by type for the object</param>
        /// <returns>MaxLength for the object</returns>
        internal int GetColumnMaxLength(int typeMaxLength)
        {
            // A parsed length wins, including -1 from max; for nvarchar(50) that is 100, since
            // ParseScale already doubled it.
            if (this.maxLength != int.MinValue)
            {
                return this.maxLength;
            }
            // With no parsed length and a positive per-type length, some names get fixed values
            // instead: 9 for decimal, 1 for varbinary, varchar, binary and char, and 2 for
            // nvarchar and nchar. Other names, and non-positive typeMaxLength, pass typeMaxLength
            // through.
            if (typeMaxLength > 0)
            {
                if (source.EqualsString(this.m_name, "decimal"))
                {
                    return 9;
                }
                if (source.EqualsString(this.m_name, "varbinary") || source.EqualsString(this.m_name, "varchar")
                    || source.EqualsString(this.m_name, "binary") || source.EqualsString(this.m_name, "char"))
                {
                    return 1;
                }
                if (source.EqualsString(this.m_name, "nvarchar") || source.EqualsString(this.m_name, "nchar"))
                {
                    return 2;
                }
            }
            return typeMaxLength;
        }

        /// <summary>
        /// Derives storage length from scale: below 3 gives 6, 3 or 4 gives 7, higher gives 8;
        /// precision is 20 + scale (19 for scale 0), so scale 7 gives precision 27.
        /// </summary>
        internal void CalculatePropertiesForDateTime2(SqlType type)
        {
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
            // For example, scale 3 gives MaxLength 7 and Precision 23, while scale 0 gives
            // MaxLength 6 and Precision 19.
            type.Precision = type.Scale == 0 ? 19 : 20 + type.Scale;
        }

        public bool IsXmlDocument
        {
            get
            {
                return isXmlDocument;
            }
            set
            {
                isXmlDocument = value;
            }
        }

        public ObjectName XmlCollectionSchemaName
        {
            get
            {
                return xmlCollectionSchemaName;
            }
            set
            {
                xmlCollectionSchemaName = value;
            }
        }

        public int XmlCollectionSchemaId
        {
            get
            {
                return xmlCollectionSchemaId;
            }
            set
            {
                xmlCollectionSchemaId = value;
            }
        }

        internal void ParseContentDocumentWords(Token word)
        {
            // CONTENT yields false, so when both words appear the last one processed decides.
            isXmlDocument = word.Symbol.Index == (int)XmlTokenizer.Names.DOCUMENT;
        }

        internal void ParseXmlCollectionSchemaName(Token nameToken)
        {
            // A collection name without a schema gets dbo; the chained assignment also sets this
            // type's own SchemaName to dbo.
            xmlCollectionSchemaName = GetObjectName(nameToken);
            if (String.IsNullOrEmpty(xmlCollectionSchemaName.SchemaName))
            {
                SchemaName = xmlCollectionSchemaName.SchemaName = "dbo";
            }
        }

        internal void ParseScale(Token precisionScale)
        {
            if (precisionScale.Symbol.Index == (int)SqlTokenizer.Names.PRECISION_SCALE
                || precisionScale.Symbol.Index == (int)SqlTokenizer.Names.P_S)
            {
                // The numbers of both precision/scale grammar forms are gathered as integer
                // literal tokens from the subtree.
                List<Token> tokens = ParsedTreeHelper.FindTokens(precisionScale.AsNonterminal, (int)SqlTokenizer.Names.INTEGER_LITERAL, new int[0], null);

                bool hasLength = TypeHasLength(this.m_name);
                bool hasScale = TypeHasScale(this.m_name);
                // A single number goes where the type expects it. decimal and numeric, which have
                // both length and scale, take it as precision. Scale-only types such as datetime2
                // take it as scale. Length-only types take it as maxLength, doubled for nchar and
                // nvarchar, so nvarchar(50) stores 100. Types in neither list ignore it.
                if (tokens.Count == 1)
                {
                    if (hasScale && hasLength)
                    {
                        // int.TryParse writes 0 on failure, so a non-numeric value replaces the
                        // int.MinValue marker with 0.
                        int.TryParse(tokens[0].Text, out precision);
                    }
                    else if (hasScale)
                    {
                        int.TryParse(tokens[0].Text, out scale);
                    }
                    else if (hasLength)
                    {
                        int.TryParse(tokens[0].Text, out maxLength);
                        if (TypeHasDoubleLength(this.m_name))
                        {
                            maxLength *= 2;
                        }
                    }
                }
                else if (tokens.Count == 2)
                {
                    // Two numbers are always precision then scale, whatever the type:
                    // decimal(10,2) gives precision 10 and scale 2.
                    int.TryParse(tokens[0].Text, out precision);
                    int.TryParse(tokens[1].Text, out scale);
                }
            }
            else if (precisionScale.Symbol.Index == (int)SqlTokenizer.Names.ID
                && precisionScale.Text.ToLower() == "max")
            {
                // max arrives as a bare identifier, matched case-insensitively, and is stored as
                // -1.
                maxLength = -1;
            }
        }

        internal void ParseScale(string[] precisionScale)
        {
            bool hasLength = TypeHasLength(this.m_name);
            bool hasScale = TypeHasScale(this.m_name);

            if (precisionScale.Length == 1)
            {
                // Unlike the token overload, max is tested before the type rules, so any type name
                // with a single max argument gets maxLength -1.
                if (precisionScale[0].ToLower() == "max")
                {
                    maxLength = -1;
                }
                else if (hasScale && hasLength)
                {
                    int.TryParse(precisionScale[0], out precision);
                }
                else if (hasScale)
                {
                    int.TryParse(precisionScale[0], out scale);
                }
                else if (hasLength)
                {
                    int.TryParse(precisionScale[0], out maxLength);
                    if (TypeHasDoubleLength(this.m_name))
                    {
                        maxLength *= 2;
                    }
                }
            }
            else if (precisionScale.Length == 2)
            {
                int.TryParse(precisionScale[0], out precision);
                int.TryParse(precisionScale[1], out scale);
            }
        }

        internal static SqlDataType GetSqlDataType(string typeStr, MetadataSource source)
        {
            if (string.IsNullOrEmpty(typeStr))
            {
                return null;
            }
            SqlDataType dataType = null;
            try
            {
                // For example, decimal(10,2) splits into decimal, 10, 2 and an empty trailing
                // part; the empty part is dropped, so ParseScale receives two values.
                typeStr = StringHelper.UnquoteObjectName(typeStr);

                string[] parts = typeStr.Split(new char[] { '(', ')', ',' });
                if (0 != parts.Length && !string.IsNullOrEmpty(parts[0]))
                {
                    dataType = new SqlDataType(parts[0], source);
                    ProcessTypeName(dataType, source);
                }
                if (1 < parts.Length && null != dataType)
                {
                    List<string> values = new List<string>();
                    for (int i = 1; i < parts.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(parts[i]))
                        {
                            values.Add(parts[i]);
                        }
                    }
                    dataType.ParseScale(values.ToArray());
                }
                // Runs after ParseScale, so float(24) already has maxLength 24 here and is renamed
                // real.
                ProcessFloatSynonymType(dataType, source);
            }
            catch (Exception ex)
            {
                // Any failure, including ones from helpers, is rethrown with the original
                // exception kept as the inner exception.
                throw new InvalidArgumentException("Invalid parse sql_type token", ex);
            }
            return dataType;
        }

        internal static SqlDataType GetSqlDataType(Token typeToken, MetadataSource source)
        {
            if (null == typeToken || null == typeToken.AsNonterminal)
            {
                return null;
            }
            SqlDataType dataType = null;
            try
            {
                bool xmlFlag = false;
                // Subtokens are read left to right; facet tokens before the one that names the
                // type are skipped because dataType is still null.
                for (int i = 0; i < typeToken.AsNonterminal.Tokens.Length; ++i)
                {
                    Token subtoken = typeToken.AsNonterminal.Tokens[i];
                    // An integer keyword yields int at once and ends the scan, so anything after
                    // it is ignored.
                    if (subtoken.Symbol.Index == (int)SqlTokenizer.Names.INTEGER_CHARACTERS)
                    {
                        dataType = new SqlDataType("int", source);
                        break;
                    }
                    if (subtoken.Symbol.Index == (int)SqlTokenizer.Names.STRING_CHARACTERS
                        || subtoken.Symbol.Index == (int)SqlTokenizer.Names.DATE_TIME)
                    {
                    // A date-time keyword is always stored as datetime2; character, binary and the
                    // other keyword forms are named by GetSqlTypeName.
                    dataType = new SqlDataType((subtoken.Symbol.Index == (int)SqlTokenizer.Names.DATE_TIME) ? "datetime2" : GetSqlTypeName(subtoken.AsNonterminal), source);
                        ProcessTypeName(dataType, source);
                        if (String.Compare(dataType.Name, "xml", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            xmlFlag = true;
                        }
                    }
                    // The subtoken that just created the type is none of the facet kinds below, so
                    // it passes through this block unchanged.
                    if (null != dataType)
                    {
                        // A bare identifier after an xml type is the schema-collection name;
                        // otherwise ParseScale takes it, and there it only acts on max.
                        if (subtoken.Symbol.Index == (int)SqlTokenizer.Names.ID)
                        {
                            if (xmlFlag)
                            {
                                dataType.ParseXmlCollectionSchemaName(subtoken);
                            }
                            else
                            {
                                dataType.ParseScale(subtoken);
                            }
                        }
                        else if (subtoken.Symbol.Index == (int)SqlTokenizer.Names.CONTENT
                            || subtoken.Symbol.Index == (int)XmlTokenizer.Names.DOCUMENT)
                        {
                            dataType.ParseContentDocumentWords(subtoken);
                            xmlFlag = true;
                        }
                        else if (subtoken.Symbol.Index == (int)SqlTokenizer.Names.PRECISION_SCALE
                            || subtoken.Symbol.Index == (int)SqlTokenizer.Names.P_S)
                        {
                            dataType.ParseScale(subtoken);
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
        /// Returns at the first ID, XML or FLOAT subtoken. Otherwise it combines keyword flags,
        /// with binary taking precedence over text and text over char. For example, NATIONAL
        /// CHARACTER VARYING gives nvarchar and BINARY VARYING gives varbinary. With none of these
        /// words the result is an empty string.
        /// </summary>
        private static string GetSqlTypeName(NonterminalToken token)
        {
            bool isChar = false;
            bool isBinary = false;
            bool hasVar = false;
            bool isLarge = false;
            bool isNational = false;
            for (int i = 0; i < token.Tokens.Length; ++i)
            {
                Token subtoken = token.Tokens[i];
                switch (subtoken.Symbol.Index)
                {
                    case (int)SqlTokenizer.Names.ID:
                        return ParsedTreeHelper.GetTextWithoutComment(subtoken);
                    case (int)SqlTokenizer.Names.XML:
                        return "xml";
                    case (int)SqlTokenizer.Names.FLOAT:
                        return "float";
                    case (int)SqlTokenizer.Names.CHAR:
                    case (int)SqlTokenizer.Names.CHARACTER:
                        isChar = true;
                        break;
                    case (int)SqlTokenizer.Names.BINARY:
                        isBinary = true;
                        break;
                    case (int)SqlTokenizer.Names.VARYING:
                        hasVar = true;
                        break;
                    case (int)SqlTokenizer.Names.TEXT:
                        isLarge = true;
                        break;
                    case (int)SqlTokenizer.Names.NATIONAL:
                        isNational = true;
                        break;
                    default:
                        break;
                }
            }
            if (isBinary)
            {
                if (!hasVar)
                {
                    return "binary";
                }
                return "varbinary";
            }
            if (isLarge)
            {
                if (!isNational)
                {
                    return "text";
                }
                return "ntext";
            }
            if (isChar)
            {
                // Prefixes go to the front in the order var then n, giving char, varchar, nchar or
                // nvarchar.
                StringBuilder builder = new StringBuilder("char");
                if (hasVar)
                {
                    builder.Insert(0, "var");
                }
                if (isNational)
                {
                    builder.Insert(0, "n");
                }
                return builder.ToString();
            }
            return string.Empty;
        }

        internal static bool TypeHasLength(string TypeName)
        {
            // Names are unquoted and lowercased first, so a bracketed mixed-case name still
            // matches. decimal and numeric appear here and in TypeHasScale, which is why
            // ParseScale treats a single argument for them as precision.
            switch (StringHelper.UnquoteObjectName(TypeName).ToLower())
            {
                case "decimal": return true;
                case "float": return true;
                case "numeric": return true;
                case "varchar": return true;
                case "char": return true;
                case "nvarchar": return true;
                case "nchar": return true;
                case "binary": return true;
                case "varbinary": return true;
            }
            return false;
        }

        internal static bool TypeHasScale(string TypeName)
        {
            switch (StringHelper.UnquoteObjectName(TypeName).ToLower())
            {
                case "decimal": return true;
                case "numeric": return true;
                case "date": return true;
                case "time": return true;
                case "datetime2": return true;
                case "smalldatetime": return true;
                case "datetimeoffset": return true;
            }
            return false;
        }

        internal static bool TypeHasDoubleLength(string TypeName)
        {
            // ParseScale uses this to double a single parsed length for the national character
            // types.
            string name = StringHelper.UnquoteObjectName(TypeName).ToLower();
            if (name == "nvarchar" || name == "nchar" || name == "ntext")
            {
                return true;
            }
            return false;
        }

        private static void ProcessTypeName(SqlDataType type, MetadataSource source)
        {
            // Only unqualified or sys-qualified names go through alias mapping; a type in any
            // other schema keeps its name as written.
            if (String.IsNullOrEmpty(type.SchemaName) || source.EqualsString(type.SchemaName, "sys"))
            {
                type.Name = StringHelper.GetTypeNameByAlias(type.Name);
            }
        }

        /// <summary>
        /// A float with a parsed length from 1 to 24 is stored as real.
        /// </summary>
        private static void ProcessFloatSynonymType(SqlDataType type, MetadataSource source)
        {
            // A float with no length or with a length above 24 stays float. The positive lower
            // bound also excludes max (-1) and an unparsed length (int.MinValue).
            if (type.maxLength > 0 && type.maxLength <= 24 && source.EqualsString(type.Name, "float"))
            {
                type.Name = "real";
            }
        }
    }
}
