/*
 * Holds a data space's type, default flag and read-only flag beside the identity kept by
 * DataObject, and copies them into a five-slot row when asked for the data-spaces save kind.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class DataSpace : DataObject
    {
        private string data_space_type;
        private bool is_default;
        private bool is_readonly;

        public DataSpace(DataObjectsStore dataObjectsStore,
            SelsaRen.Common.ScriptMetadata.Internal.Enums.SqlTypes objectType) :
            base(dataObjectsStore, objectType)
        {
        }

        public string DataSpaceType
        {
            get { return data_space_type; }
            set { data_space_type = value; }
        }

        public bool IsDefault
        {
            get { return is_default; }
            set { is_default = value; }
        }

        public bool IsReadOnly
        {
            get { return is_readonly; }
            set { is_readonly = value; }
        }

        /// <summary>
        /// Only the dataSpaces kind fills slots 0 to 4 (Id, Name, type, default, read-only) and
        /// returns true. Any other kind leaves the array untouched and returns false. The array
        /// needs at least five slots, or the writes throw IndexOutOfRangeException.
        /// </summary>
        internal override bool SaveData(object[] values, SelsaRen.Common.ScriptMetadata.Internal.Enums.SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == Enums.SaveDataEnum.dataSpaces)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = DataSpaceType;
                values[3] = IsDefault;
                values[4] = IsReadOnly;
                return true;
            }
            return false;
        }
    }
}
