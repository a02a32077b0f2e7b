/*
 * Exposes server roles from one of three sources: a snapshot read from XML, a live SMO
 * ServerRoleCollection, or a list of SMO roles looked up by name on the top-level server. Each
 * member first tries InternalLoad, which serves m_snapCollection when a reader is present. Without
 * a reader, a member uses OriginalCollection when it is set and otherwise falls back to
 * m_RolesList. The constructor used, or a later FromXml call, decides which source applies. Roles
 * taken from either SMO source are wrapped in new ServerRole objects on each read.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ServerRoleCollection : SqlObjectsCollection<
          Microsoft.SqlServer.Management.Smo.ServerRoleCollection,
          Microsoft.SqlServer.Management.Smo.ServerRole,
          ServerRole>, ISqlObjectCollection<ServerRole>
    {
        internal ServerRoleCollection(Microsoft.SqlServer.Management.Smo.ServerRoleCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }


        /// <summary>
        /// Set only by the StringCollection constructor and consulted only when there is no reader.
        /// </summary>
        List<Microsoft.SqlServer.Management.Smo.ServerRole> m_RolesList;

        public IEnumerator<ServerRole> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var x in m_snapCollection)
                    yield return x;

            if (OriginalCollection != null)
            {
                // The live collection is walked only when Count is positive; without a reader,
                // that count comes from GetProperty on the live collection.
                if (this.Count > 0)
                    foreach (var x in OriginalCollection)
                    {
                        var y = x as Microsoft.SqlServer.Management.Smo.ServerRole;
                        yield return GetDestinationObject(y);
                    }
            }
            else if (m_RolesList != null)
            {
                foreach (var x in m_RolesList)
                    yield return GetDestinationObject(x);
            }
        }

        /// <summary>
        /// Each name is looked up in the roles of the server at the top of the Parent chain, and
        /// only names found there are kept, in the given order. Unknown names are dropped, a
        /// repeated name is kept once per occurrence, and a null list gives an empty collection.
        /// The top-level parent's OriginalObject is read as an SMO Server, so the parent chain must
        /// end in a live server.
        /// </summary>
        internal ServerRoleCollection(StringCollection RolesList, SqlObjectBase Parent)
        {
            this.Parent = Parent;
            var sr = Parent.GetTopLevelParent().OriginalObject as Microsoft.SqlServer.Management.Smo.Server;

            var ServerRolesList = sr.Roles;

            var result = new List<Microsoft.SqlServer.Management.Smo.ServerRole>();

            if (RolesList != null)
            {
                foreach (var x in RolesList)
                {
                    if (ServerRolesList[x] != null)
                        result.Add(
                            ServerRolesList[x]);
                }
            }

            m_RolesList = result;
        }

        /// <summary>
        /// The given list becomes m_snapCollection and the reader comes from the parent, so the
        /// first member call runs InternalLoad against that reader with this list as the item
        /// target. If the parent has no reader, InternalLoad returns false and the list passed in
        /// is never consulted.
        /// </summary>
        internal ServerRoleCollection(List<ServerRole> snap, SqlObjectBase Parent)
        {
            this.Parent = Parent;
            this.m_snapCollection = snap;
            this.m_reader = Parent.Reader;
        }

        public ServerRoleCollection() { }

        public bool Contains(string Name)
        {
            // Checks run in this order: snapshot, then the name-resolved list, then the live
            // collection.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return this.m_snapCollection.Any(X => X.Name == Name);
            else
                if (m_RolesList != null)
                return m_RolesList.Where(X => X.Name == Name).Any();
            else
                return GetProperty(X => X.Contains(Name));
        }


        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else
                    if (OriginalCollection != null)
                    return GetProperty(x => x.Count);
                else if (m_RolesList != null)
                    return m_RolesList.Count;

                // Without a reader, a live collection or a name list, the count is 0.
                return 0;
            }
        }

        public string Name { get => "ServerRoles"; }

        /// <summary>
        /// Without a live collection, Refresh reports true and does nothing.
        /// </summary>
        public bool Refresh() => OriginalCollection == null || RefreshCollection();

        public ServerRole this[string Name]
        {
            get
            {
                // On the name-resolved list, the first role with an equal Name is returned; a miss
                // on the live or list path falls through to null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                if (OriginalCollection != null)
                {
                    var o = this.GetProperty(x => x[Name]);
                    if (o != null) return new ServerRole(o, Parent);
                }
                else
                if (m_RolesList != null)
                {
                    var o = m_RolesList.Where(x => x.Name == Name).FirstOrDefault();
                    if (o != null) return new ServerRole(o, Parent);
                }

                return null;
            }
        }


        public ServerRole this[int Index]
        {
            get
            {
                // An index at or past the end of the name list returns null, while the snapshot
                // path indexes its list directly and throws when the index is out of range.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                if (OriginalCollection != null)
                {
                    var o = this.GetProperty(x => x[Index]);
                    if (o != null) return new ServerRole(o, Parent);
                }
                else
                if (m_RolesList != null && Index < m_RolesList.Count)
                {
                    return new ServerRole(m_RolesList[Index], Parent);
                }

                return null;
            }
        }


        #region GetEnumerator

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Once a reader is stored, InternalLoad returns true, and every member reads
            // m_snapCollection instead of the SMO sources.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The collection's element is closed before Urn, Properties and the roles are written;
            // those follow as separate elements linked through UniqId.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, nameof(State), GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, nameof(UserData), GetValueSafe(() => UserData));
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // A failure while enumerating goes to ExceptionHandler, leaving the roles written
                // so far.
                foreach (var x in this)
                    x?.ToXml(w, UniqId, options);
            }
            catch (Exception e) { ExceptionHandler.Handle(e, this); }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // Set before the reads, so they run at most once per instance.
                m_loaded = true;
                UniqId = reader.GetPropertyCached<int>(this, options, nameof(UniqId), false);
                reader.GetPropertyCached<SQLState>(this, options, nameof(State), true);
                reader.GetPropertyCached<object>(this, options, nameof(UserData), true);
                reader.GetPropertyObjectCached<Urn>(this, options, nameof(Urn), null);
                reader.GetPropertyObjectCached(this, options, nameof(Properties), () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new ServerRole(null, (Parent)));
            }

            return true;
        }
    }
}
