/*
 * Presents the SMO tables of a parent object as loader Table objects. When FromXml has attached a
 * snapshot reader, InternalLoad reads it once into m_snapCollection, and lookups, Count and
 * enumeration then answer from that list. With no reader, they go to the live SMO collection
 * through GetProperty. ToXml writes State and UserData, then Urn, Properties and each enumerated
 * table under this collection's UniqId. There is no system-object filter here, so every table the
 * SMO collection returns is exposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Collection of Tables
    /// </summary>
    public class TableCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.TableCollection, Microsoft.SqlServer.Management.Smo.Table, Table>, ISqlObjectCollection, ISqlObjectCollection<Table>
    {
        /// <summary>
        /// Parent given here is passed to every Table wrapper this collection creates.
        /// </summary>
        internal TableCollection(Microsoft.SqlServer.Management.Smo.TableCollection OriginalCollection, SqlObjectBase Parent)
            :base(OriginalCollection, Parent)
        { }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TableCollection()
        { }

        public new SelsaRen.Common.ServerLoader.Table this[string Name, string Schema]
        {
            get
            {
                // Lookup by name and schema uses the snapshot once it has been loaded, else the
                // SMO collection.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Where(x => x.Name == Name && x.Schema == Schema).FirstOrDefault();
                }
                // On the SMO path, a null from GetProperty gives null; on the snapshot path, a
                // miss on either name or schema gives null.
                Microsoft.SqlServer.Management.Smo.Table prop = GetProperty(x => x[Name, Schema]);
                if (prop != null)
                {
                    // A new Table wrapper is made on each call, so repeated reads do not return
                    // the same instance.
                    return new Table(prop, Parent);
                }
                else
                {
                    return null;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// "IEnumerable implementation"
        /// </summary>
        public new IEnumerator<SelsaRen.Common.ServerLoader.Table> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot items are yielded first; execution then continues to the checks below
                // rather than ending here.
                foreach (SelsaRen.Common.ServerLoader.Table val in m_snapCollection)
                {
                    yield return val;
                }
            }

            if (OriginalCollection == null)
            { 
                yield break; 
            }

            // Count passes through the same InternalLoad check, then GetProperty; a zero count
            // ends enumeration without iterating SMO.
            if (Count == 0)
            {
                yield break;
            }
            foreach(Microsoft.SqlServer.Management.Smo.Table prop in OriginalCollection)
            {
                // Each SMO table is converted by GetDestinationObject only when the caller reaches
                // it.
                yield return  GetDestinationObject(prop);

            }
            yield break;
        }

        /// <summary>
        /// "collection manipultation"
        /// </summary>
        public new bool Contains(String Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Matches on name alone, so a table of that name in any schema gives true.
                return m_snapCollection.Where(X => X.Name == Name).Any();
            }
            else
            {
                return (bool)GetProperty(X => X.Contains(Name));
            }
        }

        /// <summary>
        /// "collection manipultation"
        /// </summary>
        public new int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Example: a snapshot saved with 12 tables gives 12 here, without consulting
                    // SMO.
                    return m_snapCollection.Count;
                }
                else
                {
                    return (int)GetProperty(x => x.Count);
                }
            }
        }

        /// <summary>
        /// "ISqlObjectCollection implementation"
        /// </summary>
        public new string Name
        {
            get
            {
                return "Tables";
            }
        }

        /// <summary>
        /// "ISqlObjectCollection implementation"
        /// </summary>
        public new bool Refresh()
        {
            // Only RefreshCollection runs here; a loaded snapshot is not touched by this method.
            return RefreshCollection();
        }

        /// <summary>
        /// By Name
        /// </summary>
        public new SelsaRen.Common.ServerLoader.Table this[String Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // When several schemas hold the same name, the first snapshot item wins; the
                    // name-and-schema indexer picks a specific one.
                    return m_snapCollection.Where(x => x.Name == Name).FirstOrDefault();
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.Table prop = GetProperty(x => x[Name]);
                    if (prop != null)
                    {
                        return new Table(prop, Parent);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// By Index
        /// </summary>
        public new SelsaRen.Common.ServerLoader.Table this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Index is a position in the snapshot, in the order the items were read, not
                    // an SMO position.
                    return m_snapCollection[Index];
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.Table prop = GetProperty(x => x[Index]);
                    if (prop != null)
                    {
                        return new Table(prop, Parent);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// "collection manipultation" 
        /// </summary>
        public bool Contains(String Name, String Schema)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // On the snapshot path, both name and schema must match exactly under ordinal
                // comparison.
                return m_snapCollection.Where(X => X.Name == Name && X.Schema == Schema).Any();
            }
            return (bool)GetProperty(X => X.Contains(Name, Schema));
        }

        /// <summary>
        /// "XmlSerializationHelper.ISnapshotable implementation" 
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are kept; loading waits for the first lookup unless
            // ForceLoad is set.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
                return;
            }
        }

        /// <summary>
        /// "XmlSerializationHelper.ISnapshotable implementation" 
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            // No ExecludeSystemObjects attribute is written, and InternalLoad below does not read
            // one.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            
            // Children are nested using UniqId rather than parentId as their parent id.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            // Items come from this collection's enumerator. An exception part-way is passed to
            // ExceptionHandler, and the tables written before it stay in the output.
            try
            {
                // serialize collection elements
                foreach (var e in this)
                {
                    e?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, this);
            }
        }

        /// <summary>
        /// "Based on Lazy load" 
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means FromXml never attached a snapshot, so callers use SMO.
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // This is set before the reads, so loading happens at most once and re-entrant
                // calls return true at once. A failed read is not retried.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Tables are created with a null SMO object and this collection's Parent, then
                // added to m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Table(null, Parent));
            }
            return true;
        }
    }
}
