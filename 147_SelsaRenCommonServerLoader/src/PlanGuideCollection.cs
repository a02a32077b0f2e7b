/*
 * Gives plan guides the same dual access as the other collection wrappers: a snapshot reader set
 * by FromXml feeds m_snapCollection, and without one every query goes through GetProperty to the
 * wrapped SMO PlanGuideCollection. InternalLoad is the switch between the two modes, and it parses
 * the snapshot at most once. ToXml writes a small element holding State and UserData, then the
 * Urn, Properties and each plan guide as following elements that carry this collection's UniqId as
 * their parent id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Collection of PlanGuide
    /// </summary>
    public class PlanGuideCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.PlanGuideCollection, Microsoft.SqlServer.Management.Smo.PlanGuide, PlanGuide>, ISqlObjectCollection, ISqlObjectCollection<PlanGuide>
    {
        /// <summary>
        /// Live mode: the SMO collection backs every query, and Parent is passed to each PlanGuide
        /// wrapper created on lookup.
        /// </summary>
        internal PlanGuideCollection(Microsoft.SqlServer.Management.Smo.PlanGuideCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Leaves the collection without an SMO source, so its data has to arrive through FromXml.
        /// </summary>
        public PlanGuideCollection()
        {

        }

        #region IEnumerable<PlanGuide> Members

        /// <summary>
        /// Routes untyped enumeration to the typed iterator below.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Snapshot items are yielded first when a reader exists. Then, if an SMO collection is
        /// present, each of its items is yielded through GetDestinationObject. Nothing runs until
        /// enumeration starts.
        /// </summary>
        public new IEnumerator<PlanGuide> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (PlanGuide i
                    in m_snapCollection)
                    yield return i;

            }
            if (null != OriginalCollection)
            {
                // A zero Count ends iteration before the SMO collection is walked.
                if (0 == this.Count)
                    yield break;

                foreach (object i 
                    in
                        (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection
                    )
                {
                    // Elements that are not PlanGuide reach GetDestinationObject as null because
                    // of the as-cast.
                    yield return GetDestinationObject(i as Microsoft.SqlServer.Management.Smo.PlanGuide);
                }
                    
            }
        }



        /// <summary>
        /// The snapshot path compares Name with ==, and the live path defers to the SMO
        /// collection's Contains.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            return GetProperty(X => X.Contains(Name));
        }

        public int Count
        {
            get
            {
                // With a reader, the count is the size of m_snapCollection. For example, a
                // snapshot holding two guides gives 2 and never consults OriginalCollection.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => ((Microsoft.SqlServer.Management.Smo.ISmoCollection)x).Count);
            }
        }

        public string Name { get { return "PlanGuides"; } }

        
        

        #endregion


        public bool Refresh()
        {
            return RefreshCollection();
        }

        public PlanGuide this[string Name]
        {
            get
            {
                // FirstOrDefault returns the first snapshot item with this name, or null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // A found SMO object gets a fresh PlanGuide wrapper on every access, so repeated
                // reads return different instances.
                Microsoft.SqlServer.Management.Smo.PlanGuide o = GetProperty(x => x[Name]);
                if (null != o)
                    return new PlanGuide(o, Parent);

                return null;
            }
        }

        public PlanGuide this[int Index]
        {
            get
            {
                // In snapshot mode the index is applied directly to m_snapCollection. In live mode
                // a null from the SMO indexer becomes a null result.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.PlanGuide o = GetProperty(x => x[Index]);
                if (null != o)
                    return new PlanGuide(o, Parent);

                return null;
            }
        }



        /// <summary>
        /// Only the reader and parent id are stored unless ForceLoad is set, in which case parsing
        /// happens immediately with the given options.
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

        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {

            WriteStartElement(w, parentId);

        
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));

            // Closing the element first means the Urn, Properties and plan guides are siblings
            // that refer back through UniqId.
            WriteEndElement(w);

            // object in this class
            if (null != this.Urn)
            {
                Urn.ToXml(w, UniqId, options);
            }

            // object in this class
            if (null != this.Properties)
            {
                Properties.ToXml(w, UniqId, options);
            }

            // collection in this class
            try
            {
                // Enumeration can parse the snapshot or query SMO. Any exception stops the loop
                // and is handed to ExceptionHandler.Handle, leaving a partial list of items
                // written.
                foreach (PlanGuide o in this)
                {
                    if (null != o)
                    {
                        o.ToXml(w, UniqId, options);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// A null reader returns false so callers fall back to OriginalCollection. Otherwise it
        /// returns true each time, with parsing done only on the first call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (null == reader)
                return false;

            if (!m_loaded)
            {
                // Marking the collection loaded before parsing blocks re-entrant parsing, and it
                // also means a failed parse is not attempted again.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

        
                // After UniqId come State, UserData, Urn, Properties and the Item elements. Each
                // item is built as a PlanGuide with no SMO object and the collection's Parent, and
                // is stored in m_snapCollection.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

        
                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

                // collection in this class
                XmlSerializationHelper.GetCollectionCached<PlanGuide>(reader, this, options, "Item", m_snapCollection, () => new PlanGuide((Microsoft.SqlServer.Management.Smo.PlanGuide)null, Parent));
            }
            return true;
        }

    }
}
