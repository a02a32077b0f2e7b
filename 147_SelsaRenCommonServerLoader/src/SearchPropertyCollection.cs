/*
 * Presents SMO SearchProperty objects as SearchProperty wrappers, backed by a live SMO
 * SearchPropertyCollection or by a snapshot read through a SnapReader. FromXml stores the reader
 * and parent id, loading immediately only under ForceLoad. The enumerator, Count, Contains and
 * both indexers go through InternalLoad first. It returns false with no reader, sending them to
 * the live collection through GetProperty, and otherwise loads snapshot fields and items once into
 * m_snapCollection. ToXml writes the collection's attributes, Urn and Properties, then each
 * enumerated item with UniqId as the parent id.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
namespace SelsaRen.Common.ServerLoader
{
    public class SearchPropertyCollection : SqlObjectsCollection<global::Microsoft.SqlServer.Management.Smo.SearchPropertyCollection, global::Microsoft.SqlServer.Management.Smo.SearchProperty, SearchProperty>, ISqlObjectCollection, ISqlObjectCollection<SearchProperty>, IEnumerable, IEnumerable<SearchProperty>
    {
        #region Constructors

        /// <summary>
        /// Gives the base the live SMO collection and the owner; these answer all lookups until a
        /// reader is stored.
        /// </summary>
        internal SearchPropertyCollection(global::Microsoft.SqlServer.Management.Smo.SearchPropertyCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        public SearchPropertyCollection()
            : base()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the generic enumerator, so a non-generic foreach sees the same items.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<SearchProperty> GetEnumerator()
        {
            // With a stored reader, InternalLoad loads on its first call and returns true, and the
            // snapshot items are yielded from m_snapCollection.
            if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var item in this.m_snapCollection)
                    yield return item;

            }
            // The live collection is walked directly here, with no count check first.
            if (this.OriginalCollection != null)
            {
                foreach (var item in this.OriginalCollection)
                {
                    // Elements that are not an SMO SearchProperty become null through the as cast
                    // before reaching GetDestinationObject.
                    var item_ = item as global::Microsoft.SqlServer.Management.Smo.SearchProperty;
                    yield return this.GetDestinationObject(item_);
                }
            }

            yield break;
        }

        /// <summary>
        /// Gets whether an element is present, given its name.
        /// </summary>
        public bool Contains(string Name)
        {
            if (this.InternalLoad(
                this.m_reader,
                SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot names are compared with string ==, an ordinal, case-sensitive test.
                return m_snapCollection.Any(X => X.Name == Name);
            }

            // In live mode the SMO collection's Contains is called through GetProperty.
            return this.GetProperty(X => X.Contains(Name));
        }

        /// <summary>
        /// Gets the number of available elements in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                // In snapshot mode this is the number of loaded items. In live mode it is the SMO
                // collection's Count, read through GetProperty.
                if (this.InternalLoad(
                    this.m_reader,
                    SnapOptions.OptionsTemplateLazyLoad)
                    )
                {
                    return this.m_snapCollection.Count;
                }

                return this.GetProperty(x => x.Count);
            }
        }

        /// <summary>
        /// Collection name xml element
        /// </summary>
        public string Name
        {
            get
            {
                // A constant collection element name.
                return ("SearchProperties");
            }
        }


        public bool Refresh()
        {
            // Returns whatever the base RefreshCollection returns.
            return this.RefreshCollection();
        }

        #endregion

        #region Public Indexers

        /// <summary>
        /// Gets a particular element given a Name index  
        /// </summary>
        public SearchProperty this[string Name]
        {
            get
            {
                if (this.InternalLoad(
                    this.m_reader,
                    SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Gives the first snapshot item with the name, or null when none matches.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                var retVal = this.GetProperty(x => x[Name]);
                if (retVal != null)
                {
                    // Wraps the live object in a new SearchProperty on each call, so wrappers from
                    // two lookups are different objects.
                    return new SearchProperty(retVal, this.Parent);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets a particular element given an integer index  
        /// </summary>
        public SearchProperty this[int Index]
        {
            get
            {
                if (this.InternalLoad(
                    this.m_reader,
                    SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Indexes the loaded snapshot list directly, so valid indices run from 0 to
                    // Count - 1.
                    return this.m_snapCollection[Index];
                }

                // A null from the live indexer is returned as null instead of being wrapped.
                var retVal = this.GetProperty(x => x[Index]);
                if (retVal != null)
                {
                    return new SearchProperty(retVal, this.Parent);
                }
                else
                {
                    return null;
                }
            }

        }
        #endregion

        #region Xml Serialization

        /// <summary>
        /// Reads properties from Snapshot reader instance. 
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Storing a non-null reader switches every later accessor to the snapshot.
            m_reader = reader;
            m_parentId = parentId;
            // Without ForceLoad the load is deferred to the first accessor, which uses the
            // lazy-load template rather than these options.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }


        /// <summary>
        /// Writes properties to XmlWriter instance. 
        /// </summary>
        /// <param name="parentId">Serialized parent object id</param>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The collection element holds State and UserData, each read through GetValueSafe. Urn
            // and Properties are written after it closes, keyed by UniqId.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State",
                   this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData",
                   this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            this.Urn?.ToXml(w, UniqId, options);

            this.Properties?.ToXml(w, this.UniqId, options);


            try
            {
                // Iterating this instance uses GetEnumerator, so what is written follows the same
                // snapshot-or-live choice as any caller sees.
                foreach (var item in this)
                {
                    item?.ToXml(w, this.UniqId, options);
                }
            }
            catch (Exception e)
            {
                // Any exception from the loop is passed to ExceptionHandler and not rethrown, so
                // items after the failure are not written.
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// Loads collection lazy. 
        /// </summary>
        /// <returns>True when a snapshot reader is present</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means live mode, which false signals to every accessor.
            if (reader == null)
            {
                return false;
            }

            if (!this.m_loaded)
            {
                // Marking loaded before the reads means the load is never repeated, even when a
                // later call passes different options.
                this.m_loaded = true;
                // UniqId read here is the parent id ToXml later gives to Urn, Properties and
                // items.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // Properties gets a factory that builds a SqlPropertyCollection owned by this
                // instance; Urn has none.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Fills m_snapCollection from the "Item" entries. Each is created as a
                // SearchProperty with no SMO object and this collection's parent.
                XmlSerializationHelper.GetCollectionCached<SearchProperty>(reader, this, options, "Item", m_snapCollection, () => new SearchProperty(null, this.Parent));
            }
            // True on every call once a reader is set, so accessors keep reading m_snapCollection.
            return true;
        }




        #endregion
    }
}
