/*
 * Holds constants that describe the [sys].[filetable_system_defined_objects] view: its name parts,
 * object ID, type code "V", classification flags, and the positions of its two columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFiletableSystemDefinedObjectsTraits
    {
        public const string FULL_NAME = "[sys].[filetable_system_defined_objects]";
        public const int ID = -517;
        public const string SCHEMA = "sys";
        public const string NAME = "filetable_system_defined_objects";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based, so the object ID comes first and the parent object ID
        /// second.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 2;
    }
}
