/*
 * Classifies the declared data type of a routine parameter against built-in SQL Server type names
 * and user-defined types from the scripting metadata. Built-in names sit in case-insensitive
 * dictionaries, one per server generation, filled lazily. A type counts as built-in for a version
 * when it appears in that generation's table or in any earlier one. IsDataTypeExist sets the
 * parameter's DataType category and reports whether the type resolves. QuoteExpressionIfNeed
 * returns a quoted default only for character or text types whose value passes DataTypesChecks,
 * and IsTypeName tests a token against every table regardless of version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation
{
    internal static class TypesValidationHelper
    {
        private const string IMAGE = "IMAGE";

        private const string NTEXT = "NTEXT";

        /// <summary>
        /// Lazily created caches: each is built on first read by its property, or by IsTypeName,
        /// with no locking.
        /// </summary>
        private static List<string> s_textTypes;

        private static Dictionary<string, SystemType> s_types2000;

        private static Dictionary<string, SystemType> s_types2005;

        private static Dictionary<string, SystemType> s_types2008;

        private static Dictionary<string, SystemType> s_types2016;

        private const string TEXT = "TEXT";

        private static List<string> TextTypes
        {
            get
            {
                if (s_textTypes == null)
                {
                    InitializeTextTypes();
                }

                return s_textTypes;
            }
        }

        private static Dictionary<string, SystemType> Types2000
        {
            get
            {
                if (s_types2000 == null)
                {
                    InitializeTypes2000();
                }

                return s_types2000;
            }
        }

        private static Dictionary<string, SystemType> Types2005
        {
            get
            {
                if (s_types2005 == null)
                {
                    InitializeTypes2005();
                }

                return s_types2005;
            }
        }

        private static Dictionary<string, SystemType> Types2008
        {
            get
            {
                if (s_types2008 == null)
                {
                    InitializeTypes2008();
                }

                return s_types2008;
            }
        }

        private static Dictionary<string, SystemType> Types2016
        {
            get
            {
                if (s_types2016 == null)
                {
                    InitializeTypes2016();
                }

                return s_types2016;
            }
        }

        /// <summary>
        /// The user type is looked up first so table types can be flagged, and a system type name
        /// then overrides the user type's native type. Only the exact uppercase names IMAGE, TEXT
        /// and NTEXT get their own category, so "national text" becomes Other. Example: a user type
        /// whose NativeType is "ntext" yields NText and true, while an unknown name yields Other
        /// and false.
        /// </summary>
        public static bool IsDataTypeExist(SqlDataType dataType, MetadataHelper metadataHelper, Parameter parameter)
        {
            Scripting.SqlDataType userType = FindUserDataType(dataType, metadataHelper);
            bool isSystem = IsSystemType(dataType, metadataHelper);
            string nativeType = string.Empty;
            bool isTableTypeParameter = false;
            if (userType != null)
            {
                Scripting.Sql2008Type type2008 = userType as Scripting.Sql2008Type;
                if (type2008 != null && type2008.IsTableType)
                {
                    // A table type keeps the TableType category, because the switch below is
                    // skipped for it.
                    parameter.DataType = Parameter.ParameterDataType.TableType;
                    isTableTypeParameter = true;
                }

                // A null NativeType becomes the empty string, which falls to Other below.
                nativeType = (userType.NativeType ?? string.Empty).ToUpperInvariant();
            }

            if (isSystem)
            {
                // For a system type the declared name itself is used, so int becomes INT.
                nativeType = dataType.Name.ToUpperInvariant();
            }

            if (!isTableTypeParameter)
            {
                switch (nativeType)
                {
                    case IMAGE:
                        parameter.DataType = Parameter.ParameterDataType.Image;
                        break;

                    case TEXT:
                        parameter.DataType = Parameter.ParameterDataType.Text;
                        break;

                    case NTEXT:
                        parameter.DataType = Parameter.ParameterDataType.NText;
                        break;

                    default:
                        parameter.DataType = Parameter.ParameterDataType.Other;
                        break;
                }
            }

            // The parameter's category has been set even when this returns false.
            return userType != null || isSystem;
        }

        /// <summary>
        /// Checks all generations at once, so "json" counts as a type name even for a 2000 server.
        /// A table that is missing, holds a null or empty key, or cannot be enumerated is rebuilt
        /// before use. The dictionary lookups ignore case, and the final text-type search relies on
        /// the list's sorted order.
        /// </summary>
        public static bool IsTypeName(Token token)
        {
            if (s_types2000 == null || HasNullKeys(s_types2000))
            {
                InitializeTypes2000();
            }

            if (s_types2000.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_types2005 == null || HasNullKeys(s_types2005))
            {
                InitializeTypes2005();
            }

            if (s_types2005.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_types2008 == null || HasNullKeys(s_types2008))
            {
                InitializeTypes2008();
            }

            if (s_types2008.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_types2016 == null || HasNullKeys(s_types2016))
            {
                InitializeTypes2016();
            }

            if (s_types2016.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_textTypes == null)
            {
                InitializeTextTypes();
            }

            // BinarySearch returns a non-negative index on a match, so greater than -1 means
            // found.
            return s_textTypes.BinarySearch(token.Text, CaseInsensitiveComparer.Instance) > -1;
        }

        /// <summary>
        /// Returns the default value wrapped in single quotes when the resolved native type is
        /// textual and the value passes the matching check, and null in every other case. A CLR
        /// user type is never quoted. Example: a varchar parameter with the value "42" gives
        /// "'42'".
        /// </summary>
        public static string QuoteExpressionIfNeed(SqlDataType dataType, string value, MetadataHelper metadataHelper)
        {
            string type = dataType.Name;
            Scripting.SqlDataType userType = FindUserDataType(dataType, metadataHelper);
            if (userType != null)
            {
                if (IsClrType(userType))
                {
                    return null;
                }

                // For an alias type the native base name replaces the declared one, so a user type
                // over nvarchar is treated as nvarchar.
                type = userType.NativeType;
            }

            if (!IsTextType(type))
            {
                return null;
            }

            // text, ntext and national text accept only NULL, quoted or bracketed strings and
            // identifiers; the other text types also accept numbers through CheckCharType.
            if ((StringHelper.CaseInsensitiveEqualsString(type, "text")
                 || StringHelper.CaseInsensitiveEqualsString(type, "ntext")
                 || StringHelper.CaseInsensitiveEqualsString(type, "national text"))
                    ? !DataTypesChecks.CheckTextType(value)
                    : !DataTypesChecks.CheckCharType(value))
            {
                return null;
            }

            // The value is wrapped as given, not unwrapped, so "[abc]" passes the check and comes
            // out as "'[abc]'".
            return string.Format(CultureInfo.InvariantCulture, "'{0}'", value);
        }

        /// <summary>
        /// Requires an allowed schema first, then picks the cumulative table set for the server
        /// version; versions not listed return false. Example: "xml" is a system type on Sql2005
        /// and later but not on Sql2000, and "json" is one only on Sql2016 and Sql2017.
        /// </summary>
        internal static bool IsSystemType(SqlDataType dataType, MetadataHelper metadataHelper)
        {
            if (!IsValidSystemTypeSchema(dataType, metadataHelper))
            {
                return false;
            }

            switch (metadataHelper.ServerVersion)
            {
                case ServerVersion.Sql2000:
                    return IsSystemType2000(dataType.Name);

                case ServerVersion.Sql2005:
                    return IsSystemType2005(dataType.Name);

                case ServerVersion.Sql2008:
                case ServerVersion.Sql2012:
                case ServerVersion.Sql2014:
                    return IsSystemType2008(dataType.Name);

                case ServerVersion.Sql2016:
                case ServerVersion.Sql2017:
                    return IsSystemType2016(dataType.Name);

                default:
                    return false;
            }
        }

        /// <summary>
        /// On Sql2000 schemas are ignored and the first name match wins. On later versions an
        /// explicit schema is searched alone; without one, the default schema is tried first and
        /// then dbo. Example: Phone with default schema sales looks for sales.Phone and then
        /// dbo.Phone, while with default schema dbo the second search is skipped.
        /// </summary>
        private static Scripting.SqlDataType FindUserDataType(SqlDataType dataType, MetadataHelper metadataHelper)
        {
            if (metadataHelper.ServerVersion == ServerVersion.Sql2000)
            {
                return FindUserDataType2000(metadataHelper, dataType.Name);
            }

            if (!string.IsNullOrEmpty(dataType.SchemaName))
            {
                return FindUserDataType2005(metadataHelper, dataType.Name, dataType.SchemaName);
            }

            Scripting.SqlDataType userType = null;
            if (!string.IsNullOrEmpty(dataType.DefaultSchemaName))
            {
                userType = FindUserDataType2005(metadataHelper, dataType.Name, dataType.DefaultSchemaName);
            }

            if (userType == null && !metadataHelper.EqualsString(dataType.DefaultSchemaName, "dbo"))
            {
                userType = FindUserDataType2005(metadataHelper, dataType.Name, "dbo");
            }

            return userType;
        }

        private static Scripting.SqlDataType FindUserDataType2000(MetadataHelper metadataHelper, string name)
        {
            foreach (Scripting.SqlDataType type in metadataHelper.Scripting.DataTypes)
            {
                if (metadataHelper.EqualsString(type.Name, name))
                {
                    return type;
                }
            }

            return null;
        }

        private static Scripting.SqlDataType FindUserDataType2005(
            MetadataHelper metadataHelper,
            string name,
            string schema)
        {
            // The foreach casts every entry to Sql2005Type, so this path expects the metadata of
            // later servers to hold that type.
            foreach (Scripting.Sql2005Type type in metadataHelper.Scripting.DataTypes)
            {
                if (metadataHelper.EqualsString(type.Name, name) && metadataHelper.EqualsString(type.SchemaName, schema))
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// Treats any null or empty key, or an exception while enumerating, as a damaged table that
        /// IsTypeName then rebuilds.
        /// </summary>
        private static bool HasNullKeys(Dictionary<string, SystemType> typesDict)
        {
            try
            {
                foreach (string key in typesDict.Keys)
                {
                    if(string.IsNullOrEmpty(key))
                    {
                        return true;
                    }
                }          
            }
            catch
            {
                return true;                
            }

            return false;
        }

        private static void InitializeTextTypes()
        {
            s_textTypes = new List<string>();

            s_textTypes.Add("varchar");
            s_textTypes.Add("char");
            s_textTypes.Add("text");
            s_textTypes.Add("ntext");
            s_textTypes.Add("nvarchar");
            s_textTypes.Add("nchar");

            s_textTypes.Add("char varying");
            s_textTypes.Add("character");
            s_textTypes.Add("character varying");
            s_textTypes.Add("national character");
            s_textTypes.Add("national char");
            s_textTypes.Add("national character varying");
            s_textTypes.Add("national char varying");

            s_textTypes.Add("ncharacter varying");

            s_textTypes.Add("national text");

            s_textTypes.Add("sysname");

            // The list has to stay sorted because IsTextType and IsTypeName find entries with
            // BinarySearch, which gives wrong results on unsorted data.
            s_textTypes.Sort(StringHelper.CaseInsensitiveStringComparer);
        }

        /// <summary>
        /// Keys include SQL standard synonyms mapped to their base type, such as integer to Int and
        /// rowversion to Timestamp; the shown lookups use only the keys, ignoring case.
        /// </summary>
        private static void InitializeTypes2000()
        {
            s_types2000 = new Dictionary<string, SystemType>(StringComparer.OrdinalIgnoreCase)
                              {
                                  {"bigint", SystemType.BigInt},
                                  {"int", SystemType.Int},
                                  {"tinyint", SystemType.TinyInt},
                                  {"smallint", SystemType.SmallInt},
                                  {"bit", SystemType.Bit},
                                  {"decimal", SystemType.Decimal},
                                  {"numeric", SystemType.Numeric},
                                  {"smallmoney", SystemType.SmallMoney},
                                  {"money", SystemType.Money},
                                  {"float", SystemType.Float},
                                  {"real", SystemType.Real},
                                  {"datetime", SystemType.DateTime},
                                  {"smalldatetime", SystemType.None},
                                  {"varchar", SystemType.VarChar},
                                  {"char", SystemType.Char},
                                  {"text", SystemType.Text},
                                  {"ntext", SystemType.Text},
                                  {"nvarchar", SystemType.NVarChar},
                                  {"nchar", SystemType.NChar},
                                  {"image", SystemType.Image},
                                  {"binary", SystemType.Binary},
                                  {"varbinary", SystemType.VarBinary},
                                  {"cursor", SystemType.Cursor},
                                  {"sql_variant", SystemType.SqlVariant},
                                  {"timestamp", SystemType.Timestamp},
                                  {"uniqueidentifier", SystemType.UniqueIdentifier},
                                  {"binary varying", SystemType.VarBinary},
                                  {"char varying", SystemType.VarChar},
                                  {"character", SystemType.Char},
                                  {"character varying", SystemType.VarChar},
                                  {"dec", SystemType.Decimal},
                                  {"double precision", SystemType.Float},
                                  {"integer", SystemType.Int},
                                  {"national character", SystemType.NChar},
                                  {"national char", SystemType.NChar},
                                  {"national character varying", SystemType.NVarChar},
                                  {"national char varying", SystemType.NVarChar},
                                  {"ncharacter varying", SystemType.NVarChar},
                                  {"national text", SystemType.Text},
                                  {"rowversion", SystemType.Timestamp},
                                  {"sysname", SystemType.NVarChar}
                              };
        }

        private static void InitializeTypes2005()
        {
            // Only the additions over the 2000 table are listed here; IsSystemType2005 combines
            // both.
            s_types2005 = new Dictionary<string, SystemType>(StringComparer.OrdinalIgnoreCase) {{"xml", SystemType.Xml}};
        }

        private static void InitializeTypes2008()
        {
            // Types added with the 2008 generation; Sql2012 and Sql2014 use this set as well
            // through IsSystemType.
            s_types2008 = new Dictionary<string, SystemType>(StringComparer.OrdinalIgnoreCase)
                              {
                                  {"datetime2", SystemType.None},
                                  {"datetimeoffset", SystemType.None},
                                  {"date", SystemType.None},
                                  {"time", SystemType.None},
                                  {"hierarchyid", SystemType.HierarchyId},
                                  {"geometry", SystemType.Geometry},
                                  {"geography", SystemType.Geography}
                              };
        }

        private static void InitializeTypes2016()
        {
            // Used for Sql2016 and Sql2017 on top of all earlier tables.
            s_types2016 = new Dictionary<string, SystemType>(StringComparer.OrdinalIgnoreCase) {{"json", SystemType.None}};
        }

        /// <summary>
        /// A CLR type is a user type that is a Sql2005Type with IsAssemblyType set; any other type
        /// object returns false.
        /// </summary>
        private static bool IsClrType(Scripting.SqlDataType type)
        {
            Scripting.Sql2005Type type2005 = type as Scripting.Sql2005Type;
            return type2005 != null && type2005.IsAssemblyType;
        }

        private static bool IsSystemType2000(string typeName)
        {
            return Types2000.ContainsKey(typeName);
        }

        /// <summary>
        /// Each generation check falls back to the earlier one, so the sets are cumulative.
        /// </summary>
        private static bool IsSystemType2005(string typeName)
        {
            return IsSystemType2000(typeName) || Types2005.ContainsKey(typeName);
        }

        private static bool IsSystemType2008(string typeName)
        {
            return IsSystemType2005(typeName) || Types2008.ContainsKey(typeName);
        }

        private static bool IsSystemType2016(string typeName)
        {
            return IsSystemType2008(typeName) || Types2016.ContainsKey(typeName);
        }

        /// <summary>
        /// Uses the same comparer the list was sorted with, which BinarySearch requires.
        /// </summary>
        private static bool IsTextType(string typeName)
        {
            return TextTypes.BinarySearch(typeName, StringHelper.CaseInsensitiveStringComparer) >= 0;
        }

        /// <summary>
        /// On Sql2000 any schema disqualifies a system type, while later versions also allow sys,
        /// so sys.int is a system type on Sql2005 but not on Sql2000.
        /// </summary>
        private static bool IsValidSystemTypeSchema(SqlDataType dataType, MetadataHelper metadataHelper)
        {
            if (metadataHelper.ServerVersion == ServerVersion.Sql2000)
            {
                return string.IsNullOrEmpty(dataType.SchemaName);
            }

            return string.IsNullOrEmpty(dataType.SchemaName) || metadataHelper.EqualsString(dataType.SchemaName, "sys");
        }

        /// <summary>
        /// Single shared adapter that lets List.BinarySearch use StringHelper's case-insensitive
        /// comparison in IsTypeName.
        /// </summary>
        private class CaseInsensitiveComparer : IComparer<string>
        {
            public static CaseInsensitiveComparer Instance { get; } = new CaseInsensitiveComparer();

            private CaseInsensitiveComparer()
            {
            }

            public int Compare(string x, string y)
            {
                return StringHelper.CaseInsensitiveCompareString(x, y);
            }
        }

        /// <summary>
        /// Category for each built-in name; None marks names with no dedicated member, such as
        /// smalldatetime, date and json.
        /// </summary>
        private enum SystemType
        {
            None,

            TinyInt,

            SmallInt,

            Int,

            BigInt,

            Bit,

            Decimal,

            Numeric,

            Money,

            SmallMoney,

            Float,

            Real,

            Char,

            VarChar,

            NChar,

            NVarChar,

            Text,

            Image,

            Binary,

            VarBinary,

            Timestamp,

            UniqueIdentifier,

            Cursor,

            Xml,

            HierarchyId,

            Geometry,

            Geography,

            SqlVariant,

            DateTime
        }
    }
}
