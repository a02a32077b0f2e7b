/*
 * Holds one numbered variant of a procedure: the parent id, its number and its definition text.
 * These are written as a three-value row for the numbered-procedures set.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class NumberedProcedure : DataObject, ISubObject, IBodyContent
    {
        private int parent_id;
        private int number;
        private string definition;

        public NumberedProcedure(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.NumberedProcedure)
        {
            // Every instance shares this fixed name; the number tells the variants apart.
            Name = "Numbered Procedure";
        }

        public int ParentId => parent_id;

        internal int Number
        {
            get => number;
            set => number = value;
        }

        public string Definition
        {
            get => definition;
            set => definition = value;
        }

        /// <summary>
        /// The only way to set the parent id, since ParentId has no setter.
        /// </summary>
        internal void SetParentId(int parentId)
        {
            parent_id = parentId;
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.numberedProcedures)
            {
                values[0] = parent_id;
                // The number is written as a short.
                values[1] = (short) number;
                values[2] = definition;

                return true;
            }

            return false;
        }
    }
}
