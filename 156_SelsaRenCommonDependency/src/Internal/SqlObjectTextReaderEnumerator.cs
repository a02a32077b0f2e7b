using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Object text reader enumerator
    /// </summary>
    internal sealed class SqlObjectTextReaderEnumerator : IEnumerator<TextReader>
    {
        /// <summary>
        /// Objects
        /// </summary>
        private readonly IEnumerator m_objects;

        /// <summary>
        /// Current element
        /// </summary>
        private TextReader m_current;

        /// <summary>
        /// Object reader enumerator constructor
        /// </summary>
        /// <param name="objects">Objects</param>
        internal SqlObjectTextReaderEnumerator(IEnumerable objects)
        {
            m_objects = objects.GetEnumerator();
        }

        /// <summary>
        /// Gets the current object TextReader
        /// </summary>
        public TextReader Current
        {
            get { return m_current; }
        }

        /// <summary>
        /// Gets current object 
        /// </summary>
        object IEnumerator.Current
        {
            get { return m_current; }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            DisposeCurrent();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Enumerates the objects
        /// </summary>
        /// <returns>Result if it is possible to enumerate</returns>
        public bool MoveNext()
        {
            // The previous reader is disposed first. A reader from Current is only valid until the
            // next MoveNext, Reset or Dispose.
            DisposeCurrent();
            bool result = m_objects.MoveNext();
            // Items that are not ISqlObject are skipped until a script is produced or the source
            // ends.
            while (result && m_current == null)
            {
                var sqlObject = m_objects.Current as ISqlObject;
                if (sqlObject != null)
                {
                    string text;
                    // The create script is generated only when the enumeration reaches the object.
                    sqlObject.ScriptCreate(out text);
                    m_current = new StringReader(text);
                }
                else
                {
                    result = m_objects.MoveNext();
                }
            }
            return result;
        }

        /// <summary>
        /// Resets the collection enumerator
        /// </summary>
        public void Reset()
        {
            DisposeCurrent();
            m_objects.Reset();
        }

        /// <summary>
        /// Disposes objects
        /// </summary>
        private void DisposeCurrent()
        {
            if (m_current != null)
            {
                m_current.Dispose();
            }
            // Cleared after disposal so that Current returns null once the sequence ends.
            m_current = null;
        }
    }
}
