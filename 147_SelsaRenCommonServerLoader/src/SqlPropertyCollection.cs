/*
 * Holds SqlProperty values drawn from a snapshot read from XML, a live SMO SqlPropertyCollection,
 * or a dictionary built in code. Every member first tries InternalLoad, which reads
 * m_snapCollection from the reader supplied by FromXml. Without a reader, a member uses
 * m_OriginalCollection if it is set and otherwise m_CustomValues; SMO properties are wrapped in
 * new SqlProperty objects on each read. It derives straight from SqlObjectBase and keeps its own
 * snapshot list. ToXml writes its attributes and every property so that FromXml can read them
 * back.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class SqlPropertyCollection : SqlObjectBase, ISqlObjectCollection, IEnumerable<SqlProperty>
    {
        internal SqlPropertyCollection(SqlObjectBase Parent, Microsoft.SqlServer.Management.Smo.SqlPropertyCollection OriginalCollection) : base(Parent, OriginalCollection)
        {
            m_OriginalCollection = OriginalCollection;
        }

        /// <summary>
        /// Dictionary-backed instance with no SMO object: keys are what the string indexer and
        /// Contains look up, and values are returned exactly as stored.
        /// </summary>
        internal SqlPropertyCollection(Dictionary<string, SqlProperty> CustomValues, SqlObjectBase Parent) : base(Parent, null)
        {
            m_CustomValues = CustomValues;
        }

        /// <summary>
        /// This instance has neither an SMO nor a dictionary source; without a reader it counts 0,
        /// Contains returns false, and enumeration yields nothing.
        /// </summary>
        internal SqlPropertyCollection(SqlObjectBase Parent) : this(Parent, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null)
        {
        }

        public SqlPropertyCollection() : base(null, null)
        {
        }

        Dictionary<string, SqlProperty> m_CustomValues;

        Microsoft.SqlServer.Management.Smo.SqlPropertyCollection m_OriginalCollection;

        /// <summary>
        /// Filled only by InternalLoad; it starts as an empty list so Count and lookups work on an
        /// empty snapshot.
        /// </summary>
        protected List<SqlProperty> m_snapCollection = new List<SqlProperty>();

        public SqlProperty this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                if (m_OriginalCollection != null)
                {
                    // A miss here returns null without consulting m_CustomValues, even when that
                    // is also set.
                    var item = this.GetProperty(x =>
                       (x as Microsoft.SqlServer.Management.Smo.SqlPropertyCollection).GetPropertyObject(Name));
                    if (item != null)
                        return new SqlProperty(item, Parent);
                }
                else if (m_CustomValues != null && m_CustomValues.TryGetValue(Name, out var custom))
                    return custom;

                return null;
            }
        }
        public SqlProperty this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                if (m_OriginalCollection != null)
                {
                    // The live collection is walked while positions are counted, so a lookup takes
                    // up to Index+1 steps, and an index past the end yields null. For example,
                    // Index 2 returns the third property, after i has taken the values 0, 1 and 2.
                    int i = 0;
                    foreach (var x in m_OriginalCollection)
                    {
                        if (i == Index)
                            return new SqlProperty(x as Microsoft.SqlServer.Management.Smo.Property, Parent);
                        i++;
                    }
                }
                else
                    return m_CustomValues.Values.ElementAt(Index);

                return null;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public IEnumerator<SqlProperty> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var x in m_snapCollection)
                    yield return x;

            if (m_OriginalCollection != null)
            {
                foreach (var x in m_OriginalCollection)
                    yield return new SqlProperty(x as Microsoft.SqlServer.Management.Smo.Property, Parent);
            }
            else if (m_CustomValues != null)
            {
                // Only the values are yielded; the keys matter only to Contains and the string
                // indexer.
                foreach (var x in m_CustomValues)
                    yield return x.Value;
            }
        }

        public bool Contains(string Name)
        {
            // Snapshot matching compares Name with ordinal string ==, while the dictionary path
            // uses the dictionary's own key comparer.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return this.m_snapCollection.Any(X => X.Name == Name);
            else if (m_OriginalCollection != null)
                return m_OriginalCollection.Contains(Name);
            else if (m_CustomValues != null)
                return m_CustomValues.ContainsKey(Name);

            return false;
        }


        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else
                if (m_OriginalCollection == null)
                    return m_CustomValues?.Count ?? 0;
                else
                    return m_OriginalCollection.Count;
            }
        }

        public string Name { get => "SqlProperties"; }

        /// <summary>
        /// This hides the base Refresh with new and reports success without reloading anything; a
        /// call made through a SqlObjectBase reference still reaches the base method.
        /// </summary>
        public new bool Refresh() => true;

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override string ToString()
        {
            // Produces, for example, "[Count:3]"; reading Count here can trigger the lazy snapshot
            // load.
            return string.Format("[Count:{0}]", Count);
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before any read, so a throwing read is not repeated on later
                // calls.
                m_loaded = true;
                UniqId = reader.GetPropertyCached<int>(this, options, nameof(UniqId), false);

                reader.GetPropertyCached<SQLState>(this, options, nameof(State), true);
                reader.GetPropertyCached<object>(this, options, nameof(UserData), true);
                reader.GetPropertyObjectCached<Urn>(this, options, nameof(Urn), null);
                // The collection's own Properties is read as another SqlPropertyCollection with no
                // SMO source.
                reader.GetPropertyObjectCached(this, options, nameof(Properties), () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

                // Each snapshot item starts as a SqlProperty with no SMO Property and this
                // collection's Parent.
                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new SqlProperty((Microsoft.SqlServer.Management.Smo.Property)null, (Parent)));
            }

            return true;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The element is closed before Urn, Properties and the items are written, so those
            // follow as separate elements tied to it by UniqId.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, nameof(State), GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, nameof(UserData), GetValueSafe(() => UserData));
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // An exception while enumerating goes to ExceptionHandler, keeping the properties
                // already written.
                foreach (var x in this)
                    x?.ToXml(w, UniqId, options);
            }
            catch (Exception e) { ExceptionHandler.Handle(e, this); }
        }
    }
}
