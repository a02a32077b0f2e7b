/*
 * Reads a data script file for one side of a comparison and turns each record's key and compare
 * column values into typed objects, which it writes through a DataSerializerSort at the path in
 * CacheName. The constructor decides whether the given table is the source side, and that choice
 * picks Column1/ColumnName1 or Column2/ColumnName2 everywhere. Read first builds one TypeCode per
 * column for the serializer, key columns first and then compare columns. It then resolves each
 * record's ordinals in that same order, so every row's values line up with those types. Large
 * binary, text, spatial and hierarchyid values are backed by per-ordinal BigValueStorage files
 * that are reused across rows and closed at the end, after which the catalog object's row count is
 * updated.
 */
using SelsaRen.Common;
using SelsaRen.Common.DataScriptLoader;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Data.DataStores;
using SelsaRen.DataDiff.Engine.SourceControls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
namespace SelsaRen.DataDiff.Engine.Results
{
    internal class DataFileReader
    {
        private CatalogDataObject m_co;

        private string m_file;

        private bool m_isSource;

        private IScripting m_scripter;

        /// <summary>
        /// Keyed by column ordinal, with one storage per large-value column; it is created at the
        /// start of Read, and its storages are closed and the map nulled once all records are
        /// written.
        /// </summary>
        private Dictionary<int, BigValueStorage> m_storages;

        private ITabledObject m_table;

        /// <summary>
        /// Evaluated once per instance as TempPath\&lt;process id&gt;\&lt;random name&gt;, so each
        /// reader gets its own path; Read hands it to DataSerializerSort.
        /// </summary>
        public string CacheName { get; } = Path.Combine(ProjectCoordinator.TempPath, Process.GetCurrentProcess().Id.ToString(), Path.GetRandomFileName());

        public DataFileReader(IScripting scripter, string file, CatalogDataObject co, ITabledObject table)
        {
            m_file = file;
            m_scripter = scripter;
            m_co = co;
            m_table = table;
            // True only when the table passed in is m_co.Source; otherwise every column lookup
            // below uses the second side of each CatalogDataColumn pair.
            m_isSource = (m_co.Source == m_table);
        }

        public void Read()
        {
            DataScriptReader dataScriptReader = new DataScriptReader(m_scripter, m_file);
            // This and the next line assign static settings on SQLParserHelpers and Helpers before
            // parsing starts, and they stay in effect after Read returns.
            SQLParserHelpers.SelsaRenDateTimeFormat = m_co.CurrentProject.Options.DataSynchronization.DateTimeFormat;
            Helpers.Level = Helpers.LogLevel.Warning;
            // The handler throws, so a parsing error reported during InitReader or Read ends this
            // method with a FileParsingException.
            dataScriptReader.ParsingErrorDetected += dsc_ParsingErrorDetected;
            dataScriptReader.InitReader();
            m_storages = new Dictionary<int, BigValueStorage>();
            CatalogDataColumn[] compareColumns = m_co.GetCompareColumns(true);
            // One slot per key column plus one per compare column; with 2 key columns and 3
            // compare columns, slots 0-1 hold key types and 2-4 hold compare types, matching the
            // order rowValues is filled in below.
            TypeCode[] types = new TypeCode[m_co.Key.ComparisonKeyColumns.Length + compareColumns.Length];
            int typeIndex = 0;
            foreach (CatalogDataColumn catalogDataColumn in m_co.Key.ComparisonKeyColumns)
            {
                // Prefers the type from SerializationMap and falls back to GetMappedType; a bigint
                // column found only by the fallback maps to long, giving TypeCode.Int64, and an
                // unlisted native type gives TypeCode.Object.
                if (!SerializationMap.GetDataType(m_isSource ? catalogDataColumn.Column1 : catalogDataColumn.Column2, out var _, out var valueTypeCode))
                {
                    valueTypeCode = Type.GetTypeCode(GetMappedType(m_isSource ? catalogDataColumn.Column1 : catalogDataColumn.Column2));
                }
                types[typeIndex++] = valueTypeCode;
            }
            foreach (CatalogDataColumn catalogDataColumn in compareColumns)
            {
                if (!SerializationMap.GetDataType(m_isSource ? catalogDataColumn.Column1 : catalogDataColumn.Column2, out var _, out var valueTypeCode))
                {
                    valueTypeCode = Type.GetTypeCode(GetMappedType(m_isSource ? catalogDataColumn.Column1 : catalogDataColumn.Column2));
                }
                types[typeIndex++] = valueTypeCode;
            }
            // Init must receive the type layout before BeginWrite and Write are called.
            DataSerializerSort dataSerializerSort = new DataSerializerSort(CacheName, m_co.Key.ComparisonKeyColumns, m_co.CurrentProject);
            dataSerializerSort.Init(types);
            int recordCount = 0;
            dataSerializerSort.BeginWrite();
            // Stops on end of input or on a record the reader reports as null.
            while (dataScriptReader.Read() && dataScriptReader.CurrentRecord != null)
            {
                recordCount++;
                string sqlTableName = dataScriptReader.GetSQLTableName();
                // Ordinals are looked up again for every record, in the same key-then-compare
                // order as the types array.
                List<int> columnOrdinals = new List<int>();
                foreach (CatalogDataColumn catalogDataColumn in m_co.Key.ComparisonKeyColumns)
                {
                    int ordinal = dataScriptReader.GetOrdinal(m_isSource ? catalogDataColumn.ColumnName1 : catalogDataColumn.ColumnName2);
                    // A missing key column aborts the whole read, while a missing compare column
                    // below is recorded as -1 and stored as null.
                    if (ordinal < 0)
                    {
                        throw new ApplicationException($"Cannot find column '{(m_isSource ? catalogDataColumn.ColumnName1 : catalogDataColumn.ColumnName2)}' in file '{m_file}'");
                    }
                    columnOrdinals.Add(ordinal);
                }
                foreach (CatalogDataColumn catalogDataColumn in compareColumns)
                {
                    int ordinal = dataScriptReader.GetOrdinal(m_isSource ? catalogDataColumn.ColumnName1 : catalogDataColumn.ColumnName2);
                    if (ordinal >= 0)
                    {
                        columnOrdinals.Add(ordinal);
                    }
                    else
                    {
                        columnOrdinals.Add(-1);
                    }
                }
                object[] rowValues = new object[columnOrdinals.Count];
                for (int j = 0; j < columnOrdinals.Count; j++)
                {
                    // Each value is converted separately; any exception is logged, the slot stays
                    // null and the row is still written.
                    try
                    {
                        int columnOrdinal = columnOrdinals[j];
                        if (columnOrdinal < 0)
                        {
                            rowValues[j] = null;
                            continue;
                        }
                        string name = dataScriptReader.GetName(columnOrdinal);
                        object columnValue = dataScriptReader.GetValue(columnOrdinal);
                        // For blobs, null values and the "binary" type keep the raw GetValue
                        // result; image and varbinary become BigBinaryData, text-like types become
                        // BigString, and any other blob type name is also kept raw.
                        if (dataScriptReader.IsBlob(columnOrdinal))
                        {
                            string dataTypeName = dataScriptReader.GetDataTypeName(columnOrdinal);
                            Type fieldType = dataScriptReader.GetFieldType(columnOrdinal);
                            if (columnValue != null && !(dataTypeName == "binary"))
                            {
                                if (dataTypeName == "image" || dataTypeName == "varbinary")
                                {
                                    BigValueStorage bigValueStorage;
                                    // The first row that reaches this column creates and opens a
                                    // temp storage for its ordinal, and later rows reuse it after
                                    // Reset.
                                    if (!m_storages.Keys.Contains(columnOrdinal))
                                    {
                                        bigValueStorage = new BigValueStorage(Path.Combine(ProjectCoordinator.TempPath, Process.GetCurrentProcess().Id.ToString(), Path.GetRandomFileName()));
                                        bigValueStorage.Open();
                                        m_storages.Add(columnOrdinal, bigValueStorage);
                                    }
                                    else
                                    {
                                        bigValueStorage = m_storages[columnOrdinal];
                                        bigValueStorage.Reset();
                                    }
                                    columnValue = new BigBinaryData(SqlReaderBinaryProvider.CreateBigDataProvider(columnOrdinal, dataScriptReader, bigValueStorage, false));
                                }
                                else if (dataTypeName == "text" || dataTypeName == "ntext" || dataTypeName == "varchar" || dataTypeName == "nvarchar" || dataTypeName == "xml")
                                {
                                    BigValueStorage bigValueStorage;
                                    if (!m_storages.Keys.Contains(columnOrdinal))
                                    {
                                        bigValueStorage = new BigValueStorage(Path.Combine(ProjectCoordinator.TempPath, Process.GetCurrentProcess().Id.ToString(), Path.GetRandomFileName()));
                                        bigValueStorage.Open();
                                        m_storages.Add(columnOrdinal, bigValueStorage);
                                    }
                                    else
                                    {
                                        bigValueStorage = m_storages[columnOrdinal];
                                        bigValueStorage.Reset();
                                    }
                                    columnValue = new BigString(SqlReaderStringProvider.CreateBigDataProvider(columnOrdinal, dataScriptReader, bigValueStorage));
                                }
                            }
                        }
                        else
                        {
                            string dataTypeName = dataScriptReader.GetDataTypeName(columnOrdinal);
                            // The cast expects a DateTime; any other value throws, and the catch
                            // below leaves the slot null.
                            if (dataTypeName.ToLower() == "date")
                            {
                                columnValue = new SqlDate((DateTime)columnValue);
                            }
                            else if (dataTypeName.ToLower() == "geography" || dataTypeName.ToLower() == "[geography]" || dataTypeName.ToLower() == "geometry" || dataTypeName.ToLower() == "[geometry]")
                            {
                                BigValueStorage bigValueStorage;
                                if (!m_storages.Keys.Contains(columnOrdinal))
                                {
                                    bigValueStorage = new BigValueStorage(Path.Combine(ProjectCoordinator.TempPath, Process.GetCurrentProcess().Id.ToString(), Path.GetRandomFileName()));
                                    bigValueStorage.Open();
                                    m_storages.Add(columnOrdinal, bigValueStorage);
                                }
                                else
                                {
                                    bigValueStorage = m_storages[columnOrdinal];
                                    bigValueStorage.Reset();
                                }
                                // The first argument is true for geography or [geography] and
                                // false for the geometry names; the value's text form is passed
                                // both to the constructor and to Text.
                                SpatialCLRType spatialCLRType = new SpatialCLRType(dataTypeName.ToLower() == "geography" || dataTypeName.ToLower() == "[geography]", SqlReaderBinaryProvider.CreateBigDataProvider(columnOrdinal, dataScriptReader, bigValueStorage, false), columnValue.ToString())
                                {
                                    Text = columnValue.ToString()
                                };
                                columnValue = spatialCLRType;
                            }
                            else if (dataTypeName.ToLower() == "hierarchyid" || dataTypeName.ToLower() == "[hierarchyid]")
                            {
                                BigValueStorage bigValueStorage;
                                if (!m_storages.Keys.Contains(columnOrdinal))
                                {
                                    bigValueStorage = new BigValueStorage(Path.Combine(ProjectCoordinator.TempPath, Process.GetCurrentProcess().Id.ToString(), Path.GetRandomFileName()));
                                    bigValueStorage.Open();
                                    m_storages.Add(columnOrdinal, bigValueStorage);
                                }
                                else
                                {
                                    bigValueStorage = m_storages[columnOrdinal];
                                    bigValueStorage.Reset();
                                }
                                // hierarchyid values get the same per-ordinal storage handling and
                                // are wrapped in CLR together with their text form.
                                CLR clrValue = new CLR(SqlReaderBinaryProvider.CreateBigDataProvider(columnOrdinal, dataScriptReader, bigValueStorage, false), columnValue.ToString())
                                {
                                    Text = columnValue.ToString()
                                };
                                columnValue = clrValue;
                            }
                        }
                        rowValues[j] = columnValue;
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
                // The values are written in the same order as the types passed to Init.
                dataSerializerSort.Write(rowValues);
            }
            // Storages are closed only after the last record has been written, because the
            // big-value wrappers built above read from them.
            foreach (BigValueStorage value in m_storages.Values)
            {
                value.Close();
            }
            m_storages.Clear();
            m_storages = null;
            dataSerializerSort.EndWrite();
            dataSerializerSort.Close();
            dataScriptReader.Close();
            // The second argument is true when this reader's table is the master object.
            m_co.UpdateRowCount(recordCount, m_co.MasterObject == m_table);
        }

        private void dsc_ParsingErrorDetected(string error)
        {
            throw new FileParsingException(error);
        }

        /// <summary>
        /// Fallback mapping from a column's native type id to a CLR type: every char, nchar,
        /// nvarchar and ntext id maps to string, every binary-like id (including hierarchyid) to
        /// byte[], and any id not listed to object.
        /// </summary>
        internal static Type GetMappedType(ISqlTabledObjectColumn column)
        {
            switch (column.NativeTypeId)
            {
                case TypeIDs.bigint:
                    return typeof(long);
                case TypeIDs.binary:
                    return typeof(byte[]);
                case TypeIDs.bit:
                    return typeof(bool);
                case TypeIDs.CHAR:
                case TypeIDs.nchar:
                    return typeof(string);
                case TypeIDs.hierarchyid:
                    return typeof(byte[]);
                case TypeIDs.date:
                case TypeIDs.datetime2:
                case TypeIDs.smalldatetime:
                case TypeIDs.datetime:
                    return typeof(DateTime);
                case TypeIDs.datetimeoffset:
                    return typeof(DateTimeOffset);
                case TypeIDs.FLOAT:
                    return typeof(double);
                case TypeIDs.uniqueidentifier:
                    return typeof(Guid);
                case TypeIDs.image:
                    return typeof(byte[]);
                case TypeIDs.INT:
                    return typeof(int);
                case TypeIDs.real:
                    return typeof(float);
                case TypeIDs.smallint:
                    return typeof(short);
                case TypeIDs.tinyint:
                    return typeof(byte);
                case TypeIDs.money:
                case TypeIDs.DECIMAL:
                case TypeIDs.numeric:
                case TypeIDs.smallmoney:
                    return typeof(decimal);
                case TypeIDs.ntext:
                case TypeIDs.nvarchar:
                    return typeof(string);
                case TypeIDs.varbinary:
                    return typeof(byte[]);
                case TypeIDs.time:
                    return typeof(TimeSpan);
                default:
                    return typeof(object);
            }
        }
    }
}
