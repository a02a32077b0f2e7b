/*
 * Presents the extended stored procedures of a SQL Server object as ServerLoader wrappers, taken
 * from one of two sources. When FromXml has supplied a SnapReader, every accessor first calls
 * InternalLoad, which reads the snapshot into m_snapCollection once and answers all later lookups
 * from it. With no reader, lookups go to the live SMO collection, either through GetProperty on
 * the base type or, when ExecludeSystemObjects is set, through m_FilteredList, which Init fills
 * with the non-system procedures. Refresh must rebuild that list after the base refresh, and ToXml
 * writes the flag, state, Urn, properties and every item back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ExtendedStoredProcedureCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedureCollection,
        Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure,
        ServerLoader.ExtendedStoredProcedure>, ISqlObjectCollection, ISqlObjectCollection<ServerLoader.ExtendedStoredProcedure>
    {
        #region Construction

        /// <summary>
        /// Copy of the SMO procedures whose IsSystemObject is false, built by Init. It stays null
        /// unless ExecludeSystemObjects was true at construction. It does not follow later changes
        /// to the SMO collection until Refresh calls Init again.
        /// </summary>
        private List<Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure> m_FilteredList;

        /// <summary>
        /// Wraps a live SMO collection. The flag must be assigned before Init, because Init reads
        /// it to decide whether to build m_FilteredList.
        /// </summary>
        internal ExtendedStoredProcedureCollection(Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedureCollection OriginalCollection,
            SqlObjectBase Parent, bool ExecludeSystemObjects)
            : base(OriginalCollection, Parent)
        {
            this.ExecludeSystemObjects = ExecludeSystemObjects;
            Init();
        }

        /// <summary>
        /// Uses the same flag-then-Init order with whatever OriginalCollection the base
        /// parameterless constructor leaves; if that cannot be enumerated, Init falls back to an
        /// empty list.
        /// </summary>
        public ExtendedStoredProcedureCollection(bool ExecludeSystemObjects)
        {
            this.ExecludeSystemObjects = ExecludeSystemObjects;
            Init();
        }

        /// <summary>
        /// Create an empty collection
        /// </summary>
        public ExtendedStoredProcedureCollection()
        {
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Set only by the constructors, so the filter mode is fixed for the instance's lifetime.
        /// The parameterless constructor leaves it false, in which case m_FilteredList is never
        /// consulted.
        /// </summary>
        public bool ExecludeSystemObjects { get; }

        #endregion Properties

        #region Public Methods

        #region ALERT These helpers are needed because of cast to this type in GetProperty of the base type.
        /// <summary>
        /// In the snapshot and filtered paths, name and schema must both match under ordinary
        /// string equality, while the unfiltered path leaves matching to the SMO indexer. Returns
        /// null when nothing matches.
        /// </summary>
        public ServerLoader.ExtendedStoredProcedure this[string Name, string Schema]
        {
            get
            {

                // A true result means a snapshot reader exists, so the answer comes from the
                // loaded snapshot items and the SMO collection is not touched.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);
                }

                Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure destinationObject = null;
                if (ExecludeSystemObjects)
                {
                    destinationObject = m_FilteredList.Where(x => x.Name == Name && x.Schema == Schema).FirstOrDefault();
                }
                else
                {
                    destinationObject = GetProperty(x => x[Name, Schema]);
                }
                if (destinationObject != null)
                {
                    // Each call creates a new wrapper around the SMO object, so two lookups of the
                    // same procedure return distinct instances sharing the same Parent.
                    return new ServerLoader.ExtendedStoredProcedure(destinationObject, Parent);
                }

                return null;
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<ServerLoader.ExtendedStoredProcedure> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (ServerLoader.ExtendedStoredProcedure extendedProcedure in m_snapCollection)
                {
                    yield return extendedProcedure;
                }
            }

            if (OriginalCollection != null)
            {
                // In live mode Count reads the filtered list or the SMO count, so an empty source
                // ends the enumeration before any wrapper is made.
                if (Count == 0) yield break;

                // Only the procedures captured in m_FilteredList at the last Init or Refresh are
                // yielded, not the current SMO contents.
                if (ExecludeSystemObjects)
                {
                    foreach (Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure extendedProcedure in m_FilteredList)
                    {
                        yield return GetDestinationObject(extendedProcedure);
                    }
                }
                else
                {
                    foreach (var destinationObject in OriginalCollection)
                    {
                        Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure extendedProcedure = destinationObject as Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure;
                        yield return GetDestinationObject(extendedProcedure);
                    }
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name);
            }

            if (ExecludeSystemObjects)
            {
                return m_FilteredList.Where(x => x.Name == Name).Any();
            }
            else
            {
                return GetProperty(X => X.Contains(Name));
            }
        }

        public new int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return m_snapCollection.Count;
                // With filtering on, the count covers only non-system procedures. For example, an
                // SMO collection of 10 entries of which 8 are system objects gives 2.
                if (ExecludeSystemObjects) return m_FilteredList.Count;
                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get { return "ExtendedStoredProcedures"; }
        }

        /// <summary>
        /// Refreshes the base collection first and only then rebuilds the filtered list; in the
        /// reverse order the list would be rebuilt from stale contents. Returns the base refresh
        /// result, since Init swallows its own errors.
        /// </summary>
        public new bool Refresh()
        {
            bool Result = RefreshCollection();
            if (ExecludeSystemObjects)
            {
                Init();
            }

            return Result;
        }
		
        public new ServerLoader.ExtendedStoredProcedure this[string Name]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure destinationObject = null;
                if (ExecludeSystemObjects)
                {
                    destinationObject = m_FilteredList.Where(x => x.Name == Name).FirstOrDefault();
                }
                else
                {
                    destinationObject = GetProperty(x => x[Name]);
                }
                if (destinationObject != null)
                {
                    return new ServerLoader.ExtendedStoredProcedure(destinationObject, Parent);
                }

                return null;
            }
        }

        public new ServerLoader.ExtendedStoredProcedure this[int Index]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure destinationObject = null;
                if (ExecludeSystemObjects)
                {
                    // The index is a position in m_FilteredList, so Index 0 is the first
                    // non-system procedure, not SMO item 0. An index past the filtered count
                    // throws ArgumentOutOfRangeException from List<T>.
                    destinationObject = m_FilteredList[Index];
                }
                else
                {
                    destinationObject = GetProperty(x => x[Index]);
                }
                if (destinationObject != null)
                {
                    return new ServerLoader.ExtendedStoredProcedure(destinationObject, Parent);
                }

                return null;
            }
        }

        public new bool Contains(string Name, string Schema)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
            }

            if (ExecludeSystemObjects)
            {
                return m_FilteredList.Where(x => x.Name == Name && x.Schema == Schema).Any();
            }
            else
            {
                return GetProperty(X => X.Contains(Name, Schema));
            }
        }

        #endregion ALERT

        /// <summary>
        /// Only records the reader and parent id. The first accessor reads the snapshot lazily,
        /// unless options.ForceLoad asks for it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Writes this collection's element with its filter flag, State and UserData, then the Urn
        /// and property set, then every item with UniqId as its parent id.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "ExecludeSystemObjects", GetValueSafe(() => ExecludeSystemObjects));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);

            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Enumerating this uses the same source choice as GetEnumerator. A snapshot-backed
                // collection writes its snapshot items, and a filtered one writes only non-system
                // procedures.
                foreach (ServerLoader.ExtendedStoredProcedure v in this)
                {
                    v?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                // An error during enumeration goes to the handler rather than being thrown, so
                // items written before the failure stay in the output.
                ExceptionHandler.Handle(e, this);
            }

        }

        #endregion Public Methods

        #region Helpers

        /// <summary>
        /// Returns false only when there is no reader, which callers take as the signal to use the
        /// live SMO source. With a reader it returns true on every call, whether or not this call
        /// did the loading.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;

            if (!m_loaded)
            {
                // Set before the reads, so the block runs at most once per instance.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ExecludeSystemObjects", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<ServerLoader.Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new ServerLoader.SqlPropertyCollection(this));

                // Snapshot items are created with no SMO object and the collection's own Parent,
                // and gathered into m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ServerLoader.ExtendedStoredProcedure(null, Parent));
            }

            return true;
        }

        /// <summary>
        /// Builds m_FilteredList only when filtering is on; otherwise the field is left as it was.
        /// </summary>
        private void Init()
        {
            if (ExecludeSystemObjects)
            {
                try
                {
                    // Casts every entry to the SMO procedure type and keeps those with
                    // IsSystemObject false. ToList fixes the result, so later lookups do not
                    // enumerate SMO again.
                    m_FilteredList = OriginalCollection.Cast<Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure>().Where(x => !x.IsSystemObject).ToList();
                }
                catch
                {
                    // Any failure, such as a null OriginalCollection rejected by Cast, leaves an
                    // empty list, so the filtered accessors find nothing instead of throwing.
                    m_FilteredList = new List<Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure>();
                }
            }
        }

        #endregion Helpers

    }
}
