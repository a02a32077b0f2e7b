/*
 * Builds one Field at a time. A Set or Create call wraps a value, together with the row and core
 * field the worker currently holds, into a concrete field implementation and stores it in m_field.
 * EndCreateField then hands that field out and clears the state. Comparable values become
 * ComparableFieldImplementation, byte data becomes IncomparableFieldImplementation over SqlBytes,
 * and null, variant and error cases get their own implementations. The Visit overloads let native
 * core values route themselves to the matching creator.
 */
using System;
using System.Data.SqlTypes;

namespace SelsaRen.Engine
{
    internal partial class FieldFactoryWorker
    {
        /// <summary>
        /// Only stores the pointer; no check is made, so a null factory is accepted.
        /// </summary>
        unsafe public FieldFactoryWorker(FieldFactory* reflector)
        {
            m_factory = reflector;
        }
        unsafe private FieldFactory* m_factory;
        private Row m_row;
        private Field m_field;
        private SelsaRen.Common.CoreField m_coreField;

        /// <summary>
        /// Returns the field made by the most recent Set or Create call. It then clears m_field,
        /// m_row and m_coreField, so the next field starts empty and the worker stops referencing
        /// the finished row. If no Set call has happened since the last end, it returns null.
        /// </summary>
        public Field EndCreateField()
        {
            Field f = m_field;
            m_field = null;
            m_row = null;
            m_coreField = null;
            return f;
        }

        /// <summary>
        /// Each Set method overwrites m_field, so only the last call before EndCreateField counts.
        /// The value is paired with whatever m_row and m_coreField hold at that moment.
        /// </summary>
        public void SetDecimalField(SqlDecimal @object)
        {
            m_field = new ComparableFieldImplementation<SqlDecimal>(@object, m_row, m_coreField);
        }
        public void SetDateTimeField(DateTime @object)
        {
            m_field = new ComparableFieldImplementation<DateTime>(@object, m_row, m_coreField);
        }
        public void SetMoneyField(SqlMoney @object)
        {
            m_field = new ComparableFieldImplementation<SqlMoney>(@object, m_row, m_coreField);
        }
        public void SetSqlStringField(SqlString @object)
        {
            m_field = new ComparableFieldImplementation<SqlString>(@object, m_row, m_coreField);
        }
        public void SetInt64Field(long @object)
        {
            m_field = new ComparableFieldImplementation<long>(@object, m_row, m_coreField);
        }
        public void SetBooleanField(bool @object)
        {
            m_field = new ComparableFieldImplementation<bool>(@object, m_row, m_coreField);
        }
        public void SetSqlDateTimeField(SqlDateTime @object)
        {
            m_field = new ComparableFieldImplementation<SqlDateTime>(@object, m_row, m_coreField);
        }
        public void SetDateTimeOffsetField(DateTimeOffset @object)
        {
            m_field = new ComparableFieldImplementation<DateTimeOffset>(@object, m_row, m_coreField);
        }
        public void SetDoubleField(SqlDouble @object)
        {
            m_field = new ComparableFieldImplementation<SqlDouble>(@object, m_row, m_coreField);
        }
        public void SetInt32Field(SqlInt32 @object)
        {
            m_field = new ComparableFieldImplementation<SqlInt32>(@object, m_row, m_coreField);
        }
        public void SetSingleField(SqlSingle @object)
        {
            m_field = new ComparableFieldImplementation<SqlSingle>(@object, m_row, m_coreField);
        }
        public void SetInt16Field(SqlInt16 @object)
        {
            m_field = new ComparableFieldImplementation<SqlInt16>(@object, m_row, m_coreField);
        }
        public void SetTimeSpanField(TimeSpan @object)
        {
            m_field = new ComparableFieldImplementation<TimeSpan>(@object, m_row, m_coreField);
        }
        public void SetByteField(SqlByte @object)
        {
            m_field = new ComparableFieldImplementation<SqlByte>(@object, m_row, m_coreField);
        }
        public void SetGuidField(SqlGuid @object)
        {
            m_field = new ComparableFieldImplementation<SqlGuid>(@object, m_row, m_coreField);
        }
        public void SetStringField(string @object)
        {
            m_field = new ComparableFieldImplementation<string>(@object, m_row, m_coreField);
        }
        public void CreateNullFieldImplementation()
        {
            m_field = new NullFieldImplementation(m_row, m_coreField);
        }
        public void SetSqlBytesField(SqlBytes value)
        {
            m_field = new IncomparableFieldImplementation<SqlBytes>(value, m_row, m_coreField);
        }
        /// <summary>
        /// Wrapping the array in SqlBytes makes byte arrays and SqlBytes values produce the same
        /// field type.
        /// </summary>
        public void SetByteArrayField(byte[] value)
        {
            SetSqlBytesField(new SqlBytes(value));
        }
        /// <summary>
        /// A parameterless SqlBytes is a null value (IsNull is true), which FieldToStringVisitor
        /// renders as the null text.
        /// </summary>
        public void CreateNullSqlBytesFieldImplementation()
        {
            SetSqlBytesField(new SqlBytes());
        }
        /// <summary>
        /// The integer carries four implied decimal places: 123456 becomes 12.3456, and -5 becomes
        /// -0.0005, before it is wrapped in SqlMoney.
        /// </summary>
        public void CreateSqlMoneyValueField(long value)
        {
            decimal dividedValue = decimal.Divide(value, 10000);
            SetMoneyField(new SqlMoney(dividedValue));
        }
        /// <summary>
        /// Passes a null payload, so the variant field carries no value.
        /// </summary>
        public void CreateNullSqlVariantFieldImplementation()
        {
            m_field = new SqlVariantFieldImplementation(null, m_row, m_coreField);
        }
        /// <summary>
        /// Only the exception's Message text is kept; the exception object and its stack trace are
        /// not carried into the field.
        /// </summary>
        public void CreateErrorFieldImplementation(Exception ex)
        {
            m_field = new ErrorFieldImplementation(ex.Message, m_row, m_coreField);
        }
        unsafe public void Visit(SelsaRen.EngineCore.CoreVariantValue* value)
        {
            CreateSqlVariantFieldImplementation(value);
        }
        /// <summary>
        /// A core null of any column type becomes the type-neutral NullFieldImplementation.
        /// </summary>
        unsafe public void Visit(SelsaRen.EngineCore.CoreNullValue* value)
        {
            CreateNullFieldImplementation();
        }
    }
}
