/*
 * Rebuilds the sequence catalog views from offline metadata tables. LoadSysSequences2012 matches
 * SysObjects rows of type "SO" with their class 63 value rows and class 43 object references. It
 * then decodes packed status bits, a type byte pair and a binary blob into one row per sequence.
 * ParseSequenceValue splits the blob into five fixed-width numbers and a flag byte, with
 * GetIntegerValueFromByteArray reading each number and GetNumberByteCount giving the width for
 * each system type id. LoadSequences2012 reads the SysSequences2012 view, adds type and schema
 * names through left joins, and turns the numeric values into strings.
 */
using SelsaRen.Engine;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Builds a table with one row per sequence object. Every value comes either straight from
        /// the joined metadata or from decoding the status, value_number and value columns.
        /// </summary>
        private OfflineDataTable LoadSysSequences2012()
        {
            OfflineDataTable dt = new OfflineDataTable();
            dt.Columns.AddRange(new[]
            {
                new SimpleDataColumn("name",ColumnType.StringColumn),
                new SimpleDataColumn("object_id",ColumnType.IntColumn),
                new SimpleDataColumn("principal_id",ColumnType.IntColumn),
                new SimpleDataColumn("schema_id",ColumnType.IntColumn),
                new SimpleDataColumn("parent_object_id",ColumnType.IntColumn),
                new SimpleDataColumn("type",ColumnType.StringColumn),
                new SimpleDataColumn("create_date",ColumnType.DateTimeColumn),
                new SimpleDataColumn("modify_date",ColumnType.DateTimeColumn),
                new SimpleDataColumn("is_published",ColumnType.BoolColumn),
                new SimpleDataColumn("is_schema_published",ColumnType.BoolColumn),
                new SimpleDataColumn("start_value",ColumnType.VariantColumn),
                new SimpleDataColumn("increment",ColumnType.VariantColumn),
                new SimpleDataColumn("minimum_value",ColumnType.VariantColumn),
                new SimpleDataColumn("maximum_value",ColumnType.VariantColumn),
                new SimpleDataColumn("is_cycling",ColumnType.BoolColumn),
                new SimpleDataColumn("is_cached",ColumnType.BoolColumn),
                new SimpleDataColumn("cache_size",ColumnType.IntColumn),
                new SimpleDataColumn("system_type_id",ColumnType.ByteColumn),
                new SimpleDataColumn("user_type_id",ColumnType.IntColumn),
                new SimpleDataColumn("precision",ColumnType.ByteColumn),
                new SimpleDataColumn("scale",ColumnType.ByteColumn),
                new SimpleDataColumn("current_value",ColumnType.VariantColumn),
                new SimpleDataColumn("is_exhausted",ColumnType.BoolColumn)
            });

            // Only objects of type "SO" are kept, so only sequence objects go into the joins that
            // follow.
            WhereEvaluator sysObj = new WhereEvaluator(SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("SO")));
            IEvaluate extProps = ReadSysObjValuesByteDefinition2005(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(63)));
            // The inner join drops any sequence object that has no class 63 value row. The value
            // row supplies value_number (type id and precision) and value (the binary blob that is
            // parsed below).
            JoinEvaluator objAndProps = new JoinEvaluator(sysObj, extProps, new JoinConfigurator(JoinType.Inner, "object_id", "object_id", "o", "v"
                , new[]
                {
                    new ColumnSelector("o.name","name"),
                    new ColumnSelector("o.object_id","object_id"),
                    new ColumnSelector("o.principal_id","principal_id"),
                    new ColumnSelector("o.schema_id","schema_id"),
                    new ColumnSelector("o.parent_object_id","parent_object_id"),
                    new ColumnSelector("o.type","type"),
                    new ColumnSelector("o.create_date","create_date"),
                    new ColumnSelector("o.modify_date","modify_date"),
                    new ColumnSelector("o.is_published","is_published"),
                    new ColumnSelector("o.is_schema_published","is_schema_published"),
                    new ColumnSelector("o.status","status"),
                    new ColumnSelector("o.intprop","intprop"),
                    new ColumnSelector("v.value_number","value_number"),
                    new ColumnSelector("v.value","value")
                }));

            // The class 43 references supply indepid, which is used below as the user type id.
            IEvaluate objRefs = new WhereEvaluator(SysSingleObjRefs2005, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(43)));

            // The left join keeps sequences that have no reference; their indepid is then DBNull,
            // which the loop handles. The order of these selectors fixes the reader ordinals used
            // below: 10 is status, 11 intprop, 12 value_number, 13 value and 14 indepid.
            DbDataReader reader = new JoinEvaluator(objAndProps, objRefs, new JoinConfigurator(JoinType.Left, "object_id", "depid", "ov", "sor", new[]
            {
                    new ColumnSelector("ov.name","name"),
                    new ColumnSelector("ov.object_id","object_id"),
                    new ColumnSelector("ov.principal_id","principal_id"),
                    new ColumnSelector("ov.schema_id","schema_id"),
                    new ColumnSelector("ov.parent_object_id","parent_object_id"),
                    new ColumnSelector("ov.type","type"),
                    new ColumnSelector("ov.create_date","create_date"),
                    new ColumnSelector("ov.modify_date","modify_date"),
                    new ColumnSelector("ov.is_published","is_published"),
                    new ColumnSelector("ov.is_schema_published","is_schema_published"),
                    new ColumnSelector("ov.status","status"),
                    new ColumnSelector("ov.intprop","intprop"),
                    new ColumnSelector("ov.value_number","value_number"),
                    new ColumnSelector("ov.value","value"),
                    new ColumnSelector("sor.indepid","indepid")
            })).GetResult().GetReader();

            while (reader.Read())
            {
                SimpleDataRow newRow = dt.NewRow();
                newRow["name"] = reader[0];
                newRow["object_id"] = reader[1];
                newRow["principal_id"] = reader[2];
                newRow["schema_id"] = reader[3];
                newRow["parent_object_id"] = reader[4];
                newRow["type"] = reader[5];
                newRow["create_date"] = reader[6];
                newRow["modify_date"] = reader[7];
                newRow["is_published"] = reader[8];
                newRow["is_schema_published"] = reader[9];
                // The flags sit in the second byte that BitConverter returns, which is bits 8 to
                // 15 of status on a little-endian machine. For example, status 0x0300 gives
                // propValues[1] = 0x03, so both is_cycling and is_cached are true.
                byte[] propValues = BitConverter.GetBytes(reader.GetInt32(10));
                bool isCycling = (propValues[1] & 0x01) != 0;
                bool isCached = (propValues[1] & 0x02) != 0;
                newRow["is_cycling"] = isCycling;
                newRow["is_cached"] = isCached;
                int cacheSize = reader.GetInt32(11);
                // A cache size of zero is stored as DBNull rather than 0.
                newRow["cache_size"] = cacheSize == 0 ? DBNull.Value : (object)cacheSize;
                // value_number packs two bytes: the low byte is the system type id and the next
                // byte is the precision. For example, 0x1338 gives type id 0x38 (56) and precision
                // 0x13 (19).
                byte[] srcDefValues = BitConverter.GetBytes(reader.GetInt32(12));
                byte systemTypeId = srcDefValues[0];
                byte precision = srcDefValues[1];
                newRow["system_type_id"] = systemTypeId;
                newRow["precision"] = precision;
                // No scale is decoded, so scale is always written as zero.
                newRow["scale"] = (byte)0;
                // The value column must hold a byte array here. The system type id decides how
                // wide each number inside it is.
                byte[] parsedSeqProps = (byte[])reader[13];
                SequenceInfo seqInfo = ParseSequenceValue(parsedSeqProps, systemTypeId);
                newRow["start_value"] = seqInfo.StartValue;
                newRow["increment"] = seqInfo.Increment;
                newRow["minimum_value"] = seqInfo.MinimumValue;
                newRow["maximum_value"] = seqInfo.MaximumValue;
                newRow["current_value"] = seqInfo.CurrentValue;
                // The parsed values are boxed as byte, short, int, long or decimal depending on
                // the type id. Converting all of them to decimal lets them be compared with each
                // other.
                decimal minVal = Convert.ToDecimal(seqInfo.MinimumValue, CultureInfo.InvariantCulture);
                decimal maxVal = Convert.ToDecimal(seqInfo.MaximumValue, CultureInfo.InvariantCulture);
                decimal increment = Convert.ToDecimal(seqInfo.Increment, CultureInfo.InvariantCulture);
                decimal currentValue = Convert.ToDecimal(seqInfo.CurrentValue, CultureInfo.InvariantCulture);
                // A sequence counts as exhausted when it is activated and one more step would pass
                // the bound in the step's direction. For example, with increment 1 and maximum 10,
                // current 10 gives 10 - 1 < 10, so it is exhausted, while current 9 gives 9 < 9,
                // which is false. With increment -1 and minimum 1, current 1 gives 1 + 1 > 1, so
                // it is exhausted.
                newRow["is_exhausted"] = seqInfo.IsActivated && (increment < 0 ? (minVal - increment > currentValue) : (maxVal - increment < currentValue));
                object userTypeId = reader[14];
                // When the left join found no reference, the system type id is used as the user
                // type id.
                newRow["user_type_id"] = userTypeId is DBNull ? (int)systemTypeId : userTypeId;
                dt.Rows.Add(newRow);
            }

            return dt;
        }

        /// <summary>
        /// Reads five numbers of equal width from the blob in this order: start, increment,
        /// minimum, maximum and current. It then reads the byte right after them as a flag. It
        /// returns null for an unsupported type id, or when any of the five slots lies outside the
        /// buffer.
        /// </summary>
        private static SequenceInfo ParseSequenceValue(byte[] compositeValue, byte systemTypeId)
        {
            int byteCount = GetNumberByteCount(systemTypeId);
            if (byteCount == -1)
                return null;

            int startIndex;
            SequenceInfo retVal = new SequenceInfo();
            // Each pass moves one slot width forward. For type 56 (4 bytes) the slots start at 0,
            // 4, 8, 12 and 16, and the flag byte is at 20.
            for (startIndex = 0; startIndex < byteCount * 5; startIndex += byteCount)
            {
                object value = GetIntegerValueFromByteArray(compositeValue, startIndex, systemTypeId);
                if (value == null)
                    return null;

                // A value read here is never null, so each pass fills the first property that is
                // still unset. This chain therefore assigns the slots in order.
                if (retVal.StartValue == null)
                    retVal.StartValue = value;
                else if (retVal.Increment == null)
                    retVal.Increment = value;
                else if (retVal.MinimumValue == null)
                    retVal.MinimumValue = value;
                else if (retVal.MaximumValue == null)
                    retVal.MaximumValue = value;
                else if (retVal.CurrentValue == null)
                    retVal.CurrentValue = value;
            }

            // After the loop, startIndex equals byteCount * 5 and points at the flag byte. A clear
            // low bit means activated. A buffer exactly byteCount * 5 long passes every slot read
            // but throws IndexOutOfRangeException here.
            retVal.IsActivated = (compositeValue[startIndex] & 0x01) == 0;
            return retVal;
        }

        /// <summary>
        /// Decodes one little-endian number of the width that belongs to systemTypeId, starting at
        /// startIndex. It returns null for a null buffer, an out-of-range start, a slot that runs
        /// past the end, or an unsupported type id.
        /// </summary>
        private static object GetIntegerValueFromByteArray(byte[] buffer, int startIndex, byte systemTypeId)
        {
            if (buffer == null)
                return null;

            int totalBytes = buffer.Length;
            if (startIndex < 0 || startIndex >= totalBytes)
                return null;

            int byteCount = GetNumberByteCount(systemTypeId);
            if (byteCount == -1 || startIndex + byteCount > totalBytes)
                return null;

            // For 106 and 108, the 20-byte slot holds 4 leading bytes followed by 16 bytes read by
            // ReadDecimal. The last of those leading bytes carries the sign bit that is checked
            // below.
            if (systemTypeId == 106 || systemTypeId == 108)
            {
                startIndex += 4;
                byteCount -= 4;
            }

            // The local variable is set to null once BinaryReader owns the stream. Disposing the
            // reader then closes the stream, and the finally block disposes it only if the
            // BinaryReader constructor threw.
            MemoryStream remapper = null;
            try
            {
                remapper = new MemoryStream(buffer, startIndex, byteCount);
                using (BinaryReader reader = new BinaryReader(remapper))
                {
                    remapper = null;
                    switch (systemTypeId)
                    {
                        case 48:
                            return reader.ReadByte();
                        case 52:
                            return reader.ReadInt16();
                        case 56:
                            return reader.ReadInt32();
                        case 106:
                        case 108:
                            {
                                // startIndex has already been moved past the 4 leading bytes, so
                                // startIndex - 1 is the last of them. A set low bit keeps the
                                // decoded value as it is; a clear bit negates it.
                                bool isSigned = (buffer[startIndex - 1] & 0x01) != 0;
                                decimal retVal = reader.ReadDecimal();
                                return isSigned ? retVal : -retVal;
                            }
                        case 127:
                            return reader.ReadInt64();
                    }

                    // This line is reached only for a type id that GetNumberByteCount also
                    // rejects, and that case has already returned null above.
                    return null;
                }
            }
            finally
            {
                if (remapper != null)
                    remapper.Dispose();
            }
        }

        /// <summary>
        /// Gives the slot width in bytes for each supported system type id, or -1 for any other id.
        /// ParseSequenceValue and GetIntegerValueFromByteArray both rely on this function agreeing
        /// with the switch that reads the values.
        /// </summary>
        private static int GetNumberByteCount(byte systemTypeId)
        {
            switch (systemTypeId)
            {
                case 48:
                    return 1;
                case 52:
                    return 2;
                case 56:
                    return 4;
                case 106:
                case 108:
                    return 20;
                case 127:
                    return 8;
            }

            return -1;
        }

        /// <summary>
        /// Produces the outward-facing sequence view. It chains left joins onto SysSequences2012,
        /// so no sequence row is lost when a type or schema lookup has no match, and it then
        /// projects the result into the final column set.
        /// </summary>
        private OfflineDataTable LoadSequences2012()
        {
            List<ColumnSelector> sequenceColumns = new List<ColumnSelector>();
            sequenceColumns.Add(new ColumnSelector("s.object_id", "object_id"));
            sequenceColumns.Add(new ColumnSelector("s.start_value", "start_value"));
            sequenceColumns.Add(new ColumnSelector("s.increment", "increment"));
            sequenceColumns.Add(new ColumnSelector("s.minimum_value", "minimum_value"));
            sequenceColumns.Add(new ColumnSelector("s.maximum_value", "maximum_value"));
            sequenceColumns.Add(new ColumnSelector("s.is_cycling", "is_cycling"));
            sequenceColumns.Add(new ColumnSelector("s.is_cached", "is_cached"));
            sequenceColumns.Add(new ColumnSelector("s.cache_size", "cache_size"));
            sequenceColumns.Add(new ColumnSelector("s.system_type_id", "system_type_id"));
            sequenceColumns.Add(new ColumnSelector("s.user_type_id", "user_type_id"));
            sequenceColumns.Add(new ColumnSelector("s.precision", "precision"));
            sequenceColumns.Add(new ColumnSelector("s.scale", "scale"));
            sequenceColumns.Add(new ColumnSelector("s.current_value", "current_value"));
            sequenceColumns.Add(new ColumnSelector("s.is_exhausted", "is_exhausted"));
            sequenceColumns.Add(new ColumnSelector("t.schema_id", "user_type_schema_id"));
            sequenceColumns.Add(new ColumnSelector("t.name", "user_type_name"));

            // The first join looks up the user type in SysTypes and carries forward that type's
            // schema_id and name. Each join passes on only the columns listed in its selectors, so
            // every later stage must name again the columns it still needs.
            JoinEvaluator evaluator2 = new JoinEvaluator(SysSequences2012, SysTypes,
                new JoinConfigurator(JoinType.Left, "user_type_id", "user_type_id", "s", "t", sequenceColumns));

            // A new list is created here rather than cleared, so the list already given to the
            // previous join is left unchanged.
            sequenceColumns = new List<ColumnSelector>();
            sequenceColumns.Add(new ColumnSelector("ce.object_id", "object_id"));
            sequenceColumns.Add(new ColumnSelector("ce.start_value", "start_value"));
            sequenceColumns.Add(new ColumnSelector("ce.increment", "increment"));
            sequenceColumns.Add(new ColumnSelector("ce.minimum_value", "minimum_value"));
            sequenceColumns.Add(new ColumnSelector("ce.maximum_value", "maximum_value"));
            sequenceColumns.Add(new ColumnSelector("ce.is_cycling", "is_cycling"));
            sequenceColumns.Add(new ColumnSelector("ce.is_cached", "is_cached"));
            sequenceColumns.Add(new ColumnSelector("ce.cache_size", "cache_size"));
            sequenceColumns.Add(new ColumnSelector("ce.system_type_id", "system_type_id"));
            sequenceColumns.Add(new ColumnSelector("ce.user_type_id", "user_type_id"));
            sequenceColumns.Add(new ColumnSelector("ce.precision", "precision"));
            sequenceColumns.Add(new ColumnSelector("ce.scale", "scale"));
            sequenceColumns.Add(new ColumnSelector("ce.current_value", "current_value"));
            sequenceColumns.Add(new ColumnSelector("ce.is_exhausted", "is_exhausted"));
            sequenceColumns.Add(new ColumnSelector("ce.user_type_schema_id", "user_type_schema_id"));
            sequenceColumns.Add(new ColumnSelector("ce.user_type_name", "user_type_name"));
            sequenceColumns.Add(new ColumnSelector("t.name", "system_type_name"));

            // The second lookup into SysTypes matches on the key pairs given by the two arrays. It
            // adds the matched type's name as system_type_name.
            JoinEvaluator evaluator1 = new JoinEvaluator(evaluator2, SysTypes,
                new JoinConfigurator(JoinType.Left, new[] { "system_type_id", "system_type_id" }
                , new[] { "user_type_id", "user_type_id" }
                , "ce", "t", sequenceColumns));


            // SysClsObjs rows of class 50 are matched by id against the user type's schema_id to
            // get the schema name.
            WhereEvaluator extPropTypeEq = new WhereEvaluator(SysClsObjs, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(50)));

            sequenceColumns = new List<ColumnSelector>();
            sequenceColumns.Add(new ColumnSelector("ce.object_id", "object_id"));
            sequenceColumns.Add(new ColumnSelector("ce.start_value", "start_value"));
            sequenceColumns.Add(new ColumnSelector("ce.increment", "increment"));
            sequenceColumns.Add(new ColumnSelector("ce.minimum_value", "minimum_value"));
            sequenceColumns.Add(new ColumnSelector("ce.maximum_value", "maximum_value"));
            sequenceColumns.Add(new ColumnSelector("ce.is_cycling", "is_cycling"));
            sequenceColumns.Add(new ColumnSelector("ce.is_cached", "is_cached"));
            sequenceColumns.Add(new ColumnSelector("ce.cache_size", "cache_size"));
            sequenceColumns.Add(new ColumnSelector("ce.system_type_id", "system_type_id"));
            sequenceColumns.Add(new ColumnSelector("ce.user_type_id", "user_type_id"));
            sequenceColumns.Add(new ColumnSelector("ce.precision", "precision"));
            sequenceColumns.Add(new ColumnSelector("ce.scale", "scale"));
            sequenceColumns.Add(new ColumnSelector("ce.current_value", "current_value"));
            sequenceColumns.Add(new ColumnSelector("ce.is_exhausted", "is_exhausted"));
            sequenceColumns.Add(new ColumnSelector("ce.user_type_schema_id", "user_type_schema_id"));
            sequenceColumns.Add(new ColumnSelector("ce.user_type_name", "user_type_name"));
            sequenceColumns.Add(new ColumnSelector("ce.system_type_name", "system_type_name"));
            sequenceColumns.Add(new ColumnSelector("coe.name", "user_type_schema_name"));

            JoinEvaluator evaluator2Left = new JoinEvaluator(evaluator1, extPropTypeEq,
                new JoinConfigurator(JoinType.Left, "user_type_schema_id", "id", "ce", "coe", sequenceColumns));

            // The final projection turns every value of varying type into a string. It also swaps
            // missing lookups for defaults: 0 for cache_size and an empty string for each name.
            // system_type_name is renamed native_type_name.
            List<ColumnSelector> finalColumns = new List<ColumnSelector>();
            finalColumns.Add(new ColumnSelector("object_id"));
            finalColumns.Add(new ColumnSelector(new ConvertExpression(ColumnType.StringColumn, new ColumnExpression("start_value")), "start_value", ColumnType.StringColumn));
            finalColumns.Add(new ColumnSelector(new ConvertExpression(ColumnType.StringColumn, new ColumnExpression("increment")), "increment", ColumnType.StringColumn));
            finalColumns.Add(new ColumnSelector(new ConvertExpression(ColumnType.StringColumn, new ColumnExpression("minimum_value")), "minimum_value", ColumnType.StringColumn));
            finalColumns.Add(new ColumnSelector(new ConvertExpression(ColumnType.StringColumn, new ColumnExpression("maximum_value")), "maximum_value", ColumnType.StringColumn));
            finalColumns.Add(new ColumnSelector("is_cycling"));
            finalColumns.Add(new ColumnSelector("is_cached"));
            finalColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("cache_size"), 0), "cache_size", ColumnType.IntColumn));
            finalColumns.Add(new ColumnSelector("system_type_id"));
            finalColumns.Add(new ColumnSelector("user_type_id"));
            finalColumns.Add(new ColumnSelector("precision"));
            finalColumns.Add(new ColumnSelector("scale"));
            finalColumns.Add(new ColumnSelector(new ConvertExpression(ColumnType.StringColumn, new ColumnExpression("current_value")), "current_value", ColumnType.StringColumn));
            finalColumns.Add(new ColumnSelector("is_exhausted"));
            finalColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("system_type_name"), ""), "native_type_name", ColumnType.StringColumn));
            finalColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("user_type_schema_name"), ""), "user_type_schema_name", ColumnType.StringColumn));
            finalColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("user_type_name"), ""), "user_type_name", ColumnType.StringColumn));

            SelectEvaluator resultEvaluator = new SelectEvaluator(evaluator2Left, finalColumns);
            return resultEvaluator.GetResult();
        }
    }
}
