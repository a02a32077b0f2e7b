/*
 * Wraps the logins of a linked server so they can be served from a live SMO collection or from a
 * saved snapshot and written as XML. FromXml records the SnapReader and parent id, and the first
 * later lookup calls InternalLoad, which reads the snapshot into m_snapCollection once. While a
 * reader is set, the enumerator, Contains, Count and the indexers answer from the snapshot;
 * without one they query OriginalCollection through GetProperty and wrap each SMO login in a
 * LinkedServerLogin.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SelsaRen.Common.ServerLoader
{
    public class LinkerServerLoginCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.LinkedServerLoginCollection, Microsoft.SqlServer.Management.Smo.LinkedServerLogin, LinkedServerLogin>, ISqlObjectCollection, ISqlObjectCollection<LinkedServerLogin>
    {
        internal LinkerServerLoginCollection(Microsoft.SqlServer.Management.Smo.LinkedServerLoginCollection Original, SqlObjectBase parent) : base(Original, parent) { }
        /// <summary>
        /// The parameterless form starts with no original collection and no parent; it gets its
        /// contents from a reader passed to FromXml.
        /// </summary>
        public LinkerServerLoginCollection() : base(null, null)
        {
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Yields the snapshot items if a reader exists and then the live items if
        /// OriginalCollection exists; neither check depends on the other, so both sources may
        /// appear.
        /// </summary>
        public new IEnumerator<LinkedServerLogin> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (LinkedServerLogin item in m_snapCollection)
                {
                    yield return item;
                }
            }
            if (OriginalCollection != null)
            {
                foreach (var item in OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.LinkedServerLogin t = item as Microsoft.SqlServer.Management.Smo.LinkedServerLogin;
                    yield return GetDestinationObject(t);
                }
            }
        }

        /// <summary>
        /// Snapshot lookups compare names with exact, case-sensitive string equality.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any((X) => X.Name == Name);
            else
                return GetProperty((X) => X.Contains(Name));
        }

        /// <summary>
        /// Answers from the snapshot once a reader is set, even if the snapshot holds nothing;
        /// otherwise the live collection's count is read through GetProperty.
        /// </summary>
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

        public string Name => "LinkerServerLogins";

        public bool Refresh()
        {
            return RefreshCollection();
        }

        /// <summary>
        /// The live path returns a new LinkedServerLogin for every read, or null when the SMO item
        /// is null; snapshot mode returns the stored object.
        /// </summary>
        public LinkedServerLogin this[int Index]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    var t = GetProperty((x) => x[Index]);
                    if (t != null)
                        return new LinkedServerLogin(t, Parent);
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// A name missing from the snapshot yields null, and among duplicate names the first one is
        /// returned.
        /// </summary>
        public LinkedServerLogin this[string Name]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault((x) => x.Name == Name);
                else
                {
                    var t = GetProperty((x) => x[Name]);
                    if (t != null)
                        return new LinkedServerLogin(t, Parent);
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Nothing is read here unless options.ForceLoad is set; otherwise the first lookup loads
        /// with the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// After the closed start element, the Urn, the Properties and each login are written with
        /// UniqId as their parent id; an exception in that loop is handed to ExceptionHandler, so
        /// the method returns normally with partial output.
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
                foreach (LinkedServerLogin item in this)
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
        /// A missing reader yields false and hence the live path. With a reader it yields true
        /// every time, and m_loaded, set before reading, keeps the reads to one pass.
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
                XmlSerializationHelper.GetCollectionCached<LinkedServerLogin>(reader, this, options, "Item", m_snapCollection, () => new LinkedServerLogin(null, Parent));
            }
            return true;
        }
    }
}
