/*
 * Keeps distinct parsed objects and merges duplicates on Add through ParsedObject.Join. A
 * dictionary maps each object to an optional Dependency2 entry, which is created only when addDep2
 * is true and is null otherwise. A SortedArray holding the same keys and using the same comparer
 * finds the instance already stored. Add, Remove and Clear update both structures so that they
 * stay in step. A DependencyLevelCollector built on the dependency comparer is exposed and is
 * cleared together with the collection. Enumeration yields the dictionary keys.
 */
using SelsaRen.Common.Dependency.Internal;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency
{
    internal class ParsedObjectCollection : IEnumerable<ParsedObject>
    {
        /// <summary>
        /// Both equality comparers come from the one IdComparer, so objects and dependencies are
        /// matched by the same identifier rules.
        /// </summary>
        internal ParsedObjectCollection(IdComparer comparator, bool addDep2) :
            this(comparator.GetParsedObjectComparer(), comparator.GetDependencyComparer(), addDep2)
        { }

        internal ParsedObjectCollection(IEqualityComparer<ParsedObject> parsedObjectComparer, IEqualityComparer<Dependency> dependencyComparer, bool addDep2)
        {
            this.levelCollector = new DependencyLevelCollector(dependencyComparer);
            this.data = new Dictionary<ParsedObject, Dependency2>(parsedObjectComparer);
            this.keys = new SortedArray<ParsedObject>(parsedObjectComparer);
            m_addDependency2 = addDep2;
        }

        internal Dictionary<ParsedObject, Dependency2> AsDictionary
        {
            get { return data; }
        }

        #region Public properties

        public int Count
        {
            get { return data.Count; }
        }

        internal DependencyLevelCollector LevelCollector
        {
            get { return levelCollector; }
        }

        #endregion Public properties


        #region Implemented methods

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<ParsedObject> GetEnumerator()
        {
            return data.Keys.GetEnumerator();
        }

        #endregion Implemented methods

        public void Add(ParsedObject item)
        {
            // The stored instance is returned, not the incoming one, so every later duplicate is
            // merged into the first object added.
            ParsedObject existingParsedObject = FindByParsedObject(item);
            if (existingParsedObject == null)
            {
                // With addDep2 false the value stored is null, so FindDependency2 returns null
                // even for objects that are present.
                data.Add(item, m_addDependency2 ? new Dependency2(item) : null);
                keys.Add(item);
            }
            else
                existingParsedObject.Join(item);

        }

        public void AddRange(IEnumerable<ParsedObject> items)
        {
            foreach (ParsedObject item in items)
                Add(item);
        }

        public void Clear()
        {
            data.Clear();
            keys.Clear();
            LevelCollector.Clear();
        }

        /// <summary>
        /// Linear scan that compares only the ObjectRef part. A types value of 0 matches any class;
        /// otherwise the object's class flags must overlap types. It returns the first match in
        /// dictionary order.
        /// </summary>
        public ParsedObject Find(ObjectRef name, ItemClass types)
        {
            foreach (ParsedObject item in data.Keys)
                if (types == 0 || (item.ObjectType & types) > 0)
                    if (((ObjectRef)item).Equals(name))
                        return item;
            return null;
        }

        /// <summary>
        /// Filters by the item's own ObjectType.
        /// </summary>
        public ParsedObject Find(Dependency item)
        {
            return Find(item, item.ObjectType);
        }

        public Dependency2 FindDependency2(ParsedObject item)
        {
            Dependency2 dependency2;
            if (item != null && data.TryGetValue(item, out dependency2))
                return dependency2;
            return null;
        }

        /// <summary>
        /// Null when no object matches or when Dependency2 entries were not created.
        /// </summary>
        public Dependency2 FindDependency2(ObjectRef name, ItemClass types)
        {
            ParsedObject parsedObject = Find(name, types);
            return FindDependency2(parsedObject);
        }

        public IEnumerable<ParsedObject> GetIEnumerable()
        {
            return data.Keys;
        }

        /// <summary>
        /// Drops the item from the dictionary and the sorted keys, so a later Add of the same
        /// object stores it again.
        /// </summary>
        public bool Remove(ParsedObject item)
        {
            // The sorted keys are touched only when the dictionary actually held the item.
            bool removed = data.Remove(item);
            if (removed)
                keys.Remove(item);
            return removed;
        }

        private ParsedObject FindByParsedObject(ParsedObject item)
        {
            // IndexOf is negative when no stored key equals the item under the comparer.
            int index = keys.IndexOf(item);
            if (index >= 0)
                return keys[index];
            return null;
        }

        private readonly bool m_addDependency2;
        private readonly Dictionary<ParsedObject, Dependency2> data;
        private readonly SortedArray<ParsedObject> keys;
        private readonly DependencyLevelCollector levelCollector;
    }
}
