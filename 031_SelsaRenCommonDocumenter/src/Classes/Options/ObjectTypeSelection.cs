using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Which object types are documented (IsAnalyzableType) and which of them are documented whole
    /// (IsSelectAllType); TreatAsExclude turns the per-object lists into exclusion lists.
    /// A new selection documents every object of every type it is made for.
    /// </summary>
    public class ObjectTypeSelection
    {
        private readonly Dictionary<ObjectType, bool> m_isAnalyzableType = new Dictionary<ObjectType, bool>();
        private readonly Dictionary<ObjectType, bool> m_isSelectAllType = new Dictionary<ObjectType, bool>();

        public ObjectTypeSelection(IEnumerable<ObjectType> types)
        {
            foreach (ObjectType type in types)
            {
                m_isAnalyzableType[type] = true;
                m_isSelectAllType[type] = true;
            }
        }

        public Dictionary<ObjectType, bool> IsAnalyzableType
        {
            get { return m_isAnalyzableType; }
        }

        public Dictionary<ObjectType, bool> IsSelectAllType
        {
            get { return m_isSelectAllType; }
        }

        public bool TreatAsExclude { get; set; }
    }
}
