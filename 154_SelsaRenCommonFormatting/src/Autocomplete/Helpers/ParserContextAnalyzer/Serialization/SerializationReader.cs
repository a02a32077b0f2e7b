/*
 * Reads values written by SerializationWriter. Each value starts with a one-byte DataType tag:
 * Null, an int array, a BinaryFormatter object, or a custom type. For custom types,
 * CreateCustomObject makes a new instance for the tag and ReadData calls LoadData on it to read
 * its own fields. ReadDictionary reads an Int32 count and then that many key and value pairs, each
 * through ReadData. This lets nested analyzers and dictionaries come back in the order they were
 * written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization
{
    internal class SerializationReader : BinaryReader
    {
        /// <summary>
        /// The constructor is private, so instances come from CreateSerializationReader.
        /// </summary>
        private SerializationReader(Stream reader)
            : base(reader)
        {
        }

        internal static SerializationReader CreateSerializationReader(Stream stream)
        {
            return new SerializationReader(stream);
        }

        internal object ReadData()
        {
            // The first byte is always the tag. Its value picks both the layout of the bytes that
            // follow and the type returned.
            DataType dataType = (DataType)ReadByte();
            switch (dataType)
            {
                case DataType.Null:
                    return null;
                case DataType.IntArray:
                    // The array layout is an Int32 length followed by that many Int32 values. A
                    // length of 0 gives an empty array.
                    int count = ReadInt32();
                    int[] rows = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        rows[i] = ReadInt32();
                    }
                    return rows;
                case DataType.Object:
                    // Deserializes directly from BaseStream, starting after the tag byte.
                    BinaryFormatter serializer = new BinaryFormatter();
                    return serializer.Deserialize(BaseStream);
                default:
                    // Custom types are rebuilt by tag. An unknown tag returns null, and only the
                    // tag byte is read.
                    ICustomSerializable result = CreateCustomObject(dataType);
                    if (result != null)
                    {
                        // LoadData gets this reader, so the object can call ReadData for its
                        // nested values.
                        result.LoadData(this);
                    }
                    return result;
            }
        }

        /// <summary>
        /// Fills a dictionary the caller supplies instead of creating one. Each key and value is
        /// read with ReadData and cast to the target types.
        /// </summary>
        internal void ReadDictionary<TKey, TValue>(IDictionary<TKey, TValue> result)
        {
            int size = ReadInt32();
            for (int i = 0; i < size; i++)
            {
                TKey key = (TKey)ReadData();
                TValue val = (TValue)ReadData();
                // The indexer is used instead of Add, so a later duplicate key replaces the
                // earlier value.
                result[key] = val;
            }
        }

        /// <summary>
        /// Maps each custom tag to a new instance. Analyzers are built with ParserContext.None or
        /// ParserSubContext.None, and HeaderItem with null. Null, IntArray and Object never reach
        /// here because ReadData handles them first, and any other tag gives null.
        /// </summary>
        private static ICustomSerializable CreateCustomObject(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TailStackAnalyzer:
                    return new TailStackAnalyzer(ParserSubContext.None);
                case DataType.ObjectNameStackAnalyzer:
                    // This analyzer takes an extra int, passed as 0 here.
                    return new ObjectNameTailAnalyzer(ParserSubContext.None, 0);
                case DataType.NextValueForStackAnalyzer:
                    return new NextValueForTailAnalyzer(ParserSubContext.None);
                case DataType.SqlTypeStackAnalyzer:
                    return new SqlTypeTailAnalyzer(ParserSubContext.None);
                case DataType.QualifiedFunctionAnalyzer:
                    return new QualifiedFunctionCallTailAnalyzer(ParserSubContext.None);
                case DataType.AlterTableAddConstraintStackAnalyzer:
                    return new AlterTableAddConstraintStackAnalyzer(ParserContext.None);
                case DataType.AlterTableAddForeignKeyStackAnalyzer:
                    return new AlterTableAddForeignKeyStackAnalyzer(ParserContext.None);
                case DataType.AlterTableEnableConstraintStackAnalyzer:
                    return new AlterTableEnableConstraintStackAnalyzer(ParserContext.None);
                case DataType.AlterTableStackAnalyzer:
                    return new AlterTableStackAnalyzer(ParserContext.None);
                case DataType.CreateFullTextIndexStackAnalyzer:
                    return new CreateFulltextIndexStackAnalyzer(ParserContext.None);
                case DataType.CreateIndexStackAnalyzer:
                    return new CreateIndexStackAnalyzer(ParserContext.None);
                case DataType.CreateIndexWhereColumnsStackAnalyzer:
                    return new CreateIndexWhereColumnsStackAnalyzer(ParserContext.None);
                case DataType.CreateXmlIndexUsingStackAnalyzer:
                    return new CreateXmlIndexUsingStackAnalyzer(ParserContext.None);
                case DataType.DataSourcesStackAnalyzer:
                    return new DataSourcesStackAnalyzer(ParserContext.None);
                case DataType.DbccDbReIndexIndexStackAnalyzer:
                    return new DbccDbReIndexIndexStackAnalyzer(ParserContext.None);
                case DataType.DropObjectListStackAnalyzer:
                    return new DropObjectListStackAnalyzer(ParserContext.None);
                case DataType.ExecuteStatementStackAnalyzer:
                    return new ExecuteStatementStackAnalyzer(ParserContext.None);
                case DataType.FindDestinationObjectStackAnalyzer:
                    return new FindDestinationObjectStackAnalyzer(ParserContext.None);
                case DataType.InsertTableStackAnalyzer:
                    return new InsertTableStackAnalyzer(ParserContext.None);
                case DataType.JoinConditionStackAnalyzer:
                    return new JoinConditionStackAnalyzer(ParserContext.None);
                case DataType.JoinDataSourceStackAnalyzer:
                    // JoinDataSourceStackAnalyzer takes an extra flag, passed as false.
                    return new JoinDataSourceStackAnalyzer(ParserContext.None, false);
                case DataType.SimpleStackAnalyzer:
                    return new SimpleStackAnalyzer(ParserContext.None);
                case DataType.TriggerEventAnalyzer:
                    return new TriggerEventAnalyzer(ParserContext.None);
                case DataType.UpdateStatisticStackAnalyzer:
                    return new UpdateStatisticStackAnalyzer(ParserContext.None);
                case DataType.HeaderItem:
                    return new ParserContextHelper.HeaderItem(null);
                case DataType.TailsHash:
                    return new ParserContextHelper.TailsHash();
                case DataType.TextFunctionAnalyzer:
                    return new TextFunctionCallTailAnalyzer(ParserSubContext.None);
                case DataType.CreateTableAddConstraintStackAnalyzer:
                    return new CreateTableAddConstraintStackAnalyzer(ParserContext.None);
                case DataType.MergeWhenMatchStackAnalyzer:
                    return new MergeWhenMatchStackAnalyzer(ParserContext.None);
                case DataType.GetTableFromDeclareCursorForStackAnalyzer:
                    return new GetTableFromDeclareCursorForStackAnalyzer(ParserContext.None);
                case DataType.ShowStatisticsStackAnalyzer:
                    return new ShowStatisticsStackAnalyzer(ParserContext.None);
                default:
                    return null;
            }

        }
    }
}
