/*
 * Exposes a parent's Service Broker queues in two ways: from a snapshot held by a SnapReader, or
 * by wrapping a live SMO queue collection. FromXml only stores the reader unless ForceLoad is set.
 * Loading happens once, in InternalLoad, on the first call from Count, Contains, an indexer or
 * enumeration. After that, those members answer from m_snapCollection. When no reader is set they
 * query the SMO collection through GetProperty instead, building a new ServiceQueue wrapper for
 * each hit. Queues can be found by name alone or by name and schema. ToXml serialises the
 * collection header, its Urn, its Properties and then each queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.ServerLoader;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Wraps the SMO service queues.
    /// </summary>
    [CollectionBuilder("{{namespace}}.ServiceQueue", "ServiceQueue", "ServiceQueue")]
    [Serializable]
    public class ServiceQueueCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.ServiceQueueCollection, Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue, ServiceQueue>, ISqlObjectCollection, ISqlObjectCollection<ServiceQueue>
    {
        #region Constructors

        /// <inheritdoc />
        internal ServiceQueueCollection(Microsoft.SqlServer.Management.Smo.Broker.ServiceQueueCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <inheritdoc />
        public ServiceQueueCollection()
        { }

        #endregion

        #region Indexers
        /// <summary>
        /// A queue is identified by both name and schema; with a reader set, both are compared with
        /// plain string equality against the loaded items.
        /// </summary>
        public ServiceQueue this[string Name, string Schema]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns null unless one snapshot queue matches on both parts. With queues
                    // dbo.Q and app.Q loaded, ["Q", "app"] returns app.Q and ["Q", "sys"] returns
                    // null.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);
                }
                Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue Result = GetProperty((x) => x[Name, Schema]);
                if (Result != null)
                {
                    // Each successful server lookup creates a fresh wrapper around the SMO queue,
                    // bound to this collection's Parent.
                    return new ServiceQueue(Result, Parent);
                }
                return null;
            }
        }

        #endregion

        #region Methods
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public System.Collections.Generic.IEnumerator<ServiceQueue> GetEnumerator()
        {
            // With a reader set, the snapshot is loaded on the first call and its queues are
            // yielded in stored order.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var j in m_snapCollection)
                {
                    yield return j;
                }
            }

            // This block is reached after the snapshot items as well, so an attached SMO
            // collection adds its queues whenever it is present.
            if (OriginalCollection != null)
            {
                // Count is read first, and when it is zero nothing further is yielded.
                if (Count == 0) yield break;
                foreach (var i in OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue Original = i as Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue;
                    yield return GetDestinationObject(Original);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Matches on name only, so dbo.Q and app.Q both satisfy Contains("Q"); use the
                // two-argument overload to tell schemas apart.
                return m_snapCollection.Any(X => X.Name == Name);
            }
            else
            {
                return GetProperty((X) => X.Contains(Name));
            }
        }

        public bool Contains(string Name, string Schema)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Both name and schema must match the same snapshot queue, with case-sensitive
                // string comparison.
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
            }
            return GetProperty((X) => X.Contains(Name, Schema));
        }
        #endregion

        #region Properties
        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Once a reader is set, the count always reflects the snapshot, not the
                    // server.
                    return m_snapCollection.Count;
                }
                return GetProperty((x) => x.Count);
            }
        }

        /// <summary>
        /// A constant label for the collection; it does not depend on loaded data.
        /// </summary>
        public string Name => "ServiceQueues";

        public bool Refresh()
        {
            return RefreshCollection();
        }
        #endregion

        #region Indexers
        public ServiceQueue this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // A name-only lookup returns the first matching queue in load order, so with
                    // dbo.Q loaded before app.Q, ["Q"] gives dbo.Q.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue Result = GetProperty((x) => x[Name]);
                if (Result != null)
                {
                    return new ServiceQueue(Result, Parent);
                }
                return null;
            }
        }

        public ServiceQueue this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Positions refer to the snapshot's load order, and m_snapCollection's own
                    // indexer handles any out-of-range index.
                    return m_snapCollection[Index];
                }
                Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue Result = GetProperty((x) => x[Index]);
                if (Result != null)
                {
                    return new ServiceQueue(Result, Parent);
                }
                return null;
            }
        }

        #endregion

        #region Serialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Deferred loading: without ForceLoad only the reader and parent id are kept, and the
            // first access loads with the lazy-load template.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The collection header carries State and UserData as attributes and is closed before
            // the child data below.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            // Urn, Properties and every queue are written with UniqId as their parent id, which
            // ties them to the header written above.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            try
            {
                // Enumerating this runs GetEnumerator, so a set reader triggers the snapshot load
                // here if it has not already happened.
                foreach (ServiceQueue obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                // Exceptions from enumeration or item serialisation are passed to
                // ExceptionHandler.Handle instead of propagating, so output written so far is
                // kept.
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                // A false result is the signal for every member to use the SMO collection.
                return false;
            }

            if (m_loaded == false)
            {
                // Setting the flag before reading means a call that re-enters during the reads, or
                // any later call, returns true without reading again.
                m_loaded = true;
                // Only UniqId is assigned here; the other values are stored on this object by the
                // helper calls.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SelsaRen.Common.ServerLoader.SqlPropertyCollection(this, null));
                // Each Item entry becomes a ServiceQueue created with no SMO object and the shared
                // Parent, and is collected into m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ServiceQueue(null, Parent));
            }

            return true;
        }

        #endregion
    }
}
