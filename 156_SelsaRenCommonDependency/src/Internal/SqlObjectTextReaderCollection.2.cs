using System.Collections;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Object reader collection class
    /// </summary>
    internal sealed class SqlObjectTextReaderCollection : IEnumerable<TextReader>
    {
        /// <summary>
        /// Collection of objects
        /// </summary>
        private readonly IObjectsCollection m_sqlObjects;

        /// <summary>
        /// Object reader collection
        /// </summary>
        /// <param name="sqlObjects">Collection of objects</param>
        internal SqlObjectTextReaderCollection(IObjectsCollection sqlObjects)
        {
            m_sqlObjects = sqlObjects;
        }

        /// <summary>
        /// Gets the object reader enumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TextReader> GetEnumerator()
        {
            // Each enumeration gets a new enumerator. The scripts are produced lazily, one per
            // step.
            return new SqlObjectTextReaderEnumerator(m_sqlObjects.AsICollection);
        }

        /// <summary>
        /// Gets the collection Enumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
