/*
 * Exposes SMO SOAP payload methods through one collection that reads either a live SMO collection
 * or a snapshot read back from XML. After FromXml sets a reader, the item, count and membership
 * accessors call InternalLoad. It reads the snapshot's id, state, user data, Urn, properties and
 * items once into m_snapCollection and returns true. Without a reader it returns false, and those
 * accessors query OriginalCollection through GetProperty instead. ToXml writes a header element
 * with State and UserData, then the Urn, properties and each method, all keyed by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Shared.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    public class SoapPayloadMethodCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.SoapPayloadMethodCollection, Microsoft.SqlServer.Management.Smo.SoapPayloadMethod, SoapPayloadMethod>, ISqlObjectCollection, ISqlObjectCollection<SoapPayloadMethod>, IEnumerable, IEnumerable<SoapPayloadMethod>
    {
        /// <summary>
        /// Wraps a live SMO collection; Parent is later passed to every wrapper the indexers build.
        /// </summary>
        internal SoapPayloadMethodCollection(Microsoft.SqlServer.Management.Smo.SoapPayloadMethodCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Builds an instance without passing any live collection or parent to the base.
        /// </summary>
        public SoapPayloadMethodCollection()
        {
        }

        /// <summary>
        /// The non-generic path defers to the typed iterator so both yield the same methods.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Iterator body: nothing here runs, InternalLoad included, until the first MoveNext.
        /// </summary>
        public IEnumerator<SoapPayloadMethod> GetEnumerator()
        {
            // InternalLoad returns false when no reader was set by FromXml; the snapshot loop is
            // then skipped and the live collection below is read.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (SoapPayloadMethod v in m_snapCollection)
                {
                    yield return v;
                }
            }

            // With no live collection the sequence ends here.
            if (OriginalCollection == null)
            {
                yield break;
            }

            foreach (var v in OriginalCollection)
            {
                // The as cast gives null for any element that is not an SMO SoapPayloadMethod, and
                // that null is still passed on.
                var dest_value = v as Microsoft.SqlServer.Management.Smo.SoapPayloadMethod;
                yield return GetDestinationObject(dest_value);
            }
        }

        /// <summary>
        /// The snapshot check compares names with string ==, ordinal and case-sensitive; live
        /// matching is left to SMO's Contains.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name);
            }

            return GetProperty(X => X.Contains(Name));
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }

                // No reader, so the count comes from the live SMO collection through GetProperty.
                return GetProperty(x => x.Count);
            }
        }

        public System.String Name
        {
            get
            {
                return "SoapPayloadMethods";
            }
        }

        /// <summary>
        /// Delegates to the base RefreshCollection and returns its result.
        /// </summary>
        public bool Refresh()
        {
            return RefreshCollection();
        }

        public SoapPayloadMethod this[System.String Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns the first method whose name matches, or null when none does.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                var Value = GetProperty(x => x[Name]);

                if (Value == null)
                {
                    return null;
                }

                // Every live hit gets a new SoapPayloadMethod wrapper with this collection's
                // Parent, so repeated lookups return different objects.
                return new SoapPayloadMethod(Value, Parent);
            }
        }

        public SoapPayloadMethod this[System.Int32 Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Index goes straight to m_snapCollection, so valid values run from 0 to Count
                    // - 1 of the loaded methods.
                    return m_snapCollection[Index];
                }

                var Value = GetProperty(x => x[Index]);

                // A null from SMO is returned as null rather than wrapped.
                if (Value == null)
                {
                    return null;
                }

                return new SoapPayloadMethod(Value, Parent);
            }
        }

        /// <summary>
        /// Keeps the reader and parent id; ForceLoad reads the snapshot at once, otherwise it loads
        /// on first access to methods, Count or Contains with the lazy-load template options.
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
            {
                // State and UserData are header attributes, each read through GetValueSafe.
                XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
                XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            }
            WriteEndElement(w);
            // Urn, properties and methods follow the closed header, each with UniqId as parent id.
            if (Urn != null)
            {
                Urn.ToXml(w, UniqId, options);
            }

            if (Properties != null)
            {
                Properties.ToXml(w, UniqId, options);
            }

            // If enumeration throws part way, methods already written stay in the output and the
            // exception goes to ExceptionHandler with this collection.
            try
            {
                foreach (SoapPayloadMethod v in this)
                {
                    if (v != null)
                    {
                        v.ToXml(w, UniqId, options);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // False here sends every caller to its live SMO branch.
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // With the flag set before the reads, any later call, even one during them, skips
                // this block, and a read that throws is not retried.
                m_loaded = true;
                // UniqId is the id ToXml later gives to the Urn, properties and methods.
                UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Item entries fill m_snapCollection, each built with no SMO object and this
                // collection's Parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new SoapPayloadMethod(null, Parent));
            }

            // Any call with a reader returns true, whether or not this call did the loading.
            return true;
        }

    }
}
