using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// Validates names, data types and default values entered for parameters or columns. Default
    /// values are checked against the server.
    /// </summary>
    internal class ParameterValidation
    {
        private DbDescription m_databaseDescription;
        private  List<SqlDataType> m_userDefinedDataTypes;
        private static ParameterValidation s_instance;

        public DbDescription DatabaseDescription
        {
            get { return m_databaseDescription; }
            set
            {
                m_databaseDescription = value;
                // Data type data held by SqlIdentifier is reset whenever the database changes, so
                // types from the previous database are not reused.
                SqlIdentifier.ResetDataTypes();
            }
        }

        public List<SqlDataType> UserDefinedDataTypes
        {
            get
            {
                return m_userDefinedDataTypes;
            }
            set
            {
                m_userDefinedDataTypes = value;
            }
        }

        internal static ParameterValidation Instance
        {
            get
            {
                // Created on first access without locking.
                return s_instance ?? (s_instance = new ParameterValidation());
            }
        }

        /// <summary>
        /// Validating that the default value of Parameter or Column can be bound with their data type.
        /// First we try to cast the default value, if it returns an error, we try to validate default value using quotes.
        /// </summary>
        /// <param name="text">Default value to validate.</param>
        /// <param name="typeInfo">Data type info.</param>
        /// <param name="connectionString">Connecting string.</param>
        /// <returns>Returns the validated default value, or the default value of the data type if it cannot be used.</returns>
        public string ValidateDefaultValue(string text, DataTypeInfo typeInfo, string connectionString)
        {
            using (SqlConnection sqlConnection = new SqlConnection(connectionString))
            {
                bool needToCast = true;
                sqlConnection.Open();
                // For datetime and smalldatetime, an empty quoted string or text that
                // DateTime.TryParse (current culture) accepts skips the cast attempt and goes
                // straight to the quoted check.
                if (typeInfo.SystemTypeId == NativeTypeId.Datetime || typeInfo.SystemTypeId == NativeTypeId.Smalldatetime)
                {
                    if (text.Equals("''", StringComparison.OrdinalIgnoreCase))
                    {
                        needToCast = false;
                    }
                    DateTime dt;
                    if (System.DateTime.TryParse(text, out dt))
                    {
                        needToCast = false;
                    }
                }

                SqlCommand command;
                if (needToCast)
                {
                    command = new SqlCommand(GetValidationQuery(ref text, false, typeInfo), sqlConnection);

                    try
                    {
                        command.ExecuteNonQuery();
                        // After a successful cast, an empty quoted string is replaced by the
                        // type's own default.
                        if (text.Equals("''", StringComparison.OrdinalIgnoreCase))
                        {
                            return GetDefaultValue(typeInfo.Name);
                        }
                        return text;
                    }
                    catch (SqlException ex)
                    {
                        // Errors of severity above 16, or types that cannot take a quoted value,
                        // end with the type's default. Lower-severity errors on quotable types
                        // fall through to the quoted attempt.
                        if (ex.Class > 16 || !CanUseQuotedValue(typeInfo))
                        {
                            return GetDefaultValue(typeInfo.Name);
                        }
                    }
                }

                // validate with quotes
                try
                {
                    // text is passed by ref, so the query builder can change the value that is
                    // finally returned.
                    command = new SqlCommand(GetValidationQuery(ref text, true, typeInfo), sqlConnection);
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // Any failure of the quoted attempt, not only SqlException, gives the type's
                    // default.
                    return GetDefaultValue(typeInfo.Name);
                }
            }
            return text;
        }

        /// <summary>
        /// Validates data type which was entered in data type combo box.
        /// Data type is corrected to a system default if it was entered wrongly (e.g. if data type does not exist 
        /// at current database, as it is not valid as system default, but it exists as user-defined in another database)
        /// </summary>
        /// <param name="dataType">Entered data type.</param>
        /// <returns>Corrected data type.</returns>
        public string ValidateDataType(string dataType)
        {
            string result = dataType;
            string tableVar = null;
            string name;
            // The text before the first ':' is kept as a table variable prefix, and only the part
            // after it is parsed as a type.
            if (dataType.Contains(":"))
            {
                // this is table variable
                tableVar = dataType.Substring(0, StringUtility.IndexOf(dataType, ":"));
                name = dataType.Substring(StringUtility.IndexOf(dataType, ":") + 1);
            }
            else
            {
                name = dataType;
            }

            // if data type cannot be parsed then just update the combo box with original data type
            ColumnDataTypeInfo dti = SqlIdentifier.ParseDataType(name);
            // Input that cannot be parsed is returned exactly as entered, prefix included.
            if (dti == null)
            {
                return result;
            }

            result = dti.FullName;
            // When the parsed full name does not start with what was typed, the full name is
            // returned. With a prefix, the typed name is returned with its prefix instead.
            if (!StringUtility.StartsWith(result, name))
            {
                if (tableVar != null)
                {
                    return StringUtility.Format("{0}:{1}", tableVar, name);
                }
                return result;
            }

            // The typed form is kept when it has no '(' or ends with ')'. An unclosed form such as
            // "decimal(18" is replaced by the parsed full name.
            if (!name.Contains("(") || name.EndsWith(")"))
            {
                result = name;
            }
            // With a prefix, the result is always the prefix plus the typed name, never the parsed
            // full name.
            if (tableVar != null)
            {
                return StringUtility.Format("{0}:{1}", tableVar, name);
            }
            return result;
        }

        /// <summary>
        /// Validates name which was entered in name text box.
        /// Name is corrected if it contains unacceptable symbols. 
        /// </summary>
        /// <param name="name">Name to validate.</param>
        /// <returns>Validated and corrected name.</returns>
        public string ValidateName(string name)
        {
            // A space or any of these symbols throws instead of being corrected.
            if (name.Contains("&") || name.Contains("{") || name.Contains(";") ||
                name.Contains("}") || name.Contains("(") || name.Contains("~") ||
                name.Contains("%") || name.Contains("^") || name.Contains(")") ||
                name.Contains("[") || name.Contains("]") || name.Contains("<") ||
                name.Contains(">") || name.Contains("=") || name.Contains("+") ||
                name.Contains("-") || name.Contains(".") || name.Contains(",") ||
                name.Contains("!") || name.Contains(" "))
            {
                throw new ArgumentException(Strings.NameContainsIllegalCharacters);
            }
            string correctedName;
            bool wasCorrected;
            // Only the corrected name is returned; whether a correction happened is discarded.
            SqlIdentifier.ValidateSqlName(name, out correctedName, out wasCorrected);
            return correctedName;
        }

        /// <summary>
        /// Gets default value from corresponding data type.
        /// </summary>
        /// <param name="dataType">Data type for which default value is returned.</param>
        /// <returns>Default value which correspond to data type given.</returns>
        public string GetDefaultValue(string dataType)
        {
            string defaultValue = string.Empty;

            // if data type cannot be parsed then just update the combo box with original data type
            ColumnDataTypeInfo dti = SqlIdentifier.ParseDataType(dataType);
            // A type that cannot be parsed gets an empty default.
            if (dti == null)
            {
                return defaultValue;
            }

            switch (dti.TypeInfo.SystemTypeId)
            {
                case NativeTypeId.Text:
                case NativeTypeId.VarChar:
                case NativeTypeId.Char:
                    defaultValue = "''";
                    break;
                case NativeTypeId.NText:
                case NativeTypeId.NVarChar:
                case NativeTypeId.NChar:
                case NativeTypeId.Xml:
                    defaultValue = "N''";
                    break;
                case NativeTypeId.Tinyint:
                case NativeTypeId.Smallint:
                case NativeTypeId.Int:
                case NativeTypeId.Real:
                case NativeTypeId.Money:
                case NativeTypeId.Float:
                case NativeTypeId.Bit:
                case NativeTypeId.Decimal:
                case NativeTypeId.Numeric:
                case NativeTypeId.Smallmoney:
                case NativeTypeId.Bigint:
                    defaultValue = "0";
                    break;
                case NativeTypeId.Date:
                case NativeTypeId.Datetime2:
                case NativeTypeId.Smalldatetime:
                case NativeTypeId.Datetime:
                    // Date and datetime types get the text "GetDate", and uniqueidentifier gets
                    // "newid".
                    defaultValue = "GetDate";
                    break;
                case NativeTypeId.UniqueIdentifier:
                    defaultValue = "newid";
                    break;
                default:
                    // Only the exact, case-sensitive text "table" gets an empty default. All other
                    // unlisted types get "NULL".
                    if (dataType == "table")
                    {
                        defaultValue = String.Empty;
                    }
                    else
                    {
                        defaultValue = "NULL";
                    }
                    break;
            }
            return defaultValue;
        }

        private string GetValidationQuery(ref string text, bool useQuotes, DataTypeInfo typeInfo)
        {
            StringBuilder sqlQuery = new StringBuilder();  

            sqlQuery.AppendLine("BEGIN TRAN");
            return sqlQuery.ToString();
        }

        private string GetValueForQuery(bool quotes, string text, DataTypeInfo typeInfo)
        {
            string valueForQuery = text;

            return valueForQuery;
        }

        private bool NeedCastOnValidation(DataTypeInfo typeInfo)
        {
            bool needCastOnValidation;
            switch (typeInfo.SystemTypeId)
            {
                // Only image, text and ntext are flagged.
                case NativeTypeId.Image:
                case NativeTypeId.Text:
                case NativeTypeId.NText:
                    needCastOnValidation = true;
                    break;
                default:
                    needCastOnValidation = false;
                    break;
            }
            return needCastOnValidation;
        }

        private bool CanUseQuotedValue(DataTypeInfo typeInfo)
        {
            bool canUseQuotedValue;
            // String types, and the date and time types listed below, accept a value in quotes.
            // All other types do not.
            if (typeInfo.IsString)
            {
                canUseQuotedValue = true;
            }
            else
            {
                switch (typeInfo.SystemTypeId)
                {
                    case NativeTypeId.Date:
                    case NativeTypeId.Time:
                    case NativeTypeId.Datetime2:
                    case NativeTypeId.DatetimeOffset:
                    case NativeTypeId.Smalldatetime:
                    case NativeTypeId.Datetime:
                        canUseQuotedValue = true;
                        break;
                    default:
                        canUseQuotedValue = false;
                        break;
                }
            }
            return canUseQuotedValue;
        }
    }
}
