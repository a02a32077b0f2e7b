using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// The objects picked for documenting in one database or server: a selection list per object type,
    /// over the type flags of the project options it is made with (shared, not copied).
    /// </summary>
    public class ObjectSelection
    {
        private readonly Dictionary<ObjectType, SelectionCollection> m_objectsByType = new Dictionary<ObjectType, SelectionCollection>();
        private readonly ObjectTypeSelection m_typeSelection;

        public ObjectSelection(IEnumerable<ObjectType> types, ObjectTypeSelection typeSelection)
        {
            m_typeSelection = typeSelection;
            foreach (ObjectType type in types)
                m_objectsByType[type] = new SelectionCollection();
        }

        public Dictionary<ObjectType, SelectionCollection> ObjectsByType
        {
            get { return m_objectsByType; }
        }

        public Dictionary<ObjectType, bool> IsAnalyzableType
        {
            get { return m_typeSelection.IsAnalyzableType; }
        }

        public Dictionary<ObjectType, bool> IsSelectAllType
        {
            get { return m_typeSelection.IsSelectAllType; }
        }

        public bool TreatAsExclude
        {
            get { return m_typeSelection.TreatAsExclude; }
            set { m_typeSelection.TreatAsExclude = value; }
        }

        /// <summary>
        /// Whether one object of the type is selected: its own entry decides, and an object with
        /// no entry is selected only when its type is select-all.
        /// </summary>
        public bool IsObjectSelected(ObjectType type, ObjectIdent ident)
        {
            bool selectAll = IsSelectAllType[type];
            bool isChecked;
            return m_objectsByType[type].Objects.TryGetValue(ident, out isChecked) ? isChecked : selectAll;
        }
    }
}
