/*
 * Named integer type ids, held as constants in a class whose private constructor stops it from
 * being instantiated, so type ids can be referred to by name instead of as bare numbers.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
    internal class DataTypeIds
    {
        private DataTypeIds() { }

        internal const int TEXT = 35;
        internal const int NTEXT = 99;
        internal const int IMAGE = 34;
        internal const int VARCHAR = 167;
        internal const int BINARY = 173;
        internal const int CHAR = 175;
        internal const int VARBINARY = 165;
        internal const int NVARCHAR = 231;
        internal const int NCHAR = 239;
        internal const int XML = 241;
    }
}
