/*
 * Holds an assembly file's parent id, name and raw content as a data object, and writes them into
 * a caller-supplied row when the assembly-files save pass runs. The parent id is exposed through
 * the sub-object interface, so search keys can group files under their assembly.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class AssemblyFile : DataObject, Interfaces.ISubObject
    {
        private int m_assemblyId = 1;
        private byte[] m_content = null;

        public AssemblyFile(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.AssemblyFile)
        {
            // Name starts empty rather than null, so a newly created file saves a non-null name.
            Name = string.Empty;
        }

        public int ParentId
        {
            get
            {
                return m_assemblyId;
            }
            set
            {
                m_assemblyId = value;
            }
        }

        /// <summary>
        /// Keeps the array reference as given, so later changes to the caller's array show up in
        /// the saved row.
        /// </summary>
        public void SetContent(byte[] value)
        {
            m_content = value;
        }


        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.assembliesFiles)
            {
                values[0] = ParentId;
                values[1] = Name;
                values[2] = Id;
                values[3] = m_content;
                // Fills slots 0 to 3 in the order parent id, name, id, content; for any other pass
                // the array is left untouched.
                return true;
            }

            return false;
        }
    }
}
