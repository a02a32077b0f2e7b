using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.SelectStatement
{
    /// <summary>
    /// Represents collection of DataSource objects.
    /// </summary>
    internal class DataSourceArray : IEnumerable<DataSource>
    {
        #region Members

        private readonly List<DataSource> m_data = new List<DataSource>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                return m_data.Count;
            }
        }

        /// <summary>
        /// Gets DataSource at specified index.
        /// </summary>
        public DataSource this[int index]
        {
            get { return m_data[index]; }
        }

        #endregion

        #region Interface implementations

        public IEnumerator<DataSource> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator forwards to the generic one so both walk the same list.
            return ((IEnumerable<DataSource>)this).GetEnumerator();
        }

        #endregion

        #region Public methods

        #region Add methods

        /// <summary>
        /// Adds the specified dependency.
        /// </summary>
        /// <param name="dep">The dependency.</param>
        /// <returns></returns>
        public DataSource Add(DataSource dep)
        {
            if (dep != null)
            {
                m_data.Add(dep);
            }
            return dep;
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="deps">The deps.</param>
        public void AddRange(IEnumerable<DataSource> deps)
        {
            foreach (var d in deps)
            {
                Add(d);
            }
        }
        #endregion Add methods

        #region RemoveAt method
        /// <summary>
        /// Removes the dependency at the specified index of the DataSourceArray.
        /// </summary>
        /// <param name="index">Index of the dependency.</param>
        /// <returns></returns>
        public void RemoveAt(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1, as List
            // does.
            m_data.RemoveAt(index);
        }
        #endregion RemoveAt method

        #endregion
    }
}
