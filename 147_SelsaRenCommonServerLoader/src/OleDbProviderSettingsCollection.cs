/*
 * Wraps a live SMO OLE DB provider settings collection, or a snapshot read back from XML, as one
 * read-only collection of OleDbProviderSettings wrappers. Every member calls InternalLoad first.
 * When FromXml has supplied a reader, items come from m_snapCollection, which is filled once from
 * that reader. Otherwise counts, lookups and items come from OriginalCollection, and each SMO
 * object is wrapped when it is requested. ToXml writes the collection's attributes and then each
 * item, in the form FromXml and InternalLoad read back.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class OleDbProviderSettingsCollection : SqlObjectsCollection<
          Microsoft.SqlServer.Management.Smo.OleDbProviderSettingsCollection,
          Microsoft.SqlServer.Management.Smo.OleDbProviderSettings,
          OleDbProviderSettings>, ISqlObjectCollection<OleDbProviderSettings>
    {
        internal OleDbProviderSettingsCollection(
           Microsoft.SqlServer.Management.Smo.OleDbProviderSettingsCollection OriginalCollection,
           SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        /// <summary>
        /// This instance has no live collection and no parent, so it exposes items only after
        /// FromXml gives it a reader.
        /// </summary>
        public OleDbProviderSettingsCollection() : base(null, null) { }

        public IEnumerator<OleDbProviderSettings> GetEnumerator()
        {
            // Snapshot items come first; the live branch below still runs when OriginalCollection
            // is also set, so both sources can be yielded in one pass.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var x in m_snapCollection)
                    yield return x;

            if (OriginalCollection != null)
            {
                // Count also goes through InternalLoad and, without a reader, asks the live
                // collection; an empty collection ends the sequence before any settings are
                // converted.
                var Count = this.Count;
                if (Count == 0)
                    yield break;

                // EnumSettings builds the whole list before anything is yielded, because C#
                // forbids yield return inside a try block that has a catch clause; a failure while
                // reading the live collection is handled there and keeps the items converted so
                // far.
                var ResultAsList = EnumSettings();

                foreach (var x in ResultAsList)
                    yield return x;
            }

        }

        public bool Contains(string Name)
        {
            // Snapshot names are matched with string ==, which is ordinal and case-sensitive; the
            // live path leaves matching to the SMO collection's Contains.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return this.m_snapCollection.Any(X => X.Name == Name);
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
                    return GetProperty(x => x.Count);
            }
        }

        public string Name { get => "OleDbProviderSettings"; }

        public bool Refresh() => RefreshCollection();


        public OleDbProviderSettings this[string Name]
        {
            get
            {
                // A missing name gives null on either path; a live hit is wrapped in a new
                // OleDbProviderSettings on each call, so two reads of the same name return
                // different wrapper instances.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    var o = this.GetProperty(x => x[Name]);
                    if (o != null) return new OleDbProviderSettings(o, Parent); else return null;
                }
            }
        }

        public OleDbProviderSettings this[int Index]
        {
            get
            {
                // The snapshot path indexes the list directly, so an index outside 0..Count-1
                // throws ArgumentOutOfRangeException.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    var o = this.GetProperty(x => x[Index]);
                    if (o != null) return new OleDbProviderSettings(o, Parent); else return null;
                }
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are stored; unless options.ForceLoad is set, reading
            // waits until the first member calls InternalLoad with the lazy-load template.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The collection's own element carries only State and UserData and is closed first, so
            // Urn, Properties and items follow as separate elements tied to this one by passing
            // UniqId as their parent id.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, nameof(State), GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, nameof(UserData), GetValueSafe(() => UserData));
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            // An exception during enumeration goes to ExceptionHandler; items already written stay
            // in the output and the rest are skipped.
            try
            {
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
                // The flag is set before any read, so the reads run at most once per instance,
                // even if one of them throws.
                m_loaded = true;
                UniqId = reader.GetPropertyCached<int>(this, options, nameof(UniqId), false);
                reader.GetPropertyCached<SQLState>(this, options, nameof(State), true);
                reader.GetPropertyCached<object>(this, options, nameof(UserData), true);
                reader.GetPropertyObjectCached<Urn>(this, options, nameof(Urn), null);
                reader.GetPropertyObjectCached(this, options, nameof(Properties), () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
                // Items are read into m_snapCollection; the factory supplies OleDbProviderSettings
                // objects with no SMO object and this collection's Parent.
                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new OleDbProviderSettings(null, (Parent)));
            }

            return true;
        }

        #region GetEnumerator

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion

        #region Helpers

        private IEnumerable<OleDbProviderSettings> EnumSettings()
        {
            var result = new List<OleDbProviderSettings>();

            try
            {
                foreach (var o in OriginalCollection)
                {
                    var x = o as Microsoft.SqlServer.Management.Smo.OleDbProviderSettings;
                    result.Add(GetDestinationObject(x));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }

            return result;
        }

        #endregion
    }
}
