/*
 * Wraps a server's linked servers so they can be served from a live SMO collection or from a saved
 * snapshot and written back as XML. FromXml stores the SnapReader, and the first later lookup
 * calls InternalLoad, which fills m_snapCollection once. Whether a reader is set decides, per
 * call, whether the snapshot or the live collection answers; live SMO items are wrapped in
 * LinkedServer objects on the way out.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SelsaRen.Common.ServerLoader
{
    public class LinkedServerCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.LinkedServerCollection, Microsoft.SqlServer.Management.Smo.LinkedServer, LinkedServer>, ISqlObjectCollection, ISqlObjectCollection<LinkedServer>
    {
        internal LinkedServerCollection(Microsoft.SqlServer.Management.Smo.LinkedServerCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        public LinkedServerCollection()
        {
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The snapshot and live collections are checked one after the other, not as alternatives,
        /// so both are yielded when both are present.
        /// </summary>
        public new IEnumerator<LinkedServer> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (LinkedServer item in m_snapCollection)
                {
                    yield return item;
                }
            }
            if (OriginalCollection != null)
            {
                foreach (var item in OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.LinkedServer t = item as Microsoft.SqlServer.Management.Smo.LinkedServer;
                    yield return GetDestinationObject(t);
                }
            }
        }

        /// <summary>
        /// The snapshot path compares names with exact string equality; the live path defers to the
        /// SMO collection's own Contains.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any((X) => X.Name == Name);
            else
                return GetProperty((X) => X.Contains(Name));
        }

        /// <summary>
        /// Without a reader, the count comes from the base collection's Count, not from GetProperty
        /// as in Contains and the indexers.
        /// </summary>
        public new int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else
                    return base.Count;

            }
        }

        public string Name => "LinkedServers";

        public bool Refresh()
        {
            return RefreshCollection();
        }

        /// <summary>
        /// In snapshot mode a missing name yields null. The live path builds a fresh LinkedServer
        /// per read, and gives null when the SMO lookup returns null.
        /// </summary>
        public LinkedServer this[string Name]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault((x) => x.Name == Name);
                else
                {
                    var t = GetProperty((x) => x[Name]);
                    if (t != null)
                        return new LinkedServer(t, Parent);
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Snapshot mode hands back the stored object, while the live path wraps the SMO item anew
        /// on each access.
        /// </summary>
        public new LinkedServer this[int Index]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    var t = GetProperty((x) => x[Index]);
                    if (t != null)
                        return new LinkedServer(t, Parent);
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Only stores the reader and parent id, so the snapshot is read at first use; ForceLoad
        /// makes it read now, with the given options.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// The start element carries only State and UserData and is closed first; Urn, Properties
        /// and each linked server follow it with UniqId as their parent id. Failures during
        /// enumeration are passed to ExceptionHandler instead of propagating, and output already
        /// written stays.
        /// </summary>
        public  override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            try
            {
                foreach (LinkedServer item in this)
                {
                    item?.ToXml(w, UniqId, options);
                }
            }
            catch (System.Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// A null reader gives false, which routes callers to the live collection. Otherwise it
        /// gives true, and because m_loaded is set before the reads, they happen only on the first
        /// call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {

                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
                XmlSerializationHelper.GetCollectionCached<LinkedServer>(reader, this, options, "Item", m_snapCollection, () => new LinkedServer(null, Parent));
            }
            return true;
        }
    }
}
