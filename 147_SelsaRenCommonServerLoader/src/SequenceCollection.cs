/*
 * Exposes the sequences of a schema-aware container either live, through the wrapped SMO
 * collection, or from a saved XML snapshot, with lookups by name, by name and schema, and by
 * position. FromXml only records a reader and a parent id unless ForceLoad is set. Each member
 * that reads items calls InternalLoad with the lazy-load template, which reads UniqId, State,
 * UserData, Urn, Properties and the items once into m_snapCollection. When a reader is set every
 * answer comes from that list; otherwise GetProperty queries the wrapped collection and the
 * results are wrapped with this.Parent. ToXml writes the same pieces back.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class SequenceCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.SequenceCollection,
        Microsoft.SqlServer.Management.Smo.Sequence, Sequence>, ISqlObjectCollection, ISqlObjectCollection<Sequence>
    {
        /// <summary>
        /// Sequences built here receive this.Parent as their parent, not the collection itself.
        /// </summary>
        internal SequenceCollection(Microsoft.SqlServer.Management.Smo.SequenceCollection OriginalCollection,
            SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        public SequenceCollection()
        {
        }

        /// <summary>
        /// Schema-qualified lookup uses the snapshot when a reader is set, else the live collection.
        /// </summary>
        public Sequence this[string Name, string Schema]
        {
            get
            {
                // Name and Schema must both match by ordinal ==; the first match is returned, or
                // null when none matches.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);

                // A sequence found live is wrapped in a new Sequence on each call, so repeated
                // lookups give different wrapper instances.
                var X = GetProperty(x => x[Name, Schema]);

                if (X != null)
                    return new Sequence(X, this.Parent);

                return null;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Snapshot items are yielded when a reader is set; otherwise items come from the wrapped
        /// collection.
        /// </summary>
        public new IEnumerator<Sequence> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var X in m_snapCollection)
                    yield return X;

                // Stopping here keeps live items from following the snapshot ones when both a
                // reader and OriginalCollection are set.
                yield break;
            }

            if (OriginalCollection != null)
            {
                // This path runs only without a snapshot, so Count here reflects the live
                // collection.
                if (Count == 0)
                    yield break;

                foreach (var Obj in OriginalCollection)
                {
                    // Items are cast with as before GetDestinationObject converts them, so an item
                    // of another type is passed as null.
                    var X = Obj as Microsoft.SqlServer.Management.Smo.Sequence;

                    yield return GetDestinationObject(X);
                }
            }
        }

        public new bool Contains(string Name)
        {
            // The match is on Name only, so with a snapshot holding dbo.Seq1 and sales.Seq1,
            // Contains("Seq1") is true whichever schema holds it.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            // Without a reader, the wrapped collection decides whether the name exists.
            return GetProperty(X => X.Contains(Name));
        }

        public new int Count
        {
            get
            {
                // With a reader, the count is the size of the snapshot list and the live
                // collection is not queried.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get { return "Sequences"; }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public new Sequence this[string Name]
        {
            get
            {
                // This lookup ignores Schema. If dbo.Seq1 and sales.Seq1 are both in the snapshot,
                // the one stored first in m_snapCollection is returned.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                var X = GetProperty(x => x[Name]);

                if (X != null)
                    return new Sequence(X, this.Parent);

                return null;
            }
        }

        public new Sequence this[int Index]
        {
            get
            {
                // The position is passed unchanged to m_snapCollection; no range check is done
                // here.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // Live lookup by position; a null result from the wrapped collection is returned
                // as null, without a wrapper.
                var X = GetProperty(x => x[Index]);

                if (X != null)
                    return new Sequence(X, this.Parent);

                return null;
            }
        }

        public bool Contains(string Name, string Schema)
        {
            // Both parts must match, so Contains("Seq1", "sales") is false when only dbo.Seq1
            // exists.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);

            return GetProperty(X => X.Contains(Name, Schema));
        }

        #region Serialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // Unless ForceLoad is set, reading waits until a member first calls InternalLoad with
            // the lazy-load template.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The element opened for parentId gets only State and UserData as attributes; the
            // child parts follow after it closes.
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));

            WriteEndElement(w);


            // Urn, Properties and the items take UniqId, not parentId, as their parent id, which
            // links them to this collection's element.
            this.Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // A failure while enumerating items ends the item list and is reported through
            // ExceptionHandler.
            try
            {
                foreach (var Item in this)
                {
                    Item?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means no snapshot, and false makes the callers use the wrapped
            // collection.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is raised before reading, so later calls, even ones made during these
                // reads, return true at once. Only the first call's options take effect.
                m_loaded = true;

                // UniqId is kept on the collection for ToXml, which uses it as the parent id of
                // the child elements.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
           () => new SqlPropertyCollection(this, null));

                // Each Item element becomes a Sequence built with no SMO object and this.Parent as
                // parent, and is added to m_snapCollection.
                XmlSerializationHelper.GetCollectionCached<Sequence>(reader, this, options, "Item", m_snapCollection,
                           () => new Sequence(null, this.Parent));
            }

            return true;
        }

        #endregion
    }
}
