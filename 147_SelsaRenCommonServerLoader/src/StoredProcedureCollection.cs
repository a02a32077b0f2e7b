/*
 * Presents the SMO stored procedures of a parent object as loader StoredProcedure objects,
 * answering each lookup from one of three sources. A snapshot read from XML is used when a reader
 * has been attached; otherwise a list of non-system procedures is used when ExecludeSystemObjects
 * is set; otherwise the live SMO collection is used. The lookups, Count and enumeration first call
 * InternalLoad, which reads the snapshot once into m_snapCollection and returns true whenever a
 * reader exists. FromXml only stores the reader unless ForceLoad is set. ToXml writes attributes,
 * Urn, Properties and each enumerated item under this collection's UniqId. Init builds the
 * filtered list at construction and again after Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Collection of stored procedures
    /// </summary>
    public class StoredProcedureCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.StoredProcedureCollection, Microsoft.SqlServer.Management.Smo.StoredProcedure, StoredProcedure>, ISqlObjectCollection, ISqlObjectCollection<StoredProcedure>
    {
        /// <summary>
        /// Separate copy of the non-system procedures taken by Init. It is used in place of
        /// OriginalCollection whenever ExecludeSystemObjects is true, so counts and indexes then
        /// refer to this list, not to SMO positions. It stays null while the flag is false.
        /// </summary>
        private List<Microsoft.SqlServer.Management.Smo.StoredProcedure> m_FilteredList;

        internal StoredProcedureCollection(Microsoft.SqlServer.Management.Smo.StoredProcedureCollection OriginalCollection, SqlObjectBase Parent, bool ExecludeSystemObjects)
            : base(OriginalCollection, Parent)
        {
            // The flag must be set before Init, which reads it to decide whether to build
            // m_FilteredList.
            this.ExecludeSystemObjects = ExecludeSystemObjects;
            Init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public StoredProcedureCollection(bool ExecludeSystemObjects)
        {
            this.ExecludeSystemObjects = ExecludeSystemObjects;
            // Init runs here too; if reading the SMO collection throws, the filtered list is left
            // empty and Count returns 0.
            Init();
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public StoredProcedureCollection()
        { 
        }

        /// <summary>
        /// Execlude System Objects
        /// </summary>
        public bool ExecludeSystemObjects
        {
            // Get-only, so only a constructor sets it; the parameterless constructor leaves it
            // false.
            get;
        }

        /// <summary>
        /// Lookup by name and schema consults the snapshot first, so on a collection loaded from
        /// XML it does not depend on the SMO collection.
        /// </summary>
        public new SelsaRen.Common.ServerLoader.StoredProcedure this[string Name, string Schema]
        {
            get
            {
                // True means a snapshot reader is attached, so the match comes only from
                // m_snapCollection. It uses case-sensitive ordinal string equality and returns the
                // first hit or null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Where(x => x.Name == Name && x.Schema == Schema).FirstOrDefault();
                }
                Microsoft.SqlServer.Management.Smo.StoredProcedure prop = null;
                // With the filter on, a system procedure is never found here, even if it exists on
                // the server.
                if (ExecludeSystemObjects)
                {
                    prop = m_FilteredList.Where(x => x.Name == Name && x.Schema == Schema).FirstOrDefault();
                }
                else
                {
                    prop = GetProperty(x => x[Name, Schema]);
                }
                if (prop != null)
                {
                    // A new wrapper is built on every call, so two reads of the same name give
                    // distinct objects.
                    return new StoredProcedure(prop, Parent);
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
        public new IEnumerator<SelsaRen.Common.ServerLoader.StoredProcedure> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // After the snapshot items are yielded, execution continues into the checks below
                // rather than ending here.
                foreach (SelsaRen.Common.ServerLoader.StoredProcedure val in m_snapCollection)
                {
                    yield return val;
                }
            }

            if (OriginalCollection == null)
            { 
                yield break; 
            }

            // With the filter on, Count is the filtered count, so an empty filtered list ends
            // enumeration even when the SMO collection holds system procedures.
            if (Count == 0)
            {
                yield break;
            }

            if (ExecludeSystemObjects)
            {
                // Yields only the procedures captured by the last Init; procedures added on the
                // server since then appear only after Refresh.
                foreach(Microsoft.SqlServer.Management.Smo.StoredProcedure prop in m_FilteredList)
                {
                    yield return GetDestinationObject(prop);

                }
                yield break;
            }
            else
            {
                foreach (Microsoft.SqlServer.Management.Smo.StoredProcedure prop in OriginalCollection)
                {
                    yield return GetDestinationObject(prop);

                }
                yield break;

            }
        }

        /// <summary>
        /// "collection manipultation"
        /// </summary>
        public new bool Contains(String Name)
        {
            // Matches on name alone, so a procedure of that name in any schema gives true. The
            // snapshot and filtered paths compare with case-sensitive ordinal equality.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Where(X => X.Name == Name).Any();
            }
            else
            {
                if (ExecludeSystemObjects)
                {
                    return m_FilteredList.Where(x => x.Name == Name).Any();
                }
                else
                {
                    return (bool)GetProperty(X => X.Contains(Name));
                }               
            }
        }

        /// <summary>
        /// "collection manipultation"
        /// </summary>
        public new int Count
        {
            get
            {
                // Example: with 10 procedures of which 3 are system objects and the filter on, the
                // filtered path returns 7, and valid indexes for this[int] run 0 to 6.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }
                else
                {
                    if (ExecludeSystemObjects)
                    {
                        return m_FilteredList.Count;
                    }
                    else
                    {
                        return (int)GetProperty(x => x.Count);
                    }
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
                return "StoredProcedures";
            }
        }

        /// <summary>
        /// "ISqlObjectCollection implementation"
        /// </summary>
        public new bool Refresh()
        {
            // RefreshCollection must run first so that Init rebuilds m_FilteredList from the
            // refreshed SMO collection. Without Init, the filtered list would keep the old items,
            // because ToList made a separate copy.
            bool ret = RefreshCollection();

            if(ExecludeSystemObjects)
            {
                Init();
            }
            return ret;
        }

        /// <summary>
        /// By Name
        /// </summary>
        public new SelsaRen.Common.ServerLoader.StoredProcedure this[String Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Where(x => x.Name == Name).FirstOrDefault();
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.StoredProcedure prop = null;

                    if (ExecludeSystemObjects)
                    {
                        // When several schemas hold the same name, the first one in filtered-list
                        // order is returned.
                        prop = m_FilteredList.Where(x => x.Name == Name).FirstOrDefault();
                    }
                    else
                    {
                        prop = GetProperty(x => x[Name]);
                    }
                    if (prop != null)
                    {
                        return new StoredProcedure(prop, Parent);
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
        public new SelsaRen.Common.ServerLoader.StoredProcedure this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Index is a position in the snapshot, in the order the items were read.
                    return m_snapCollection[Index];
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.StoredProcedure prop = null;
                    if (ExecludeSystemObjects)
                    {
                        // Index counts only non-system procedures. An index outside 0 to Count-1
                        // makes List<T> throw ArgumentOutOfRangeException rather than return null.
                        prop = m_FilteredList[Index];
                    }
                    else
                    {
                        prop = GetProperty(x => x[Index]);
                    }
                    if (prop != null)
                    {
                        return new StoredProcedure(prop, Parent);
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
            // Like the other lookups this consults the snapshot first, so it does not depend on
            // the SMO collection after loading from XML.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Where(x => x.Name == Name && x.Schema == Schema).Any();
            }
            // Without a snapshot, the filtered list is searched when the flag is on, so a system
            // procedure reports false.
            if (ExecludeSystemObjects)
            {
                return m_FilteredList.Where(x => x.Name == Name && x.Schema == Schema).Any();
            }
            else
            {
                return (bool)GetProperty(X => X.Contains(Name, Schema));
            }
        }

        /// <summary>
        /// "XmlSerializationHelper.ISnapshotable implementation" 
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are stored here. The read itself waits for the first
            // lookup, which calls InternalLoad with the lazy-load template, unless ForceLoad asks
            // for it now.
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
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            // ExecludeSystemObjects is written alongside State and UserData, and InternalLoad
            // reads it back under the same attribute name.
            XmlSerializationHelper.WriteAttributeString(w, "ExecludeSystemObjects", GetValueSafe(() => ExecludeSystemObjects));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            // Children are written with UniqId, not parentId, as their parent id, which nests them
            // under this collection.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            // Items come from this collection's own enumerator, so with the filter on only
            // non-system procedures are saved. An exception part-way is passed to
            // ExceptionHandler, and the items written before it stay in the output.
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
            // No reader means FromXml never attached a snapshot, so callers fall back to the SMO
            // path.
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // This is set before the reads, so the snapshot is read at most once, and any call
                // back into InternalLoad during the reads returns true without reading again. A
                // read that fails part-way is not retried.
                m_loaded = true;

                // UniqId comes from the snapshot first; it is the id ToXml used as parent for Urn,
                // Properties and the items.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ExecludeSystemObjects");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Items are read into m_snapCollection, each created with a null SMO object and
                // this collection's Parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new StoredProcedure(null, Parent));
            }
            return true;    
        }

        private void Init()
        {
            if (ExecludeSystemObjects)
            {
                try
                {
                    // IsSystemObject is read for every procedure, so building the list touches
                    // every item of the SMO collection. Any exception leaves an empty list instead
                    // of failing construction; this includes a null OriginalCollection, which
                    // Enumerable.Cast rejects.
                    m_FilteredList = OriginalCollection.Cast<Microsoft.SqlServer.Management.Smo.StoredProcedure>().Where(x => x.IsSystemObject == false).ToList();
                }
                catch
                {
                    m_FilteredList = new List<Microsoft.SqlServer.Management.Smo.StoredProcedure>();
                }
            }
        }
    }
}
