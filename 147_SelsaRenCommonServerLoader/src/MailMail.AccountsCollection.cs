using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo.Mail;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// A collection of <see cref="MailAccount"/> objects.
    /// Represents a wrapped version of a Microsoft.SqlServer.Management.Smo.Mail.MailAccountCollection.
    /// </summary>
    public class MailAccountCollection :         
        SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Mail.MailAccountCollection, Microsoft.SqlServer.Management.Smo.Mail.MailAccount, MailAccount>,
        ISqlObjectCollection, ISqlObjectCollection<MailAccount>, IEnumerable, IEnumerable<MailAccount>
    {
        /// <summary>
        /// Internal constructor based on another SMO collection object
        /// </summary>
        /// <param name="parent">SqlObjectBase</param>
        /// <param name="originalCollection">Microsoft.SqlServer.Management.Smo.Mail.MailAccountCollection</param>
        internal MailAccountCollection(
            Microsoft.SqlServer.Management.Smo.Mail.MailAccountCollection originalCollection,
            SqlObjectBase parent)
            : base(originalCollection, parent)
        {}

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MailAccountCollection()
        { }

        #region IEnumerable<MailAccount> Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }        

        /// <summary>
        /// Gets the enumerator for the collection.
        /// </summary>
        public IEnumerator<MailAccount> GetEnumerator()
        {
            // With no reader, InternalLoad returns false and only the live collection is used;
            // when both are set, only the snapshot items are returned.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (MailAccount mailAccount in m_snapCollection)
                    yield return mailAccount;
                yield break;
            }

            if (OriginalCollection != null)
            {
                foreach (var smoObject in OriginalCollection)
                {
                    // The as cast gives null for any item that is not an SMO MailAccount, and that
                    // null goes to GetDestinationObject.
                    Microsoft.SqlServer. Management.Smo.Mail.MailAccount smoCollection = smoObject as Microsoft.SqlServer. Management.Smo.Mail.MailAccount;
                    yield return GetDestinationObject(smoCollection);
                }
            }
        }

        #endregion

        #region ISqlObjectCollection Members

        /// <summary>
        /// Checks to see if the collection contains the mail account with the specified name.
        /// </summary>
        /// <param name="Name">Name of the account.</param>
        /// <returns>True if the mail account was found, False otherwise.</returns>
        public bool Contains(string Name)
        {
            // With no reader and no live collection, the answer depends on how GetProperty handles
            // a missing collection; there is no lazy-list fallback here.
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            else
                return GetProperty(X => X.Contains(Name));
        }

        #endregion

        #region ISqlObjectCollection Members

        /// <summary>
        /// Retrieves the count of mail accounts.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get 
            {
                // A snapshot count reflects only the parsed items and never asks the server.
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
            get { return "MailAccounts"; }
        }

        /// <summary>
        /// Refreshes the collection.
        /// </summary>
        public bool Refresh()
        {
            // Nothing checks that a live collection exists first, so the outcome rests on
            // RefreshCollection.
            return RefreshCollection();
        }


        /// <summary>
        /// Retrieves mail account by name.
        /// </summary>
        /// <param name="Name">Name of the <see cref="MailAccount"/>.</param>
        /// <returns><see cref="MailAccount"/>, if found. Null otherwise.</returns>
        public MailAccount this[string Name]
        {
            get 
            {
                // On a name that matches no item the result is null; in the snapshot path, when
                // names repeat, the first match wins.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    Microsoft.SqlServer.Management.Smo.Mail.MailAccount mailAccount = GetProperty(x => x[Name]);

                    if (mailAccount != null)
                        return new MailAccount(mailAccount, Parent);

                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves mail account by index.
        /// </summary>
        /// <param name="Index">Index of the <see cref="MailAccount"/> to retrieve.</param>
        /// <returns><see cref="MailAccount"/>, if found. Null otherwise</returns>
        public MailAccount this[int Index]
        {
            get 
            {
                // In the snapshot path, an index outside 0..Count-1 throws from the list indexer
                // instead of returning null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    Microsoft.SqlServer.Management.Smo.Mail.MailAccount mailAccount = GetProperty(x => x[Index]);

                    if (mailAccount != null)
                        return new MailAccount(mailAccount, Parent);

                    return null;
                }
            }
        }
        #endregion

        #region ISqlSerializable Members

        /// <summary>
        /// Serializes the collection from the specified XML reader.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <param name="parentId">Parent unique ID.</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The reader is only stored here; parsing waits until first use unless ForceLoad is
            // set.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Serializes the collection to the specified XML writer.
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

            // Serialize all the mail account properties
            this.Urn?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);

            // Now write child mail accounts
            try
            {
                // Any failure while enumerating is swallowed, so the child items may be partly
                // written or left out.
                foreach (MailAccount accountMail in this)
                    accountMail?.ToXml(w, this.UniqId, options);
            }
            catch (System.Exception)
            {
                // This implies that the mail account collection is not initialized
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
            // m_loaded is set first, so parsing runs at most once per instance, even if it throws.
            if (!m_loaded)
            {
                m_loaded = true;
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Deserialize Urn
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // Deserialize properties
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", 
                    () => new SqlPropertyCollection(this, null));
                
                // Deserialize mail accounts
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection,
                        () => new MailAccount(null, Parent));
            }
            return true;
        }
        #endregion
    }
}
