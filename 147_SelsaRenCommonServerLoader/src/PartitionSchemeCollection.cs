/*
 * Wraps an SMO partition-scheme collection so callers can read it either live from SMO or from a
 * saved XML snapshot, and can write it back out as XML. Each public member first calls
 * InternalLoad. When FromXml has set a snapshot reader, the items parsed into m_snapCollection
 * answer the call. When no reader is set, InternalLoad returns false and the call goes through
 * GetProperty to OriginalCollection instead. FromXml only records the reader, so parsing waits for
 * the first access unless ForceLoad is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Collection of PartitionScheme
    /// </summary>
    public class PartitionSchemeCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.PartitionSchemeCollection, Microsoft.SqlServer.Management.Smo.PartitionScheme, PartitionScheme>, ISqlObjectCollection, ISqlObjectCollection<PartitionScheme>
    {
        /// <summary>
        /// Live mode: keeps the SMO collection and the parent object, and the indexers hand that
        /// parent to every wrapper they build.
        /// </summary>
        internal PartitionSchemeCollection(Microsoft.SqlServer.Management.Smo.PartitionSchemeCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// No SMO collection is passed here, so the contents are expected to come from a snapshot
        /// reader given to FromXml.
        /// </summary>
        public PartitionSchemeCollection()
        {

        }

        #region IEnumerable<PartitionScheme> Members

        /// <summary>
        /// Non-generic enumeration forwards to the typed enumerator, so both kinds of foreach share
        /// the snapshot and live logic.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields the snapshot items when a reader is set, then, if an SMO collection is wrapped,
        /// yields each SMO item after converting it with GetDestinationObject. As an iterator it
        /// loads and queries nothing until the first MoveNext.
        /// </summary>
        public new IEnumerator<PartitionScheme> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (PartitionScheme i
                    in m_snapCollection)
                    yield return i;

            }
            if (null != OriginalCollection)
            {
                // Count is checked before walking the SMO collection, so an empty collection ends
                // the sequence without iterating it.
                if (0 == this.Count)
                    yield break;

                foreach (object i 
                    in
                        (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection
                    )
                {
                    // The as-cast passes null to GetDestinationObject for any element that is not
                    // a PartitionScheme.
                    yield return GetDestinationObject(i as Microsoft.SqlServer.Management.Smo.PartitionScheme);
                }
                    
            }
        }



        /// <summary>
        /// The snapshot path looks for an item whose Name equals the argument with ==. The live
        /// path asks the SMO collection's own Contains.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            return GetProperty(X => X.Contains(Name));
        }

        public int Count
        {
            get
            {
                // Example: a snapshot holding three schemes returns 3 without touching
                // OriginalCollection.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => ((Microsoft.SqlServer.Management.Smo.ISmoCollection)x).Count);
            }
        }

        public string Name { get { return "PartitionSchemes"; } }

        
        

        #endregion


        public bool Refresh()
        {
            return RefreshCollection();
        }

        public PartitionScheme this[string Name]
        {
            get
            {
                // Returns null when no snapshot item has this name.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // Each successful live lookup builds a new wrapper around the SMO object, so two
                // reads of the same name give distinct instances.
                Microsoft.SqlServer.Management.Smo.PartitionScheme o = GetProperty(x => x[Name]);
                if (null != o)
                    return new PartitionScheme(o, Parent);

                return null;
            }
        }

        public PartitionScheme this[int Index]
        {
            get
            {
                // The snapshot path indexes m_snapCollection directly, so that list's range rules
                // apply. The live path returns null when the SMO indexer yields null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.PartitionScheme o = GetProperty(x => x[Index]);
                if (null != o)
                    return new PartitionScheme(o, Parent);

                return null;
            }
        }



        /// <summary>
        /// Stores the reader and the parent id for lazy loading. With ForceLoad set, the snapshot
        /// is parsed at once using the caller's options rather than the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {

            WriteStartElement(w, parentId);

        
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));

            // The element is closed before Urn, Properties and the items are written, so they
            // follow it as siblings linked by UniqId rather than nested inside it.
            WriteEndElement(w);

            // object in this class
            if (null != this.Urn)
            {
                Urn.ToXml(w, UniqId, options);
            }

            // object in this class
            if (null != this.Properties)
            {
                Properties.ToXml(w, UniqId, options);
            }

            // collection in this class
            try
            {
                // Enumerating may trigger InternalLoad or SMO queries. An exception ends the loop
                // and goes to ExceptionHandler.Handle, and items already written stay in the
                // writer.
                foreach (PartitionScheme o in this)
                {
                    if (null != o)
                    {
                        o.ToXml(w, UniqId, options);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// Returns false only when no reader is set, which sends callers to the live SMO path. With
        /// a reader it returns true on every call but parses the snapshot only once.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (null == reader)
                return false;

            if (!m_loaded)
            {
                // The flag is set before reading, so a re-entrant call during parsing returns at
                // once, and a read that throws is never retried.
                m_loaded = true;
                // ToXml later writes this UniqId as the parent id of the Urn, Properties and item
                // elements.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

        
                // State, UserData, Urn, Properties and the Item elements are read in that order.
                // Each Item starts as a wrapper with no SMO object and this collection's Parent,
                // and is added to m_snapCollection.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

        
                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

                // collection in this class
                XmlSerializationHelper.GetCollectionCached<PartitionScheme>(reader, this, options, "Item", m_snapCollection, () => new PartitionScheme((Microsoft.SqlServer.Management.Smo.PartitionScheme)null, Parent));
            }
            return true;
        }

    }
}
