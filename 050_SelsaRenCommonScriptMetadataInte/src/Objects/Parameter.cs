/*
 * Describes a routine parameter with its declared data type and the size values derived from it.
 * SetSqlType fills the type ids, precision, scale and length from a SqlType, then lets the
 * SqlDataType adjust them. SaveData writes the result together with the data type's schema and
 * name as a fifteen-value row for the parameters set.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class Parameter : DataObject, ISubObject, ITypeObject
    {
        private int parent_id;

        private SqlDataType sqlDataType;
        private int systemTypeId;
        private int precision;
        private int scale;
        private int userTypeId;
        private int maxLength;
        private bool isXmlDocument;
        private int xmlCollectionId;
        private bool isOutput;
        private bool isReadonly;
        
        private string native_type_name;

        public Parameter(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Parameter) {}

        public int ParentId
        {
            get => parent_id;
            set => parent_id = value;
        }

        public SqlDataType SqlDataType
        {
            get => sqlDataType;
            // The as cast yields null if the processed value is not a SqlDataType.
            set => sqlDataType = ProcessObjectNameField(SqlTypes.DataType, sqlDataType, value) as SqlDataType;
        }

        internal int SystemTypeId => systemTypeId;

        internal int Precision => precision;

        internal int Scale => scale;

        internal int UserTypeId => userTypeId;

        internal int MaxLength => maxLength;

        internal bool IsXmlDocument => isXmlDocument;

        internal int XmlCollectionId => xmlCollectionId;

        public bool IsOutput
        {
            get => isOutput;
            set => isOutput = value;
        }

        public bool IsReadonly
        {
            get => isReadonly;
            set => isReadonly = value;
        }

        public void SetSqlType(SqlType sqlType, SqlDataType dataType)
        {
            if (sqlType != null)
            {
                userTypeId = sqlType.Id;
                systemTypeId = sqlType.NativeTypeId;
                precision = sqlType.Precision;
                scale = sqlType.Scale;
                maxLength = sqlType.MaxLength;
                native_type_name = sqlType.NativeTypeName;
            }
            else
            {
                // With no SqlType, every base value is reset to zero and the native name to empty.
                userTypeId = 0;
                systemTypeId = 0;
                precision = 0;
                scale = 0;
                maxLength = 0;
                native_type_name = string.Empty;
            }

            if (dataType != null)
            {
                // Each Get call receives the value taken from the SqlType, so with no SqlType it
                // is passed 0 and whatever the data type returns is kept.
                precision = dataType.GetColumnPrecision(precision);
                scale = dataType.GetColumnScale(scale);
                maxLength = dataType.GetColumnMaxLength(maxLength);
                // The XML flags change only when a data type is given; otherwise they keep their
                // earlier values.
                isXmlDocument = dataType.IsXmlDocument;
                xmlCollectionId = dataType.XmlCollectionSchemaId;
            }
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.parameters)
            {
                values[0] = parent_id;
                values[1] = Id;
                values[2] = Name;
                // System type, precision and scale are written as bytes, and max length as a
                // short.
                values[3] = (byte) systemTypeId;
                values[4] = (byte) precision;
                values[5] = (byte) scale;
                values[6] = userTypeId;
                values[7] = (short) maxLength;
                values[8] = isXmlDocument;
                values[9] = xmlCollectionId;
                values[10] = isOutput;
                values[11] = isReadonly;
                values[12] = native_type_name;
                // SqlDataType must be set before saving, because its schema and name are read
                // here.
                values[13] = sqlDataType.SchemaName;
                values[14] = sqlDataType.Name;

                return true;
            }
            
            return false;
        }
    }
}
