using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo.Mail;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// A collection of <see cref="MailServer"/> objects.
    /// Represents a wrapped version of a Microsoft.SqlServer.Management.Smo.Mail.MailServerCollection.
    /// </summary>
    public class MailServerCollection : 
        SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Mail.MailServerCollection, Microsoft.SqlServer.Management.Smo.Mail.MailServer, MailServer>,
        ISqlObjectCollection, ISqlObjectCollection<MailServer>, IEnumerable, IEnumerable<MailServer>
    {
        /// <summary>
        /// Internal constructor based on another SMO collection object
        /// </summary>
        /// <param name="parent">SqlObjectBase</param>
        /// <param name="originalCollection">Microsoft.SqlServer.Management.Smo.Mail.MailServerCollection</param>
        internal MailServerCollection(
            Microsoft.SqlServer.Management.Smo.Mail.MailServerCollection originalCollection,
            SqlObjectBase parent)
            : base(originalCollection, parent)
        {}

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MailServerCollection()
        { }

        #region IEnumerable<MailServer> Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }        

        /// <summary>
        /// Gets the enumerator for the collection.
        /// </summary>
        /// <returns>IEnumerator{MailServer}</returns>
        public IEnumerator<MailServer> GetEnumerator()
        {
            // Snapshot items and live items are both yielded when a reader and a live collection
            // are both set.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (MailServer mailServer in m_snapCollection)
                    yield return mailServer;
            }

            if (OriginalCollection != null)
            {
                foreach (var smoObject in OriginalCollection)
                {
                    // The as cast gives null for any item that is not an SMO MailServer.
                    Microsoft.SqlServer.Management.Smo.Mail.MailServer smoCollection = smoObject as Microsoft.SqlServer.Management.Smo.Mail.MailServer;
                    yield return GetDestinationObject(smoCollection);
                }
            }
        }

        #endregion

        #region ISqlObjectCollection Members

        /// <summary>
        /// Checks to see if the collection contains the mail server with the specified name.
        /// </summary>
        /// <param name="Name">Name of the server.</param>
        /// <returns>True if the server was found, False otherwise.</returns>
        public bool Contains(string Name)
        {
            // When a reader is set, the snapshot alone decides; the server is not asked.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            else
                return GetProperty(X => X.Contains(Name));
        }


        #endregion

        #region ISqlObjectCollection Members

        /// <summary>
        /// Retrieves the count of mail servers.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get 
            {
                // When a reader is set, this is the number of parsed items, which may be 0.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else
                    return GetProperty(x => x.Count);
            }
        }

        /// <summary>
        /// Gets the name of the collection.
        /// </summary>
        /// <value>The name.</value>
        public string Name 
        {
            get { return "MailServers"; }
        }

        /// <summary>
        /// Refreshes the collection.
        /// </summary>
        /// <returns>True if collection has been successfully refreshed, False otherwise.</returns>
        public bool Refresh()
        {
            return RefreshCollection();
        }


        /// <summary>
        /// Retrieves mail server by name.
        /// </summary>
        public MailServer this[string Name]
        {
            get 
            {
                // Null if no server has that name; in the snapshot path the first match wins.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    Microsoft.SqlServer.Management.Smo.Mail.MailServer mailServer = GetProperty(x => x[Name]);

                    if (mailServer != null)
                        return new MailServer(mailServer, Parent);

                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves mail server by index.
        /// </summary>
        public MailServer this[int Index]
        {
            get 
            {
                // An out-of-range index throws in the snapshot path instead of returning null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    Microsoft.SqlServer.Management.Smo.Mail.MailServer mailServer = GetProperty(x => x[Index]);

                    if (mailServer != null)
                        return new MailServer(mailServer, Parent);

                    return null;
                }
            }
        }
        #endregion

        #region ISqlSerializable Members

        /// <summary>
        /// Serializes the <see cref="MailServerCollection"/> from the specified XML reader.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <param name="parentId">Parent unique ID.</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Parsing is deferred until first access unless ForceLoad requests it now.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Serializes the <see cref="MailServerCollection"/> to the specified XML writer.
        /// </summary>
        /// <param name="w">XmlWriter.</param>
        /// <param name="parentId">Parent unique ID.</param>
        /// <param name="options">SnapOptions.</param>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);

            // Serialize all the mail server properties
            this.Urn?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);

            // Now write child mail servers
            try
            {
                // Enumeration errors are swallowed, so the child servers may be missing from the
                // output.
                foreach (MailServer mailServer in this)
                    mailServer?.ToXml(w, this.UniqId, options);
            }
            catch (System.Exception)
            {
                // This implies that the mail server collection is not initialized
            }
        }

        /// <summary>
        /// Loads into this collection from the specified reader and options.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <returns>True if the collection has been successfully loaded, False otherwise.</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            if (!m_loaded)
            {
                // m_loaded is set before parsing, so parsing runs at most once, even after a
                // failure.
                m_loaded = true;
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Deserialize Urn
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // Deserialize properties
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, null));

                // Deserialize mail servers
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection,
                        () => new MailServer(null, Parent));
            }
            // True means a reader is attached, not that any items were found.
            return true;
        }
        #endregion
    }
}
