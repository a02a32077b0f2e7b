/*
 * Lists the server-level permissions held by a server role, either from a saved XML snapshot or by
 * querying the server through Dapper, and writes them as XML. Every member first calls
 * InternalLoad, which returns true once FromXml has set a reader; the member then serves only
 * snapshot items. Otherwise the first access runs LoadPermissions, which caches results in
 * m_AllPermissions until Refresh reloads them. Fixed roles go through the sp_srvrolepermission
 * stored procedure and other roles through a query on sys.server_permissions. The connection
 * string comes from the Loader at the top of the role's parent chain.
 */
using SelsaRen.Common.Shared;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.ServerLoader
{
    public class ServerPermissionCollection : ISqlObjectCollection<ServerPermission>, IXmlSerializable
    {
        /// <summary>
        /// Items read from the snapshot; filled once by InternalLoad.
        /// </summary>
        protected List<ServerPermission> m_snapCollection = new List<ServerPermission>();
        /// <summary>
        /// Live query results. It is null until the first LoadPermissions call, and members test
        /// for that null to trigger loading.
        /// </summary>
        private List<ServerPermission> m_AllPermissions;
        protected bool m_loaded;
        protected int m_parentId;
        protected SnapReader m_reader;
        protected SnapOptions m_snapOptions;

        public ServerPermissionCollection(ServerRole Parent)
        {
            this.Parent = Parent;
        }

        public ServerPermissionCollection()
        {
        }

        public ServerRole Parent { get; internal set; }

        /// <summary>
        /// System stored procedure used for fixed roles; its ServerRole and Permission columns map
        /// by name onto FixedRolePermissionInfo.
        /// </summary>
        string m_QueryFixedRole = "sp_srvrolepermission";
        string m_QueryUserRole = "\r\n        SELECT Name = perms.[permission_name] , Type = perms.[type] \r\n        , State = perms.[state], StateDescription = perms.[state_desc]\r\n        From sys.server_permissions perms\r\n        Join sys.server_principals princ on princ.principal_id = perms.grantee_principal_id\r\n        Where princ.name = @RoleName ";

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<ServerPermission> GetEnumerator()
        {
            // When a snapshot reader is set, only the snapshot items are yielded and the live
            // query is skipped.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var item in m_snapCollection)
                    yield return item;
                yield break;
            }

            // After LoadPermissions the cache is a list, possibly empty if the query failed.
            if (m_AllPermissions == null)
                LoadPermissions();

            if (m_AllPermissions is null)
                yield break;

            foreach (var item in m_AllPermissions)
                yield return item;
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            if (m_AllPermissions == null)
                LoadPermissions();

            // Matching is case-sensitive == on whatever LoadPermissions cached.
            return m_AllPermissions != null && m_AllPermissions.Where(x => x.Name == Name).Any();
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                if (m_AllPermissions == null)
                    LoadPermissions();

                return m_AllPermissions.Count;
            }
        }

        public string Name => "ServerPermissions";

        /// <summary>
        /// Always queries the server again and replaces the cache, even when already loaded;
        /// snapshot mode is not consulted here.
        /// </summary>
        public bool Refresh()
        {
            LoadPermissions();
            return m_AllPermissions is not null;
        }

        public ServerPermission this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                if (m_AllPermissions == null)
                    LoadPermissions();

                // Indexes the List<T> cache directly, so a position outside 0..Count-1 throws
                // ArgumentOutOfRangeException.
                return m_AllPermissions[Index];
            }
        }

        public ServerPermission this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                if (m_AllPermissions == null)
                    LoadPermissions();

                return m_AllPermissions.Where(x => x.Name == Name).FirstOrDefault();
            }
        }

        /// <summary>
        /// Stores the reader and parent id; loading waits for first access with the lazy-load
        /// template unless ForceLoad is set.
        /// </summary>
        public virtual void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public int ParentId
        {
            get => m_parentId;
            set => m_parentId = value;
        }

        /// <summary>
        /// Writes an element carrying only UniqId and ParentId, then each permission after it as a
        /// sibling pointing back at the new UniqId; enumeration errors go to ExceptionHandler with
        /// the role as context.
        /// </summary>
        public virtual void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            WriteEndElement(w);

            try
            {
                foreach (var item in this)
                    item?.ToXml(w, UniqId, options);
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, Parent);
            }
        }

        public int UniqId { get; set; }

        /// <summary>
        /// The type name with spaces and dots removed; for example ServerPermissionCollection stays
        /// ServerPermissionCollection, and a derived type uses its own name.
        /// </summary>
        public virtual string XmlElementName => GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty);

        public int XmlItemIndex { get; set; }

        public virtual void WriteEndElement(XmlWriter w)
        {
            w.WriteEndElement();
        }

        public virtual void WriteStartElement(XmlWriter w, int parentId)
        {
            // Each write draws a fresh id and stores it, so the items written after this element
            // refer to this call's id.
            UniqId = XmlSerializationHelper.GetUniId();
            w.WriteStartElement(XmlElementName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
        }

        protected bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader is null)
                return false;

            if (!m_loaded)
            {
                // Set before reading, so a failed read is not retried; the snapshot's UniqId
                // replaces any earlier value.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, null);
            }

            return true;
        }

        private void LoadPermissions()
        {
            // Dapper opens the closed connection for each query and closes it again afterwards.
            SqlConnection connection = new(((Parent.GetTopLevelParent() as Loader)).GetConnectionString());
            // The cache is reset before querying, so after a failure members see an empty or
            // partial list rather than null and do not query again until Refresh.
            m_AllPermissions = new();

            try
            {
                // Fixed roles pass their name as @srvrolename. Every returned permission is
                // recorded as a GRANT, because the procedure's rows carry no state.
                if (Parent.IsFixedRole)
                {
                    var databases = Dapper.SqlMapper.Query<FixedRolePermissionInfo>(connection, m_QueryFixedRole,
                     new { srvrolename = Parent.Name }, null, true, null, CommandType.StoredProcedure);

                    foreach (var item in databases)
                        m_AllPermissions.Add(new ServerPermission
                        {
                            Name = item.Permission,
                            State = "G",
                            StateDescription = "GRANT",
                            Type = "Permission"
                        });
                }
                else
                {
                    // Dapper maps the aliased columns by name onto ServerPermission; ToList
                    // replaces the empty cache with the results.
                    var databases = Dapper.SqlMapper.Query<ServerPermission>(connection, m_QueryUserRole, new { RoleName = Parent.Name });

                    m_AllPermissions = databases.ToList();
                }
            }
            catch (Exception Ex)
            {
                ExceptionHandler.Handle(Ex, Parent);
            }
        }

        /// <summary>
        /// Row shape of sp_srvrolepermission; only Permission is read.
        /// </summary>
        internal class FixedRolePermissionInfo
        {
            internal string Permission { get; set; }
            internal string ServerRole { get; set; }
        }
    }
}
