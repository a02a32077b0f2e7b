/*
 * Lists server collations, either from a snapshot read back from XML or live from the parent
 * Loader. The live data is the DataTable returned by OriginalObject.EnumCollations, plus a Dapper
 * count query over fn_helpcollations(). Unlike the SMO-backed collections, this class holds its
 * own snapshot fields: FromXml stores a SnapReader, and each member first calls InternalLoad,
 * which reads the items once into m_snapCollection and answers from them. Without a reader,
 * members load the collation table on demand into m_AllCollations and turn its Name, Description,
 * CodePage, LocaleID and ComparisonStyle columns into new Collation objects on every call. ToXml
 * writes an empty element carrying UniqId and ParentId, followed by each collation tied to it by
 * that id.
 */
using System.Data;
using System.Xml.Schema;
using Dapper;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.ServerLoader
{
    public class CollationCollection : ISqlObjectCollection<Collation>, IXmlSerializable
    {
        #region .Ctor

        /// <summary>
        /// A connection is built from the Loader's connection string; only the live Count path uses
        /// it.
        /// </summary>
        public CollationCollection(Loader Parent)
        {
            this.Parent = Parent;
            m_ServerConnection = new SqlConnection(Parent.GetConnectionString());
        }

        /// <summary>
        /// Leaves Parent and the connection null; live lookups then find no table, and the live
        /// Count path needs the connection from the other constructor.
        /// </summary>
        public CollationCollection() { }
        #endregion //.Ctor

        #region fields

        /// <summary>
        /// Collation table from the server; it stays null until loaded, or when loading was skipped
        /// or failed.
        /// </summary>
        DataTable m_AllCollations;
        readonly string m_QueryCount = "Select Count(*) From fn_helpcollations()";
        /// <summary>
        /// Live count cache; once set it is never recomputed, and Refresh does not clear it.
        /// </summary>
        int? m_Count;
        SqlConnection m_ServerConnection;

        /// <summary>
        /// Set by the first InternalLoad that has a reader, so the snapshot is read at most once.
        /// </summary>
        protected bool m_loaded = false;
        protected SnapReader m_reader;
        protected SnapOptions m_snapOptions = null;

        /// <summary>
        /// Filled with deserialized collations by InternalLoad.
        /// </summary>
        protected List<Collation> m_snapCollection = new List<Collation>();

        protected int m_parentId;

        #endregion //fields

        public Loader Parent { get; set; }

        #region IEnumerable


        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<Collation> GetEnumerator()
        {
            // A stored reader makes InternalLoad return true, and the snapshot collations are
            // yielded first.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var Item in m_snapCollection)
                {
                    yield return Item;
                }
            }

            // The table is loaded when missing or when it has no rows, so an empty result is tried
            // again on the next enumeration.
            if (m_AllCollations == null || m_AllCollations.Rows.Count == 0)
            {
                LoadAllCollations();
            }
            // Loading leaves the table null when Parent or its OriginalObject is null or the
            // server call threw.
            if (m_AllCollations == null)
            {
                yield break;
            }

            // Field<int> throws on a DBNull cell, so CodePage, LocaleID and ComparisonStyle must
            // hold values in every row; the whole list is built before the first yield.
            var Collations = m_AllCollations.AsEnumerable().Select(row => new Collation
                {
                    Name = row.Field<string>("Name"),
                    Description= row.Field<string>("Description"),
                    CodePage= row.Field<int>("CodePage"),
                    LocaleID = row.Field<int>("LocaleID"),
                    ComparisonStyle = row.Field<int>("ComparisonStyle")
                }).ToList();
            foreach (var collation in Collations)
            {
                yield return collation;
            }
        }

        #endregion // IEnumerable

        #region misc method

        public bool Contains(System.String Name)
        {
            // load snap collection
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot lookup is an exact, case-sensitive string == comparison.
                return this.m_snapCollection.Any(X => X.Name == Name);
            }

            // Get original
            if (m_AllCollations == null)
            {
                // Only a null table triggers loading here; unlike the enumerator, an empty table
                // is used as it is.
                LoadAllCollations();
            }
            if (m_AllCollations == null)
            {
                return false;
            }

            // Every call converts the whole table again just to compare names with string ==.
            var AllCollations = m_AllCollations.AsEnumerable().Select(row => new Collation
            {
                Name = row.Field<string>("Name"),
                Description = row.Field<string>("Description"),
                CodePage = row.Field<int>("CodePage"),
                LocaleID = row.Field<int>("LocaleID"),
                ComparisonStyle = row.Field<int>("ComparisonStyle")
            }).ToList();

            return m_AllCollations != null && AllCollations.Where(x => x.Name == Name).Any();
        }
        #endregion // misc method

        #region Properties

        /// <summary>
        ///  Gets the number of items in the collection. 
        /// </summary>
        public int Count
        {
            get
            {
                // load snap collection
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // A loaded snapshot reports the number of deserialized collations.
                    return m_snapCollection.Count;
                }

                // The first live read runs the COUNT(*) query through Dapper's QueryFirst on the
                // stored connection, and later reads reuse m_Count.
                if (m_Count == null)
                {
                    m_Count = m_ServerConnection.QueryFirst<int>(m_QueryCount);
                }
                return m_Count.Value;
            }
        }


        public string Name
        {
            get
            {
                return "Collations";
            }
        }
        #endregion // Properties

        #region Methods

        public bool Refresh()
        {
            // Loads only when no table is held yet, so an existing table is kept rather than
            // reread; the result tells whether a table is now available.
            if (m_AllCollations == null)
            {
                LoadAllCollations();
            }
            
            return m_AllCollations != null;
        }
        #endregion // Methods

        #region Indexers
        
        public Collation this[int Index]
        {
            get
            {
                // load snap collection
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // List indexing throws ArgumentOutOfRangeException for an Index outside the
                    // snapshot range.
                    return this.m_snapCollection[Index];
                }

                // Get original
                if (m_AllCollations == null)
                {
                    LoadAllCollations();
                }
                if (m_AllCollations == null)
                {
                    return null;
                }

                // The full list is rebuilt on each access, and an Index outside 0 to row count
                // minus one throws ArgumentOutOfRangeException.
                var AllCollations = m_AllCollations.AsEnumerable().Select(row => new Collation
                    {
                        Name = row.Field<string>("Name"),
                        Description = row.Field<string>("Description"),
                        CodePage = row.Field<int>("CodePage"),
                        LocaleID = row.Field<int>("LocaleID"),
                        ComparisonStyle = row.Field<int>("ComparisonStyle")
                    }).ToList();

                return AllCollations[Index];
            }
        }


        public Collation this[string Name]
        {
            get
            {
                // load snap collection
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // FirstOrDefault returns null when no snapshot collation has that name.
                    return this.m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                // Get original
                if (m_AllCollations == null)
                {
                    LoadAllCollations();
                }
                if (m_AllCollations == null)
                {
                    return null;
                }

                // Converts all rows and returns the first whose Name equals Name exactly, or null
                // if there is none.
                return m_AllCollations.AsEnumerable().Select(row => new Collation
                {
                    Name = row.Field<string>("Name"),
                    Description = row.Field<string>("Description"),
                    CodePage = row.Field<int>("CodePage"),
                    LocaleID = row.Field<int>("LocaleID"),
                    ComparisonStyle = row.Field<int>("ComparisonStyle")
                }).ToList().Where(x => x.Name == Name)
                    .FirstOrDefault();
            }
        }

        #endregion // Indexers

        #region Xml serialization

        /// <summary>
        /// Keeps the reader and parent id; the snapshot is read on first access unless
        /// options.ForceLoad asks for it immediately.
        /// </summary>
        public virtual void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public int ParentId
        {
            // Exposes the parent id recorded by FromXml.
            get { return m_parentId; }
            set { m_parentId = value; }
        }

        /// <summary>
        /// Serializes object to XML
        /// </summary>
        /// <param name="w">XML writer</param>
        /// <param name="options">Serialization options</param>
        public virtual void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            // The element is closed before any item is written, so the collations follow as
            // siblings and receive UniqId as their parent id.
            WriteEndElement(w);

            try
            {
                // Without a snapshot this loop may load the table from the server; an exception
                // ends it and is passed to ExceptionHandler with Parent as context.
                foreach (Collation Item in this)
                {
                    Item?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, Parent);
            }
        }

        public int UniqId { get; set; }

        /// <summary>
        /// Uses the runtime type's simple name with spaces and dots removed, so a derived class
        /// writes its own element name.
        /// </summary>
        public virtual string XmlElementName => GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty);

        public int XmlItemIndex { get; set; }

        public virtual void WriteEndElement(XmlWriter w)
        {
            w.WriteEndElement();
        }

        public virtual void WriteStartElement(XmlWriter w, int parentId)
        {
            // Each write takes a fresh id from GetUniId, replacing any UniqId read from a
            // snapshot, so children written afterwards point to the new id.
            UniqId = XmlSerializationHelper.GetUniId();

            w.WriteStartElement(XmlElementName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
        }



        /// <summary>
        /// Deserializes the object from XML
        /// </summary>
        protected bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means no snapshot, and the false result sends callers to the live table.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is raised before reading, so later calls return true at once.
                m_loaded = true;

                // public properties
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);


				// Only UniqId and the "Item" elements are read, matching what ToXml writes for
				// this element; each item starts as an empty Collation.
				XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Collation());
            }

            return true;
        }

        #endregion //Xml serialization

        #region load method
        void LoadAllCollations()
        {
            try
            {
                // Without a Parent or its OriginalObject, the table keeps its previous value,
                // which is null on first use.
                if (Parent != null && Parent.OriginalObject != null)
                {
                    m_AllCollations = Parent.OriginalObject.EnumCollations();
                }
            }
            catch (Exception ex)
            {
                // Errors go to ExceptionHandler instead of propagating, leaving m_AllCollations
                // unchanged, so callers check it for null.
                ExceptionHandler.Handle(ex, Parent);
            }
        }
        #endregion //load method
    }
}
