/*
 * Presents the views of a database as destination View objects, drawn from one of two sources.
 * Each accessor first calls InternalLoad, and once FromXml has attached a SnapReader, answers come
 * only from the deserialized m_snapCollection. Without a reader, lookups go to the live SMO
 * collection: through m_FilteredList when system views are excluded, otherwise through GetProperty
 * on OriginalCollection. ToXml writes this collection's attributes, Urn, Properties and every
 * enumerated view. Refresh reloads the live collection and then rebuilds the filtered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Smo = Microsoft.SqlServer.Management.Smo;
using Sfc = Microsoft.SqlServer.Management.Sdk.Sfc;
using System.Collections;
using System.Xml;
using Dapper;


namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a collection of views in a database.
    /// </summary>
    public class ViewCollection : SqlObjectsCollection<Smo.ViewCollection, Smo.View, View>, ISqlObjectCollection, ISqlObjectCollection<View>, IEnumerable, IEnumerable<View>
    {
        #region Private Fields
        /// <summary>
        /// Non-system SMO views built by Init. It is assigned only when ExecludeSystemObjects is
        /// true, so every read of it sits behind that flag.
        /// </summary>
        private List<Smo.View> m_FilteredList;
        #endregion

        #region Constructors
        /// <summary>
        /// Iternal contructor used for initialization of this collection. Sets the flag for excluding system views.
        /// </summary>
        /// <param name="OriginalCollection">Source smo collection</param>
        /// <param name="Parent">Parent destination object</param>
        /// <param name="ExecludeSystemObjects">
        /// Indicates if system views should be left out of the list
        /// </param>
        internal ViewCollection(Smo.ViewCollection OriginalCollection, SqlObjectBase Parent, bool ExecludeSystemObjects)
            : base(OriginalCollection, Parent)
        {
            // The flag must be set before Init, because Init builds m_FilteredList only when the
            // flag is true.
            this.ExecludeSystemObjects = ExecludeSystemObjects;
            Init();
        } 

        /// <summary>
        /// No SMO collection is passed here. If Init's cast of OriginalCollection throws, the
        /// filtered list falls back to empty, so a filtered, non-snapshot collection then reports
        /// Count 0.
        /// </summary>
        public ViewCollection(bool ExecludeSystemObjects)
        {
            this.ExecludeSystemObjects = ExecludeSystemObjects;
            Init();
        }

        /// <summary>
        /// Leaves ExecludeSystemObjects false and skips Init, so lookups go to the snapshot or
        /// straight through GetProperty.
        /// </summary>
        public ViewCollection() : base() { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Get-only, so it is fixed by the constructor that built the object.
        /// </summary>
        public bool ExecludeSystemObjects { get; }

        /// <summary>
        /// Returns null when nothing matches. The snapshot branch returns its own result and never
        /// falls through to the live collection, even when the snapshot has no match.
        /// </summary>
        public View this[string Name, string Schema] 
        {
            get
            {
                //First check using snap objects
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    //we have snap objects
                    return m_snapCollection.Where(x => x.Name == Name && x.Schema == Schema).FirstOrDefault();
                }

                Smo.View SmoObject = null;

                if (ExecludeSystemObjects)
                {
                    SmoObject = m_FilteredList.Where(x => x.Name == Name &&  x.Schema == Schema).FirstOrDefault();
                }
                else
                {
                    // The unfiltered lookup goes through GetProperty to the SMO indexer that takes
                    // a name and a schema.
                    SmoObject = GetProperty(x => x[Name, Schema]);
                }

                if (SmoObject != null)
                {
                    // A new wrapper is built on every call, so two lookups of the same view give
                    // two different View instances.
                    return new View(SmoObject, base.Parent);
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region IEnumerable Implementations
        /// <summary>
        /// The non-generic enumerator reuses the generic one, so both follow the same
        /// snapshot-first rule.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// If a snapshot is loaded, only its items are yielded. Otherwise the live or filtered
        /// views are yielded whenever a live collection is attached.
        /// </summary>
        public IEnumerator<View> GetEnumerator()
        {
            //First check using snap objects
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                //we have snap objects    
                foreach (View SnapObject in m_snapCollection)
                {
                    yield return SnapObject;
                }
                // Stops here so the live collection is not also enumerated after the snapshot
                // items.
                yield break;
            }

            //if no snap objects then check the destination object
            if (OriginalCollection != null)
            {
                // Count follows the same filtered or unfiltered rule used below, so a filtered
                // list with no entries ends enumeration before either loop runs.
                if (Count == 0)
                {
                    yield break;
                }

                if (ExecludeSystemObjects) 
                {
                    foreach (Smo.View SmoObject in m_FilteredList)
                    {
                        View DestinationObject = GetDestinationObject(SmoObject);
                        yield return DestinationObject;
                    }
                }
                else 
                {
                    // Items are read as object and cast with as, so a non-View item reaches
                    // GetDestinationObject as null.
                    foreach (object OriginalObject in OriginalCollection)
                    {
                        Smo.View SmoObject = OriginalObject as Smo.View;

                        View DestinationObject = GetDestinationObject(SmoObject);
                        yield return DestinationObject;
                    }
                }
            }
        }
        #endregion

        #region ISqlObjectCollection<View> Members
        /// <summary>
        /// Matches on name alone, so a view of that name in any schema counts.
        /// </summary>
        public bool Contains(string Name)
        {
            //First check using snap objects
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                //we have snap objects
                return m_snapCollection.Any(X => X.Name == Name);
            }

            if (ExecludeSystemObjects) 
            { 
                return m_FilteredList.Where(x => x.Name == Name).Any();
            }
           
            return GetProperty(X => X.Contains(Name));
           
        }

        public int Count 
        { 
            get
            {
                //First check using snap objects
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    //we have snap objects
                    return m_snapCollection.Count;
                }

                if (ExecludeSystemObjects) 
                {
                    // In filtered mode this counts only non-system views, so it can be smaller
                    // than the SMO collection's Count.
                    return m_FilteredList.Count();
                }
                
                return GetProperty(x => x.Count);
            } 
        }

        #endregion

        #region ISqlObjectCollection Members

        public string Name
        {
            get { return "Views"; }
        }

        /// <summary>
        /// Rebuilding the filter after the reload keeps m_FilteredList in step with the refreshed
        /// SMO collection. The result is RefreshCollection's, whatever Init does.
        /// </summary>
        public bool Refresh()
        {
            bool Result = RefreshCollection();
            if (ExecludeSystemObjects)
            {
                Init();
            }
            return Result;
        }

        #endregion

        #region ISqlObjectCollection<View> Members

        /// <summary>
        /// Name-only lookup. If several schemas hold a view of this name, the first in list order
        /// wins.
        /// </summary>
        public View this[string Name]
        {
            get 
            {
                //First check using snap objects
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    //we have snap objects
                    return m_snapCollection.Where(x => x.Name == Name).FirstOrDefault();
                }

                Smo.View SmoObject = null;

                if (ExecludeSystemObjects)
                {
                    SmoObject = m_FilteredList.Where(x => x.Name == Name).FirstOrDefault();
                }
                else 
                {
                    SmoObject = GetProperty(x => x[Name]);
                }

                if (SmoObject != null)
                {
                    return new View(SmoObject, base.Parent);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// In filtered mode Index counts only non-system views. For example, if a system view
        /// precedes it, index 0 here can be the SMO collection's item 1. An index past the list end
        /// makes the list indexer throw.
        /// </summary>
        public View this[int Index]
        {
            get 
            {
                //First check using snap objects
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    //we have snap objects
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.View SMOObject = null;

                if (ExecludeSystemObjects)
                {
                    SMOObject = m_FilteredList[Index];
                }
                else 
                {
                    SMOObject = GetProperty(x => x[Index]);
                }

                if (SMOObject != null)
                {
                    return new View(SMOObject, base.Parent);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// This is the schema-qualified form of Contains and follows the same source order:
        /// snapshot, then filtered list, then SMO.
        /// </summary>
        public bool Contains(string Name, string Schema)
        {
            //First check using snap objects
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                //we have snap objects
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
            }

            if (ExecludeSystemObjects)
            {
                return m_FilteredList.Where(x => x.Name == Name && x.Schema == Schema).Any();
            }

            return GetProperty(X => X.Contains(Name, Schema));
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Only the reader and parent id are stored. Loading waits for the first accessor unless
        /// ForceLoad is set. From then on the non-null reader makes every accessor answer from the
        /// snapshot.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            //Serialize if force load is enabled
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            // The attribute names here match the keys that InternalLoad reads back.
            XmlSerializationHelper.WriteAttributeString(w, "ExecludeSystemObjects", GetValueSafe(() => ExecludeSystemObjects));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));


            // The element is closed before Urn, Properties and the items are written, each with
            // UniqId as its parent id, so they are written after this element rather than nested
            // inside it.
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            // An exception thrown while enumerating goes to ExceptionHandler instead of
            // propagating. Views written before the failure stay in the output.
            try
            {
                // Enumerating this uses the snapshot when one is loaded, so re-serializing a
                // deserialized collection writes its snapshot items.
                foreach (View el in this)
                {
                    el?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// Performs deserialization of this object from the SnapReader
        /// It performs deserialization only if it was not already deserialized.
        /// </summary>
        /// <param name="reader">XMLReader</param>
        /// <param name="options">SnapOptions</param>
        /// <returns></returns>

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is no snapshot, and callers fall back to the live collection.
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // Because the flag is set before any reads, this block runs at most once per
                // object, and later calls return true at once. Nothing in this file clears
                // m_loaded, so a later FromXml with another reader does not reload this data.
                m_loaded = true;
                //define it prior to loading to avoid overflow

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                // These values are read with the cached helper, but nothing here assigns the
                // results to ExecludeSystemObjects, State or UserData.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ExecludeSystemObjects", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Each "Item" entry becomes a View made by the factory with no SMO object and this
                // collection's parent, and is added to m_snapCollection.
                XmlSerializationHelper.GetCollectionCached<View>(reader, this, options, "Item", m_snapCollection,
                    () => new View(null, base.Parent));
            }
            return true;
        }
        #endregion

      
        private void Init()
        {
            // Without the flag, m_FilteredList stays unset. This is safe only because every reader
            // checks the flag first.
            if (ExecludeSystemObjects)
            {
                try
                {
                    // ToList takes a fixed copy, so SMO changes are not seen until Refresh calls
                    // Init again.
                    m_FilteredList = OriginalCollection.Cast<Smo.View>().Where(x => x.IsSystemObject == false).ToList();
                }
                catch
                {
                    // Any failure while filtering leaves an empty list, so filtered lookups then
                    // return null or false.
                    m_FilteredList = new List<Smo.View>();
                }
            }
        }
    }
}
