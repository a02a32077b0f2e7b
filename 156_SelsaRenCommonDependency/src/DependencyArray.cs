/*
 * A list of Dependency that merges equal entries on Add: a new dependency equal to one already
 * held is joined into it and the held instance is returned, so callers should keep the returned
 * object. ParsedObject instances with a nonzero ParsedObjectUses are never merged, on either side,
 * and stay separate entries. The indexer, Remove and RemoveAt act on the list directly without any
 * merge.
 */
namespace SelsaRen.Common.Dependency
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class DependencyArray : IEnumerable<Dependency>, IEnumerable
    {
        private readonly List<Dependency> data = new List<Dependency>();

        public DependencyArray()
        {
        }

        public int Count
        {
            get
            {
                return this.data.Count;
            }
        }

        public Dependency this[int index]
        {
            get
            {
                return this.data[index];
            }
            set
            {
                this.data[index] = value;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<Dependency> GetEnumerator()
        {
            return this.data.GetEnumerator();
        }

        public Dependency Add(Dependency dependency)
        {
            // A null argument is ignored and returned as is.
            if (dependency != null)
            {
                Dependency existing = this.Find(dependency);
                ParsedObject parsedNew = dependency as ParsedObject;
                // Either side being a used ParsedObject forces a separate entry.
                if ((parsedNew != null) && (parsedNew.ParsedObjectUses != 0))
                {
                    existing = null;
                }
                ParsedObject parsedExisting = existing as ParsedObject;
                if ((parsedExisting != null) && (parsedExisting.ParsedObjectUses != 0))
                {
                    existing = null;
                }
                if (existing == null)
                {
                    this.data.Add(dependency);
                }
                else
                {
                    // Flags, item classes, columns and aliases of the new one are folded into the
                    // held entry; the argument itself is not stored.
                    existing.Join(dependency);
                    return existing;
                }
            }
            return dependency;
        }

        public void AddRange(IEnumerable<Dependency> dependencies)
        {
            if (dependencies == null)
            {
                throw new ArgumentNullException("dependencies");
            }
            foreach (Dependency dependency in dependencies)
            {
                this.Add(dependency);
            }
        }

        public void Clear()
        {
            this.data.Clear();
        }

        public Dependency Find(Dependency dependency)
        {
            foreach (Dependency candidate in this)
            {
                // Equality goes through Dependency.Equals, so names compare under the database's
                // IdComparer; scanning in insertion order, the first match that is not a used
                // ParsedObject wins.
                if (candidate.Equals(dependency))
                {
                    if (!(candidate is ParsedObject))
                    {
                        return candidate;
                    }
                    if (((ParsedObject) candidate).ParsedObjectUses == 0)
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        public bool Remove(Dependency item)
        {
            return this.data.Remove(item);
        }

        public void RemoveAt(int index)
        {
            this.data.RemoveAt(index);
        }

        internal DependencyArray Clone()
        {
            // Re-adds through Add, so the clone holds the same Dependency instances, not copies.
            DependencyArray array = new DependencyArray();
            foreach (Dependency dependency in this)
            {
                array.Add(dependency);
            }
            return array;
        }
    }
}
