/*
 * Presents a database's schemas either live through SMO or from a saved XML snapshot, and
 * serializes them back to XML. Each public member first calls InternalLoad. A reader set by
 * FromXml makes the members answer from m_snapCollection, which is parsed once. With no reader,
 * they query the wrapped SMO SchemaCollection through GetProperty. ToXml writes the collection
 * element with State and UserData, followed by the Urn, Properties and every schema, each carrying
 * this collection's UniqId as its parent id.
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
    /// Collection of Schema
    /// </summary>
    public class SchemaCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.SchemaCollection, Microsoft.SqlServer.Management.Smo.Schema, Schema>, ISqlObjectCollection, ISqlObjectCollection<Schema>
    {
        /// <summary>
        /// Live mode: the SMO collection supplies the data, and Parent goes to each Schema wrapper
        /// built on lookup.
        /// </summary>
        internal SchemaCollection(Microsoft.SqlServer.Management.Smo.SchemaCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// No SMO source is given, so the schemas have to come from FromXml.
        /// </summary>
        public SchemaCollection()
        {

        }

        #region IEnumerable<Schema> Members

        /// <summary>
        /// Forwards to the typed enumerator so both enumeration styles behave the same.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Snapshot schemas come first when a reader exists. Then each element of
        /// OriginalCollection, if present, is converted by GetDestinationObject. The iterator does
        /// nothing until it is advanced.
        /// </summary>
        public new IEnumerator<Schema> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (Schema i
                    in m_snapCollection)
                    yield return i;

            }
            if (null != OriginalCollection)
            {
                // An empty collection ends the sequence before the SMO collection is iterated.
                if (0 == this.Count)
                    yield break;

                foreach (object i 
                    in
                        (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection
                    )
                {
                    // The as-cast turns any non-Schema element into null before conversion.
                    yield return GetDestinationObject(i as Microsoft.SqlServer.Management.Smo.Schema);
                }
                    
            }
        }



        /// <summary>
        /// The snapshot check compares Name with ==, and the live check uses the SMO collection's
        /// Contains.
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
                // Example: a snapshot with five schemas reports 5 without querying
                // OriginalCollection.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => ((Microsoft.SqlServer.Management.Smo.ISmoCollection)x).Count);
            }
        }

        public string Name { get { return "Schemas"; } }

        
        

        #endregion


        public bool Refresh()
        {
            return RefreshCollection();
        }

        public Schema this[string Name]
        {
            get
            {
                // Returns the first snapshot schema with the name, or null when there is none.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // Every successful live lookup creates a new Schema wrapper, so identical reads do
                // not return the same instance.
                Microsoft.SqlServer.Management.Smo.Schema o = GetProperty(x => x[Name]);
                if (null != o)
                    return new Schema(o, Parent);

                return null;
            }
        }

        public Schema this[int Index]
        {
            get
            {
                // Snapshot mode indexes m_snapCollection directly. Live mode maps a null SMO
                // result to null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.Schema o = GetProperty(x => x[Index]);
                if (null != o)
                    return new Schema(o, Parent);

                return null;
            }
        }



        /// <summary>
        /// Defers parsing to the first access by storing the reader and parent id. ForceLoad
        /// triggers parsing now with the supplied options.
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

            // The element ends before the Urn, Properties and schemas are written, so they appear
            // after it and point back through UniqId.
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
                // Iteration may parse or query SMO. An exception ends the loop and goes to
                // ExceptionHandler.Handle, with the earlier schemas already written.
                foreach (Schema o in this)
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
        /// Without a reader it returns false, so the live path is used. With one it returns true on
        /// each call but parses only the first time.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (null == reader)
                return false;

            if (!m_loaded)
            {
                // The flag goes up before parsing, so re-entrant calls skip the reads and a failed
                // parse is not retried.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

        
                // The reads continue with State, UserData, Urn, Properties and the Item elements.
                // Each item is created as a Schema with no SMO object and the collection's Parent,
                // and is appended to m_snapCollection.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

        
                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

                // collection in this class
                XmlSerializationHelper.GetCollectionCached<Schema>(reader, this, options, "Item", m_snapCollection, () => new Schema((Microsoft.SqlServer.Management.Smo.Schema)null, Parent));
            }
            return true;
        }

    }
}
