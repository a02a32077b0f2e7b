using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// The objects of one type picked by the user: each ident with its checked flag, kept sorted by ident.
    /// </summary>
    public class SelectionCollection
    {
        private readonly SortedList<ObjectIdent, bool> m_objects = new SortedList<ObjectIdent, bool>();

        public SortedList<ObjectIdent, bool> Objects
        {
            get { return m_objects; }
        }

        public int Count
        {
            get { return m_objects.Count; }
        }

        public bool this[ObjectIdent ident]
        {
            get { return m_objects[ident]; }
            set { m_objects[ident] = value; }
        }

        public void Add(ObjectIdent ident, bool isChecked)
        {
            m_objects.Add(ident, isChecked);
        }
    }
}
