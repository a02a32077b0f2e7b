/*
 * Short string codes for kinds of SQL objects, held as constants; for example TABLE is "U", VIEW
 * is "V" and PRIMARY_KEY is "PK". Several codes are not the initials of their names, so look them
 * up here rather than derive them.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
    /// <summary>
    /// Represent the Type constants for sql objects
    /// </summary>
    internal class ObjectTypeConsts
    {
        /// <summary>
        /// The private constructor prevents instances, so the class only carries constants.
        /// </summary>
        private ObjectTypeConsts() { }

        internal const string CHECK = "C";
        internal const string CLR_PROCEDURE = "PC";
        internal const string CLR_TRIGGER = "TA";
        internal const string TRIGGER = "TR";
        internal const string DEFAULT = "D";
        internal const string FOREIGN_KEY = "F";
        internal const string PRIMARY_KEY = "PK";
        internal const string UNIQUE_KEY = "UQ";
        internal const string PROCEDURE = "P";
        internal const string REPLICATION_PROCEDURE = "RF";
        internal const string RULE = "R";
        internal const string SYNONYM = "SN";
        internal const string TABLE = "U";
        internal const string TABLE_TYPE = "TT";
        internal const string VIEW = "V";
    }
}
