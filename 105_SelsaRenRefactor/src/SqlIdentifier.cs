using System.Text.RegularExpressions;
using System;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// Parses typed-in type names and decides whether an identifier needs brackets.
    /// </summary>
    static class SqlIdentifier
    {
        #region Patterns

        private const string IdentifierPattern =
         @"(?<id>[\p{L}_@#]{1}[\p{L}_@#\d\$]*)";

        /// <summary>
        /// Inside brackets, "]]" is matched as an escaped bracket, so "[a]]b]" captures a]]b.
        /// </summary>
        private const string DelimitedID =
         @"(\[\s*(?<id>([^]]|\]\])+)\s*\])";

        /// <summary>
        /// Precision takes up to four digits and scale up to two; the same "p" group holds a
        /// length, for example "(50)".
        /// </summary>
        private const string PrecisionAndScale =
                    @"(\(\s*(?<p>\d{1,4})(\s*,\s*(?<s>\d{1,2}))?\s*\))";

        private const string MaxLength =
                    @"(\(\s*(?i:(?<max>max){1})\s*\))";

        /// <summary>
        /// Gives schema.name followed by an optional (p[,s]) or (max). The braces are doubled so
        /// the formatter leaves the {1} quantifiers in place.
        /// </summary>
        private static string QualifiedTypePattern = SelsaRen.Common.Formatting.Helpers.StringUtility.Format(
          @"(\s*((?<schema-id>{0}){{1}}\s*\.))?" +
          @"(\s*(?<name-id>{0}{{1}})" +
          @"(\s*({1}|{2}))?)",
          IdentifierPattern + "|" + DelimitedID, PrecisionAndScale, MaxLength);
        #endregion
        #region Private Fields

        private static DataTypeInfoCollection s_dataTypes;

        private const int MaxNameLenght = 128;


        #endregion
        /// <summary>
        /// Clear this when the database description changes; the next access rebuilds the cached
        /// list.
        /// </summary>
        internal static void ResetDataTypes()
        {
            s_dataTypes = null;
        }

        private static DataTypeInfoCollection DataTypes
        {
            get
            {
                if (s_dataTypes == null)
                    s_dataTypes = new DataTypeInfoCollection(ParameterValidation.Instance.DatabaseDescription);
                return s_dataTypes;
            }
        }

        /// <summary>
        /// Resolves text such as "decimal(10,2)" or "dbo.MyType". A name without a schema is tried
        /// as a system type first, then in "dbo". Throws when no type matches.
        /// </summary>
        internal static ColumnDataTypeInfo ParseDataType(string text)
        {
            Regex r = new Regex(QualifiedTypePattern, RegexOptions.Singleline);

            // The match is not anchored, so trailing text after a valid type is ignored.
            Match m = r.Match(text);

            string schemaName = m.Groups["schema"].Value;
            string typeName = m.Groups["name"].Value;
            string precision = m.Groups["p"].Value;
            string scale = m.Groups["s"].Value;
            string max = m.Groups["max"].Value;
            DataTypeInfoCollection dataTypes = DataTypes;
            DataTypeInfo dataType = null;

            if (string.IsNullOrEmpty(schemaName))
            {
                dataType = dataTypes.FindSystemDatatype(typeName);
                if (dataType == null)
                {
                    schemaName = "dbo";
                }
            }

            if (dataType == null)
            {
                dataType = dataTypes.FindDataType(schemaName, typeName);
            }

            if (dataType == null)
            {
                throw new Exception(Strings.InvalidDataType);
            }

            // "(max)" on a type that cannot take MAX is ignored, and the type's default length is
            // used.
            if (!string.IsNullOrEmpty(max) && dataTypes.IsDatatypeSupportMAX(dataType))
            {
                return new ColumnDataTypeInfo(dataType, -1);
            }

            if (string.IsNullOrEmpty(precision))
            {
                return new ColumnDataTypeInfo(dataType);
            }

            // The "p" group is read as a length for variable-length types and as a precision for
            // numeric ones.
            int maxLength = int.Parse(precision, System.Globalization.CultureInfo.InvariantCulture);

            if (dataType.SupportsPrecision)
            {
                if (dataType.SupportsScale && !string.IsNullOrEmpty(scale))
                {
                    int intScale = int.Parse(scale, System.Globalization.CultureInfo.InvariantCulture);
                    return new ColumnDataTypeInfo(dataType, maxLength, intScale);
                }

                // For example, "decimal(10)" gives precision 10 with the default scale 0.
                return new ColumnDataTypeInfo(dataType, maxLength, dataType.DefaultScale);
            }

            if (dataType.SupportsVariableLength)
            {
                return new ColumnDataTypeInfo(dataType, maxLength);
            }

            return new ColumnDataTypeInfo(dataType);
        }


        #region Internal Methods
        /// <summary>
        /// Trims the name and throws when it is null or empty. Brackets are needed when the first
        /// character is not a letter or underscore, when the name is a keyword for the server
        /// version, or when a later character falls outside letters, digits, @, _, $ and #.
        /// </summary>
        internal static void  ValidateSqlName(string identifier, out string name, out bool useDelimiter)
        {
            name = identifier;
            useDelimiter = false;
            if (identifier != null)
            {
                name = identifier.Trim();
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException(Strings.NameInvalidBecauseEmpty);
            }

            // SQL Server BOL:
            // * The first character must be one of the following:
            //   * A letter as defined by the Unicode Standard 3.2. The Unicode definition of letters includes Latin characters from a through z, from A through Z, and also letter characters from other languages.
            //   * The underscore character (_), at sign (@), or number sign (#).
            //   Note Certain symbols at the beginning of an identifier have special meaning in Transact-SQL. A Transact-SQL function name requires two at signs (@@) preceding the identifier name. A name beginning with a single at sign (@) always denotes a local variable or parameter and cannot be used as the name of any other object type. A name that begins with a number sign (#) denotes a temporary table or procedure. A name that begins with double number signs (##) denotes a global temporary object.
            //   * Subsequent characters can include the following:
            //     * Letters as defined in the Unicode Standard 3.2.
            //     * Decimal numbers from either Basic Latin or other national scripts.
            //     * The at sign, dollar sign ($), number sign, or underscore.
            //   * The identifier cannot be a Transact-SQL reserved word. SQL Server reserves both the uppercase and lowercase versions of reserved words.
            //   * Embedded spaces or special characters are not allowed.
            //   * Supplementary characters are not allowed.
            int maxSizeAllowed = MaxNameLenght;
            int nameLength = name.Length;
            char firstChar = name[0];

            // check the first character
            if ((!char.IsLetter(firstChar) && '_' != firstChar))
            {
                useDelimiter = true;
            }

            if (!useDelimiter)
            {
                // check if it's a keyword
                 useDelimiter = SqlServerKeyWords.IsKeyword(ParameterValidation.Instance.DatabaseDescription.ServerVersion, name);
                if (useDelimiter)
                {
                    return;
                }

                for (int i = 1; i < name.Length; ++i)
                {
                    char character = name[i];
                    if ((!char.IsLetter(character) && !char.IsDigit(character) && '@' != character && '_' != character && '$' != character && '#' != character))
                    {
                        useDelimiter = true;
                    }
                }
            }
        }
        #endregion
    }
}
