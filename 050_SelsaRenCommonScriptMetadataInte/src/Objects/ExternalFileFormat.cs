/*
 * Holds the options of an external file format through plain properties, including format type,
 * terminators, string delimiter, date format, encoding and compression. SaveData writes them as
 * one row of the externalFileFormats set in eleven slots, index 0 to 10, and returns false for any
 * other set.
 */
using System.Text;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ExternalFileFormat : DataObject
    {
        public ExternalFileFormat(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.ExternalFileFormat)
        {
        }

        #region . Public fields .
        private string formatType;
        public string FormatType
        {
            get { return this.formatType; }
            set { this.formatType = value; }
        }

        private string serdeMethod;
        public string SerdeMethod
        {
            get { return this.serdeMethod; }
            set { this.serdeMethod = value; }
        }

        private string dataCompression;
        public string RowTerminator
        {
            get { return this.rowTerminator; }
            set { this.rowTerminator = value; }
        }

        private string rowTerminator;
        public string Encoding
        {
            get { return this.encoding; }
            set { this.encoding = value; }
        }

        public string DataCompression
        {
            get { return this.dataCompression; }
            set { this.dataCompression = value; }
        }

        private string fieldTerminator;
        public string FieldTerminator
        {
            get { return this.fieldTerminator; }
            set { this.fieldTerminator = value; }
        }

        private string stringDelimiter;
        public string StringDelimiter
        {
            get { return this.stringDelimiter; }
            set { this.stringDelimiter = value; }
        }

        private string dateFormat;
        public string DateFormat
        {
            get { return this.dateFormat; }
            set { this.dateFormat = value; }
        }

        private string encoding;
        /// <summary>
        /// Defaults to true, so the row carries true unless a caller turns it off.
        /// </summary>
        private bool useTypeDefault = true;
        public bool UseTypeDefault
        {
            get { return this.useTypeDefault; }
            set { this.useTypeDefault = value; }
        }

        #endregion

        /// <summary>
        /// Slot order is fixed here, not by property order. The field terminator, delimiter, date
        /// format and type-default flag fill slots 3 to 6, and after the serde method in slot 7
        /// come the row terminator, encoding and compression in slots 8 to 10.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.externalFileFormats)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = formatType;
                values[3] = fieldTerminator;
                values[4] = stringDelimiter;
                values[5] = dateFormat;
                values[6] = useTypeDefault;
                values[7] = serdeMethod;
                values[8] = rowTerminator;
                values[9] = encoding;
                values[10] = dataCompression;

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
