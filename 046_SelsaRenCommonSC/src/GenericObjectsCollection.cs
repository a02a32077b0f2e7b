using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// Keyed collection of generic objects.
    /// </summary>
    public class GenericObjectsCollection: KeyedCollection<string, ObjectItem<GenericClass>>
    {
        /// <summary>
        /// Get values from collection
        /// </summary>
        /// <param name="item">Item from the collection</param>
        /// <returns>string of key value</returns>
        protected override string GetKeyForItem(ObjectItem<GenericClass> item)
        {
            return string.Format("{0}", item.GetHashCode());
        }

        /// <summary>
        /// Converts into array
        /// </summary>
        /// <returns>Array of <see cref="ObjectItem{GenericClass}"/> objecs</returns>
        public ObjectItem<GenericClass>[] ToArray()
        {
            ObjectItem<GenericClass>[] items = new ObjectItem<GenericClass>[Count];
            CopyTo(items, 0);
            System.Array.Sort(items);
            return items;

        }

        /// <summary>
        /// Sorts collection alphabetically
        /// </summary>
        public void Sort()
        {
            var listToSort = this.Items as List<ObjectItem<GenericClass>>;
            listToSort?.Sort();
        }
    }

    /// <summary>
    /// Generic class for TFS filters
    /// </summary>
    public class GenericClass
    {
        private readonly string m_name;
        
        /// <summary>
        /// Initialize class
        /// </summary>
        /// <param name="name">Name of schema, object or SC object</param>
        public GenericClass(string name)
        {
            m_name = name;
        }
        /// <summary>
        /// Gets a schema, object or SC object
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }
    }
}
