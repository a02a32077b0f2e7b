/*
 * Wraps a server's DDL triggers so they can be read from a live SMO collection or from a saved
 * snapshot, and written out as XML. FromXml only stores the SnapReader and parent id; the first
 * later lookup calls InternalLoad, which reads the snapshot once into m_snapCollection. While a
 * reader is set, the lookups answer from the snapshot; otherwise they query OriginalCollection
 * through GetProperty and wrap each SMO trigger in a ServerDdlTrigger.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SelsaRen.Common.ServerLoader
{
    public class DdlTriggerCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ServerDdlTriggerCollection, Microsoft.SqlServer.Management.Smo.ServerDdlTrigger, ServerDdlTrigger>, ISqlObjectCollection, ISqlObjectCollection<ServerDdlTrigger>
    {
        internal DdlTriggerCollection(Microsoft.SqlServer.Management.Smo.ServerDdlTriggerCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        public DdlTriggerCollection()
        {
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Yields the snapshot items when a reader is set, then the wrapped live items when
        /// OriginalCollection is set; the two checks are separate, so an instance holding both
        /// yields both and one holding neither yields nothing.
        /// </summary>
        public new IEnumerator<ServerDdlTrigger> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (ServerDdlTrigger item in m_snapCollection)
                {
                    yield return item;
                }
            }
            if (OriginalCollection != null)
            {
                foreach (var item in OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.ServerDdlTrigger t = item as Microsoft.SqlServer.Management.Smo.ServerDdlTrigger;
                    yield return GetDestinationObject(t);
                }
            }
        }

        /// <summary>
        /// In snapshot mode names match by exact, case-sensitive string equality; the live path
        /// leaves matching to the SMO collection.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any((X) => X.Name == Name);
            else
                return GetProperty((X) => X.Contains(Name));
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else
                    return GetProperty((X) => X.Count);

            }
        }

        public string Name => "DdlTriggers";

        public bool Refresh()
        {
            return RefreshCollection();
        }

        /// <summary>
        /// Snapshot mode returns the stored object; the live path builds a new wrapper on every
        /// read, so two reads of one index give different instances, and a null SMO item gives
        /// null.
        /// </summary>
        public new ServerDdlTrigger this[int Index]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    var t = GetProperty((x) => x[Index]);
                    if (t != null)
                        return new ServerDdlTrigger(t, Parent);
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// With a reader set, a missing name returns null and the first of any duplicate names
        /// wins.
        /// </summary>
        public ServerDdlTrigger this[string Name]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault((x) => x.Name == Name);
                else
                {
                    var t = GetProperty((x) => x[Name]);
                    if (t != null)
                        return new ServerDdlTrigger(t, Parent);
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// The read is deferred to the first lookup unless options.ForceLoad asks for it now, using
        /// these options instead of the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// The element is closed before Urn, Properties and the items are written, and each gets
        /// UniqId as its parent id, so they are linked by id, not by nesting; an exception while
        /// writing items goes to ExceptionHandler, and items already written stay in the output.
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
                foreach (ServerDdlTrigger item in this)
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
        /// False only when there is no reader, which sends callers to the live collection; with a
        /// reader it is true on every call. m_loaded is set before reading, so any later call, even
        /// one reached during these reads, skips the reads.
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
                XmlSerializationHelper.GetCollectionCached<ServerDdlTrigger>(reader, this, options, "Item", m_snapCollection, () => new ServerDdlTrigger(null, Parent));
            }
            return true;
        }
    }
}
