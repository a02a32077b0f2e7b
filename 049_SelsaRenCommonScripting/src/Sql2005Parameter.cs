/*
 * Describes a SQL Server 2005 routine parameter and turns its type data into T-SQL. MaxLength is
 * stored as the server's length, in bytes for nchar and nvarchar. Precision and InitMaxLength
 * convert between that byte length and the character count those two types use. TypeDefinition
 * picks a type string by compatibility level, substituting older types such as ntext, text or
 * image below SQL 2005, and stores the result in the inherited typeStatement. DefaultValue gives a
 * literal of the parameter's type, falling back to a CONVERT built from TypeDefinition.
 */
using System;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>Represents the SQL 2005 parameter</summary>
    public class Sql2005Parameter : SqlParameter, ISql2005TopObjectColumn
    {

        /// <summary>
        /// Constructor ov the Sql2005Parameter class
        /// </summary>
        public Sql2005Parameter()
        {}
        #region Private members

        /// <summary>
        /// These three fields are the SQL 2005 additions. MaxLength drives both Precision and
        /// TypeDefinition for general types.
        /// </summary>
        private bool isXmlDocument;
        private int xmlCollectionId;
        private int maxLength;
        #endregion
        #region Public properties

        /// <summary>
        /// indicates whether the type is xml document type
        /// </summary>
        [XmlSerializable]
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

        /// <summary>
        /// xml 
        /// </summary>
        [XmlSerializable]
        public int XmlCollectionId
        {
            get
            {
                return xmlCollectionId;
            }
            set
            {
                xmlCollectionId = value;
            }
        }

        /// <summary>
        /// Maximum length (for string or binary types)
        /// </summary>
        [XmlSerializable]
        public int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                maxLength = value;
            }
        }

        /// <summary>
        /// Precision (for numeric types)
        /// </summary>
        [XmlSerializable]
        public override int Precision
        {
            get
            {
                // For types that ClassNativeType does not classify as NonGeneral, precision is
                // derived from MaxLength. For example, an nvarchar with MaxLength 100 bytes
                // reports Precision 50, while a varchar with MaxLength 100 reports 100.
                if (SqlDataType.ClassNativeType(NativeTypeName, true) != ClassOfNativeType.NonGeneral)
                {
                    if (NativeTypeName == "nchar" || NativeTypeName == "nvarchar")
                        return MaxLength/2;
                    return MaxLength;
                }
                return base.Precision;
            }
            set
            {
                // Setting Precision writes the base value only; MaxLength is not changed until
                // InitMaxLength is called.
                base.Precision = value;
            }
        }
        /// <summary>
        /// MaxLength init
        /// </summary>
        internal void InitMaxLength()
        {
            // This is the inverse of the Precision getter. An nchar or nvarchar with precision 50
            // gets maxLength 100, other general types copy precision as-is, and NonGeneral types
            // keep their current maxLength.
            if (SqlDataType.ClassNativeType(NativeTypeName, true) != ClassOfNativeType.NonGeneral)
            {
                if (NativeTypeName == "nchar" || NativeTypeName == "nvarchar")
                    maxLength = precision*2;
                else
                    maxLength = precision;
            }
        }

        #endregion
        #region Public properties
        /// <summary>
        /// The DDL data type statement for this parameter.
        /// </summary>
        public override string TypeDefinition
        {
            get
            {
                // A user-defined type is scripted by name, and the non-qualified name is used when
                // targeting SQL Server below 2005.
                if (UserTypeId != NativeTypeId)
                    typeStatement = Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer ? UserTypeNonQualifiedName : UserTypeName;
                else
                    if (NativeTypeName.ToUpper(CultureInfo.InvariantCulture) == "XML")
                {
                    // xml is kept for SQL 2005 and later or for Azure, and becomes ntext for older
                    // targets.
                    if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
                        typeStatement = NativeTypeName;
                    else
                        typeStatement = "ntext";
                }
                else if (NativeTypeName == "decimal" || NativeTypeName == "numeric")
                {
                    // decimal and numeric always use Precision and Scale, never MaxLength.
                    typeStatement = Formater.BuildTypeStatement(NativeTypeName, Precision, Scale);
                }
                else if (MaxLength <= 0)
                {
                    // MaxLength zero or less on a string or binary type is the unbounded case,
                    // "(max)" on SQL 2005 and later or Azure. Other types here keep their bare
                    // name.
                    if (ClassOfThisNativeType == ClassOfNativeType.String || ClassOfThisNativeType == ClassOfNativeType.Binary)
                    {
                        if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
                        {
                            typeStatement = string.Format(CultureInfo.InvariantCulture, "{0}(max)", NativeTypeName);
                        }
                        else
                        {
                            // For older targets, ordinary parameters become ntext, text or image.
                            // Names outside the switch leave typeStatement holding whatever value
                            // it already had.
                            if (!IsReturnParameter)
                            {
                                switch (NativeTypeName)
                                {
                                    case "nchar":
                                    case "nvarchar":
                                        typeStatement = "ntext";
                                        break;
                                    case "char":
                                    case "varchar":
                                        typeStatement = "text";
                                        break;
                                    case "binary":
                                    case "varbinary":
                                    case "hierarchyid":
                                        typeStatement = "image";
                                        break;
                                }
                            }
                            else
                            {
                                // Return parameters use sized types instead: 4000 for the n-types
                                // and 8000 for the others, with date and time types mapped to
                                // datetime and datetimeoffset mapped to timestamp.
                                switch (NativeTypeName)
                                {
                                    case "nchar":
                                    case "nvarchar":
                                        typeStatement = string.Format(CultureInfo.InvariantCulture, "{0}(4000)", NativeTypeName);
                                        break;
                                    case "char":
                                    case "varchar":
                                    case "binary":
                                    case "varbinary":
                                        typeStatement = string.Format(CultureInfo.InvariantCulture, "{0}(8000)", NativeTypeName);
                                        break;
                                    case "date":
                                    case "time":
                                    case "datetime2":
                                        typeStatement = "datetime";
                                        break;
                                    case "datetimeoffset":
                                        typeStatement = "timestamp";
                                        break;
                                }
                            }
                        }
                    }
                    else
                        typeStatement = NativeTypeName;
                }
                else if (NativeTypeName == "nchar" || NativeTypeName == "nvarchar")
                {
                    // For nchar and nvarchar, MaxLength is in bytes and is halved into characters.
                    // For example, nvarchar with MaxLength 200 passes length 100 to
                    // BuildTypeStatement.
                    typeStatement = Formater.BuildTypeStatement(NativeTypeName, MaxLength/2, Scale);
                }
                else
                    typeStatement = Formater.BuildTypeStatement(NativeTypeName, MaxLength, Scale);
                // The result is also stored in typeStatement, so the field keeps the most recent
                // definition.
                return typeStatement;
            }
        }
        /// <summary>
        /// Returns the String represantation of the default value
        /// </summary>
        public override string DefaultValue 
        {
            get
            {
                // Each listed native type maps to an empty or zero literal of its kind, with
                // newid() used for uniqueidentifier.
                switch (NativeTypeName)
                {
                    case "text":
                    case "varchar":
                    case "char":
                    case "datetime":
                    case "smalldatetime":
                        return "''";
                    case "ntext":
                    case "nvarchar":
                    case "nchar":
                    case "sysname":
                        return "N''";
                    case "bit":
                    case "tinyint":
                    case "smallint":
                    case "int":
                    case "bigint":
                    case "decimal":
                    case "numeric":
                    case "money":
                    case "smallmoney":
                    case "real":
                    case "float":
                        return "0";
                    case "binary":
                    case "varbinary":
                    case "image":
                        return "0x";
                    case "uniqueidentifier":
                        return "newid()";
                    default:
                        // Unlisted types get an empty-string CONVERT to the full TypeDefinition.
                        // For a date type on SQL 2005, for example, that is "CONVERT(date, '')".
                        return string.Format(CultureInfo.InvariantCulture, "CONVERT({0}, '')", TypeDefinition);
                }
            }
        }

        #endregion
    }
}
