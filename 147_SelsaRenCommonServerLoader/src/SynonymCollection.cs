/*
 * Presents database synonyms either from a live SMO collection or from a snapshot read through a
 * SnapReader. After FromXml stores a reader, the first lookup, count or enumeration loads the
 * snapshot once into m_snapCollection, and later queries answer from it. With no reader they go
 * through GetProperty to the live collection and wrap each hit in a new Synonym. Lookups key on
 * name alone or on name plus schema. ToXml writes the collection's attributes, Urn, Properties and
 * then each synonym.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using MsSynonymCollection = Microsoft.SqlServer.Management.Smo.SynonymCollection;
using MsSynonym = Microsoft.SqlServer.Management.Smo.Synonym;
namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Members marked new hide the base ones of the same name, so code holding this object as the
    /// base type does not reach the snapshot-or-live logic here.
    /// </summary>
    public class SynonymCollection : SqlObjectsCollection<MsSynonymCollection, MsSynonym, Synonym>, ISqlObjectCollection, ISqlObjectCollection<Synonym>
    {
        #region Constructors

        internal SynonymCollection(MsSynonymCollection OriginalCollection, SqlObjectBase Parent) :
        base(OriginalCollection, Parent)
        {

        }

        public SynonymCollection()
        {

        }

        #endregion

        /// <summary>
        /// Looks the synonym up in the snapshot when one is loaded, otherwise in the live collection.
        /// </summary>
        public new Synonym this[string Name, string Schema]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Name and schema must both match under ordinal, case-sensitive string ==. The
                    // first match in snapshot order wins, and no match gives null.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);
                }

                MsSynonym OriginalSynonym = GetProperty(x => x[Name, Schema]);
                if (OriginalSynonym != null)
                {
                    // A new wrapper is made on each live hit, so repeated lookups return different
                    // objects.
                    return new Synonym(OriginalSynonym, Parent);
                }
                return null;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<Synonym> GetEnumerator()
        {
            // Nothing runs until the first MoveNext. Snapshot items come first, then live ones if
            // OriginalCollection is also set.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (Synonym ThisSynonym in m_snapCollection)
                {
                    yield return ThisSynonym;
                }
            }

            if (OriginalCollection != null)
            {
                // Count makes its own snapshot-or-live choice. With a reader set it returns the
                // snapshot's count, so an empty snapshot ends enumeration here too; otherwise a
                // live count of zero ends it before the foreach.
                if (Count == 0)
                {
                    yield break;
                }

                foreach (object Synonym in OriginalCollection)
                {
                    // The as cast yields null for any item that is not an MsSynonym, and that null
                    // goes on to GetDestinationObject.
                    MsSynonym ThisSynonym = Synonym as MsSynonym;
                    yield return GetDestinationObject(ThisSynonym);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Name-only matching ignores schema: a synonym S in dbo and another S in sales
                // both make this true.
                return m_snapCollection.Any(X => X.Name == Name);
            }

            return GetProperty(x => x.Contains(Name));
        }

        public new int Count {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }
                else
                {
                    return GetProperty(x => x.Count);
                }
            }
        }

        public new string Name => "Synonyms";

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public new Synonym this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // When one name exists in several schemas, the first in m_snapCollection is
                    // returned.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                MsSynonym OriginalSynonym = GetProperty(x => x[Name]);

                if (OriginalSynonym != null)
                {
                    return new Synonym(OriginalSynonym, Parent);
                }

                return null;
            }
        }

        public new Synonym this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Out-of-range handling is left to m_snapCollection's own indexer.
                    return m_snapCollection[Index];
                }

                MsSynonym OriginalSynonym = GetProperty(x => x[Index]);    

                if (OriginalSynonym != null)
                {
                    return new Synonym(OriginalSynonym, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Checks the snapshot when one is loaded, otherwise asks the live collection.
        /// </summary>
        public bool Contains(string Name, string Schema)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
            }

            return GetProperty(x => x.Contains(Name, Schema));
        }

        #region XML serialization / deserialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Unless ForceLoad is set, loading waits for the first call that reaches InternalLoad,
            // which passes OptionsTemplateLazyLoad rather than these options.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            // write properties
            Urn?.ToXml(w, UniqId, options);
            // The Urn, Properties and children are written after the end element, each with this
            // collection's UniqId as parentId.
            Properties?.ToXml(w, UniqId, options);
            try
            {
                // Enumerating may trigger a snapshot load or a server query.
                foreach (var obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (System.Exception e)
            {
                // An exception while enumerating or writing a child is passed to
                // ExceptionHandler.Handle. Synonyms already written are kept and the rest are
                // skipped.
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader returns false and selects the live path. Any other reader returns
            // true, whether or not this call did the load.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // Setting the flag before reading means a re-entering call skips the reads and a
                // failed read is not retried. Snapshot children are built with a null original
                // Synonym and this collection's Parent.
                m_loaded = true;
                // load properties
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options,
                    "Properties", () => new SqlPropertyCollection(this, null));

                // load child objects
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Synonym(null, Parent));
            }

            return true;
        }

        #endregion
    }
}
