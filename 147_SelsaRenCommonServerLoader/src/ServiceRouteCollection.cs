/*
 * Lists the Service Broker routes of a parent object, backed by a stored snapshot or by a live SMO
 * route collection. The snapshot is read lazily: FromXml keeps the reader, and the first member
 * that calls InternalLoad pulls the header values and all items into m_snapCollection exactly
 * once. From then on, lookups, counting and enumeration use those items. Without a reader, the
 * same members query the SMO collection through GetProperty and wrap the results. ToXml writes the
 * header, Urn, Properties and routes so that FromXml can restore them.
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
    [CollectionBuilder("{{namespace}}.ServiceRoute", "ServiceRoute", "ServiceRoute")]
    [Serializable]
    public class ServiceRouteCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.ServiceRouteCollection, Microsoft.SqlServer.Management.Smo.Broker.ServiceRoute, ServiceRoute>, ISqlObjectCollection, ISqlObjectCollection<ServiceRoute>
    {
        #region Constructors

        /// <inheritdoc />
        internal ServiceRouteCollection(Microsoft.SqlServer.Management.Smo.Broker.ServiceRouteCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <inheritdoc />
        public ServiceRouteCollection()
        { }

        #endregion

        #region Methods
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public System.Collections.Generic.IEnumerator<ServiceRoute> GetEnumerator()
        {
            // A non-null reader makes InternalLoad return true, so the loaded snapshot routes are
            // yielded before anything else.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var j in m_snapCollection)
                {
                    yield return j;
                }
            }

            // The server collection is walked next whenever it is attached, independently of the
            // snapshot branch above.
            if (OriginalCollection != null)
            {
                // A zero Count ends enumeration before any SMO route is converted.
                if (Count == 0) yield break;
                foreach (var i in OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.Broker.ServiceRoute Original = i as Microsoft.SqlServer.Management.Smo.Broker.ServiceRoute;
                    // GetDestinationObject receives each SMO route, or null when the as cast does
                    // not match.
                    yield return GetDestinationObject(Original);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot membership uses case-sensitive string equality on the route name.
                return m_snapCollection.Any(X => X.Name == Name);
            }
            else
            {
                return GetProperty((X) => X.Contains(Name));
            }
        }
        #endregion

        #region Properties
        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Counts snapshot routes as soon as a reader is set; the SMO count is used
                    // only without one.
                    return m_snapCollection.Count;
                }
                return GetProperty((x) => x.Count);
            }
        }

        /// <summary>
        /// A fixed collection label, independent of its contents.
        /// </summary>
        public string Name => "ServiceRoutes";

        public bool Refresh()
        {
            return RefreshCollection();
        }
        #endregion

        #region Indexers
        public ServiceRoute this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Gives null when no loaded route has this name, and the earliest loaded one
                    // when several do.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.Broker.ServiceRoute Result = GetProperty((x) => x[Name]);
                if (Result != null)
                {
                    // Every read builds a new ServiceRoute around the SMO result, so references
                    // from separate reads are not the same object.
                    return new ServiceRoute(Result, Parent);
                }
                return null;
            }
        }

        public ServiceRoute this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Indexing into the snapshot is left to m_snapCollection, so null here only
                    // comes from the server branch.
                    return m_snapCollection[Index];
                }
                Microsoft.SqlServer.Management.Smo.Broker.ServiceRoute Result = GetProperty((x) => x[Index]);
                if (Result != null)
                {
                    return new ServiceRoute(Result, Parent);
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
            // Only ForceLoad reads immediately; otherwise the first access loads using the
            // lazy-load template instead of these options.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Header first: the element holds State and UserData and is closed before Urn,
            // Properties and the routes, which refer to it by UniqId.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            try
            {
                // Serialising the routes enumerates this collection, which may trigger the
                // one-time snapshot load.
                foreach (ServiceRoute obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                // Failures are routed to ExceptionHandler.Handle, leaving any routes already
                // written in place.
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                // Without a reader there is nothing to load, and callers take their SMO branch.
                return false;
            }

            if (m_loaded == false)
            {
                // Marking the collection loaded before reading prevents repeated or nested loads;
                // the flag is not reset anywhere here.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SelsaRen.Common.ServerLoader.SqlPropertyCollection(this, null));
                // Routes from the Item entries are created with no SMO object and the collection's
                // Parent, then stored in m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ServiceRoute(null, Parent));
            }

            return true;
        }

        #endregion
    }
}
