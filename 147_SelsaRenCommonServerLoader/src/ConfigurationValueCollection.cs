/*
 * Wraps the SMO Database Mail configuration values of a server object so they can be read live
 * from SMO or from a saved XML snapshot, and writes them out as XML. FromXml only stores a
 * snapshot reader. Every member then calls InternalLoad, which reads the snapshot once and reports
 * whether snapshot mode is active; otherwise the member falls through to the wrapped SMO
 * collection through GetProperty. The indexers wrap each SMO hit in a new ConfigurationValue tied
 * to the same Parent.
 */
namespace SelsaRen.Common.ServerLoader
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using SelsaRen.Common.Shared;
    using Microsoft.SqlServer.Management.Smo;
    using Microsoft.SqlServer.Management.Smo.Mail;

    public class ConfigurationValueCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Mail.ConfigurationValueCollection, Microsoft.SqlServer.Management.Smo.Mail.ConfigurationValue, ConfigurationValue>, ISqlObjectCollection<ConfigurationValue>
    {
        /// <summary>
        /// Live mode: the SMO collection and owning object go to the base class, and no reader is
        /// set, so InternalLoad returns false until FromXml supplies one.
        /// </summary>
        internal ConfigurationValueCollection(Microsoft.SqlServer.Management.Smo.Mail.ConfigurationValueCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        /// <summary>
        /// Built for snapshot loading; it has neither an SMO collection nor a reader, so
        /// enumeration yields nothing until FromXml sets a reader.
        /// </summary>
        public ConfigurationValueCollection() { }

        #region System.Collections.IEnumerable interface implementation

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<ConfigurationValue> GetEnumerator()
        {
            // InternalLoad returns true whenever a reader has been set and loads the snapshot only
            // on its first call, so this condition selects snapshot mode.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var item in m_snapCollection)
                    yield return item;
            if (OriginalCollection is null)
                yield break;

            foreach (var item in OriginalCollection)
                yield return GetDestinationObject(item as Microsoft.SqlServer.Management.Smo.Mail.ConfigurationValue);
        }

        #endregion System.Collections.IEnumerable interface implementation

        #region ISelsaRenSmoObjectCollection interface implementation

        public bool Contains(string Name)
        {
            // Snapshot lookup compares names with ==, an ordinal, case-sensitive match; the SMO
            // path leaves matching to SMO.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            return GetProperty(X => X.Contains(Name));
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => x.Count);
            }
        }

        public new string Name => "ConfigurationValues";

        public new bool Refresh()
        {
            return RefreshCollection();
        }

        public new ConfigurationValue this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                var value = GetProperty(x => x[Name]);
                // A null from SMO stays null; otherwise a fresh wrapper is built on each read, so
                // two reads of the same name return different objects.
                return value is not null ? new(value, Parent) : null;
            }
        }

        public new ConfigurationValue this[int Index]
        {
            get
            {
                // In snapshot mode the position indexes the loaded items, with no bounds check
                // made here.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                var value = GetProperty(x => x[Index]);
                return value is not null ? new(value, Parent) : null;
            }
        }

        #endregion ISelsaRenSmoObjectCollection interface implementation

        /// <summary>
        /// Only records where to read from. Loading waits for the first member access, which uses
        /// the lazy-load template options, so the options given here take effect only when
        /// ForceLoad is set.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // When this object type is excluded, nothing is written, not even the collection's own
            // element.
            if (options.IgnoreObjectType[SnapObjectType.CONFIGURATIONVALUE])
                return;
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element is closed before Urn, properties and items are written, so they follow
            // as flat siblings that point back through UniqId instead of nesting.
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            // A failure while enumerating goes to ExceptionHandler and ends the loop, leaving the
            // items already written in place; Urn and Properties are written outside this guard.
            try
            {
                foreach (var item in this)
                    item?.ToXml(w, UniqId, options);
            }
            catch (System.Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        #region Private members

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader is null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before reading, so a read that throws is not retried on later
                // calls.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

                // Each snapshot Item becomes a ConfigurationValue with no SMO object, parented to
                // this collection's Parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ConfigurationValue(null, Parent));
            }

            return true;
        }

        #endregion Private members
    }
}
