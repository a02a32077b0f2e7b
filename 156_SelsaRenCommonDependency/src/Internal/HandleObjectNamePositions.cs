/*
 * Holds positions of an object's name and schema, its parent table's name, an encryption option
 * and EXECUTE AS clause parts. Each position starts at -1, which marks a part not yet set.
 */
namespace SelsaRen.Common.Dependency.Internal
{
    internal class HandleObjectNamePositions
    {
        /// <summary>
        /// One instance describes the object's own name and another the parent table's name.
        /// </summary>
        internal class InnerObjectNamePositions
        {
            internal int BeginObjectName { get; set; } = -1;
            internal int BeginObjectSchema { get; set; } = -1;
            internal int DotSchemaDelimeter { get; set; } = -1;
            internal int EndObjectName { get; set; } = -1;
            internal int EndObjectSchema { get; set; } = -1;
        }

        internal EncryptionTextType EncryptionTextType { get; set; }
        internal int EncryptionPosition { get; set; } = -1;

        internal int ExecuteAsBeginPosition { get; set; } = -1;
        internal int ExecuteAsEndPosition { get; set; } = -1;
        internal int ExecuteAsGarbageBeginPosition { get; set; } = -1;
        internal int ExecuteAsUserBeginPosition { get; set; } = -1;
        internal int ExecuteAsUserEndPosition { get; set; } = -1;
        internal bool OnlyExecuteAsOptionExist { get; set; }
        internal InnerObjectNamePositions ObjectNamePosition { get; set; } = new InnerObjectNamePositions();
        internal InnerObjectNamePositions ParentTableNamePosition { get; set; } = new InnerObjectNamePositions();
    }
}
