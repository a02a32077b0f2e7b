/*
 * Presents a collection of scriptable objects as a sequence of TextReaders, one per object, each
 * over the text that object's ScriptCreate produces. The collection creates a fresh enumerator
 * over the underlying collection on every enumeration. That enumerator skips elements that are not
 * ISqlObject and owns each reader it hands out, disposing it on the next MoveNext, Reset or
 * Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Internal
{
    internal sealed class SqlObjectTextReaderCollection : IEnumerable<TextReader>
    {
        private readonly IObjectsCollection m_sqlObjects;

        internal SqlObjectTextReaderCollection(IObjectsCollection sqlObjects)
        {
            m_sqlObjects = sqlObjects;
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IEnumerable<TextReader> Members

        public IEnumerator<TextReader> GetEnumerator()
        {
            return new SqlObjectTextReaderEnumerator(m_sqlObjects.AsICollection);
        }

        #endregion
    }

    internal sealed class SqlObjectTextReaderEnumerator : IEnumerator<TextReader>
    {
        private readonly IEnumerator m_objects;

        internal SqlObjectTextReaderEnumerator(IEnumerable objects)
        {
            m_objects = objects.GetEnumerator();
        }

        #region IEnumerator<TextReader> Members

        public TextReader Current
        {
            get;
            private set;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            DisposeCurrent();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IEnumerator Members

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            // The previous reader is disposed before advancing, so a consumer must be finished
            // with Current before calling MoveNext again.
            DisposeCurrent();

            bool result = m_objects.MoveNext();
            // Loops until a reader is made or the source ends; Current was cleared above, so the
            // first ISqlObject found ends the loop.
            for (; result && Current == null; )
            {
                var sqlObject = m_objects.Current as ISqlObject;

                if (sqlObject != null)
                {
                    string script;
                    sqlObject.ScriptCreate(out script);
                    Current = new StringReader(script);
                }
                else
                {
                    result = m_objects.MoveNext();
                }
            }

            return result;
        }

        public void Reset()
        {
            DisposeCurrent();
            // Reset is forwarded to the underlying enumerator, so it works only if that enumerator
            // supports Reset.
            m_objects.Reset();
        }

        #endregion

        private void DisposeCurrent()
        {
            if (Current != null)
            {
                Current.Dispose();
            }
            Current = null;
        }
    }
}
