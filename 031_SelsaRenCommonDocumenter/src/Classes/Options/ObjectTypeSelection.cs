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
        private readonly AnalyzableTypes m_isAnalyzableType = new AnalyzableTypes();
        private readonly Dictionary<ObjectType, bool> m_isSelectAllType = new Dictionary<ObjectType, bool>();

        public ObjectTypeSelection(IEnumerable<ObjectType> types)
        {
            foreach (ObjectType type in types)
            {
                m_isAnalyzableType[type] = true;
                m_isSelectAllType[type] = true;
            }
        }

        public AnalyzableTypes IsAnalyzableType
        {
            get { return m_isAnalyzableType; }
        }

        public Dictionary<ObjectType, bool> IsSelectAllType
        {
            get { return m_isSelectAllType; }
        }

        public bool TreatAsExclude { get; set; }
    }

    /// <summary>
    /// Whether each object type is documented, with the types as a list of selectable entries:
    /// setting an entry's Selected sets the type's flag.
    /// </summary>
    public class AnalyzableTypes : Dictionary<ObjectType, bool>
    {
        public List<SelectableObject> TypesForSelect
        {
            get
            {
                var list = new List<SelectableObject>();
                foreach (ObjectType type in new List<ObjectType>(Keys))
                    list.Add(new SelectableObject(this, type));
                return list;
            }
        }
    }

    /// <summary>One object type of a selection, selected or not.</summary>
    public class SelectableObject
    {
        private readonly AnalyzableTypes m_types;

        public SelectableObject(AnalyzableTypes types, ObjectType type)
        {
            m_types = types;
            ObjectType = type;
        }

        public ObjectType ObjectType { get; }

        public bool Selected
        {
            get { return m_types[ObjectType]; }
            set { m_types[ObjectType] = value; }
        }
    }
}
