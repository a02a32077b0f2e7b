/*
 * A List of schema wrappers that rebuilds itself from SchemaObjects through AddObject, and relays
 * DirtyChanged from each SQLObject item added through Add to its own DirtyChanged event.
 */
using System.Collections;
using System.Collections.Generic;


namespace SelsaRen.Trigger.Core
{
    public abstract class SQLObjects<T> : List<T>
    {
        public abstract bool AddObject(object SchemaObject);

        /// <summary>
        /// This hides List&lt;T&gt;.Add, so items added through a List&lt;T&gt; reference or
        /// AddRange are not hooked to DirtyChanged.
        /// </summary>
        public new void Add(T obj)
        {
           if (obj is SQLObject)
            (obj as SQLObject).DirtyChanged += DirtyChangedFire;
           base.Add(obj);
        }

        /// <summary>
        /// A null SchemaObjects leaves the list empty; a true result from AddObject also empties it
        /// and stops the loop.
        /// </summary>
        public virtual void PopulateObjects()
        {
            Clear();
            IEnumerable T_enum = SchemaObjects();
            if (T_enum != null)
                foreach (object obj in T_enum)
                    if (AddObject(obj))
                    {
                        Clear();
                        break;
                    }
        }
        public abstract IEnumerable SchemaObjects();

        public event SQLObject.DirtyChangeEventHandler DirtyChanged;

        protected void DirtyChangedFire(bool dirty)
        {
            if (DirtyChanged != null)
            {
                DirtyChanged(dirty);
            }
        }
    }
}
