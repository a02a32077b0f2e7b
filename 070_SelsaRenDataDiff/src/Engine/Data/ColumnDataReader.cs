using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Backup;
using SelsaRen.DataDiff.Engine.Data.DataStores;
using System.Collections.Generic;

namespace SelsaRen.DataDiff.Engine.Data
{
    /// <summary>
    /// Provides reading of a data for a singular column during table data comparing
    /// </summary>
    internal class ColumnDataReader
    {
        #region Fields

        /// <summary>
        /// Storage for column's big values data
        /// </summary>
        private BigValueStorage bigValueStorage;

        /// <summary>
        /// Data reader of the backup file (if used)
        /// </summary>
        private BackupReader bReader;

        /// <summary>
        /// Data can be gathered with reader.GetString()
        /// </summary>
        private bool canGetText;

        /// <summary>
        /// Referenced column's object
        /// </summary>
        private ISqlTabledObjectColumn column;

        /// <summary>
        /// Ordinal of column in data reader
        /// </summary>
        private int columnOrdinal;

        /// <summary>
        /// Encodings of text columns in the comparing table
        /// </summary>
        private Dictionary<int, Encoding> encodings;

        /// <summary>
        /// Column sct is nullable
        /// </summary>
        private bool isColumnNullable;

        /// <summary>
        /// Delegate used for reading data of a singualr column
        /// </summary>
        private OnReadColumnData ReadDataHelper;

        /// <summary>
        /// Data reader that fetches column's data
        /// </summary>
        private IDataReader reader;

        #endregion

        #region Methods

        /// <summary>
        /// Initialize column reader for a singular column and data reader
        /// </summary>
        /// <param name="reader">Data reader that reads column</param>
        /// <param name="column">Instance of columns object</param>
        /// <param name="columnOrdinal">Column ordinal in the data reader</param>
        /// <param name="s">Instance of big value storage</param>
        /// <param name="encodings">Instance of encodings for all base table columns</param>
        public void Initialize(IDataReader reader, ISqlTabledObjectColumn column, int columnOrdinal,
            BigValueStorage s, Dictionary<int, Encoding> encodings)
        {
            // Only a live reader that is not a DataTableReader can supply the companion text
            // column read with GetString at columnOrdinal + 1.
            this.canGetText = ((reader != null) && !(reader is DataTableReader));
            this.column = column;
            this.columnOrdinal = columnOrdinal;
            this.reader = reader;
            // Stays null unless the reader is a BackupReader; the nchar branch below picks its
            // reader method on this.
            this.bReader = reader as BackupReader;
            this.bigValueStorage = s;
            this.encodings = encodings;
            isColumnNullable = column.IsNullable;
            // This native type id takes its own path and returns early, so the switch below never
            // sees it.
            if (column.NativeTypeId == NativeTypeId.Clr)
            {
                this.canGetText = ((reader != null) && !(reader is DataTableReader));

                //if we use spatial CLR columns
                //user type id value for xy and xyz columns is 130 and 129 for
                //geometry and geography values
                if (column.UserTypeId == UserTypeId.Geography || column.UserTypeId == UserTypeId.Geometry) //geometry and geography values
                {
                    this.ReadDataHelper = this.ReadGeographyGeometryData;
                }
                else
                {
                    this.ReadDataHelper = this.ReadCLRData;
                }
                return;
            }

            // Each native type id is bound to one reader method once, so ReadData does no per-row
            // type checks; any id not listed falls to ReadOtherData.
            switch (column.NativeTypeId)
            {
                case NativeTypeId.Date:
                    ReadDataHelper = ReadDateData;
                    break;
                case NativeTypeId.Time:
                case NativeTypeId.Datetime2:
                case NativeTypeId.Datetimeoffset:
                case NativeTypeId.Smalldatetime:
                case NativeTypeId.Datetime:
                    ReadDataHelper = ReadSimpleData;
                    break;
                case NativeTypeId.Image:
                case NativeTypeId.Varbinary:
                    ReadDataHelper = ReadBinaryData;
                    break;
                case NativeTypeId.Ntext:
                    // A DataTableReader holds values already loaded in memory, so the
                    // character-based path is used instead of decoding raw bytes.
                    if (reader is DataTableReader)
                    {
                        ReadDataHelper = ReadNvarcharData;
                    }
                    else
                    {
                        ReadDataHelper = ReadNTextData;
                    }
                    break;
                case NativeTypeId.Text:
                    if (reader is DataTableReader)
                    {
                        ReadDataHelper = ReadNvarcharData;
                    }
                    else
                    {
                        ReadDataHelper = ReadTextData;
                    }
                    break;
                case NativeTypeId.Nvarchar:
                    ReadDataHelper = ReadNvarcharData;
                    break;
                case NativeTypeId.Nchar:
                    // A backup reader returns nchar values through GetSqlString rather than
                    // GetString.
                    if (bReader != null)
                    {
                        ReadDataHelper = ReadNcharDataBackup;
                    }
                    else
                    {
                        ReadDataHelper = ReadNcharData;
                    }
                    break;
                case NativeTypeId.Varchar:
                case NativeTypeId.Xml:
                    ReadDataHelper = ReadVarcharData;
                    break;
                case NativeTypeId.Decimal:
                case NativeTypeId.Numeric:
                    // Both ids go through GetSqlDecimal when possible, so the full SQL precision
                    // is kept rather than narrowed to System.Decimal.
                    ReadDataHelper = ReadDecimalData;
                    break;
                case NativeTypeId.Tinyint:
                case NativeTypeId.Smallint:
                case NativeTypeId.Int:
                case NativeTypeId.Money:
                case NativeTypeId.Bit:
                case NativeTypeId.Smallmoney:
                case NativeTypeId.Bigint:
                    ReadDataHelper = ReadSimpleData;
                    break;
                default:
                    ReadDataHelper = ReadOtherData;
                    break;
            }
        }

        /// <summary>
        /// Read current SQL column's data
        /// </summary>
        /// <returns>Data read from column</returns>
        public object ReadData()
        {
            // Non-nullable columns skip the IsDBNull call and are always handed to the reader
            // method.
            bool isDBNull = false;
            try
            {
                if (isColumnNullable)
                {
                    isDBNull = reader.IsDBNull(columnOrdinal);
                }
            }
            catch (NullReferenceException) { }

            if (isDBNull)
            {
                return DBNull.Value;
            }

            // Only called for non-null values, so the reader methods never receive DBNull.
            return ReadDataHelper();
        }

        /// <summary>
        /// Converts SQLType value to native type
        /// </summary>
        /// <param name="column">Column</param>
        /// <param name="data">Data to convert</param>
        /// <returns>Converted data</returns>
        internal static object ConvertSqlTypeToNativeType(ISqlTabledObjectColumn column, object data)
        {
            Type dataType = data.GetType();

            if (dataType == typeof(System.Data.SqlTypes.SqlString))
            {
                return ((System.Data.SqlTypes.SqlString)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlBinary))
            {
                return ((System.Data.SqlTypes.SqlBinary)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlBytes))
            {
                return ((System.Data.SqlTypes.SqlBytes)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlChars))
            {
                return ((System.Data.SqlTypes.SqlChars)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlDouble))
            {
                return ((System.Data.SqlTypes.SqlDouble)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlGuid))
            {
                return ((System.Data.SqlTypes.SqlGuid)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlSingle))
            {
                return ((System.Data.SqlTypes.SqlSingle)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlXml))
            {
                return ((System.Data.SqlTypes.SqlXml)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlBoolean))
            {
                return ((System.Data.SqlTypes.SqlBoolean)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlByte))
            {
                return ((System.Data.SqlTypes.SqlByte)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlDateTime))
            {
                return ((System.Data.SqlTypes.SqlDateTime)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlDecimal))
            {
                // Kept as SqlDecimal, matching ReadDecimalData, so precision beyond System.Decimal
                // is not lost.
                return data;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlInt16))
            {
                return ((System.Data.SqlTypes.SqlInt16)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlInt32))
            {
                return ((System.Data.SqlTypes.SqlInt32)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlInt64))
            {
                return ((System.Data.SqlTypes.SqlInt64)data).Value;
            }

            if (dataType == typeof(System.Data.SqlTypes.SqlMoney))
            {
                return ((System.Data.SqlTypes.SqlMoney)data).Value;
            }

            return data;
        }

        /// <summary>
        /// Reads binary data
        /// </summary>
        /// <returns>Read data</returns>
        private object ReadBinaryData()
        {
            return new BigBinaryData(
                SqlReaderBinaryProvider.CreateBigDataProvider(columnOrdinal, reader, bigValueStorage, true));
        }

        /// <summary>
        /// Read CLR data
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadCLRData()
        {
            string typeName = null;
            CLR result = new
                CLR(SqlReaderBinaryProvider.CreateBigDataProvider(columnOrdinal, reader,
                    bigValueStorage, false), typeName);

            // The text form sits in the column right after the binary value, so the caller's query
            // must place it there.
            if (canGetText && !(reader.IsDBNull(columnOrdinal + 1)))
            {
                result.Text = reader.GetString(columnOrdinal + 1);
            }

            return result;
        }

        /// <summary>
        /// Reads date column
        /// </summary>
        /// <returns>Data read from column</returns>
        private object ReadDateData()
        {
            // GetDateTime is tried first; readers that cannot return a DateTime fall back to
            // GetValue, which may already hold a SqlDate.
            try
            {
                return new SqlDate(reader.GetDateTime(columnOrdinal));
            }
            catch
            {
                object o = reader.GetValue(columnOrdinal);
                if (o is SqlDate)
                {
                    return o;
                }
                else
                {
                    return new SqlDate((DateTime)reader.GetValue(columnOrdinal));
                }
            }
        }

        /// <summary>
        /// Reads decimal data
        /// </summary>
        /// <returns>Decmial data</returns>
        private object ReadDecimalData()
        {
            // The SqlDataReader path keeps the value as SqlDecimal, while other readers return
            // whatever GetValue gives.
            SqlDataReader r = reader as SqlDataReader;
            if (r != null)
            {
                return r.GetSqlDecimal(columnOrdinal);
            }

            return reader.GetValue(columnOrdinal);
        }

        /// <summary>
        /// Reads CLR geometry nad geography data
        /// </summary>
        /// <returns>Data read from CLR</returns>
        private object ReadGeographyGeometryData()
        {
            string typeName = null;
            SpatialCLRType result = new
                SpatialCLRType(column.UserTypeId == UserTypeId.Geography, 
                    SqlReaderBinaryProvider.CreateBigDataProvider(columnOrdinal, 
                        reader, bigValueStorage, false), typeName);

            if (canGetText && !(reader.IsDBNull(columnOrdinal + 1)))
            {
                result.Text = "";
            }

            return result;
        }

        /// <summary>
        /// Reads nchar data
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadNcharData()
        {
            return reader.GetString(columnOrdinal);
        }

        /// <summary>
        /// Reads nchar data by using backup reader
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadNcharDataBackup()
        {
            // Unwraps the SqlString, so the caller gets a plain string.
            return bReader.GetSqlString(columnOrdinal).Value;
        }

        /// <summary>
        /// Reads ntext data
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadNTextData()
        {
            // Raw bytes are decoded as UTF-16, unlike ReadTextData, which looks up the encoding
            // for the column.
            return new BigString(
                SqlReaderStringProvider.CreateBigDataProvider(columnOrdinal, reader,
                    bigValueStorage, Encoding.Unicode));
        }

        /// <summary>
        /// Reads nvarchar data
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadNvarcharData()
        {
            return new BigString(
                SqlReaderStringProvider.CreateBigDataProvider(columnOrdinal, reader,
                    bigValueStorage));
        }

        /// <summary>
        /// Minor scheme converter from sql to native type
        /// </summary>
        /// <returns>Converted data</returns>
        private object ReadOtherData()
        {
            SqlDataReader r = reader as SqlDataReader;
            if (r != null)
            {
                // Provider-specific values come back as SqlTypes, which are then unwrapped to CLR
                // types.
                return ConvertSqlTypeToNativeType(column, r.GetProviderSpecificValue(columnOrdinal));
            }
            else
            {
                return reader.GetValue(columnOrdinal);
            }
        }

        /// <summary>
        /// Reads a simple data set as value in reader
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadSimpleData()
        {
            return reader.GetValue(columnOrdinal);
        }

        /// <summary>
        /// Reads text data
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadTextData()
        {
            // Throws KeyNotFoundException when encodings has no entry for this column id.
            return new BigString(
                SqlReaderStringProvider.CreateBigDataProvider(columnOrdinal, reader,
                    bigValueStorage, encodings[column.ColumnId]));
        }

        /// <summary>
        /// Reads varchar data
        /// </summary>
        /// <returns>Data read</returns>
        private object ReadVarcharData()
        {
            // Reads the whole value as one string and copies it to storage only when it is longer
            // than the buffer.
            return new BigString(
                SqlReaderStringProvider.CreateBigDataProviderForStringValue(columnOrdinal, reader,
                    bigValueStorage));
        }

        #endregion
    }
}
